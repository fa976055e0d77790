using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mahr;
using MsclEngine.COM;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.MAHR
{
    /// <summary>
    /// The Mahr gauges of the configuration (SYBETROConfig, Mahr section), connected through their
    /// interface on first use. Measurement requests are queued and sent one after the other; each
    /// readout becomes the device's LastReadout.
    /// </summary>
    public static class MahrManager
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly object Sync = new object();
        private static GaugeInterface _gauges;
        private static List<MahrControl> _devices;
        private static BlockingCollection<MahrControl> _queue;
        private static Task _worker;

        /// <summary>The plug-in's loaded commands; set by the commands manager.</summary>
        public static Func<IEnumerable<CComCmd>> GetAllCommands { get; set; }

        public static IEnumerable<MahrControl> Devices
        {
            get
            {
                lock (Sync)
                {
                    if (_devices == null)
                    {
                        _gauges = new GaugeInterface();
                        _devices = SYBETROConfig.Default.Mahr.Devices.Select(no => new MahrControl(no)).ToList();
                    }

                    return _devices;
                }
            }
        }

        public static MahrControl GetDevice(int id) =>
            Devices.FirstOrDefault(d => d.MahrDevice.DeviceNo == id) ?? throw new ArgumentException($"No Mahr device {id} is configured.");

        /// <summary>The channel (0-based) the device's next measurements read.</summary>
        public static void SetChannel(int id, int channel) => GetDevice(id).Channel = channel;

        public static void QueueMeasurement(int deviceNo)
        {
            MahrControl device = GetDevice(deviceNo);
            lock (Sync)
            {
                if (_queue == null)
                {
                    BlockingCollection<MahrControl> queue = _queue = new BlockingCollection<MahrControl>();
                    GaugeInterface gauges = _gauges;
                    _worker = Task.Run(() => Measure(queue, gauges));
                }

                _queue.Add(device);
            }
        }

        private static void Measure(BlockingCollection<MahrControl> queue, GaugeInterface gauges)
        {
            foreach (MahrControl device in queue.GetConsumingEnumerable())
            {
                try
                {
                    device.MahrDevice.LastReadout = gauges.Measure(device.MahrDevice.DeviceNo, device.Channel);
                }
                catch (Exception ex)
                {
                    Log.Error($"Mahr device {device.MahrDevice.DeviceNo}: no readout", ex);
                }
            }
        }

        /// <summary>Measures what is queued, then disconnects; the next use connects anew.</summary>
        public static void Cleanup()
        {
            lock (Sync)
            {
                _queue?.CompleteAdding();
                _worker?.Wait();
                _gauges?.Dispose();
                _queue = null;
                _worker = null;
                _gauges = null;
                _devices = null;
            }
        }
    }
}
