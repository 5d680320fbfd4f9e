/*
 * Stand-in for the EPD service, the server that commands the spectrometer devices; it is not that
 * service. It keeps per-channel state computed from the calls it gets: online flag, options,
 * model and name, state, step and recipe times, a wave and raw data computed per pixel, the names
 * of the configs it was started with, and the registered callers, which it tells of each Start
 * and Stop. Channel names come from the "Channels" setting. Addresses and bindings are in App.config.
 */
using EPInterface.Data;
using EPInterface.Datas;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace EPInterface.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EPDService : IEPDService, IEPDCallbackService
    {
        private class Channel
        {
            public string Name = "", Model = "";
            public EPDState State = EPDState.UnSampling;
            public DateTime StepStart, RecipeStart, RecipeEnd;
            public List<long> StepTimes = new List<long>();
            public long Ticket;
        }

        private readonly object sync = new object();
        private readonly string[] channelNames = ConfigurationManager.AppSettings["Channels"].Split(',');
        private readonly Channel[] channels;
        private readonly Dictionary<string, string> options = new Dictionary<string, string>();
        private readonly Dictionary<Guid, IEPDCallback> callbacks = new Dictionary<Guid, IEPDCallback>();
        private bool online;

        /// <summary>The configs given to StartByConfig, by name.</summary>
        public readonly Dictionary<string, EPDConfig> Configs = new Dictionary<string, EPDConfig>();

        public EPDService()
        {
            this.channels = this.channelNames.Select(n => new Channel()).ToArray();
        }

        public static void Main()
        {
            ServiceHost host = new ServiceHost(new EPDService());
            host.Open();
            Console.WriteLine("EPD stand-in listening; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public int Heartbeat(int counter) { return counter + 1; }
        public void Online() { this.online = true; }
        public void Offline() { this.online = false; }
        public bool IsOnline() { return this.online; }

        public void SetOption(string name, string value)
        {
            lock (this.sync) this.options[name] = value;
        }

        public string GetOption(string name)
        {
            lock (this.sync) return this.options.TryGetValue(name, out string value) ? value : string.Empty;
        }

        public void SetModel(int channel, string name, string model)
        {
            this.channels[channel].Name = name;
            this.channels[channel].Model = model;
        }

        public Tuple<string, string> QueryModel(int channel)
        {
            return Tuple.Create(this.channels[channel].Name, this.channels[channel].Model);
        }

        public void RecipeStart(int channel, string name)
        {
            this.channels[channel].RecipeStart = DateTime.Now;
            this.channels[channel].RecipeEnd = DateTime.MinValue;
        }

        public void RecipeStop(int channel)
        {
            this.channels[channel].RecipeEnd = DateTime.Now;
        }

        public long QueryRecipeTime(int channel)
        {
            Channel c = this.channels[channel];
            if (c.RecipeStart == DateTime.MinValue)
                return 0;
            DateTime end = c.RecipeEnd == DateTime.MinValue ? DateTime.Now : c.RecipeEnd;
            return (long)(end - c.RecipeStart).TotalMilliseconds;
        }

        public void Start(int channel, int idx, string name, string model)
        {
            this.SetModel(channel, name, model);
            this.channels[channel].State = EPDState.Running;
            this.channels[channel].StepStart = DateTime.Now;
            this.Notify(cb => cb.OnNotify(channel, EPDEventType.Start, name));
        }

        public void StartByConfig(int channel, int idx, string name, EPDConfig config)
        {
            lock (this.sync) this.Configs[name] = config;
            this.Start(channel, idx, name, config.cLogic);
        }

        public void Stop(int channel)
        {
            Channel c = this.channels[channel];
            c.State = EPDState.Idle;
            lock (this.sync) c.StepTimes.Add((long)(DateTime.Now - c.StepStart).TotalMilliseconds);
            this.Notify(cb =>
            {
                cb.OnNotify(channel, EPDEventType.Stop, c.Name);
                cb.OnTrigger(channel, c.Name, c.Ticket);
            });
        }

        public void Pause(int channel) { this.channels[channel].State = EPDState.Pause; }
        public void Resume(int channel) { this.channels[channel].State = EPDState.Running; }
        public EPDState QueryState(int channel) { return this.channels[channel].State; }
        public bool QueryRecordState(int channel) { return this.channels[channel].State == EPDState.Running; }

        public List<long> QueryStepTime(int channel)
        {
            lock (this.sync) return new List<long>(this.channels[channel].StepTimes);
        }

        public int QueryChannels() { return this.channels.Length; }
        public List<string> QueryChannelNames() { return this.channelNames.ToList(); }
        public string QueryChannelName(int channel) { return this.channelNames[channel]; }

        public double[] QueryWave(int channel)
        {
            // A calibration polynomial over the pixel index, offset per channel.
            return Enumerable.Range(0, 1024).Select(p => 200.0 + channel + 0.6 * p - 1e-5 * p * p).ToArray();
        }

        public CRawDataItem QueryData(int channel)
        {
            CRawDataItem item = new CRawDataItem();
            item.Ticket = Interlocked.Increment(ref this.channels[channel].Ticket);
            for (int p = 0; p < item.RawData.Length; p++)
                item.RawData[p] = (ushort)((p * 37 + item.Ticket * 11) % 4096);
            return item;
        }

        public List<string> QueryConfigList()
        {
            lock (this.sync) return this.Configs.Keys.ToList();
        }

        public bool Register(Guid id)
        {
            lock (this.sync) this.callbacks[id] = OperationContext.Current.GetCallbackChannel<IEPDCallback>();
            return true;
        }

        public void UnRegister(Guid id)
        {
            lock (this.sync) this.callbacks.Remove(id);
        }

        private void Notify(Action<IEPDCallback> send)
        {
            lock (this.sync)
            {
                foreach (KeyValuePair<Guid, IEPDCallback> entry in this.callbacks.ToList())
                {
                    try { send(entry.Value); }
                    catch (Exception) { this.callbacks.Remove(entry.Key); }
                }
            }
        }
    }
}
