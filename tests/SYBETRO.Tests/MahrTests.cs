/*
 * Runs the gauge macro commands for devices 1 and 2 on a fresh host per test, with the readings
 * queued so that a device returns the reading at its channel's position. Measuring answers later
 * than the request, so tests poll for availability before they read a value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Mahr;
using PolyWorks;
using SYBETRO.MAHR;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The SYBETRO MAHR commands against the stand-in gauges 1 and 2 (readings by channel).</summary>
    public class MahrTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own host and the reset
        /// in the constructor.
        /// </summary>
        readonly Host host = Host.Start();

        public MahrTests()
        {
            SYBETROConfig.Default.Mahr.Devices = new List<int> { 1, 2 };
            // Channel n reads item n: device 1 keeps channel 1 and reads 1.25, and device 2 set to
            // channel 3 reads 3.75.
            GaugeInterface.NextReadings = new[] { 1.25, 2.5, 3.75 };
            MahrManager.Cleanup(); // as at unload: the next use connects the configured devices anew
        }

        /// <summary>Readouts arrive after MEASURE_REQUEST returns: asks until one is there (at most 5 s).</summary>
        string MeasureAndWait(int device)
        {
            host.Run("SYBETRO MAHR MEASURE_REQUEST ALL ( )");
            // Polls every 20 ms; on timeout the last answer is returned anyway, so a result of 0
            // means no value arrived within 5 s.
            for (DateTime until = DateTime.Now.AddSeconds(5); ; Thread.Sleep(20))
            {
                host.Run($"SYBETRO MAHR LAST_VALUE AVAILABLE ( {device}, a )");
                if (host.Variable("a")[0] == "1" || DateTime.Now > until)
                    return host.Variable("a")[0];
            }
        }

        [Fact]
        public void MeasureRequestAllReadsEveryDeviceOnItsChannel()
        {
            Assert.Contains("-> ECRC_OK (0)", host.Run("SYBETRO MAHR CHANNEL SET ( 2, 3 )"));

            // Waits on device 2 only; device 1 is read right after, on the expectation that the
            // same request read it too.
            Assert.Equal("1", MeasureAndWait(2));
            host.Run("SYBETRO MAHR LAST_VALUE GET ( 1, v1 )\nSYBETRO MAHR LAST_VALUE GET ( 2, v2 )");

            Assert.Equal(new[] { "1.25" }, host.Variable("v1"));
            Assert.Equal(new[] { "3.75" }, host.Variable("v2"));
        }

        [Fact]
        public void ResetLeavesNoValueToGet()
        {
            Assert.Equal("1", MeasureAndWait(1));

            host.Run("SYBETRO MAHR LAST_VALUE RESET ( 1 )\nSYBETRO MAHR LAST_VALUE AVAILABLE ( 1, a )");
            Assert.Equal(new[] { "0" }, host.Variable("a"));
            Assert.Contains("-> ECRC_GENERAL_EXECUTION_ERROR", host.Run("SYBETRO MAHR LAST_VALUE GET ( 1, v )"));
        }

        [Fact]
        public void ChannelOutsideOneToThreeIsRefused()
        {
            Assert.Contains("-> ECRC_INPUTERROR", host.Run("SYBETRO MAHR CHANNEL SET ( 1, 4 )"));

            MeasureAndWait(1);
            host.Run("SYBETRO MAHR LAST_VALUE GET ( 1, v )");
            Assert.Equal(new[] { "1.25" }, host.Variable("v")); // still channel 1
        }

        [Fact]
        public void UnknownDeviceFails() =>
            Assert.Contains("-> ECRC_GENERAL_EXECUTION_ERROR", host.Run("SYBETRO MAHR LAST_VALUE RESET ( 7 )"));
    }
}
