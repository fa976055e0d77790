
/*
 * Saves the project's automatic-update setting and, by default, turns it off in the same command,
 * then writes the saved value back later. GatherSwitch must run before RestoreSwitch, which clears
 * the stored value so a repeated restore does nothing.
 */
using System.Windows.Forms;
using System.Windows;
using System.Resources;


using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;


namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Stores the project's automatic update switch and restores it later.
	/// </summary>
	public class AutoUpdateState
	{
		MString AutoUpdateSwitch;

        public void GatherSwitch(bool disableUpdate = true)
		{
			Command cmd = new Command();

			// The read is queued before the "Off" command, so the stored value is the setting from
			// before it was disabled.
			cmd += Command.ProjectUpdateAuto_UpdateGet(out AutoUpdateSwitch);

			if (disableUpdate)
			{
				cmd += Command.ProjectUpdateAuto_Update("Off");
			}

			cmd.Execute(CommandBase.ExecutionOptions.NoOutput);
		}

		public void RestoreSwitch()
		{
			if (AutoUpdateSwitch != null)
				Command.ProjectUpdateAuto_Update(AutoUpdateSwitch.Value).Execute(CommandBase.ExecutionOptions.NoOutput);

			AutoUpdateSwitch = null;
		}
	}
}
