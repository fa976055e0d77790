/*
 * Holds state shared by the plug-in's commands: the PolyWorks base object, the lazily queried
 * project name and workspace path, and align and inspect helpers created on first access.
 * SYBETROCmd's pre-execute resets both lazy values, so each command queries them again on first
 * use.
 */
using MsclEngine;

using SYBETRO.Tools;
using SYBETRO.PW;

namespace SyvoZo.COM_SDK
{
	public static class Settings
	{
		/// <summary>The plug-in's user settings: <c>Settings.Default.X</c> in this namespace means these.</summary>
		public static SYBETRO.Properties.Settings Default => SYBETRO.Properties.Settings.Default;

		public static CPolyWorksBase PolyWorksBase;

		/// <summary>
		/// On first access it runs a silent MSCL query for the project name and caches the result
		/// until Reset.
		/// </summary>
		public static readonly ResettableLazy<string> ProjectName = new ResettableLazy<string>(
			() =>
			{
				MString pName;
				((CommandBase)Command.ProjectPropertiesNameGet(out pName)).Execute(CommandBase.ExecutionOptions.NoOutput | CommandBase.ExecutionOptions.Silent);
				return pName.Value;
			});

		public static readonly ResettableLazy<string> ProjectFilesDir = new ResettableLazy<string>(
			() => 
			{
				MString pName;
				((CommandBase)Command.ProjectPropertiesWorkspace_FilenameGet(out pName)).Execute(CommandBase.ExecutionOptions.NoOutput | CommandBase.ExecutionOptions.Silent);
				return pName.Value;
			});

		public static string UserDataDir
		{
			get
			{
				return SYBETROTools.GetPathWithoutExtension((string)ProjectFilesDir) + @"_Files\user-data\";
			}
		}

		private static CPWAlign m_PwAlign;
		public static CPWAlign PwAlign
		{
			get
			{
				if (m_PwAlign == null)
				{
					m_PwAlign = new CPWAlign();
				}

				return m_PwAlign;
			}
		}

		private static CpwInspect m_PwInspect;
		public static CpwInspect PwInspect
		{
			get
			{
				return m_PwInspect ?? (m_PwInspect = new CpwInspect());
			}
		}
	}
}
