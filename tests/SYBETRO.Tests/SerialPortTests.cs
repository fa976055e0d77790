/*
 * Drives the SYBETRO SERIAL_PORT macro commands through a host from Host.Start, against an echoing
 * device that a bash script creates as a port file in a fresh temporary folder. WithDevice owns
 * the device process and its folder for the length of one test body. Each test uses its own port
 * number, from 1 to 4. The tests then read the static CmdSYBETROSerialPort state directly to check
 * whether a port is open and which handlers are registered. The DATA_RECEIVED test needs no device
 * and calls the registered handler by hand.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using PolyWorks;
using SyvoZo.COM_SDK;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The SERIAL_PORT commands against the stand-in device (stubs/SerialDevice, an echo on a pseudo-terminal).</summary>
    public class SerialPortTests
    {
        /// <summary>Starts the device on a port of its own, runs <paramref name="body"/> with the port name, then stops it.</summary>
        static void WithDevice(Action<string> body)
        {
            // A Guid-named folder keeps repeated or parallel runs from sharing one port path, and
            // the finally block deletes the whole folder.
            string dir = Path.Combine(Path.GetTempPath(), "sybetro-serial-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string port = Path.Combine(dir, "ttySYB");
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until it finds the script. The script path
            // given to bash is relative, so WorkingDirectory must be the folder found here.
            while (!File.Exists(Path.Combine(repo, "stubs/SerialDevice/device.sh")))
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            var device = Process.Start(new ProcessStartInfo("bash", $"stubs/SerialDevice/device.sh {port}") { UseShellExecute = false, WorkingDirectory = repo });
            try
            {
                // Polls up to 50 times at 100 ms each, which gives the device about 5 seconds to
                // create the port file before the assert below fails.
                for (int i = 0; i < 50 && !File.Exists(port); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(port), "the stand-in device (socat) did not start");
                body(port);
            }
            finally
            {
                // Kills the device only while it still runs, then waits up to 2 s for it to end
                // before its folder is deleted.
                if (!device.HasExited)
                    device.Kill();
                device.WaitForExit(2000);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ALineWrittenToTheDeviceIsReadBackToTheDelimiterAndThenAsItIs()
        {
            var host = Host.Start();
            WithDevice(port =>
            {
                // The device echoes "one;two;" back. READ TO consumes through the first ';' and
                // returns "one" without the delimiter. READ EXISTING then returns the rest,
                // "two;", unchanged.
                string printed = host.Run($"SYBETRO SERIAL_PORT CONFIGURE ( 1, \"{port}\", 19200, \"Even\", \"None\", 2000 )\n" +
                    "SYBETRO SERIAL_PORT OPEN ( 1 )\nSYBETRO SERIAL_PORT WRITE ( 1, \"one;two;\" )\n" +
                    "SYBETRO SERIAL_PORT READ TO ( 1, \";\", r )\nSYBETRO SERIAL_PORT READ EXISTING ( 1, e )\nSYBETRO SERIAL_PORT CLOSE ( 1 )");

                Assert.DoesNotContain("ERROR", printed);
                Assert.Equal(new[] { "one" }, host.Variable("r"));
                Assert.Equal(new[] { "two;" }, host.Variable("e"));
                // After CLOSE, the port object kept under number 1 is still reachable through
                // GetPort and reports IsOpen false.
                Assert.False(CmdSYBETROSerialPort.GetPort(1).IsOpen);
            });
        }

        [Fact]
        public void ReadToWithoutTheDelimiterTimesOutAsAnError()
        {
            var host = Host.Start();
            WithDevice(port =>
            {
                // The last CONFIGURE argument is the timeout, 300 ms here. Nothing is written to
                // the device, so no ';' ever arrives.
                host.Run($"SYBETRO SERIAL_PORT CONFIGURE ( 2, \"{port}\", 9600, \"None\", \"None\", 300 )\nSYBETRO SERIAL_PORT OPEN ( 2 )");
                var watch = Stopwatch.StartNew();

                string printed = host.Run("SYBETRO SERIAL_PORT READ TO ( 2, \";\", r )");

                Assert.Contains("READ TO -> ECRC_GENERAL_EXECUTION_ERROR", printed);
                // The lower bound sits just under the 300 ms timeout. The upper bound shows that
                // the read gave up instead of waiting on.
                Assert.InRange(watch.ElapsedMilliseconds, 250, 5000);
                host.Run("SYBETRO SERIAL_PORT CLOSE ( 2 )");
            });
        }

        [Fact]
        public void AParityNameMustMatchInCase()
        {
            // No device is needed here. "none" differs from the accepted "None" only in case, and
            // CONFIGURE answers it with an execution error.
            string printed = Host.Start().Run("SYBETRO SERIAL_PORT CONFIGURE ( 3, \"/dev/ttyS9\", 9600, \"none\", \"None\", 0 )");

            Assert.Contains("CONFIGURE -> ECRC_GENERAL_EXECUTION_ERROR", printed);
        }

        /// <summary>Mono never raises DataReceived: the handler REGISTER attaches is called here as the port would.</summary>
        [Fact]
        public void DataReceivedRunsTheRegisteredMacroForCharactersUntilUnregistered()
        {
            var host = Host.Start();
            host.Run("SYBETRO SERIAL_PORT DATA_RECEIVED REGISTER ( 4, \"C:\\macros\\on_data.pwmacro\" )");
            SerialPort port = CmdSYBETROSerialPort.GetPort(4);
            var handler = CmdSYBETROSerialPort.SerialPortDataReceivedMacro[port];
            // SerialDataReceivedEventArgs has no public constructor, so the event arguments are
            // built through reflection from its non-public instance constructor that takes the
            // SerialData kind.
            SerialDataReceivedEventArgs Args(SerialData kind) => (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { kind }, null);
            // Drops what the host received during REGISTER, so the Single assertion below sees
            // only what the handler sends.
            host.Clear();

            // Eof comes first and Chars second. Because exactly one MACRO EXEC is received, the
            // handler ran the macro only for Chars.
            handler(port, Args(SerialData.Eof));
            handler(port, Args(SerialData.Chars));

            Assert.Equal("MACRO EXEC ( \"C:\\macros\\on_data.pwmacro\" )", host.Received.Single().Text.Trim());
            Assert.Contains("-> ECRC_OK", host.Run("SYBETRO SERIAL_PORT DATA_RECEIVED UNREGISTER ( 4 )"));
            // UNREGISTER removes the port's entry from the handler table entirely.
            Assert.False(CmdSYBETROSerialPort.SerialPortDataReceivedMacro.ContainsKey(port));
        }
    }
}
