/*
 * Menu and script command that runs the RPS alignment through Settings.PwAlign, using the safety
 * factor and the updateable flag from the alignment configuration. It loads only when
 * CPolyWorksBase.RalsaroPlugin is false, and its menu entry is placed only when the extraction
 * menu is enabled.
 */
using SYBETRO;
using SYBETRO.Properties;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine.COM;
using System;

namespace SyvoZo.COM_SDK
{
	public class CmdD3DRPSAlign : SYBETROCmd
	{
		private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();


		public override bool ShouldLoad 
		{
			get { return !CPolyWorksBase.RalsaroPlugin; }
		}



		protected override void InitInternal()
		{
			CommandInfo = new CComCmdInfo("SYBETRO EXTRACT RPS_ALIGNMENT", Res.plgPerformRPSAlignment);
			var param1 = CommandInfo.CreateParam(Res.plgNbOfIterations + " WARNING! Parameter not used anymore!", EParameterDirection.IN, EParameterType.Int);

			param1.IntDefaultValue = 500;

			if (SYBETROConfig.Default.General.EnableExtractionMenu) CommandInfo.MenuLocationSet(Res.plgMnuRPSExtract);
		}


		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
		{
			try
			{
				// Any exception from the alignment is logged and reported to the host as
				// crPositiveError instead of being passed on.
				Settings.PwAlign.Align(SYBETROConfig.Default.Alignment.RpsSafetyFactor, SYBETROConfig.Default.Alignment.Updateable);

			}
			catch (Exception ex)
			{
				Log.Error(ex);

				return ECommandReturnCodes.crPositiveError;
			}

			return ECommandReturnCodes.crPositive;
		}
	}
}
