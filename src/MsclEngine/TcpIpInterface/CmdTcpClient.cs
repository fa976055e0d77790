using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace MsclEngine.TcpIpInterface
{
    /// <summary>A TCP/IP client of the TCPIP CLIENT commands: configured once, then connected and used.</summary>
    public class CmdTcpClient : CmdTcpBase
    {
        private string _host;
        private int _port;
        private TcpClient _socket;

        public void Init(string host, int port, Encoding encoding)
        {
            _host = host;
            _port = port;
            Encoding = encoding;
        }

        /// <summary>Opens a new connection to the configured host and port (closing the one before).</summary>
        public void Connect()
        {
            Disconnect(false);
            _socket = new TcpClient();
            _socket.Connect(_host, _port);
        }

        /// <summary>Closes the connection; <paramref name="shutdown"/> first ends both directions in an orderly way.</summary>
        public void Disconnect(bool shutdown)
        {
            if (_socket == null)
                return;
            if (shutdown && _socket.Connected)
                _socket.Client.Shutdown(SocketShutdown.Both);
            _socket.Close();
            _socket = null;
        }

        public void Send(string value) => Send(_socket, value);

        public void Send(int value) => Send(_socket, value);

        public string ReceiveString(int length) => ReceiveString(_socket, length);

        public int ReceiveInt() => ReceiveInt(_socket);

        /// <summary>Runs the macro file <paramref name="macro"/> with each message received from now on, on the thread of <paramref name="sync"/>.</summary>
        public void ReceiveEndles(string macro, ISynchronizeInvoke sync) => ReceiveEndles(_socket, macro, sync);

        /// <summary>
        /// Has the remote-macro server at the configured host and port (another SYBETRO++, see
        /// SYBETRO.Base.InitRemoteMacro) run <paramref name="macro"/> and returns its
        /// SYBETRO_RemoteMacroReturnValue. Connects first when not connected; waits at most
        /// <paramref name="timeout"/>, blocking the thread of <paramref name="owner"/>.
        /// </summary>
        public string SendAndReceiveRemoteCommand(string macro, TimeSpan timeout, IWin32Window owner)
        {
            if (_socket == null || !_socket.Connected)
                Connect();
            _socket.ReceiveTimeout = (int)timeout.TotalMilliseconds;
            WriteFrame(_socket.GetStream(), macro);
            return ReadFrame(_socket.GetStream()) ?? throw new InvalidOperationException("The remote macro failed: " + macro);
        }
    }
}
