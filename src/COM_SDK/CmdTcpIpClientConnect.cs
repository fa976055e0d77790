using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using MsclEngine.TcpIpInterface;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// TCPIP client connect
    /// </summary>
    public class CmdSYBETROTcpIpClientConnect : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientConnect"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientConnect() : base("SYBETRO TCPIP CLIENT CONNECT", "Connect to Server")
        {
        }

        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            // Uses host and port stored by the configure command, so configure must run first.
            client.Connect();
            return ECommandReturnCodes.CCRC_eOK;
        }
    }

    /// <summary>
    /// TCPIP client disconnect
    /// </summary>
    public class CmdSYBETROTcpIpClientDisconnect : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientDisconnect"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientDisconnect() : base("SYBETRO TCPIP CLIENT DISCONNECT", "Disconnect from Server")
        {
        }

        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            // Passing true asks for a full disconnect; the client object stays configured for a
            // later connect.
            client.Disconnect(true);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
