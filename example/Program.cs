/*
 * Example caller: registers one IEPDCallback with the service, runs the jobs through
 * EPDClient.Instance.Service on channel 0 and prints each reply and each callback that comes back.
 * Start the service (or the stand-in in stubs/) first; the endpoints are in App.config.
 */
using EPInterface;
using EPInterface.Data;
using EPInterface.Datas;
using System;
using System.ServiceModel;
using System.Threading;

namespace EPInterface.Example
{
    public class Program
    {
        /// <summary>
        /// The service calls OnNotify and OnTrigger on this object through the duplex channel built
        /// below, so these two methods are the only place callbacks show up in the output.
        /// </summary>
        private class Callback : IEPDCallback
        {
            public void OnNotify(int channel, EPDEventType type, string message)
            {
                Console.WriteLine("OnNotify: channel {0}, {1}, {2}", channel, type, message);
            }

            public void OnTrigger(int channel, string name, long ticket)
            {
                Console.WriteLine("OnTrigger: channel {0}, {1}, ticket {2}", channel, name, ticket);
            }
        }

        public static void Main()
        {
            // Every call on this proxy goes to the service endpoint. Callback registration is a
            // separate contract with its own duplex factory.
            IEPDService service = EPDClient.Instance.Service;
            // The InstanceContext wraps the Callback object so that calls the service pushes back
            // on this channel reach it. "Client_IEPDCallbackService" is the endpoint name looked
            // up in App.config.
            DuplexChannelFactory<IEPDCallbackService> factory =
                new DuplexChannelFactory<IEPDCallbackService>(new InstanceContext(new Callback()), "Client_IEPDCallbackService");
            IEPDCallbackService callbackService = factory.CreateChannel();
            Guid id = Guid.NewGuid();
            // Registering before any job runs means the Start and Stop calls below produce
            // callbacks. The same id must be kept for UnRegister at the end.
            Console.WriteLine("Register: {0}", callbackService.Register(id));

            Console.WriteLine("Heartbeat(1): {0}", service.Heartbeat(1));
            service.Online();
            Console.WriteLine("IsOnline: {0}", service.IsOnline());
            service.SetOption("Mode", "Auto");
            Console.WriteLine("GetOption(Mode): {0}", service.GetOption("Mode"));
            Console.WriteLine("Channels: {0} ({1}), channel 0 is {2}",
                service.QueryChannels(), string.Join(",", service.QueryChannelNames()), service.QueryChannelName(0));

            service.RecipeStart(0, "Recipe1");
            // Start also sets the name and model that QueryModel reads back on the next line.
            service.Start(0, 0, "Step1", "ModelA");
            Tuple<string, string> model = service.QueryModel(0);
            Console.WriteLine("QueryModel: {0}, {1}", model.Item1, model.Item2);
            Console.WriteLine("State: {0}, recording: {1}", service.QueryState(0), service.QueryRecordState(0));
            service.Pause(0);
            Console.WriteLine("State after Pause: {0}", service.QueryState(0));
            service.Resume(0);
            Console.WriteLine("QueryWave: {0} values", service.QueryWave(0).Length);
            Console.WriteLine("QueryData: ticket {0}", service.QueryData(0).Ticket);
            service.Stop(0);
            // The config's cLogic takes the place of the model argument that Start takes, and the
            // config is listed afterwards under the step name "Step2".
            service.StartByConfig(0, 1, "Step2", new EPDConfig { cLogic = "A" });
            service.Stop(0);
            service.RecipeStop(0);
            Console.WriteLine("Step times: {0} ms", string.Join(",", service.QueryStepTime(0)));
            Console.WriteLine("Recipe time: {0} ms", service.QueryRecipeTime(0));
            Console.WriteLine("Configs: {0}", string.Join(",", service.QueryConfigList()));
            service.Offline();

            // The pause gives callbacks still on their way time to be printed before the
            // registration is removed and the duplex channel is closed.
            Thread.Sleep(500);
            // UnRegister goes out over the duplex channel, so it has to happen before
            // factory.Close shuts that channel.
            callbackService.UnRegister(id);
            factory.Close();
        }
    }
}
