using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MsclEngine.TcpIpInterface
{
    /// <summary>
    /// What the TCP/IP client and server share: their settings and the reading and writing of one
    /// connection. Integers go as 4 bytes in network byte order (big-endian).
    /// </summary>
    public abstract class CmdTcpBase
    {
        /// <summary>Failures are logged as errors (else as info); read by the TCPIP commands.</summary>
        public bool ShowErrors { get; set; } = true;

        /// <summary>Milliseconds a receive waits for data; 0 waits without limit.</summary>
        public int ReceiveTimeOut { get; set; } = 30000;

        protected Encoding Encoding { get; set; } = Encoding.ASCII;

        protected void Send(TcpClient socket, string value)
        {
            byte[] bytes = Encoding.GetBytes(value ?? "");
            socket.GetStream().Write(bytes, 0, bytes.Length);
        }

        protected static void Send(TcpClient socket, int value) =>
            socket.GetStream().Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 0, 4);

        /// <summary>Exactly <paramref name="length"/> bytes, or with 0 what one read brings (at least one byte).</summary>
        protected string ReceiveString(TcpClient socket, int length)
        {
            socket.ReceiveTimeout = ReceiveTimeOut;
            return length > 0 ? Encoding.GetString(ReadExactly(socket.GetStream(), length)) : ReadAvailable(socket);
        }

        private string ReadAvailable(TcpClient socket)
        {
            var buffer = new byte[socket.ReceiveBufferSize];
            int read = socket.GetStream().Read(buffer, 0, buffer.Length);
            if (read == 0)
                throw new IOException("The connection was closed by the peer.");
            return Encoding.GetString(buffer, 0, read);
        }

        protected int ReceiveInt(TcpClient socket)
        {
            socket.ReceiveTimeout = ReceiveTimeOut;
            return ReadInt(socket.GetStream());
        }

        /// <summary>
        /// Receives on a background thread, without time limit, until the connection ends; every message runs the macro
        /// file <paramref name="macro"/> (MACRO EXEC) with <paramref name="args"/> and the message as
        /// arguments, on the thread of <paramref name="sync"/>.
        /// </summary>
        protected void ReceiveEndles(TcpClient socket, string macro, ISynchronizeInvoke sync, params object[] args)
        {
            new Thread(() =>
            {
                try
                {
                    socket.ReceiveTimeout = 0;
                    while (true)
                    {
                        string message = ReadAvailable(socket);
                        sync.BeginInvoke(new Action(() => Command.MacroExecExt(macro, args.Append(message).ToList()).Execute()), null);
                    }
                }
                catch (Exception ex)
                {
                    Mscl.Logger?.Info($"TCP/IP receive loop for {macro} ended: {ex.Message}");
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>A frame of the remote-macro exchange: its length (-1: no text, a failure), then the text in UTF-8.</summary>
        internal static void WriteFrame(Stream stream, string text)
        {
            byte[] bytes = text == null ? new byte[0] : Encoding.UTF8.GetBytes(text);
            stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(text == null ? -1 : bytes.Length)), 0, 4);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The text of the next frame; null for a failure frame.</summary>
        internal static string ReadFrame(Stream stream)
        {
            int length = ReadInt(stream);
            return length < 0 ? null : Encoding.UTF8.GetString(ReadExactly(stream, length));
        }

        private static int ReadInt(Stream stream) => IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ReadExactly(stream, 4), 0));

        private static byte[] ReadExactly(Stream stream, int length)
        {
            var bytes = new byte[length];
            for (int done = 0, read; done < length; done += read)
            {
                read = stream.Read(bytes, done, length - done);
                if (read == 0)
                    throw new IOException("The connection was closed by the peer.");
            }
            return bytes;
        }
    }
}
