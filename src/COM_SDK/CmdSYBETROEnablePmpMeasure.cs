/*
 * Registers a macro command that switches the measurement inspection mode of the default SYBETRO
 * configuration between pmp and normal. It is loaded only when the Valvivia PMP automation flag is
 * set, and it also answers to its deprecated macro name.
 */
using SYBETRO;
using IMPluginLib;
using MsclEngine.COM;
using MsclEngine;
using Newtonsoft.Json;
using IPoint = IMPluginLib.IPoint;
using SYBETRO.Tools.LoggingSystem.DLog;
using Log = SYBETRO.Tools.LoggingSystem.DLog.LogManager;
using SYBETRO.PW;
using SYBETRO.Tools.LoggingSystem;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROEnablePmpMeasure : SYBETROCmd
    {
        /// <inheritdoc />
        public override bool ShouldLoad => CPolyWorksBase.UseValviviaPmpAutomation;

        /// <inheritdoc />
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo( "SYBETRO PMP_MEASURE ENABLE" ,
                $"Enable/disable PMP measure." );

            CommandInfo.CreateParam( "Enable/disable" , EParameterDirection.CPD_in , EParameterType.CPT_Int );

            CommandInfo.DeprecatedNameAdd("SYBETRO ENABLE_VALVIVIA_PMP_MEASURE");
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Any nonzero argument selects pmp mode and 0 selects normal, so both 1 and -1 enable
            // it.
            bool enable = ComIO.In<MInt>(iIMComArgEnum , 0) != 0;
            SYBETROConfig.Default.Measurement.InspectionMode = enable ? EInspectionMode.pmp : EInspectionMode.normal;
            return ECommandReturnCodes.CCRC_eOK;
        }

    }
}
