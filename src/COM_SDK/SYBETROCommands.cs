/*
 * Implements the plugin's script commands: controlling and reading the collected error state,
 * logging and showing bilingual messages, opening the support, tips and library windows, two
 * developer test routines, and loading the user configuration. Each class declares its command
 * name, description and parameters in an init hook or constructor. It does its work in an execute
 * override that returns an ECommandReturnCodes value; the error and warning message classes
 * instead supply only a LogMessage hook. The ERR_STATE commands share state through
 * DLog.ErrStatusTarget: COLLECT_MESSAGES switches collection, CLEAR empties it, and the two GET
 * commands read what gathered since the last CLEAR. The message commands all choose between
 * English and German text with the same rule, driven by Settings.Default.Language.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SYBETRO;
using static SYBETRO.Base;
using SYBETRO.Forms;
using SYBETRO.PW;
using SYBETRO.Tools;
using SYBETRO.Properties;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools.Math;
using Res = SYBETRO.Properties.Res;
using Task = System.Threading.Tasks.Task;

namespace SyvoZo.COM_SDK
{
    #region ERR_STATUS

    /// <summary>
    /// Resets the shared error-status target so that later GET_MESSAGES calls report only what is
    /// logged after this point.
    /// </summary>
    public class CmdSYBETROErrStatusClear : CComCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO ERR_STATE CLEAR", Res.plgErrStateClear);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                // Clears the same DLog.ErrStatusTarget instance that the COLLECT_MESSAGES and GET
                // commands in this file read and write.
                DLog.ErrStatusTarget.Clear();
            }
            catch (Exception e)
            {
                // On failure the exception text is echoed back to the macro as an error before the
                // command reports eCRC_Fail, so a script sees why the clear did not happen.
                Command.MacroEcho(e.Message).Execute(CommandBase.ExecutionOptions.ShowError);
                return ECommandReturnCodes.eCRC_Fail;
            }
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Switches the collection of log messages into DLog.ErrStatusTarget on or off; the GET
    /// commands return nothing new while it is off.
    /// </summary>
    public class CmdSYBETROErrStatusCollectMessages : CComCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO ERR_STATE COLLECT_MESSAGES", "Activates or deactivates the collection of Error Messages");
            // A single integer input at index 0; any non-zero value, including negatives, enables
            // collection.
            CommandInfo.CreateParam("0-Inactive, 1-Collect Messages", EParameterDirection.eParam_Input, EParameterType.eParam_Integer);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // No try/catch here, unlike the neighbouring commands, so a failing read or assignment
            // is handled by the caller.
            DLog.ErrStatusTarget.CollectMessages = ComIO.In<MInt>(iIMComArgEnum, 0) != 0;
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Returns the collected errors and warnings as two separate string arrays, in output slots 0
    /// and 1.
    /// </summary>
    public class CmdSYBETROErrStatusGetMessages : CComCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO ERR_STATE GET_MESSAGES", "Returns the collected Messages (if activated) since the last CLEAR command");
            CommandInfo.CreateParam("Errors", EParameterDirection.eParam_Output, EParameterType.eParam_StringArray);
            CommandInfo.CreateParam("Warnings", EParameterDirection.eParam_Output, EParameterType.eParam_StringArray);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                // Both collections are copied to arrays first, so the output calls below work on
                // snapshots rather than on the live collections.
                var errs = DLog.ErrStatusTarget.CollectedErrors.ToArray();
                var warns = DLog.ErrStatusTarget.CollectedWarnings.ToArray();
                // An output array is written only when it has entries; with nothing collected, the
                // matching output parameter is left as the caller passed it.
                if (errs.Length > 0)
                    ComIO.OutStrArr(iIMComArgEnum, 0, errs);
                if (warns.Length > 0)
                    ComIO.OutStrArr(iIMComArgEnum, 1, warns);
            }
            catch (Exception e)
            {
                Command.MacroEcho(e.Message).Execute(CommandBase.ExecutionOptions.ShowError);
                return ECommandReturnCodes.eCRC_Fail;
            }
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Returns every collected message as one formatted line each, using a caller-supplied
    /// composite format string.
    /// </summary>
    public class CmdSYBETROErrStatusGetMessagesAll : CComCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO ERR_STATE GET_MESSAGES_FORMAT", "Returns the collected Messages (if activated) since the last CLEAR command");
            CommandInfo.CreateParam("Messages", EParameterDirection.eParam_Output, EParameterType.eParam_StringArray);
            // The format string is input index 1 while the result array is output index 0, so the
            // parameter order declared here must match the indices used in ExecuteInternal.
            CommandInfo.CreateParam("Format Datum/Uhrzeit:{0:s} Level:{1} Class:{2} Method:{3} Message:{4} Exception:{5}", EParameterDirection.eParam_Input, EParameterType.eParam_String);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                var fmt = ComIO.In<MString>(iIMComArgEnum, 1).Value;
                // An empty format falls back to a tab-separated layout: sortable timestamp, level,
                // logger.member, message and exception.
                if (string.IsNullOrEmpty(fmt))
                    fmt = "{0:s}\t{1}\t{2}.{3}\t{4}\t{5}";
                // The list is pre-sized to the number of collected messages, since exactly one
                // line is added per message.
                var list = new List<string>(DLog.ErrStatusTarget.CollectedMessages.Count);

                foreach (var evObj in DLog.ErrStatusTarget.CollectedMessages)
                {
                    // The arguments fill placeholders {0} to {5} in this order: timestamp, level
                    // name, logger name, caller member name, message text and exception; a format
                    // such as "{4}" returns only the message text.
                    var line = SYBETROExtensions.TryFormat(fmt,
                        evObj.DateTime,
                        evObj.Level.LogName,
                        evObj.Logger.Name,
                        evObj.CallerMemberName,
                        evObj.Message,
                        evObj.Exception);
                    list.Add(line);
                }
                // As in GET_MESSAGES, the output is set only when at least one message was
                // collected.
                if (list.Count > 0)
                    ComIO.OutStrArr(iIMComArgEnum, 0, list.ToArray());
            }
            catch (Exception e)
            {
                Command.MacroEcho(e.Message).Execute(CommandBase.ExecutionOptions.ShowError);
                return ECommandReturnCodes.eCRC_Fail;
            }
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    #endregion

    #region MESSAGES

    /// <summary>
    /// Sets the global SYBETROTools.EnableMessages switch. The command name says ENABLE, and the
    /// input value decides the direction.
    /// </summary>
    public class CmdSYBETROMessageDisable : SYBETROSlimCmd
    {
        public CmdSYBETROMessageDisable() : base("SYBETRO MESSAGEBOX ENABLE", "Disables or Enables Messageboxes from SYBETRO") { }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("1 = Show Messages, 0 = DON'T Show Messages", EParameterDirection.eParam_Input, EParameterType.eParam_Integer)));
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // 1 (or any non-zero value) turns message boxes on and 0 turns them off; the flag
            // stays set until this command runs again.
            SYBETROTools.EnableMessages = ComIO.In<MInt>(iIMComArgEnum, 0) != 0;
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Shared base for the error and warning message commands: it declares the English and German
    /// inputs, picks one text and hands it to the subclass's LogMessage.
    /// </summary>
    public abstract class CmdSYBETROMessage : SYBETROSlimCmd
    {
        public CmdSYBETROMessage(string name) : base(name, "Displays SYBETRO Messages, maybe the messages will be queued depending on user interaction") { }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Message (English)", EParameterDirection.eParam_Input, EParameterType.eParam_String)));
            // The German text defaults to an empty string, so scripts may pass only the English
            // message.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Message (German)", EParameterDirection.eParam_Input, EParameterType.eParam_String) { StringDefaultValue = "" }));
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            MString s = ComIO.In<MString>(iIMComArgEnum, 0);
            MString sDe = ComIO.In<MString>(iIMComArgEnum, 1);
            // With language "de" a non-blank German text wins; otherwise the English text is kept.
            if (Settings.Default.Language == "de" && !string.IsNullOrWhiteSpace(sDe))
                s = sDe;
            // German is also used when the English text is blank, whatever the language; for
            // example language "en", English "" and German "Fehler" logs "Fehler". If both are
            // blank, the blank English value is logged.
            if (string.IsNullOrWhiteSpace(s) && !string.IsNullOrWhiteSpace(sDe)) //when english msg wasn't passed
                s = sDe;
            LogMessage(s);
            return ECommandReturnCodes.eCRC_Success;
        }

        /// <summary>
        /// Receives the already chosen text; subclasses decide the log level.
        /// </summary>
        protected abstract void LogMessage(string msg);
    }

    /// <summary>
    /// Logs the chosen message at error level through this class's own logger.
    /// </summary>
    internal class CmdSYBETROMessageError : CmdSYBETROMessage
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        public CmdSYBETROMessageError() : base("SYBETRO MESSAGE ERROR") { }

        protected override void LogMessage(string msg)
        {
            Log.Error(msg);
        }
    }

    /// <summary>
    /// Logs the chosen message at warning level through this class's own logger.
    /// </summary>
    internal class CmdSYBETROMessageWarn : CmdSYBETROMessage
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        public CmdSYBETROMessageWarn() : base("SYBETRO MESSAGE WARNING") { }

        protected override void LogMessage(string msg)
        {
            Log.Warn(msg);
        }
    }

    /// <summary>
    /// Logs an info message and, when asked, also shows it in a message box. It uses the
    /// parameter-object style of SYBETROCmdV2 instead of indexed ComIO reads.
    /// </summary>
    public class CmdSYBETROMessageInfo : SYBETROCmdV2
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        private StringParam Msg = new StringParam("Message (English)", EParameterDirection.eParam_Input, "");
        private StringParam MsgDe = new StringParam("Message (German)", EParameterDirection.eParam_Input, "");
        /// <summary>
        /// Off by default, so the message is only logged unless the script switches this on.
        /// </summary>
        private OffOnParam ShowToUser = new OffOnParam("Show to user", EParameterDirection.eParam_Input, SYBETROCmdV2.OffOnEnum.Off);
        
        public CmdSYBETROMessageInfo() : base("SYBETRO MESSAGE INFO", "Logs a SYBETRO INFO Message, Optional it can be shown to the user")
        {
            // The order passed here sets the argument order the command expects: English, German,
            // then the show flag.
            AddParameters(
                Msg,
                MsgDe,
                ShowToUser
            );
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            string msg = Msg.Variable.Value;
            string msgDe = MsgDe.Variable.Value;
            // Same language choice as in CmdSYBETROMessage: German when the setting is "de" and
            // German is not blank, and German as a fallback when English is blank.
            if (Settings.Default.Language == "de" && !string.IsNullOrWhiteSpace(msgDe))
                msg = msgDe;
            if (string.IsNullOrWhiteSpace(msg) && !string.IsNullOrWhiteSpace(msgDe)) //when english msg wasn't passed
                msg = msgDe;

            // The message is always logged first; showing it to the user is an extra step on top
            // of logging.
            Log.Info(msg);
            if (ShowToUser.ValueBool)
                SYBETROTools.ShowInfoMsg(msg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Sends a message to the measurement-script object error dialog for a named object, and logs
    /// it as an error only if that macro does not succeed.
    /// </summary>
    internal class CmdSYBETROMessageObjectError : SYBETROSlimCmd
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        public CmdSYBETROMessageObjectError() : base("SYBETRO MESSAGE OBJECT ERROR", "Used in measurement scripts to display the message in the PW Dialog. If that fails it will be displayed in the SYBETRO Dialog") { }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // Inputs are object name (index 0), English text (index 1) and German text (index 2,
            // default empty); ExecuteInternal reads them by these indices.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Object name", EParameterDirection.eParam_Input, EParameterType.eParam_String)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Message (English)", EParameterDirection.eParam_Input, EParameterType.eParam_String)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Message (German)", EParameterDirection.eParam_Input, EParameterType.eParam_String) { StringDefaultValue = "" }));
            base.InitInternal(cmdInfo);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            MString ObjectName = ComIO.In<MString>(iIMComArgEnum, 0);
            MString s = ComIO.In<MString>(iIMComArgEnum, 1);
            MString sDe = ComIO.In<MString>(iIMComArgEnum, 2);
            // Same English/German choice as the other message commands, shifted by one index
            // because the object name comes first.
            if (Settings.Default.Language == "de" && !string.IsNullOrWhiteSpace(sDe))
                s = sDe;
            if (string.IsNullOrWhiteSpace(s) && !string.IsNullOrWhiteSpace(sDe)) //when english msg wasn't passed
                s = sDe;

            var c = Command.MeasureMacro_ScriptObjectError(ObjectName, s);
            // Advanced error checking is turned off for this macro, so a failure shows up only as
            // the false return value handled below.
            c.DisableAdvancedErrorChecking = true;
            // When the macro cannot run, for example when no measurement script is active, the
            // text goes to the error log instead; the command still reports success in both cases.
            if (!c.Execute(CommandBase.ExecutionOptions.SkipInteractiveCommandCheck))
            {
                Log.Error(s);
            }
            return ECommandReturnCodes.eCRC_Success;
        }
    }
    
    #endregion

    #region Misc

    /// <summary>
    /// Opens the support window. In Ralsaro plugin mode this is a browser form pointed at the
    /// configured support URL; otherwise it is the CFormInfo dialog.
    /// </summary>
    public class CmdSYBETROSupport : SYBETROCmd
    {
        private static readonly SYBETRO.Tools.LoggingSystem.DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SUPPORT", Res.plgShowConfig);
            // Optional integer input, default 0; a non-zero value additionally logs how long the
            // plugin took to load.
            CommandInfo.CreateParam("Get SYBETRO++ startup time", EParameterDirection.eParam_Input, EParameterType.eParam_Integer).IntDefaultValue = 0;
            CommandInfo.MenuLocationSet(Res.plgMnuSupport);
        }

        /// <summary>
        /// Returns true without checks, so the command runs regardless of what the base class's
        /// pre-execution step would decide.
        /// </summary>
        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            return true;
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            if (ComIO.In<MInt>(iIMComArgEnum, 0) != 0)
                Log.Debug($"SYBETRO++ plugin load time: {DateTime.Now - SYBETROComPlugin.LoadingStartTime}");
            
            if (CPolyWorksBase.RalsaroPlugin) 
            {
                var dlg = new SYBETRO.Forms.WebBrowserForm();
                // The window title is built from the product name and product version stored in
                // the executing assembly's file version resource.
                var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                string productName = fileVersionInfo.ProductName;
                string productVersion = fileVersionInfo.ProductVersion;
                dlg.Text = productName + " " + productVersion;
                
                // UriKind.Absolute makes the Uri constructor throw if the configured support URL
                // is not an absolute address.
                dlg.webBrowser1.Url = new Uri(Base.Init.SYBETRO.RalsaroSupportUrl, UriKind.Absolute);
                // ShowDialog blocks until the user closes the window, so the command returns only
                // afterwards.
                dlg.ShowDialog();
            } else
            {
                var d = new CFormInfo();
                d.ShowDialog();
            }
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Opens the tips window through TipsForm.NewInstance.
    /// </summary>
    public class CmdSYBETROTips : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO TIPS", Res.plgShowTips);
            CommandInfo.MenuLocationSet(Res.plgMnuTips);
        }

        /// <summary>
        /// Like the support command, this pre-execution check always allows the command to run.
        /// </summary>
        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            return true;
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            TipsForm.NewInstance.ShowTips();
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Registered with a constructor flag instead of a fixed rule, so the code that creates it
    /// decides whether it is loaded.
    /// </summary>
    public sealed class CmdSYBETRORuntimeMacrosInfo : SYBETROCmd
    {
        public CmdSYBETRORuntimeMacrosInfo(bool load)
        {
            // Stores the constructor argument in ShouldLoad, which the Library command below
            // computes from the Ralsaro mode instead.
            ShouldLoad = load;
        }

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO RUNTIME_MACROS_INFO", Res.plgShowRuntimeMacrosInfo);
            // The menu path is the root resource string followed directly by the entry string,
            // with no separator added here.
            CommandInfo.MenuLocationSet(Res.plgMnuRuntimeMacrosInfoRoot + Res.plgMnuRuntimeMacrosInfo);
        }

        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            return true;
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // This opens the same library window as CmdSYBETROLibrary.
            SYBETROLibraryForm.SingleInstance.Show();
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    public class CmdSYBETROLibrary : SYBETROCmd
    {
        /// <summary>
        /// This command is registered only when the Ralsaro plugin mode is off.
        /// </summary>
        public override bool ShouldLoad => !CPolyWorksBase.RalsaroPlugin;

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO LIBRARY", Res.SYBETROLibary);
            CommandInfo.MenuLocationSet(@"SYBETRO++\" + Res.SYBETROLibary);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            SYBETROLibraryForm.SingleInstance.Show();
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    #endregion

    #region Dev

    /// <summary>
    /// Developer routine that finds the public static MSCL command factories whose names end in
    /// "get" and whose parameters are all out-values, runs each, and writes the returned values to
    /// a text file.
    /// </summary>
    public class CmdSYBETRODevTestDumpMsclCommands : SYBETROCmd
    {
        private static readonly SYBETRO.Tools.LoggingSystem.DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO DEV TEST DUMP_MSCL", "Starts test/debug procedure");
            // Input 0 is the output file name inside the SYBETRO data directory; empty means
            // "get_commands.txt".
            CommandInfo.CreateParam("ExportFileName", EParameterDirection.eParam_Input, EParameterType.eParam_String).StringDefaultValue = "";
            CommandInfo.MenuLocationSet(@"SYBETRO++\DEV TEST DUMP_MSCL");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            string commandName = ComIO.In<MString>(iIMComArgEnum, 0);

            var methods = typeof(MsclEngine.Command).GetMethods(BindingFlags.Static | BindingFlags.Public).ToList();
            // Sorting by name makes the dump file and its order the same from run to run.
            methods.Sort((o1, o2) => o1.Name.CompareTo(o2.Name));
            int obsoleteMethodsCount = 0;
            int getWithObsCount = 0;
            int getWithoutParmObsCount = 0;
            int errCount = 0;
            int closedMethodsCount = 0;
            int recoverableMethods = 0;
            int failedMethodsCount = 0;

            StringBuilder sb = new StringBuilder();
            foreach (var method in methods)
            {
                try
                {
                    // A method counts as obsolete when it carries ObsoleteAttribute, and as a
                    // getter when its name ends with "get" in any letter case.
                    var isObs = method.CustomAttributes.Any(a => a.AttributeType == typeof(ObsoleteAttribute));
                    var isGet = method.Name.EndsWith("get", StringComparison.InvariantCultureIgnoreCase);
                    // All() is true for a method with no parameters, so parameterless getters are
                    // treated as having only out-values and are processed.
                    var allOut = method.GetParameters().All(p => p.IsOut);
                    if (isObs)
                        obsoleteMethodsCount++;

                    if (isObs && isGet)
                        getWithObsCount++;

                    if (isObs && isGet && !allOut)
                        getWithoutParmObsCount++;

                    // Only non-obsolete getters with out-values alone are executed; every other
                    // method with at least one by-ref parameter is just counted as recoverable.
                    if (!isObs && isGet && allOut)
                    {
                        var paramInfos = method.GetParameters();
                        var cmd = Activator.CreateInstance(typeof(Command));
                        List<MVar> outParams = new List<MVar>();
                        int i = 0;
                        foreach (ParameterInfo paramInfo in paramInfos)
                        {
                            // Out parameters are by-ref types, so GetElementType yields the
                            // underlying M-type used to choose a fresh instance to pass.
                            if (paramInfo.ParameterType.GetElementType() == typeof(MDbl))
                                outParams.Add(new MDbl());
                            else if (paramInfo.ParameterType.GetElementType() == typeof(MInt))
                                outParams.Add(new MInt());
                            else if (paramInfo.ParameterType.GetElementType() == typeof(MString))
                                outParams.Add(new MString());
                            else if (paramInfo.ParameterType.GetElementType() == typeof(MStringList))
                                outParams.Add(new MStringList());
                            else if (paramInfo.ParameterType.GetElementType() == typeof(MIntList))
                                outParams.Add(new MIntList());
                            else if (paramInfo.ParameterType.GetElementType() == typeof(MDblList))
                                outParams.Add(new MDblList());
                            else
                            {
                                // An unmatched type adds no instance, so the argument array
                                // becomes shorter than the parameter list; Invoke then throws, and
                                // the catch below counts it in errCount.
                                Log.Error("Could not recover parameter for method: " + method.Name);
                            }

                            i++;
                        }

                        object[] oparams = outParams.ToArray();

                        var met = cmd.GetType().GetMethod(method.Name);
                        Command cc = null;
                        if (met != null)
                        {
                            // Invoked with a null target because the method is static; the
                            // out-values are written back into the oparams array, which is why
                            // that array is read after Execute.
                            cc = (Command)method.Invoke(null, oparams);
                        }

                        // A missing command or a failed Execute counts as failed, and nothing is
                        // written to the dump for that method.
                        if (cc == null || !cc.Execute(CommandBase.ExecutionOptions.SkipInteractiveCommandCheck))
                        {
                            failedMethodsCount++;
                        }
                        else
                        {
                            // One line per successful getter: the command header followed by the
                            // returned values as declaration strings, joined with ";" and closed
                            // with " )".
                            sb.AppendLine(cc.CommandHeader +
                                          string.Join(";", oparams.Select(p => ((MVar)p).ValueToDeclareString())) + " )");
                        }

                        // Counted for every getter that reaches this point, whether it succeeded
                        // or failed, but not for one that threw.
                        closedMethodsCount++;
                    }
                    else if (method.GetParameters().Any(p => p.ParameterType.IsByRef))
                    {
                        recoverableMethods++;
                    }
                }
                catch (Exception e)
                {
                    // Any exception for a single method is logged and counted, and the loop
                    // continues with the next method.
                    Log.Error(e);
                    errCount++;
                }
            }

            // WriteAllText overwrites an existing file of the same name.
            System.IO.File.WriteAllText(System.IO.Path.Combine(Base.Init.SYBETRODataDir, string.IsNullOrEmpty(commandName) ? "get_commands.txt" : commandName), sb.ToString());
            // The counters overlap: obsolete getters are part of the obsolete count, and the count
            // of those without only out-values is part of the obsolete getters.
            SYBETROTools.ShowInfoMsg(
                $"obsolete methods: {obsoleteMethodsCount}" + Environment.NewLine +
                $"obsolete get methods count: {getWithObsCount}" + Environment.NewLine +
                $"obsolete get methods count without param: {getWithoutParmObsCount}" + Environment.NewLine +
                $"other methods with output args: {recoverableMethods}" + Environment.NewLine +
                $"processed methods: {closedMethodsCount}" + Environment.NewLine +
                $"error count: {errCount}" + Environment.NewLine +
                $"failed methods: {failedMethodsCount}" + Environment.NewLine);
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    /// <summary>
    /// Developer routine that runs a fixed sequence of calls, each written in one of several MSCL
    /// call styles, against the current session.
    /// </summary>
    public class CmdSYBETRODevTest : SYBETROCmd
    {
        private static readonly SYBETRO.Tools.LoggingSystem.DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO DEV TEST", "Starts test/debug procedure");
            CommandInfo.MenuLocationSet(@"SYBETRO++\DEV TEST");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // The ToleranceNormView dialog is modal, so the MSCL calls below start only after it
            // is closed.
            new ToleranceNormView().ShowDialog();

            // The same measurement-method query is made three ways: through the Command factory,
            // through ICMD ...Create plus Execute, and through ICMD ...Execute directly.
            var method = Command.MeasureObjectOptionsMeasurement_MethodGet(out var m1);
            method.Execute(CommandBase.ExecutionOptions.ShowError);

            var method2 = ICMD.MEASURE.OBJECT.OPTIONS.MEASUREMENT_METHOD.GET.Create(out var m2);
            method2.Execute(CommandBase.ExecutionOptions.ShowError);

            ICMD.MEASURE.OBJECT.OPTIONS.MEASUREMENT_METHOD.GET.Execute(out var mm);
            
            // Creates a nominal slot named "slt", then addresses it as "slt -nom-" to set and read
            // back its length orientation.
            ICMD.FEATURE.PRIMITIVE.SLOT.CREATE.Execute(new Vec3D(1, 2, 3), new Vec3D(1, 0, 0), new Vec3D(0, 1, 0), 10, 5, "Nominal", "slt");
            ICMD.TREEVIEW.PRIMITIVE.SLOT.PROPERTIES.LENGTH_ORIENTATION.Execute(new Vec3D(0,0,1), "slt -nom-");
            ICMD.TREEVIEW.PRIMITIVE.SLOT.PROPERTIES.LENGTH_ORIENTATION.GET.Execute(out var o, "slt -nom-");
            
            // ICMD targets the inspector and WCMD the workspace manager, as the echoed texts
            // state.
            ICMD.MacroEcho($"ECHO from new MSCL -> inspector").Execute();
            WCMD.MacroEcho($"ECHO from new MSCL -> workspace manager").Execute();

            // Builds one macro text from the Create() strings of several commands and runs it as a
            // single custom macro; this selects all features, deletes them and creates a circle.
            ICMD.Custom($@"
                # macro call from string with string interpolation feature :)
                #output variables not working
                #{ICMD.MEASURE.OBJECT.OPTIONS.MEASUREMENT_METHOD.GET.Create(out var x)}
                #everything else works
                {ICMD.TREEVIEW.FEATURE.SELECT.ALL.Create()}
                {ICMD.EDIT.OBJECT.DELETE.Create()}
                {ICMD.FEATURE.PRIMITIVE.CIRCLE.CREATE.Create(new Vec3D(1647.4875397029, 647.394, 752.938876750551), new Vec3D(-5.526E-11, 4.679E-12, 1), 1d, "Nominal", "circle 1${_DOLLAR}")}
                ").Execute();
            
            return ECommandReturnCodes.eCRC_Success;
        }
    }

    #endregion

    /// <summary>
    /// Loads the standard PolyWorks user configuration from the all-users SYBETRO directory after
    /// asking the user to confirm.
    /// </summary>
    public class CmdSYBETROLoadUserConfig : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO LOAD_USERCONFIG", "Loads SYBETRO standard user configuration file in PolyWorks");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // The path is plain string concatenation, so the directory value must already end with
            // a separator for the file name to join correctly.
            string config = Base.Init.SYBETRO.CurrentSYBETROAllUsersDir + Res.PWUserConfig;
            var ret = SYBETROTools.ShowQstMsg(Res.LoadConfigQestion, Res.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer other than Yes returns eCRC_Canceled and leaves the current configuration
            // loaded.
            if (ret != DialogResult.Yes)
                return ECommandReturnCodes.eCRC_Canceled;
            WorkspaceManagerTools.LoadPwConfig(config);
            return ECommandReturnCodes.eCRC_Success;
        }
    }
}
