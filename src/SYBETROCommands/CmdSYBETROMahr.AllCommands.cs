/*
 * Defines the MAHR commands exposed through the command interface: queueing a measurement on every
 * registered device, clearing, testing and reading a device's last readout, and selecting its
 * channel. Each command declares its parameters in InitInternal and reads them by position in
 * ExecuteInternal, with inputs at index 0 (and 1) and any output written back at index 1. All
 * device state is reached through MahrManager. The reset, availability and get commands share the
 * same LastReadout, so a caller can test availability first and avoid the exception the get
 * command throws.
 */
using System;
using IMPluginLib;
using SyvoZo.COM_SDK;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO.Tools;
using SYBETRO.PW;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using SYBETRO.MAHR;
using SYBETRO;
using SYBETRO.Properties;
using SYBETRO.Tools.LoggingSystem;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROMahrMeasureNowAll : MahrCommand
    {
        public CmdSYBETROMahrMeasureNowAll() : base("SYBETRO MAHR MEASURE_REQUEST ALL", "Queue measurement for all registered MAHR devices")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.MenuLocationSet(Res.plgMahrMeasureAll);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Queues one request per registered device, keyed by its DeviceNo; with no devices the
            // loop does nothing and the command still reports OK.
            foreach (MahrControl device in MahrManager.Devices)
            {
                MahrManager.QueueMeasurement(device.MahrDevice.DeviceNo);
            }

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    public class CmdSYBETROMahrLastValueReset : MahrCommand
    {
        public CmdSYBETROMahrLastValueReset() : base("SYBETRO MAHR LAST_VALUE RESET", "Reset last read value")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Device ID (address)", EParameterDirection.PARAM_DIRECTION_IN, EParameterType.PARAM_TYPE_INT)));
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Input parameters
            int deviceId = ComIO.In<MInt>(iIMComArgEnum, 0);

            var device = MahrManager.GetDevice(deviceId);
            // Clearing the nullable readout makes LAST_VALUE AVAILABLE report 0 and LAST_VALUE GET
            // throw until LastReadout holds a value again.
            device.MahrDevice.LastReadout = null;

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    public class CmdSYBETROMahrLastValueAvailable : MahrCommand
    {
        public CmdSYBETROMahrLastValueAvailable() : base("SYBETRO MAHR LAST_VALUE AVAILABLE", "Returns 1 if a value is available. Else 0")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Device ID (address)", EParameterDirection.PARAM_DIRECTION_IN, EParameterType.PARAM_TYPE_INT)));
            cmdInfo.CreateParam("Value available", EParameterDirection.PARAM_DIRECTION_OUT, EParameterType.PARAM_TYPE_INT);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Input parameters
            int deviceId = ComIO.In<MInt>(iIMComArgEnum, 0);

            // Output parameters
            MInt isAvailable = ComIO.Out<MInt>(iIMComArgEnum);

            MahrControl device = MahrManager.GetDevice(deviceId);
            // Maps presence of a readout to 1 and absence to 0, so 0 means no value has been
            // stored since the last reset.
            isAvailable.Value = device.MahrDevice.LastReadout.HasValue ? 1 : 0;
            // Index 1 is the output slot declared second in InitInternal, after the device id
            // input at index 0.
            isAvailable.Write(iIMComArgEnum, 1 /* Parameter index */);

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    public class CmdSYBETROMahrLastValueGet : MahrCommand
    {
        public CmdSYBETROMahrLastValueGet() : base("SYBETRO MAHR LAST_VALUE GET", "Get last read value")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Device ID (address)", EParameterDirection.PARAM_DIRECTION_IN, EParameterType.PARAM_TYPE_INT)));
            cmdInfo.CreateParam("Get last read value", EParameterDirection.PARAM_DIRECTION_OUT, EParameterType.PARAM_TYPE_DOUBLE);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Input parameters
            int deviceId = ComIO.In<MInt>(iIMComArgEnum, 0);

            MahrControl device = MahrManager.GetDevice(deviceId);

            // Checked before the output is prepared, so when no readout exists the exception
            // leaves the output unwritten.
            if (!device.MahrDevice.LastReadout.HasValue)
            {
                throw new Exception("No value available");
            }

            // Output parameters
            MDbl lastReadout = ComIO.Out<MDbl>(iIMComArgEnum);
            lastReadout.Value = device.MahrDevice.LastReadout.Value;
            lastReadout.Write(iIMComArgEnum, 1 /* Parameter index */);

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }

    public class CmdSYBETROMahrChannelSet : MahrCommand
    {
        /// <summary>
        /// User-facing channel numbers; the same array feeds the parameter's possible values and
        /// gates the input at execution.
        /// </summary>
        private int[] _possibleChannelValues = new[] { 1, 2, 3 };

        public CmdSYBETROMahrChannelSet() : base("SYBETRO MAHR CHANNEL SET", "Set channel for given Mahr device")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Device ID (address)", EParameterDirection.PARAM_DIRECTION_IN, EParameterType.PARAM_TYPE_INT)));
            cmdInfo.CreateParam("Channel to set", EParameterDirection.PARAM_DIRECTION_IN, EParameterType.PARAM_TYPE_INT).PossibleValues = _possibleChannelValues.ToPossibleValuesString();
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Input parameters
            int deviceId = ComIO.In<MInt>(iIMComArgEnum, 0);
            int channel = ComIO.In<MInt>(iIMComArgEnum, 1);

            // Rejects anything outside 1 to 3 before MahrManager is called, so the device is left
            // unchanged.
            if (!_possibleChannelValues.Contains(channel))
            {
                return ECommandReturnCodes.COMMAND_RESULT_INVALID_PARAMETER;
            }

            // Converts the one-based channel to the zero-based index that SetChannel receives:
            // channel 1 becomes 0 and channel 3 becomes 2.
            MahrManager.SetChannel((int) deviceId, (int) channel - 1);

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }
}
