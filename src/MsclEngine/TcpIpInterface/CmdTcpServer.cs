using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MsclEngine.TcpIpInterface
{
    /// <summary>
    /// A TCP/IP server of the TCPIP SERVER commands: listens on a port and keeps every accepted
    /// connection under a key, its remote end point ("127.0.0.1:50123"). An empty key means the
    /// last accepted connection.
    /// </summary>
    public class CmdTcpServer : CmdTcpBase
    {
        private readonly ConcurrentDictionary<string, TcpClient> _sockets = new ConcurrentDictionary<string, TcpClient>();
        private readonly BlockingCollection<string> _accepted = new BlockingCollection<string>();
        private TcpListener _listener;
        private ISynchronizeInvoke _sync;
        private string _lastKey;

        /// <summary>
        /// When set, the macro file run (MACRO EXEC with the socket key and the message) for
        /// everything a connection accepted from then on receives; RECEIVE then gets nothing of it.
        /// </summary>
        public string Macro { get; set; }

        /// <summary>Listens on <paramref name="port"/> and accepts connections in the background; callbacks run on the thread of <paramref name="sync"/>.</summary>
        public void Init(int port, Encoding encoding, ISynchronizeInvoke sync)
        {
            Shutdown();
            Encoding = encoding;
            _sync = sync;
            var listener = _listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient socket = listener.AcceptTcpClient();
                        string key = socket.Client.RemoteEndPoint.ToString();
                        _sockets[key] = socket;
                        _lastKey = key;
                        if (!string.IsNullOrEmpty(Macro))
                            ReceiveEndles(socket, Macro, _sync, key);
                        _accepted.Add(key);
                    }
                }
                catch (Exception ex)
                {
                    // Shutdown stops the listener, which ends the wait here.
                    Mscl.Logger?.Info($"TCP/IP server on port {port} stopped accepting: {ex.Message}");
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Listens on <paramref name="port"/> (if not yet) and returns the key of the next accepted connection, waiting at most ReceiveTimeOut.</summary>
        public string ListenAndAccept(int port)
        {
            if (_listener == null || ((IPEndPoint)_listener.LocalEndpoint).Port != port)
                Init(port, Encoding, _sync);
            if (!_accepted.TryTake(out string key, ReceiveTimeOut == 0 ? Timeout.Infinite : ReceiveTimeOut))
                throw new TimeoutException($"No connection on port {port} within {ReceiveTimeOut} ms.");
            return key;
        }

        public void Send(string key, string value) => Send(Socket(key), value);

        public void Send(string key, int value) => Send(Socket(key), value);

        public string ReceiveString(string key, int length) => ReceiveString(Socket(key), length);

        public int ReceiveInt(string key) => ReceiveInt(Socket(key));

        /// <summary>Stops listening and closes every connection.</summary>
        public void Shutdown()
        {
            _listener?.Stop();
            _listener = null;
            foreach (string key in _sockets.Keys)
            {
                if (_sockets.TryRemove(key, out TcpClient socket))
                    socket.Close();
            }
            while (_accepted.TryTake(out _))
            {
            }
        }

        private TcpClient Socket(string key) => _sockets[string.IsNullOrEmpty(key) ? _lastKey : key];
    }
}
