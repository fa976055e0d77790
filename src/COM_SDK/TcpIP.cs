/*
 * These macro commands drive TCP servers and clients held in static dictionaries keyed by the
 * InstanceKey string, parameter 0 of every command. The base class reads the key. The client or
 * server layer fetches the instance for that key, reads its ShowErrors flag, and runs the concrete
 * command. Failures there are logged at Error or Info level according to that flag and returned as
 * RC_ERROR. Server Configure is the step that initialises a server with port, encoding, UI form,
 * timeout and callback macro. Send, receive and Shutdown then act on the same key, addressing
 * connections by a socket key.
 */
using SYBETRO.Forms;
using SYBETRO.Tools.CommonTools;
using SYBETRO.Tools.LoggingSystem.DLog;
using MsclEngine;
using MsclEngine.COM;
using MsclEngine.TcpIpInterface;
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Concurrent;
using IMPluginLib;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Registers InstanceKey, default "0", ahead of every subclass parameter, so subclass arguments
    /// start at index 1.
    /// </summary>
    public abstract class CmdSYBETROTcpIp : CComCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private string _name;
        private string _desc;

        protected CmdSYBETROTcpIp(string name, string desc)
        {
            _name = name;
            _desc = desc;
        }

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo(_name, _desc);
            CommandInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("InstanceKey - Required if more than one TcpIp-Interface is used", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "0" }));

            InitInternal(CommandInfo);
        }

        protected abstract void InitInternal(CComCmdInfo cmdInfo);

        /// <summary>
        /// This outer catch always logs at Error level. It handles failures that happen before the
        /// client or server layer, which catches its own exceptions.
        /// </summary>
        protected override IMPluginLib.ECommandReturnCodes ExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iImComArgEnum)
        {
            try
            {
                MString InstanceKey = ComIO.In<MString>(iImComArgEnum, 0);

                return TryExecuteInternal(iImComArgEnum, InstanceKey);
            }
            catch (Exception e)
            {
                Log.Error(e, "ExecuteInternal");

                return IMPluginLib.ECommandReturnCodes.RC_ERROR;
            }
        }

        protected abstract IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, string instanceKey);
        
    }

    public abstract class CmdSYBETROTcpIpClient : CmdSYBETROTcpIp
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared across all client commands, with entries obtained per InstanceKey through
        /// GetOrCreate.
        /// </summary>
        public static Dictionary<string, CmdTcpClient> Clients = new Dictionary<string, CmdTcpClient>();

        protected CmdSYBETROTcpIpClient(string name, string desc)
           : base(name, desc ?? "")
        {
        }

        /// <summary>
        /// The local showErrors starts as true, so a failure while fetching the client is logged as
        /// an error. After that, the flag read from the client decides whether a failure is logged
        /// at Error or Info level.
        /// </summary>
        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, string instanceKey)
        {
            bool showErrors = true;

            try
            {
                // The flag is copied here, before the command runs, so a command that changes
                // ShowErrors does not affect how its own failure is logged.
                CmdTcpClient client = Clients.GetOrCreate(instanceKey);

                showErrors = client.ShowErrors;

                return TryExecuteInternal(iIMComArgEnum, client);
            }
            catch (Exception e)
            {
                if (showErrors)
                {
                    Log.Error(e, "TryExecuteInternal");
                }
                else
                {
                    Log.Info(e, "TryExecuteInternal");
                }

                return IMPluginLib.ECommandReturnCodes.RC_ERROR;
            }
        }

        protected abstract IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpClient client);
    }

    public abstract class CmdSYBETROTcpIpServer: CmdSYBETROTcpIp
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared across all server commands. A server stays in this map after Shutdown and is
        /// reused by later commands with the same key.
        /// </summary>
        public static Dictionary<string, CmdTcpServer> Servers = new Dictionary<string, CmdTcpServer>();

        protected CmdSYBETROTcpIpServer(string name, string desc)
           : base(name, desc ?? "")
        {
        }
        
        /// <summary>
        /// Uses the same logging rule as the client layer. The server's ShowErrors value is read
        /// before the command runs, and a fetch failure is logged as an error.
        /// </summary>
        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, string instanceKey)
        {
            bool showErrors = true;

            try
            {
                CmdTcpServer server = Servers.GetOrCreate(instanceKey);

                showErrors = server.ShowErrors;

                return TryExecuteInternal(iIMComArgEnum, server);
            }
            catch (Exception e)
            {
                if (showErrors)
                {
                    Log.Error(e, "TryExecuteInternal");
                }
                else
                {
                    Log.Info(e, "TryExecuteInternal");
                }
                return IMPluginLib.ECommandReturnCodes.RC_ERROR;
            }
        }

        protected abstract IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server);
    }
    public class CmdSYBETROTcpIpServerConfigure : CmdSYBETROTcpIpServer
    {
        public CmdSYBETROTcpIpServerConfigure()
            : base("SYBETRO TCPIP SERVER CONFIGURE", "Configures a TcpIP Server")
        {
        }

        /// <summary>
        /// Arguments 1 to 5 are port, callback macro, encoding name, receive timeout and the
        /// ShowErrors switch, in this order.
        /// </summary>
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Port", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 12401 }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("CallbackMacro", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Encoding", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "ASCII" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ReadTimeout (0 - to wait inifinite, default 30 000ms)", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 30000 }));
            // Any nonzero value counts as "yes", so 2 behaves like 1.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ShowErrors (0:No 1:Yes )", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 1 }));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            MInt intPort = ComIO.In<MInt>(iIMComArgEnum, 1);
            MString strCallbackMacro = ComIO.In<MString>(iIMComArgEnum, 2);
            // The encoding name goes to Encoding.GetEncoding, which throws on an unknown name.
            // Init is not reached in that case, so RC_ERROR is returned.
            MString strEncodeing = ComIO.In<MString>(iIMComArgEnum, 3);
            MInt intReadTimeout = ComIO.In<MInt>(iIMComArgEnum, 4);
            MInt intShowErrors = ComIO.In<MInt>(iIMComArgEnum, 5);

            // The form is shown and immediately hidden, so it stays invisible while being passed
            // to Init.
            var ctrl = new UiSyncForm();
            ctrl.Show();
            ctrl.Hide();

            // This takes effect for later commands only. A failure in this call is still logged by
            // the setting read before it ran.
            server.ShowErrors = intShowErrors != 0;
            // ReceiveTimeOut and Macro are assigned only after Init returns, so an exception in
            // Init leaves both at their previous values.
            server.Init(intPort, Encoding.GetEncoding(strEncodeing), ctrl);
            server.ReceiveTimeOut = intReadTimeout;
            server.Macro = strCallbackMacro;

            return ECommandReturnCodes.RC_OK;
        }
    }

    public class CmdSYBETROTcpIpServerSend: CmdSYBETROTcpIpServer
    {
        public CmdSYBETROTcpIpServerSend()
            : base("SYBETRO TCPIP SERVER SEND", "Sends a string over TcpIp")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("SocketKey", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Value", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            // Argument 1 selects the connection within the server and argument 2 is the text to
            // send.
            MString strSocketKey = ComIO.In<MString>(iIMComArgEnum, 1);
            MString strSendString = ComIO.In<MString>(iIMComArgEnum, 2);

            server.Send(strSocketKey, strSendString);

            return ECommandReturnCodes.RC_OK;
        }
    }

    public class CmdSYBETROTcpIpServerSendInt: CmdSYBETROTcpIpServer
    {
        public CmdSYBETROTcpIpServerSendInt()
            : base("SYBETRO TCPIP SERVER SEND INT", "Sends a integer over TcpIp")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("SocketKey", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Value", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            MString strSocketKey = ComIO.In<MString>(iIMComArgEnum, 1);
            MInt intSendValue = ComIO.In<MInt>(iIMComArgEnum, 2);

            // The explicit int cast picks the integer overload of Send rather than the string one.
            server.Send(strSocketKey, (int)intSendValue);

            return ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROTcpIpServerReceiveString: CmdSYBETROTcpIpServer
    {
        public CmdSYBETROTcpIpServerReceiveString()
            : base("SYBETRO TCPIP SERVER RECEIVE", "Receives a string over TcpIp")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("SocketKey", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Length", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 0 }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result", IMPluginLib.EParameterDirection.PARAM_OUT, IMPluginLib.EParameterType.VT_BSTR)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            // The socket key and length come from arguments 1 and 2. The received text is written
            // to output argument 3.
            MString strSocketKey = ComIO.In<MString>(iIMComArgEnum, 1);
            MInt intRcvLength = ComIO.In<MInt>(iIMComArgEnum, 2);

            string result = server.ReceiveString(strSocketKey, intRcvLength);

            ComIO.OutStr(iIMComArgEnum, 3, result);

            return ECommandReturnCodes.RC_OK;
        }
    }

    public class CmdSYBETROTcpIpServerReceiveInt: CmdSYBETROTcpIpServer
    {
        public CmdSYBETROTcpIpServerReceiveInt()
            : base("SYBETRO TCPIP SERVER RECEIVE INT", "Receives a integer over TcpIp")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("SocketKey", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result", IMPluginLib.EParameterDirection.PARAM_OUT, IMPluginLib.EParameterType.VT_I4)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            MString strSocketKey = ComIO.In<MString>(iIMComArgEnum, 1);
            
            // Reads an integer from the connection chosen by the socket key and writes it to
            // output argument 2.
            int result = server.ReceiveInt(strSocketKey);

            ComIO.OutInt(iIMComArgEnum, 2, result);

            return ECommandReturnCodes.RC_OK;
        }
    }

    public class CmdSYBETROTcpIpServerShutdown: CmdSYBETROTcpIpServer
    {
        public CmdSYBETROTcpIpServerShutdown()
            : base("SYBETRO TCPIP SERVER SHUTDOWN", "Closes all connections and stops listening")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, CmdTcpServer server)
        {
            // The server object stays in Servers after shutdown, so a later Configure with the
            // same key reinitialises the same instance.
            server.Shutdown();

            return ECommandReturnCodes.RC_OK;
        }
    }
}
