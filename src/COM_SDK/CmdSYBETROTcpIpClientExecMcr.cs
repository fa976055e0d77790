/*
 * Sends a macro string through the TCP client passed in by the base class, waits for the remote
 * reply and returns the reply as an output parameter. The command description requires the
 * connection to be configured first.
 */
using MsclEngine.COM;
using IMPluginLib;
using MsclEngine;
using MsclEngine.TcpIpInterface;
using System;
using SYBETRO.PW;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROTcpIpClientExecMcr : CmdSYBETROTcpIpClient
    {
        public CmdSYBETROTcpIpClientExecMcr() : base("SYBETRO TCPIP CLIENT MACRO_COMMAND", "Executes a macro on the client. The Connection must be configured before. Be aware of the timeout for long running commands.")
        {

        }


        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Macro as string",
                EParameterDirection.CPD_in, EParameterType.CPT_String)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result",
                EParameterDirection.CPD_out, EParameterType.CPT_String)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("TimeOut [s] (Default: 120 seconds)",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) {IntDefaultValue = 120}));
        }


        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            var macroAsString = ComIO.In<MString>(iIMComArgEnum, 1);
            // The timeout parameter is in seconds. The default TimeSpan(0, 0, 120) is two minutes,
            // and a value of 600 gives ten minutes.
            var timeOut = new TimeSpan(0, 0, ComIO.In<MInt>(iIMComArgEnum, 3));
            // The main window is passed along with the macro and the timeout, and the reply string
            // is written to output index 2.
            var result = client.SendAndReceiveRemoteCommand(macroAsString, timeOut, CPolyWorksBase.MainWindow);
            ComIO.OutStr(iIMComArgEnum,2,result);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
