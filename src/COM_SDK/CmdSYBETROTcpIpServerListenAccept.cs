/*
 * A test command that makes the TCP server listen on a port, accept a connection and return a key
 * string for the accepted socket.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using MsclEngine.TcpIpInterface;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// TCPIP server listen
    /// </summary>
    public class CmdSYBETROTcpIpServerListenAccept : CmdSYBETROTcpIpServer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpServerListenAccept"/> class.
        /// </summary>
        public CmdSYBETROTcpIpServerListenAccept() : base("SYBETRO TCPIP SERVER ACCEPT", "ONLY FOR TEST PURPOSE")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Port",
                EParameterDirection.CPD_in, EParameterType.CPT_Int)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("SocketKey",
                EParameterDirection.CPD_out, EParameterType.CPT_String)));
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            var port = ComIO.In<MInt>(iIMComArgEnum, 1);
            // The port is read from index 1, and the key returned by ListenAndAccept is written to
            // output index 2, matching the two declared parameters.
            var socketKey = server.ListenAndAccept(port);
            ComIO.OutStr(iIMComArgEnum, 2, socketKey);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
