/*
 * Two client commands each send one value through the TCP client passed in by the base class: a
 * string, or an integer that the description gives as 4 bytes. Each command declares one input
 * parameter and reads it at argument index 1. The command returns CCRC_eOK when Send returns
 * without throwing.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using MsclEngine.TcpIpInterface;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// TcpIpClient Send
    /// </summary>
    public class CmdSYBETROTcpIpClientSend : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientSend"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientSend() : base("SYBETRO TCPIP CLIENT SEND", "Sends a string over TcpIp")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Value",
                EParameterDirection.CPD_in, EParameterType.CPT_String)));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            var value = ComIO.In<MString>(iIMComArgEnum, 1);
            // The MString argument is handed to Send as it is.
            client.Send(value);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }


    /// <summary>
    /// TcpIpClient Send
    /// </summary>
    public class CmdSYBETROTcpIpClientSendInt : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientSendInt"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientSendInt() : base("SYBETRO TCPIP CLIENT SEND INT", "Sends a integer (4 Byte) over TcpIp")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Value",
                EParameterDirection.CPD_in, EParameterType.CPT_Int)));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            var value = ComIO.In<MInt>(iIMComArgEnum, 1);
            // The MInt argument is handed to Send, and the command description gives its size on
            // the wire as 4 bytes.
            client.Send(value);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
