namespace SYBETRO.MAHR
{
    public class MahrDevice
    {
        public MahrDevice(int deviceNo) => DeviceNo = deviceNo;

        /// <summary>The gauge's address on its interface.</summary>
        public int DeviceNo { get; }

        /// <summary>The last value read; null until one is read, and again after a reset.</summary>
        public double? LastReadout { get; set; }
    }
}
