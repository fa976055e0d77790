/*
 * Registers the contour best-fit scripting command. It runs one macro with the configured best-fit
 * distance and returns OK only when that macro reports success. ShouldLoad is false whenever
 * CPolyWorksBase.RalsaroPlugin is true.
 */
using System;
using SYBETRO.PW;
using SYBETRO.Properties;
using SYBETRO.Tools.LoggingSystem.DLog;
using IMPluginLib;
using MsclEngine.COM;
using SyvoZo.COM_SDK.McrCommands;
using SYBETRO;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROIxvivanContourBestFit : FlushAndGapCmd
    {
        public override bool ShouldLoad => !CPolyWorksBase.RalsaroPlugin;

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO CONTOUR BEST_FIT", "Best-Fit of Contour Lines");
            CommandInfo.MenuLocationSet(Res.plgContourBestFit);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // A false Execute result keeps ECRC_INPUTERROR. An exception is logged and also ends
            // in ECRC_INPUTERROR.
            ECommandReturnCodes rCode = ECommandReturnCodes.ECRC_INPUTERROR;
            try
            {
                if (BuildtimeCommands.SybetroMcrSybetroContourBest_Fit(SYBETROConfig.Default.IxvivanFlushAndGap.BestFitDist).Execute())
                    rCode = ECommandReturnCodes.ECRC_OK;
                return rCode;
            }
            catch (Exception e)
            {
                Log.Error(e, "ExecuteInternal");
            }
            return ECommandReturnCodes.ECRC_INPUTERROR;
        }
    }
}
