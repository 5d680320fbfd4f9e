/*
 * Channel states returned by QueryState. The client falls back to UnSampling when no reply is
 * assigned.
 */
using System.Runtime.Serialization;

namespace EPInterface.Data
{
    [DataContract]
    public enum EPDState
    {
        [EnumMember]
        UnSampling,

        [EnumMember]
        Running,

        [EnumMember]
        Pause,

        [EnumMember]
        Idle
    }
}
