using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using SYBETRO;
using SYBETRO.Tools;

using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Represents executable command, created by familiar MSCL language.
	/// </summary>
	public abstract class IntegratedCommand : CComCmd
	{
		private static readonly SYBETRO.Tools.LoggingSystem.DLog.Logger Log = SYBETRO.Tools.LoggingSystem.DLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The path to the documentation files (inside D3D installation directory).
		/// </summary>
		protected string FirstDocuDirectory
		{
			get;
			set;
		}

		/// <summary>
		/// Additional .pdf file names searched in the documentation directories for this command.
		/// </summary>
		protected string[] AdditionalDocuNames;

		/// <summary>
		/// The path to the <c>ptr_pw_sdk</c> directory in the running D3D installation.
		/// </summary>
		protected string SecondDocuDirectory
		{
			get
			{
				return Base.Init.SYBETRO.RuntimeMacrosDir;
			}
		}

		/// <summary>
		/// Macro xml header schema.
		/// </summary>
		public static string XsdPath => Base.Init.SYBETRO.AllUsersDir + "MacroHeaderSchema.xsd";

		/// <summary>
		/// Allows access to the list of all resources (currently .msc macros) added to this command.
		/// </summary> 
		protected CommandResources Resources = new CommandResources();

		/// <summary>
		/// The parsed D3D arguments.
		/// </summary>
		protected List<MsclArg> Args = new List<MsclArg>();

		/// <summary>
		/// Ctor that should usually be used as the IntegratedCommand constructor.
		/// </summary>
		/// <param name="info">Info of this command.</param>
		protected IntegratedCommand(CComCmdInfo info) : base(info) { }

		/// <summary>
		/// Default ctor. Use this if you want to initialize the command info later.
		/// </summary>
		protected IntegratedCommand() { }

		/// <summary>
		///   Executes the preprocessing needed before command execution.
		/// </summary>
		/// <param name="argEnum">
		///   Enumeration of the arguments passed to this command
		///   (set by the caller before executing the command).</param>
		/// <returns>
		///   <c>true</c> if the command should continue, or <c>false</c>
		///   if it should be terminated.
		/// </returns>
		protected override bool OnPreExecute(IIMCommandArgumentEnum argEnum)
		{
			if (!base.OnPreExecute(argEnum))
				return false;

			// Handled by MacroArgException
			Mscl.SafeArgumentValue = true;

			// Runtime arguments are matched to the command info parameters here, so Args always
			// holds one entry per recovered parameter, in runtime order.
			Args = RecoverArguments(argEnum, CommandInfo);

			return true;
		}

		/// <summary>
		/// Recovers parameters from the <see cref="IIMCommandArgumentEnum"/> enumeration. Inverse operation
		/// to <see cref="CComCmdParam.Param_to_arg(IIMCommandArgument)"/>.
		/// </summary>
		/// <param name="argEnum">The parameters enumeration.</param>
		/// <param name="cmdInfo">Information identifying the command line of the current command.<br/>   
		/// Can be obtained simply by cast from <see cref="CComCmd.CommandInfo"/></param>
		/// <returns>List of recovered variables in the exact same order they appeared in <paramref name="argEnum"/>.</returns>
		private static List<MsclArg> RecoverArguments(IIMCommandArgumentEnum argEnum, CComCmdInfo cmdInfo)
		{
			List<MsclArg> values = new List<MsclArg>();

			// Iterator for the runtime parameters; Used to match runtime parameters with command info parameters info (when recovering).
			int rtParamIndex = 0;

			IIMCommandParameter param;
			// Only parameters that are CComCmdParam count; others are skipped without advancing
			// rtParamIndex, so the runtime index stays aligned with the recovered parameters only.
			for (int iParam = 0; iParam < cmdInfo.ParamEnumGet().ParamsGetNb(); iParam++)
			{
				cmdInfo.ParamEnumGet().ParamGet(iParam, out param);
				if (param is CComCmdParam cmdParam)
				{
					MVar val = cmdParam.Recover(argEnum, rtParamIndex);

					if (val == null)
					{
						// A failed recovery stops the loop, so the returned list holds just the
						// arguments before the failing one; the caller still continues with that
						// shorter list.
						Mscl.MessageSystem.Assert(false, string.Format("Cannot recover argument, this macro will not work. Additional info: param index={0}, param description={1}", iParam, cmdParam.ParamInfo.Description));
						break;
					}

					// Index keeps the runtime position so PostprocessArguments can write the value
					// back to the same slot.
					values.Add(new MsclArg { Index = rtParamIndex, MsclVal = val, ParamInfo = cmdParam });

					rtParamIndex++;
				}
			}

			return values;
		}

		/// <summary>
		/// Prepares MSCL variables for execution by the MSCL interpreter - declares them only if the engine
		/// expects it.
		/// </summary>
		/// <param name="args">The arguments to prepare.</param>
		/// <param name="cmd">The MSCL command bound to this instance of <see cref="IntegratedCommand"/>.</param>
		/// <returns>Arguments ready for execution by the MSCL interpreter - <see cref="CommandBase.Execute(CommandBase)"/></returns>
		protected List<object> PrepareArguments(IList<MsclArg> args, Command cmd)
		{
			List<object> result = new List<object>();

			foreach (var arg in args)
			{
				// In-out values are passed as declared MSCL variables so the interpreter can
				// assign to them; all other values are passed as plain values.
				if (arg.ParamInfo.ParamDirGet() == EParameterDirection.edInOut)
				{
					cmd.Declare(arg.MsclVal);
					result.Add(arg.MsclVal);
				}
				else
				{
					result.Add(arg.MsclVal.GetValue());
				}
			}

			return result;
		}

		/// <summary>
		/// Sets the output values to the output parameters specified in the input enumeration.
		/// </summary>
		/// <param name="argEnum">The parameters.</param>
		protected override void PostprocessArguments(IIMCommandArgumentEnum argEnum)
		{
			foreach (var arg in Args)
			{
				// Only in-out arguments are written back; their Index must still match the slot in
				// argEnum that RecoverArguments read from.
				if (arg.ParamInfo.ParamDirGet() == EParameterDirection.edInOut)
				{
					arg.MsclVal.Write(argEnum, arg.Index);
				}
			}

			// The base postprocessing runs after the in-out values are written.
			base.PostprocessArguments(argEnum);
		}

		/// <summary>
		/// Called immediately after command initialization.<br/>
		/// Very convenient way to modify command data and info for further use in 
		/// CComCmd's overridable methods.
		/// </summary>
		protected override void PostInit()
		{
			base.PostInit();

			// FirstDocuDirectory is searched before SecondDocuDirectory; the first directory
			// holding a match wins.
			string[] helpDirectoryPaths = new string[]{ FirstDocuDirectory, SecondDocuDirectory };
			bool helpSuccess = false;
			foreach (string directoryPath in helpDirectoryPaths)
			{
				if (directoryPath != null)
				{
					if (!string.IsNullOrEmpty(CommandInfo.DocuFileName))
					{
						// An explicit DocuFileName gets ".pdf" appended only when it lacks it,
						// e.g. "Align" becomes "Align.pdf" but "Align.pdf" is kept.
						var path = Path.Combine(directoryPath, CommandInfo.DocuFileName.EndsWith(".pdf") ? CommandInfo.DocuFileName : CommandInfo.DocuFileName + ".pdf");
						if (File.Exists(path))
						{
							// DocuFileName is replaced by the full path on success, so later
							// iterations and the warning below see the resolved path.
							CommandInfo.DocuFileName = path;
							helpSuccess = true;
						}
					}
					else
					{
						List<string> fileNames;
						// With no explicit name, the order tried is the full command name, then
						// the name without Mscl.CmdNamePrefix, then AdditionalDocuNames.
						fileNames = new List<string> { CommandInfo.Name + ".pdf" };
						if (CommandInfo.Name.StartsWith(Mscl.CmdNamePrefix))
						{
							fileNames.Add(CommandInfo.Name.Substring(Mscl.CmdNamePrefix.Length) + ".pdf");
						}

						// AdditionalDocuNames may be null; AddNotNull is used so a command without
						// extra names still searches.
						fileNames.AddNotNull(AdditionalDocuNames);

						foreach (string fileName in fileNames)
						{
							var path = Path.Combine(directoryPath, fileName);
							if (File.Exists(path))
							{
								CommandInfo.DocuFileName = path;
								helpSuccess = true;
								break;
							}
						}
					}

					if (helpSuccess)
					{
						break;
					}
				}
			}

			if (!helpSuccess)
			{
				if (!string.IsNullOrEmpty(CommandInfo.DocuFileName))
				{
					Log.Warn("Docu file \"" + CommandInfo.DocuFileName + "\" not found for command: " + CommandInfo.Name);
				}

				// When nothing is found, DocuFileName is always cleared, so a null value means no
				// help file.
				CommandInfo.DocuFileName = null;
			}
		}
	}
}
