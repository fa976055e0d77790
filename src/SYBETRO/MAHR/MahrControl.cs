namespace SYBETRO.MAHR
{
    /// <summary>A configured Mahr gauge as the manager drives it: its data and the channel it reads.</summary>
    public class MahrControl
    {
        public MahrControl(int deviceNo) => MahrDevice = new MahrDevice(deviceNo);

        public MahrDevice MahrDevice { get; }

        /// <summary>0-based.</summary>
        public int Channel { get; set; }
    }
}
