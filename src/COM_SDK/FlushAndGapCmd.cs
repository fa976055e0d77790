/*
 * Base for flush-and-gap commands: it is shown in the menu only when UseIxvivanFlushAndGap is set
 * and loaded only when RalsaroPlugin is not set. Automatic update is off while the command runs
 * and is restored afterwards.
 */
using IMPluginLib;
using SYBETRO.PW;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Base class for FlushAndGap commands.
	/// </summary>
	public abstract class FlushAndGapCmd : SYBETROCmd
	{
		AutoUpdateState UpdateState = new AutoUpdateState();

		protected override bool ShowMenu
		{
			get
			{
				return (bool)CPolyWorksBase.UseIxvivanFlushAndGap;
			}
		}

		public override bool ShouldLoad
		{
			get
			{
				return !(bool)CPolyWorksBase.RalsaroPlugin;
			}
		}

		protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
		{
			UpdateState.GatherSwitch();

			return base.OnPreExecute(arg_enum);
		}

		protected override void OnPostExecute(ECommandReturnCodes ret)
		{
			base.OnPostExecute(ret);

			// The restore runs after the base post-processing, so that processing still runs with
			// automatic update off.
			UpdateState.RestoreSwitch();
		}
	}
}
