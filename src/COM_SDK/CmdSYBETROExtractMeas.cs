/*
 * Menu command that measures through Settings.PwInspect using the configured inspection mode. It
 * loads only when CPolyWorksBase.RalsaroPlugin is false, ShowMenu ties its menu visibility to the
 * extraction-menu setting, and execution returns crPositive.
 */
using SYBETRO;
using SYBETRO.Properties;
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
	public class CmdSYBETROExtractMeas : SYBETROCmd
	{
        public override bool ShouldLoad 
		{
			get { return !CPolyWorksBase.RalsaroPlugin; }
		}

        protected override bool ShowMenu => SYBETROConfig.Default.General.EnableExtractionMenu;

        protected override void InitInternal()
		{
            CommandInfo = new CComCmdInfo("SYBETRO EXTRACT MEASURED", Res.plgMeasurement);
            CommandInfo.MenuLocationSet(Res.plgMnuMeasurementExtract);
        }


        //Die Hauptroutine unseres Kommandos:
		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum) 
		{
            Settings.PwInspect.Measure(SYBETROConfig.Default.Measurement.InspectionMode);
            
            return ECommandReturnCodes.crPositive;
		}
    }
}
