/*
 * Declares the duplex pair: a client registers an id through IEPDCallbackService, and the service
 * then pushes notifications and triggers back through IEPDCallback. All callbacks and UnRegister
 * are one-way, so the sender gets no reply.
 */
using System;
using EPInterface.Data;
using System.ServiceModel;

namespace EPInterface
{
    [ServiceContract]
    public interface IEPDCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnNotify(int channel, EPDEventType type, string message);

        [OperationContract(IsOneWay = true)]
        void OnTrigger(int channel, string name, long ticket);
    }

    [ServiceContract(CallbackContract = typeof(IEPDCallback))]
    [ServiceKnownType(typeof(EPDEventType))]
    public interface IEPDCallbackService
    {
        [OperationContract]
        bool Register(Guid id);

        [OperationContract(IsOneWay = true)]
        void UnRegister(Guid id);
    }
}
