/*
 * Configures the TCP client that the base class passes in, setting the host, port, text encoding,
 * read timeout and whether errors are shown. The command only stores these settings. Connecting is
 * done by the separate CONNECT command of the same client family.
 */
using System.Text;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using MsclEngine.TcpIpInterface;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// TcpIpClient configure
    /// </summary>
    public class CmdSYBETROTcpIpClientConfigure : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientConfigure"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientConfigure() : base("SYBETRO TCPIP CLIENT CONFIGURE", "Configures a TcpIP Client")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // The defaults target the local machine on port 12401 with ASCII text, a 30000 ms read
            // timeout and errors shown.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Host",
                EParameterDirection.CPD_in, EParameterType.CPT_String) {StringDefaultValue = "127.0.0.1"}));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Port",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) {IntDefaultValue = 12401}));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Encoding",
                EParameterDirection.CPD_in, EParameterType.CPT_String) {StringDefaultValue = "ASCII"}));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo(
                "ReadTimeout (0 - to wait inifinite, default 30 000ms)",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) {IntDefaultValue = 30000}));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ShowErrors (0:No 1:Yes )",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) { IntDefaultValue = 1 }));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            // The declared parameters are read from argument index 1 onward: host at 1, port at 2,
            // encoding at 3, timeout at 4 and show errors at 5.
            var host = ComIO.In<MString>(iIMComArgEnum, 1);
            var port = ComIO.In<MInt>(iIMComArgEnum, 2);
            var encoding = ComIO.In<MString>(iIMComArgEnum, 3);
            var readTimeout = ComIO.In<MInt>(iIMComArgEnum, 4);
            var showErrors = ComIO.In<MInt>(iIMComArgEnum, 5);
            // Any nonzero value turns error display on, and 0 turns it off.
            client.ShowErrors = showErrors!=0;
            // Encoding.GetEncoding throws for an unknown encoding name, so in that case Init is
            // never reached.
            client.Init(host, port, Encoding.GetEncoding(encoding));
            // The timeout is passed through as given. With the default of 30000, the label reads
            // it as 30 seconds, and it gives 0 as waiting without limit.
            client.ReceiveTimeOut = readTimeout;
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
