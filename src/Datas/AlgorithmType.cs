/*
 * Selects the detection algorithm for each EPDColumn; new columns get ALG_NONE, value 0. Members
 * serialize by name, while any code that casts relies on declaration order, from 0 for ALG_NONE to
 * 14 for ALG_FALL_RISE.
 */
using System.Runtime.Serialization;

namespace EPInterface.Datas
{
    [DataContract]
    public enum AlgorithmType
    {
        [EnumMember]
        ALG_NONE,
        [EnumMember]
        ALG_FALL_VALUE,
        [EnumMember]
        ALG_RISE_VALUE,
        [EnumMember]
        ALG_FALL_PERCENT,
        [EnumMember]
        ALG_RISE_PERCENT,
        [EnumMember]
        ALG_MIN_FALL_PERCENT,
        [EnumMember]
        ALG_MAX_FALL_PERCENT,
        [EnumMember]
        ALG_MIN_RISE_PERCENT,
        [EnumMember]
        ALG_MAX_RISE_PERCENT,
        [EnumMember]
        ALG_GRADIENT,
        [EnumMember]
        ALG_RANGE_IN,
        [EnumMember]
        ALG_PEAK,
        [EnumMember]
        ALG_VALLEY,
        [EnumMember]
        ALG_RISE_FALL,
        [EnumMember]
        ALG_FALL_RISE
    }
}
