/*
 * Sends each call through a channel made from the named endpoint configuration. A new factory is
 * made per call, since one whose channel was aborted cannot be used again. On any error the call
 * is aborted, one line naming the service and the error is written, and Invoke returns, so the
 * caller keeps its default result.
 */
using System;
using System.ServiceModel;

namespace Torrozo.Core.WCF
{
    public abstract class ServiceClientWrapper<T>
    {
        private readonly string endpointConfigurationName;
        private readonly string serviceName;

        protected ServiceClientWrapper(string endpointConfigurationName, string serviceName)
        {
            this.endpointConfigurationName = endpointConfigurationName;
            this.serviceName = serviceName;
        }

        protected void Invoke(Action<T> action)
        {
            ChannelFactory<T> factory = null;
            ICommunicationObject channel = null;
            try
            {
                factory = new ChannelFactory<T>(this.endpointConfigurationName);
                T proxy = factory.CreateChannel();
                channel = (ICommunicationObject)proxy;
                action(proxy);
                channel.Close();
                factory.Close();
            }
            catch (Exception ex)
            {
                if (channel != null)
                    channel.Abort();
                if (factory != null)
                    factory.Abort();
                Console.Error.WriteLine("{0}: {1}", this.serviceName, ex.Message);
            }
        }
    }
}
