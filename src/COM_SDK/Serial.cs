/*
 * These macro commands drive System.IO.Ports.SerialPort objects held in a static dictionary. The
 * integer InstanceIndex, parameter 0 of every command, is the dictionary key. The shared
 * ExecuteInternal looks up or creates the port for that index and hands it to the subclass's
 * TryExecuteInternal. Any exception becomes a logged RC_ERROR. Configure must run before Open,
 * because SerialPort rejects a PortName change on an open port. The data-received commands keep at
 * most one handler per port in a second static map, so the handler can be detached later.
 */
using SYBETRO.Tools.LoggingSystem.DLog;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.IO.Ports;


namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Its InitInternal adds InstanceIndex before calling the subclass overload, so every subclass
    /// parameter starts at argument index 1.
    /// </summary>
    public abstract class CmdSYBETROSerialPort : CComCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by all command instances and all indexes. GetPort adds entries lazily, and
        /// nothing in these commands removes them.
        /// </summary>
        public static Dictionary<int, SerialPort> SerialPorts = new Dictionary<int, SerialPort>();
        /// <summary>
        /// Remembers the single handler attached to each port, because a lambda subscription can
        /// only be removed with the same delegate instance.
        /// </summary>
        public static Dictionary<SerialPort, SerialDataReceivedEventHandler> SerialPortDataReceivedMacro = new Dictionary<SerialPort, SerialDataReceivedEventHandler>();

        private string _name;
        private string _desc;

        /// <summary>
        /// The first call with a given index, say 3, stores a new SerialPort that still has default
        /// settings. Every later call with 3 returns that same object, whatever state it is in.
        /// </summary>
        public static SerialPort GetPort(int Index)
        {
            SerialPort port;

            if (!SerialPorts.TryGetValue(Index, out port))
            {
                port = new SerialPort();

                SerialPorts.Add(Index, port);
            }


            return port;
        }

        protected CmdSYBETROSerialPort(string name, string desc)
        {
            _name = name;
            _desc = desc;
        }

        /// <summary>
        /// The order matters because ComIO reads arguments by position. The base parameter must be
        /// registered before the subclass appends its own.
        /// </summary>
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo(_name, _desc);
            CommandInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("InstanceIndex - Required if more than one SerialPort-Interface is used", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 0 }));

            InitInternal(CommandInfo);
        }

        protected abstract void InitInternal(CComCmdInfo cmdInfo);

        /// <summary>
        /// Failures such as an unknown port name, a read timeout or a bad enum text are logged here
        /// and returned as RC_ERROR instead of propagating to the caller.
        /// </summary>
        protected override IMPluginLib.ECommandReturnCodes ExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iImComArgEnum)
        {
            try
            {
                // Even Open or Close on an index that was never configured succeeds in getting a
                // port, because GetPort creates one on demand.
                SerialPort port = GetPort(ComIO.In<MInt>(iImComArgEnum, 0));

                return TryExecuteInternal(iImComArgEnum, port);
            }
            catch (Exception e)
            {
                Log.Error(e, "ExecuteInternal");

                return IMPluginLib.ECommandReturnCodes.RC_ERROR;
            }
        }

        protected abstract IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port);

        /// <summary>
        /// Does nothing when no handler is recorded for the port. Otherwise it unsubscribes the
        /// handler and drops the map entry together.
        /// </summary>
        public static void RemoveSerialDataReceivedEventHandlers(SerialPort port)
        {
            if (SerialPortDataReceivedMacro.TryGetValue(port, out SerialDataReceivedEventHandler receivedHandler))
            {
                port.DataReceived -= receivedHandler;

                SerialPortDataReceivedMacro.Remove(port);
            }
        }

        /// <summary>
        /// Detaching any earlier handler first keeps Add from meeting a duplicate key. As a result,
        /// each registration replaces the previous macro rather than stacking a second one.
        /// </summary>
        public static void SetSerialDataReceivedEventHandler(SerialPort port, SerialDataReceivedEventHandler handler)
        {
            RemoveSerialDataReceivedEventHandlers(port);

            SerialPortDataReceivedMacro.Add(port, handler);

            port.DataReceived += handler;
        }
    }
    /// <summary>
    /// Applies port name, baud rate, parity, handshake and optionally the read timeout to the port
    /// for the given index. The new values take effect for the next Open.
    /// </summary>
    public class CmdSYBETROSerialPortConfigure : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortConfigure() 
            : base("SYBETRO SERIAL_PORT CONFIGURE", "Configures the SerialPort-Interface")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // These parameters get argument indexes 1 to 5 in the order they are added here, which
            // TryExecuteInternal relies on.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("PortName", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR) { StringDefaultValue = "COM1" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("BaudRate", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 9600 }));

            var paramInfo = new CComCmdParamInfo("Parity", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR);
            {
                // Only three of the Parity names are offered, comma-separated. Other Parity values
                // would still pass Enum.Parse if typed in.
                paramInfo.PossibleValues = Parity.None.ToString() + "," + Parity.Even.ToString() + "," + Parity.Odd.ToString();
                paramInfo.StringDefaultValue = Parity.None.ToString();
            }
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(paramInfo));

            paramInfo = new CComCmdParamInfo("Handshake", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR);
            {
                paramInfo.PossibleValues = Handshake.None.ToString() + "," + Handshake.RequestToSend.ToString() + "," + Handshake.XOnXOff.ToString();
                paramInfo.StringDefaultValue = Handshake.None.ToString();
            }
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(paramInfo));

            // Zero acts as "keep the current timeout" rather than "no timeout".
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ReadTimeout (Default 0 - used to not change the current setting)", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_I4) { IntDefaultValue = 0 }));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            MString strPortName = ComIO.In<MString>(iIMComArgEnum, 1);
            MInt intBaudRate = ComIO.In<MInt>(iIMComArgEnum, 2);
            MString strParity = ComIO.In<MString>(iIMComArgEnum, 3);
            MString strHandshake = ComIO.In<MString>(iIMComArgEnum, 4);
            MInt intReadTimeout = ComIO.In<MInt>(iIMComArgEnum, 5);

            // Setting PortName on an open port throws, so the command fails if Open was already
            // run for this index.
            port.PortName = strPortName;
            port.BaudRate = intBaudRate;
            // Enum.Parse matches names case-sensitively and throws on unknown text. PortName and
            // BaudRate have already been assigned by then, so a failed call can leave the port
            // partly reconfigured.
            port.Parity = (Parity) Enum.Parse(typeof(Parity), strParity);
            port.Handshake = (Handshake)Enum.Parse(typeof(Handshake), strHandshake);
            // Only positive values are applied. For example, 500 sets a 500 ms timeout, while 0 or
            // a negative value leaves the port's existing ReadTimeout untouched.
            if (intReadTimeout > 0)
            {
                port.ReadTimeout = intReadTimeout;
            }

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortOpen : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortOpen()
            : base("SYBETRO SERIAL_PORT OPEN", "Opens the SerialPort-Interface")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            // Opens with whatever settings the port holds, which are the SerialPort defaults if
            // Configure never ran for this index.
            port.Open();

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortClose : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortClose()
            : base("SYBETRO SERIAL_PORT CLOSE", "Closes the SerialPort-Interface")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            // The port object stays in SerialPorts after closing, so the same index can be
            // configured and opened again.
            port.Close();

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortWrite : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortWrite()
            : base("SYBETRO SERIAL_PORT WRITE", "Writes a string to the serial port")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Value", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            MString strValue = ComIO.In<MString>(iIMComArgEnum, 1);

            // The string is encoded with the port's Encoding. Writing to a port that is not open
            // throws, and the base class reports that as RC_ERROR.
            port.Write(strValue);

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortReadTo : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortReadTo()
            : base("SYBETRO SERIAL_PORT READ TO", "Reads a string up to the specified value in the input buffer")
        {

        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ReadToValue", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result", IMPluginLib.EParameterDirection.PARAM_OUT, IMPluginLib.EParameterType.VT_BSTR)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            MString strReadToValue = ComIO.In<MString>(iIMComArgEnum, 1);

            // Blocks until the delimiter arrives or ReadTimeout expires, and a timeout throws,
            // giving RC_ERROR. With "OK\r\nX" buffered and "\r\n" as the value, the result is "OK"
            // and "X" stays buffered.
            string strResult = port.ReadTo(strReadToValue);

            ComIO.OutStr(iIMComArgEnum, 2, strResult);

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortReadExisting : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortReadExisting()
            : base("SYBETRO SERIAL_PORT READ EXISTING", "Reads the current data in the input buffer")
        {

        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Result", IMPluginLib.EParameterDirection.PARAM_OUT, IMPluginLib.EParameterType.VT_BSTR)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            // Does not wait for data. The output is an empty string when the input buffer holds
            // nothing.
            var existing = port.ReadExisting();
            
            ComIO.OutStr(iIMComArgEnum, 1, existing);

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortRegisterEvent : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortRegisterEvent()
            : base("SYBETRO SERIAL_PORT DATA_RECEIVED REGISTER", "Registers a Makro that will be called when data was received from the serial port")
        {

        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Macro - Macro that will be executed when data was received", IMPluginLib.EParameterDirection.PARAM_IN, IMPluginLib.EParameterType.VT_BSTR)));
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            MString macro = ComIO.In<MString>(iIMComArgEnum, 1);

            // The lambda captures this call's macro name. SerialPort raises DataReceived on a
            // secondary thread, so the macro executes on that thread rather than the caller's.
            SetSerialDataReceivedEventHandler(port, (object sender, SerialDataReceivedEventArgs args) =>
            {
                // Only character events trigger the macro. Eof notifications are ignored.
                if (args.EventType == SerialData.Chars)
                {
                    Command.MacroExec(macro).Execute();
                }
            });
            
            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
    public class CmdSYBETROSerialPortUnRegisterEvent : CmdSYBETROSerialPort
    {
        public CmdSYBETROSerialPortUnRegisterEvent()
            : base("SYBETRO SERIAL_PORT DATA_RECEIVED UNREGISTER", "Removes all Macros that are registered to the DataReceived Event")
        {

        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        protected override IMPluginLib.ECommandReturnCodes TryExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum, SerialPort port)
        {
            // Detaches whichever macro is currently registered for this index, if any. The port
            // stays open and stays in the dictionary.
            RemoveSerialDataReceivedEventHandlers(port);

            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
}
