// Stand-in for the Mahr gauges and the interface they are connected through (the measuring
// instruments on the far side of it), not the maker's library: a measurement request to a gauge's
// address is answered with a reading.
using System;
using System.Globalization;
using System.Linq;

namespace Mahr
{
    public sealed class GaugeInterface : IDisposable
    {
        /// <summary>
        /// What a measurement on channel index 0..2 reads, at every address: set by a test, or at start
        /// from MAHR_GAUGE_READINGS (e.g. "1.5 2.5 3.5"); 0 otherwise.
        /// </summary>
        public static double[] NextReadings { get; set; } = (Environment.GetEnvironmentVariable("MAHR_GAUGE_READINGS") ?? "0 0 0")
            .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(r => double.Parse(r, CultureInfo.InvariantCulture)).ToArray();

        bool connected = true;

        public double Measure(int address, int channel) =>
            connected ? NextReadings[channel] : throw new InvalidOperationException("The gauge interface is disconnected.");

        public void Dispose() => connected = false;
    }
}
