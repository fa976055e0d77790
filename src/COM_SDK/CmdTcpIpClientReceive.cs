/*
 * Three client commands read data from the TCP client passed in by the base class: a string, a
 * 4-byte integer, or an endless series of strings where each one runs a callback macro. The first
 * two write their result to an output parameter. The endless variant hands the callback macro and
 * a hidden form to the client. Arguments start at index 1, as in the other client commands.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using MsclEngine.TcpIpInterface;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// TcpIpClient Receive
    /// </summary>
    public class CmdSYBETROTcpIpClientReceiveString : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientReceiveString"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientReceiveString() : base("SYBETRO TCPIP CLIENT RECEIVE", "Receives a string over TcpIp")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // Length defaults to 0, and the client decides how ReceiveString treats 0.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Length",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) {IntDefaultValue = 0}));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result",
                EParameterDirection.CPD_out, EParameterType.CPT_String)));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            var length = ComIO.In<MInt>(iIMComArgEnum, 1);
            // The received text is written to output index 2, after the length at index 1.
            var value = client.ReceiveString(length);
            ComIO.OutStr(iIMComArgEnum, 2, value);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }


    /// <summary>
    /// TcpIpClient Receive
    /// </summary>
    public class CmdSYBETROTcpIpClientReceiveInt : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientReceiveInt"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientReceiveInt() : base("SYBETRO TCPIP CLIENT RECEIVE INT", "Receives a integer (4 Byte) over TcpIp")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result",
                EParameterDirection.CPD_out, EParameterType.CPT_Int)));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            // Reads one integer and writes it to output index 1, the only parameter declared here.
            var value = client.ReceiveInt();
            ComIO.OutInt(iIMComArgEnum, 1, value);
            return ECommandReturnCodes.CCRC_eOK;
        }
    }


    /// <summary>
    /// TcpIpClient Receive endles
    /// </summary>
    public class CmdSYBETROTcpIpClientReceiveEndles : CmdSYBETROTcpIpClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROTcpIpClientReceiveEndles"/> class.
        /// </summary>
        public CmdSYBETROTcpIpClientReceiveEndles() : base("SYBETRO TCPIP CLIENT RECEIVE ENDLES", "Receives strings over TcpIp and runs the callback macro for each")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("CallbackMacro",
                EParameterDirection.CPD_in, EParameterType.CPT_String)));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes TryExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client)
        {
            // The name of the macro that is run for each received string.
            var cb = ComIO.In<MString>(iIMComArgEnum, 1);
            var form = new SYBETRO.Forms.UiSyncForm();
            // Showing and then at once hiding the form makes it create its window handle while it
            // stays off screen, before it is passed to ReceiveEndles.
            form.Show();
            form.Hide();
            // The command returns CCRC_eOK only once ReceiveEndles comes back.
            client.ReceiveEndles(cb, form);
            
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
