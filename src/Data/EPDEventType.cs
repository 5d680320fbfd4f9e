/*
 * Names the event kinds the service reports through IEPDCallback.OnNotify. Each member serializes
 * by its name, so renaming one changes what goes on the wire.
 */
using System.Runtime.Serialization;

namespace EPInterface.Data
{
    [DataContract]
    public enum EPDEventType
    {
        [EnumMember]
        Default,

        [EnumMember]
        Info,

        [EnumMember]
        Error,

        [EnumMember]
        Start,

        [EnumMember]
        Delay,

        [EnumMember]
        Normalize,

        [EnumMember]
        Check,

        [EnumMember]
        EndPoint,

        [EnumMember]
        Stop
    }
}
