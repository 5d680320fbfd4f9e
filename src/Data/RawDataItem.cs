/*
 * Holds one raw sample in two shapes. RawDataItem has a packed native layout, while CRawDataItem
 * is the data contract that QueryData returns; it has the same fields except Counter.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace EPInterface.Data
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [DataContract]
    public struct RawDataItem
    {
        [MarshalAs(UnmanagedType.I8)]
        public long Ticket;

        [MarshalAs(UnmanagedType.I4)]
        public int Counter;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public ushort[] RawData;

        [MarshalAs(UnmanagedType.I4)]
        public int RegionNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public double[] RegionData;

        [MarshalAs(UnmanagedType.I4)]
        public int TrendNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public double[] TrendData;

        /// <summary>
        /// Computed once before first use. With Pack = 1 the size is 8 + 4 + 1024×2 + 4 + 32×8 + 4
        /// + 32×8 = 2580 bytes, and this static field adds nothing to it.
        /// </summary>
        public static readonly int Size = Marshal.SizeOf(typeof(RawDataItem));
    }

    [DataContract]
    public class CRawDataItem
    {
        [DataMember]
        public long Ticket { get; set; }

        [DataMember]
        public ushort[] RawData { get; set; }

        [DataMember]
        public int RegionNum { get; set; }

        [DataMember]
        public double[] RegionData { get; set; }

        [DataMember]
        public int TrendNum { get; set; }

        [DataMember]
        public double[] TrendData { get; set; }

        /// <summary>
        /// RegionNum and TrendNum start at 32 to match the lengths of the arrays allocated here.
        /// </summary>
        public CRawDataItem()
        {
            Ticket = 0;
            RawData = new ushort[1024];
            RegionNum = 32;
            RegionData = new double[32];
            TrendNum = 32;
            TrendData = new double[32];
        }
    }
}
