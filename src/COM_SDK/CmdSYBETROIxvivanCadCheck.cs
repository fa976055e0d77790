/*
 * Registers the CAD check scripting command. It runs one macro, built by BuildtimeCommands from
 * seven thresholds in the IxvivanFlushAndGap section of SYBETROConfig, and maps the macro's
 * success to a return code. ShouldLoad is false whenever CPolyWorksBase.RalsaroPlugin is true.
 */
using System;
using System.Windows.Forms;
using SYBETRO.PW;
using SYBETRO.Properties;
using SYBETRO.Tools.LoggingSystem.DLog;
using SyvoZo.COM_SDK.McrCommands;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROIxvivanCadCheck : FlushAndGapCmd
    {
        public override bool ShouldLoad => !CPolyWorksBase.RalsaroPlugin;

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO CAD CHECK", "Check of PolyLines from source CAD");
            CommandInfo.MenuLocationSet(Res.plgCheckCAD);

            // Adds the older command name as a deprecated alias of this command.
            CommandInfo.DeprecatedNameAdd("OLD SYBETRO CAD CHECK");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // This starts as an input error, so a false Execute result and a caught exception both
            // end as ECRC_INPUTERROR. Only a true Execute result switches it to ECRC_OK.
            ECommandReturnCodes rCode = ECommandReturnCodes.ECRC_INPUTERROR;
            try
            {
                if (BuildtimeCommands.SybetroMcrSybetroCadCheck(SYBETROConfig.Default.IxvivanFlushAndGap.TrsMaxLat, SYBETROConfig.Default.IxvivanFlushAndGap.TrsMaxNor, SYBETROConfig.Default.IxvivanFlushAndGap.TrsMaxStdDev, SYBETROConfig.Default.IxvivanFlushAndGap.TrsCsMax, 
                    SYBETROConfig.Default.IxvivanFlushAndGap.TrsCsMin, SYBETROConfig.Default.IxvivanFlushAndGap.BestFitDist, SYBETROConfig.Default.IxvivanFlushAndGap.MaxDeviation).Execute())

                    rCode = ECommandReturnCodes.ECRC_OK;
                return rCode;
            }
            catch (Exception e)
            {
                Log.Error(e, "ExecuteInternal");
            }
            return rCode;
        }
    }
}
