/*
 * Mirrors a fixed native layout for hardware data. Pack = 1 places the fields in declared order
 * with no padding, and the fixed arrays hold 16 serial characters and 1024 wave values. The struct
 * allocates neither array, so both are null until they are set.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace EPInterface.Data
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [DataContract]
    public struct HardwareInfo
    {
        [MarshalAs(UnmanagedType.U8)]
        public ulong Ver;

        [MarshalAs(UnmanagedType.U2)]
        public ushort Pixes;

        [MarshalAs(UnmanagedType.R8)]
        public double FirstCoefficient;

        [MarshalAs(UnmanagedType.R8)]
        public double SecondCoefficient;

        [MarshalAs(UnmanagedType.R8)]
        public double ThirdCoefficient;

        [MarshalAs(UnmanagedType.R8)]
        public double Intercept;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] Serial;

        [MarshalAs(UnmanagedType.U8)]
        public ulong IntegrationTime;

        [MarshalAs(UnmanagedType.U8)]
        public ulong SamplingTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public double[] Wave;
    }
}
