/*
 * Menu command that opens the SYBETRO configuration form as a modal dialog and returns crPositive
 * once the dialog closes, whatever the user did in it.
 */
using SYBETRO.Properties;
using SYBETRO.Tools;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Einstieg in der PlugIn Konfigurationsoberfläche.
	/// </summary>
	public class CmdSYBETROConfig : SYBETROCmd
	{
        protected override void InitInternal()
        {
			CommandInfo = new CComCmdInfo("SYBETRO CONFIG", Res.plgShowConfig);
            CommandInfo.MenuLocationSet(Res.plgMnuConfig);
        }

		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum) 
		{
            SYBETRO.Forms.ConfigSYBETRO frmConfig = new SYBETRO.Forms.ConfigSYBETRO();
            frmConfig.ShowDialog();

			return ECommandReturnCodes.crPositive;
		}
	}
}
