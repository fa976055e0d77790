/*
 * Exercises the SYBETRO TCPIP CLIENT and SERVER macro commands against real sockets on the
 * loopback address. Peers written in the test use the framing the commands are checked against:
 * ASCII text with no length prefix, and ints as 4 bytes in network order, through Write and Read.
 * Each test takes a port from FreePort, runs the commands through the host in one batch, and
 * counts "-> ECRC_OK (0)" lines to see that every command succeeded. The callback test pumps
 * messages itself. The remote-macro tests have the server started from the configuration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolyWorks;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The TCPIP CLIENT and SERVER commands with peers on 127.0.0.1, and the remote-macro server.</summary>
    public class TcpIpTests
    {
        /// <summary>
        /// Binding port 0 lets the system choose an unused port, which is read back before the
        /// listener is released for the test to use.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static void Write(NetworkStream s, string text, int? value = null)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            if (value.HasValue)
                bytes = bytes.Concat(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value.Value))).ToArray();
            s.Write(bytes, 0, bytes.Length);
        }

        /// <summary>A string of <paramref name="length"/> bytes and a 4-byte int, as the peer reads them.</summary>
        static string Read(NetworkStream s, int length)
        {
            // The reader is not disposed, since disposing it would close the stream. ReadBytes
            // waits for length bytes, and ReadInt32 takes the next 4 bytes, which
            // NetworkToHostOrder turns back from network order.
            var r = new BinaryReader(s);
            return Encoding.ASCII.GetString(r.ReadBytes(length)) + " " + IPAddress.NetworkToHostOrder(r.ReadInt32());
        }

        [Fact]
        public async Task ClientExchangesStringsAndIntsWithAPeer()
        {
            var host = Host.Start();
            int port = FreePort();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            try
            {
                // The peer reads "hello" and the int, answers "world" and 7, then reads once more.
                // A result of 0 bytes shows that the client closed the connection on DISCONNECT.
                var peer = Task.Run(() =>
                {
                    using (var c = listener.AcceptTcpClient())
                    {
                        c.ReceiveTimeout = 5000;
                        string got = Read(c.GetStream(), 5);
                        Write(c.GetStream(), "world", 7);
                        return got + " / read after DISCONNECT: " + c.GetStream().Read(new byte[1], 0, 1);
                    }
                });
                // Seven commands, each expected to end in ECRC_OK. 258 goes out as 00 00 01 02,
                // and RECEIVE takes exactly 5 bytes into tcp_s.
                string printed = host.Run($@"SYBETRO TCPIP CLIENT CONFIGURE ( ""t1"", ""127.0.0.1"", {port}, ""ASCII"", 5000, 1 )
SYBETRO TCPIP CLIENT CONNECT ( ""t1"" )
SYBETRO TCPIP CLIENT SEND ( ""t1"", ""hello"" )
SYBETRO TCPIP CLIENT SEND INT ( ""t1"", 258 )
SYBETRO TCPIP CLIENT RECEIVE ( ""t1"", 5, tcp_s )
SYBETRO TCPIP CLIENT RECEIVE INT ( ""t1"", tcp_i )
SYBETRO TCPIP CLIENT DISCONNECT ( ""t1"" )");

                // Fails after 5 s instead of hanging if the peer never finishes.
                Assert.Same(peer, await Task.WhenAny(peer, Task.Delay(5000)));
                Assert.Equal("hello 258 / read after DISCONNECT: 0", await peer);
                Assert.Equal(7, printed.Split('\n').Count(l => l.EndsWith("-> ECRC_OK (0)")));
                Assert.Equal("world", host.Variable("tcp_s").Single());
                Assert.Equal("7", host.Variable("tcp_i").Single());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ServerAcceptsAClientAndExchangesStringsAndInts()
        {
            var host = Host.Start();
            int port = FreePort();
            // The server must be listening once CONFIGURE returns, because the client below
            // connects before ACCEPT runs.
            host.Run($@"SYBETRO TCPIP SERVER CONFIGURE ( ""t3"", {port}, """", ""ASCII"", 5000, 1 )");
            using (var client = new TcpClient("127.0.0.1", port))
            {
                client.ReceiveTimeout = 5000;
                Write(client.GetStream(), "ping", 5);
                // ACCEPT stores the client's end point as "address:port" in tcp_key, and the
                // following commands pass it as $tcp_key. SEND INT with an empty key still reaches
                // this client, as "pong 9" shows.
                string printed = host.Run($@"SYBETRO TCPIP SERVER ACCEPT ( ""t3"", {port}, tcp_key )
SYBETRO TCPIP SERVER RECEIVE ( ""t3"", $tcp_key, 4, tcp_r )
SYBETRO TCPIP SERVER RECEIVE INT ( ""t3"", $tcp_key, tcp_n )
SYBETRO TCPIP SERVER SEND ( ""t3"", $tcp_key, ""pong"" )
SYBETRO TCPIP SERVER SEND INT ( ""t3"", """", 9 )
SYBETRO TCPIP SERVER SHUTDOWN ( ""t3"" )");

                Assert.Equal(6, printed.Split('\n').Count(l => l.EndsWith("-> ECRC_OK (0)")));
                Assert.Equal(client.Client.LocalEndPoint.ToString(), host.Variable("tcp_key").Single());
                Assert.Equal("ping", host.Variable("tcp_r").Single());
                Assert.Equal("5", host.Variable("tcp_n").Single());
                Assert.Equal("pong 9", Read(client.GetStream(), 4));
                Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1)); // closed by SHUTDOWN
            }
        }

        [Fact]
        public void ReceivedMessagesRunTheCallbackMacrosOnTheUiThread()
        {
            var host = Host.Start();
            // Two ports: one for a peer that the client connects to, one for the server's own
            // listener.
            int port = FreePort(), serverPort = FreePort();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            try
            {
                host.Run($@"SYBETRO TCPIP CLIENT CONFIGURE ( ""t2"", ""127.0.0.1"", {port}, ""ASCII"", 5000, 1 )
SYBETRO TCPIP CLIENT CONNECT ( ""t2"" )
SYBETRO TCPIP CLIENT RECEIVE ENDLES ( ""t2"", ""/cb/client.mscl"" )
SYBETRO TCPIP SERVER CONFIGURE ( ""t2"", {serverPort}, ""/cb/server.mscl"", ""ASCII"", 5000, 1 )");
                using (var peer = listener.AcceptTcpClient())
                using (var client = new TcpClient("127.0.0.1", serverPort))
                {
                    Write(peer.GetStream(), "tick");
                    Write(client.GetStream(), "tock");
                    // The server callback gets the sender's end point and the text, while the
                    // client callback gets only the text.
                    string serverCall = $@"MACRO EXEC ( ""/cb/server.mscl"", ""{client.Client.LocalEndPoint}"", ""tock"" )";
                    // Polls for up to 5 s until both MACRO EXEC lines have been received.
                    var watch = Stopwatch.StartNew();
                    Func<bool> done = () => host.Received.Any(r => r.Text == @"MACRO EXEC ( ""/cb/client.mscl"", ""tick"" )")
                                            && host.Received.Any(r => r.Text == serverCall);
                    // The callbacks wait for this thread, which created the forms, to pump its messages.
                    while (!done() && watch.ElapsedMilliseconds < 5000)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.True(done());
                }
                host.Run("SYBETRO TCPIP CLIENT DISCONNECT ( \"t2\" )\nSYBETRO TCPIP SERVER SHUTDOWN ( \"t2\" )");
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void MacroCommandRunsTheMacroOnTheRemoteMacroServerAndReturnsItsValue()
        {
            // The RuntimeMacroTests helper runs the lines in a separate host process with the
            // given file placed in its data folder. The configuration turns the remote-macro
            // server on at this port.
            int port = FreePort();
            // The server starts with the plug-in, as its configuration says; this host is also the client.
            string output = RuntimeMacroTests.StartPolyWorks($@"SYBETRO TCPIP CLIENT CONFIGURE ( ""t4"", ""127.0.0.1"", {port}, ""ASCII"", 5000, 1 )
SYBETRO TCPIP CLIENT MACRO_COMMAND ( ""t4"", ""PROJECT PROPERTIES NAME GET ( SYBETRO_RemoteMacroReturnValue )"", tcp_prj, 5 )",
                ("data/SYBETRO++/SYBETROConfig.xml", $"<SYBETROConfig><RemoteMacro><Active>true</Active><Port>{port}</Port></RemoteMacro></SYBETROConfig>"));

            // The server declares SYBETRO_RemoteMacroReturnValue before running the macro, which
            // fills it. Its value, the project name, comes back in tcp_prj.
            Assert.Contains("[Inspector] DECLARE SYBETRO_RemoteMacroReturnValue\n[Inspector] PROJECT PROPERTIES NAME GET ( SYBETRO_RemoteMacroReturnValue )", output);
            Assert.Contains("SYBETRO TCPIP CLIENT MACRO_COMMAND -> ECRC_OK (0)\n  tcp_prj = Project", output);
        }

        [Fact]
        public void MacroCommandFailsWhenTheRemoteMacroFails()
        {
            var host = Host.Start();
            int port = FreePort();
            // The shared configuration object is edited here, and its Active and Port are set back
            // in finally.
            var config = SYBETROConfig.Default.RemoteMacro;
            config.Active = true;
            config.Port = port;
            // The host fails any command whose text contains "FAILING MACRO", so the remote run
            // fails and MACRO_COMMAND reports an execution error.
            host.FailWhen = t => t.Text.Contains("FAILING MACRO");
            try
            {
                // This host was started before the configuration change, so the remote-macro
                // server is started here from the edited values.
                Base.InitRemoteMacro();
                string printed = host.Run($@"SYBETRO TCPIP CLIENT CONFIGURE ( ""t5"", ""127.0.0.1"", {port}, ""ASCII"", 5000, 1 )
SYBETRO TCPIP CLIENT MACRO_COMMAND ( ""t5"", ""FAILING MACRO"", tcp_res, 5 )");

                Assert.Contains("SYBETRO TCPIP CLIENT MACRO_COMMAND -> ECRC_GENERAL_EXECUTION_ERROR (1)", printed);
            }
            finally
            {
                host.FailWhen = null;
                config.Active = false;
                config.Port = 12401;
            }
        }

        [Fact]
        public void ReceiveFailsAfterTheReadTimeout()
        {
            var host = Host.Start();
            int port = FreePort();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            try
            {
                var watch = Stopwatch.StartNew();
                // A 300 ms timeout, and a RECEIVE of 0 bytes while the peer sends nothing. The
                // listener never accepts, yet CONNECT succeeds because the connection waits in the
                // listener's queue.
                string printed = host.Run($@"SYBETRO TCPIP CLIENT CONFIGURE ( ""t5"", ""127.0.0.1"", {port}, ""ASCII"", 300, 0 )
SYBETRO TCPIP CLIENT CONNECT ( ""t5"" )
SYBETRO TCPIP CLIENT RECEIVE ( ""t5"", 0, tcp_none )
SYBETRO TCPIP CLIENT DISCONNECT ( ""t5"" )");

                Assert.Contains("SYBETRO TCPIP CLIENT RECEIVE -> ECRC_GENERAL_EXECUTION_ERROR (1)", printed);
                // At least the 300 ms timeout, and well under 5 s.
                Assert.InRange(watch.ElapsedMilliseconds, 300, 5000);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
