/*
 * Implements the service contract on the client side by sending each call through the wrapper's
 * Invoke, so every remote call passes through one place. Query methods set a local result to a
 * default, let the lambda overwrite it with the reply, and then return it. Void methods only
 * forward their arguments. No state is kept here beyond what the wrapper base holds, and no order
 * of calls is enforced.
 */
using Torrozo.Core.WCF;
using EPInterface.Data;
using EPInterface.Datas;
using System;
using System.Collections.Generic;

namespace EPInterface
{
    public class EPDServiceClient : ServiceClientWrapper<IEPDService>, IEPDService
    {
        /// <summary>
        /// Both names are passed unchanged to the wrapper base, which decides what they mean.
        /// </summary>
        public EPDServiceClient()
            : base("Client_IEPDService", "EPDService")
        {
        }

        public void SetModel(int channel, string name, string model)
        {
            this.Invoke(svc => svc.SetModel(channel, name, model));
        }

        public int Heartbeat(int counter)
        {
            // The lambda writes into the captured local. If Invoke returns without the lambda
            // having assigned it, the caller gets 0 instead of a reply. Every query below uses
            // this same pattern.
            int result = 0;
            this.Invoke(svc => result = svc.Heartbeat(counter));
            return result;
        }

        public void Online()
        {
            this.Invoke(svc => svc.Online());
        }

        public void Offline()
        {
            this.Invoke(svc => svc.Offline());
        }

        public bool IsOnline()
        {
            // The caller also sees false when no reply was assigned, so that case looks the same
            // as the service reporting offline.
            bool result = false;
            this.Invoke(svc => result = svc.IsOnline());
            return result;
        }

        public void SetOption(string name, string value)
        {
            this.Invoke(svc => svc.SetOption(name, value));
        }

        public string GetOption(string name)
        {
            string result = string.Empty;
            this.Invoke(svc => result = svc.GetOption(name));
            return result;
        }

        public void RecipeStart(int channel, string name)
        {
            this.Invoke(svc => svc.RecipeStart(channel, name));
        }

        public void RecipeStop(int channel)
        {
            this.Invoke(svc => svc.RecipeStop(channel));
        }

        public void Start(int channel, int idx, string name, string model)
        {
            this.Invoke(svc => svc.Start(channel, idx, name, model));
        }

        public void StartByConfig(int channel, int idx, string name, EPDConfig config)
        {
            this.Invoke(svc => svc.StartByConfig(channel, idx, name, config));
        }

        public void Stop(int channel)
        {
            this.Invoke(svc => svc.Stop(channel));
        }

        public void Pause(int channel)
        {
            this.Invoke(svc => svc.Pause(channel));
        }

        public void Resume(int channel)
        {
            this.Invoke(svc => svc.Resume(channel));
        }

        public int QueryChannels()
        {
            int result = 0;
            this.Invoke(svc => result = svc.QueryChannels());
            return result;
        }

        public List<string> QueryChannelNames()
        {
            // The empty list is only a fallback. A successful call replaces it with whatever the
            // service sent back, so a null reply still reaches the caller as null.
            List<string> result = new List<string>();
            this.Invoke(svc => result = svc.QueryChannelNames());
            return result;
        }

        public string QueryChannelName(int channel)
        {
            string result = "";
            this.Invoke(svc => result = svc.QueryChannelName(channel));
            return result;
        }

        public Tuple<string, string> QueryModel(int channel)
        {
            // Unlike the string queries, this fallback is null, so callers must check for null
            // before reading Item1 or Item2.
            Tuple<string, string> result = null;
            this.Invoke(svc => result = svc.QueryModel(channel));
            return result;
        }

        public double[] QueryWave(int channel)
        {
            double[] result = null;
            this.Invoke(svc => result = svc.QueryWave(channel));
            return result;
        }

        public CRawDataItem QueryData(int channel)
        {
            CRawDataItem result = null;
            this.Invoke(svc => result = svc.QueryData(channel));
            return result;
        }

        public EPDState QueryState(int channel)
        {
            // The fallback is UnSampling, the first state, so a missing reply reads the same as a
            // channel that is not sampling.
            EPDState result = EPDState.UnSampling;
            this.Invoke(svc => result = svc.QueryState(channel));
            return result;
        }

        public bool QueryRecordState(int channel)
        {
            bool result = false;
            this.Invoke(svc => result = svc.QueryRecordState(channel));
            return result;
        }

        public long QueryRecipeTime(int channel)
        {
            long result = 0;
            this.Invoke(svc => result = svc.QueryRecipeTime(channel));
            return result;
        }

        public List<long> QueryStepTime(int channel)
        {
            List<long> result = new List<long>();
            this.Invoke(svc => result = svc.QueryStepTime(channel));
            return result;
        }

        public List<string> QueryConfigList()
        {
            List<string> result = new List<string>();
            this.Invoke(svc => result = svc.QueryConfigList());
            return result;
        }
    }
}
