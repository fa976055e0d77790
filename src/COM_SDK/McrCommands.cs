/*
 * Registers the plugin's macro-driven commands and defines COM commands for regression testing and
 * for importing inspection data. IntegratedCommands fills its command list once, in its static
 * constructor: build-time commands first unless the Ralsaro plugin is active, then runtime
 * commands parsed from macro files. The two regression-test commands export tolerance norms or
 * report the runtime macro folder. The import commands load only when UseIxvivanIpp is set. The
 * service imports convert an inspection into a CD3DClass store and build PW objects from it, while
 * the TeGGGI command passes its two string arguments to the CAD import.
 */
namespace SyvoZo.COM_SDK
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using SYBETRO;
    using SYBETRO.Norms;
    using SYBETRO.PW;
    using SYBETRO.PW.PWObjects;
    using SYBETRO.Tools;
    using SYBETRO.Tools.LoggingSystem;
    using SyvoZo.COM_SDK.McrCommands;
    using SYBETRO.IO.IppDms;
    using SYBETRO.IO.TeGGGI;
    using SYBETRO.IppDms;
    using SYBETRO.Forms;
    using MsclEngine;
    using MsclEngine.COM;
    using SYBETRO.Properties;
    using static SYBETRO.Base;
    using CustomProperties = SYBETRO.PW.CustomProperties;
    using IMLib = IMPluginLib;

    public static class IntegratedCommands
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Filled and returned by GetRuntimeCommands. Being static and only appended to, every call
        /// would add to the same list; the static constructor makes the only call.
        /// </summary>
        private static List<RuntimeCommand> _runtimeCommands = new List<RuntimeCommand>();
        /// <summary>
        /// Get-only and assigned once in the static constructor, but the list itself stays mutable.
        /// </summary>
        public static List<IntegratedCommand> BuildAndRuntimeCommands { get; }

        static IntegratedCommands()
        {
            BuildAndRuntimeCommands = new List<IntegratedCommand>();
 
            // Build-time commands are left out for the Ralsaro plugin; there the commands come
            // from the runtime macros only.
            if (!CPolyWorksBase.RalsaroPlugin) //Only usable for Customer Plugin / Basic Plugin, because for Ralsaro macros at runtime based on Project will be used
            {
                // GetCommands may return null, in which case no build-time commands are added.
                var buildCommands = BuildtimeCommands.GetCommands();
                if (buildCommands != null)
                {
                    foreach (var buildCmd in buildCommands)
                    {
                        BuildAndRuntimeCommands.Add(buildCmd);
                    }
                }
            }

            // Runtime commands are added after the build-time ones, so build-time entries come
            // first in the list.
            BuildAndRuntimeCommands.AddNotNull(GetRuntimeCommands());
        }

        /// <summary>
        /// Picks the macro folder by plugin mode, parses it against the XSD at
        /// IntegratedCommand.XsdPath, and wraps each parsed McrCommand in one RuntimeCommand.
        /// </summary>
        private static List<RuntimeCommand> GetRuntimeCommands()
        {
            IList<McrCommand> mscls;
            if (CPolyWorksBase.RalsaroPlugin)
            {
                if (Directory.Exists(Init.SYBETRO.RalsaroMacrosDir))
                {
                    // When both settings name the same folder (case ignored), copying is skipped,
                    // because the runtime macros already sit in the folder that gets parsed.
                    if (!Init.SYBETRO.RalsaroMacrosDir.Equals(Init.SYBETRO.RuntimeMacrosDir, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var macros = Directory.GetFiles(Init.SYBETRO.RuntimeMacrosDir); //Runtime Macros
                        // The copies go into a subfolder of the Ralsaro macro folder, named by the
                        // RuntimeMacrosPlugInDir setting.
                        var dir = Path.Combine(Init.SYBETRO.RalsaroMacrosDir, SYBETROConfig.Default.Ralsaro.RuntimeMacrosPlugInDir);
                        SYBETROTools.CreateDirectoryIfNotExists(dir);
                        foreach (var macro in macros) //Copy Runtime Macros for convenience to Ralsaro-Macro folder to see all macros at a glance.
                        {
                            var path = Path.Combine(dir, SYBETROTools.ExtractFileName(macro));
                            // A copy that already exists is kept as it is, even if the runtime
                            // macro has changed since it was copied.
                            if (!File.Exists(path))
                            {
                                try
                                {
                                    File.Copy(macro, path);
                                }
                                catch (Exception ex)
                                {
                                    // A failed copy is logged and the loop carries on with the
                                    // next file; parsing still runs.
                                    Log.Error(ex, nameof(GetRuntimeCommands));
                                }
                            }
                        }
                    }

                    mscls = Mscl.ParseCommands(Init.SYBETRO.RalsaroMacrosDir, IntegratedCommand.XsdPath);
                }
                else
                {
                    Log.Info("Ralsaro Runtime-Macro Directory not found! " + Init.SYBETRO.RalsaroMacrosDir, nameof(GetRuntimeCommands));
                    // When the Ralsaro macro directory is missing, the list is returned without
                    // adding anything, so no runtime commands are registered.
                    return _runtimeCommands; //No Commands found, because Directory doesn't exist.
                }
            }
            else
            {
                // Outside Ralsaro mode, the commands come straight from the runtime macro folder.
                mscls = Mscl.ParseCommands(Init.SYBETRO.RuntimeMacrosDir, IntegratedCommand.XsdPath);
            }

            foreach (var mscl in mscls)
            {
                var cmd = new RuntimeCommand(mscl);
                _runtimeCommands.Add(cmd);
            }

            return _runtimeCommands;
        }
    }

    #region --- RALSARO ---

    /// <summary>
    /// Base for commands that load only in regression-test mode.
    /// </summary>
    public abstract class RegTestCommand : SYBETROCmdV2
    {
        /// <summary>
        /// The initializer runs per instance, so the flag is read when each command object is
        /// constructed, not on every access.
        /// </summary>
        public override bool ShouldLoad { get; protected set; } = CPolyWorksBase.EnableRegTestMode;

        protected RegTestCommand(string name, string desc, string menu = null) : base(name, desc, menu)
        {
        }
    }
    public class CmdSYBETROToleranceWrite : RegTestCommand
    {
        /// <summary>
        /// Input parameter whose default is an empty string.
        /// </summary>
        SYBETROCmdV2.StringParam OutputDirectory = new SYBETROCmdV2.StringParam("Output directory", IMLib.EParameterDirection.EPD_INPUT, "");
        public CmdSYBETROToleranceWrite() : base("D3D TOLERANCE_NORMS WRITE", "Write all tolerance norms to files")
        {
            Parameters.Add(OutputDirectory);
        }

        protected override IMLib.ECommandReturnCodes OnExecute(IMLib.IIMCommandArgumentEnum argEnum)
        {
            // The folder is created first so the file writes below do not fail on a missing
            // directory.
            SYBETROTools.CreateDirectoryIfNotExists(OutputDirectory);
            var norms = ToleranceNorm.GetAllToleranceNorms(null);
            if (norms == null)
            {
                // Nothing in this method catches this, so the exception leaves OnExecute.
                throw new NullReferenceException("Tolerance norms are not defined");
            }

            foreach (var norm in norms)
            {
                // Each norm key becomes a file name via ToValidFileName with "_". Two keys that
                // map to the same name overwrite each other, because WriteAllText replaces the
                // file.
                var outPath = Path.Combine(OutputDirectory, norm.Key.ToValidFileName("_"));
                norm.Value.GetAllValuesAndControls(out var values, out var controls);
                // The first line holds the count of values, so a reader can split values from
                // controls. With 3 values and 2 controls the file has 6 lines: "3", the three
                // values, then the two controls.
                File.WriteAllText(outPath, $"{values.Count}" + Environment.NewLine);
                File.AppendAllLines(outPath, values);
                File.AppendAllLines(outPath, controls);
            }

            return IMLib.ECommandReturnCodes.ECRC_OK;
        }
    }
    public class CmdSYBETROGetRuntimeDir : RegTestCommand
    {
        /// <summary>
        /// Inside this class, the name Directory refers to this output parameter, not
        /// System.IO.Directory.
        /// </summary>
        SYBETROCmdV2.StringParam Directory = new SYBETROCmdV2.StringParam("Output directory", IMLib.EParameterDirection.EPD_OUTPUT, null);
        public CmdSYBETROGetRuntimeDir() : base("D3D RUNTIME_MACROS DIR GET", "Get directory of D3D++ runtime macros")
        {
            Parameters.Add(Directory);
        }

        protected override IMLib.ECommandReturnCodes OnExecute(IMLib.IIMCommandArgumentEnum argEnum)
        {
            Directory.Variable.Value = Base.Init.SYBETRO.RuntimeMacrosDir;
            return IMLib.ECommandReturnCodes.ECRC_OK;
        }
    }
    #endregion

    public class CmdSYBETROImportService : SYBETROCmd
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Expression-bodied, so the flag is read on each access.
        /// </summary>
        public override bool ShouldLoad => CPolyWorksBase.UseIxvivanIpp;

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("D3D IMPORT SERVICE", Res.plgPMPImportService);
            CommandInfo.MenuLocationSet(Res.plgMnuImportService);
        }

        protected override IMLib.ECommandReturnCodes ExecuteInternal(IMLib.IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                // A null result is treated as the user backing out, and the command returns
                // ECRC_CANCEL.
                var inspection = SearchInspectionPlan.ShowImport();
                if (inspection == null)
                {
                    return IMLib.ECommandReturnCodes.ECRC_CANCEL;
                }

                // The inspection is saved as a zip under the user data folder, using its own file
                // name, before any conversion.
                inspection.SaveToZipFile(Path.Combine(Settings.UserDataDir, inspection.FileName));

                LogTransaction.StartTransaction("Import from service", CPolyWorksBase.MainWindow);

                var cd3DClass = new CD3DClass();
                // The options' Storage and the factory both point at the same cd3DClass, so
                // objects the factory creates during Load end up in it.
                var options = new ObjectCreationOptions
                {
                    IsParsed = true,
                    Storage = cd3DClass
                };
                var factory = new PwObjectsFactory { CreationOptions = options };
                cd3DClass.ObjectsFactory = factory;

                var converter = new DmsConverter();
                converter.Load(inspection, cd3DClass);
                // Left, right and Y-zero objects are removed per configuration before anything is
                // built in PW.
                cd3DClass.RemoveLeftOrRightObjects(SYBETROConfig.Default.ImportGeneral.DontCreateLeftObjects, SYBETROConfig.Default.ImportGeneral.DontCreateRightObjects, SYBETROConfig.Default.ImportGeneral.DontCreateObjectsInYZero);

                var objectCreator = new CPWCreate(cd3DClass);
                // When a PW object already exists, the configured action applies, with the
                // interactive form available for choosing.
                objectCreator.BuildObjectsWithinPw(new InteractiveSelectObjectActionsForm(), SYBETROConfig.Default.ImportGeneral.PwObjAlreadyExistsAction, SYBETROConfig.Default.Measurement.InspectionMode);

                LogTransaction.EndTransaction(true);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the command still returns ECRC_OK.
                Log.Error(ex, nameof(ExecuteInternal));
            }

            return IMLib.ECommandReturnCodes.ECRC_OK;
        }
    }

    public class CmdSYBETROImportInspectionService : SYBETROCmd
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        public override bool ShouldLoad => CPolyWorksBase.UseIxvivanIpp;

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("D3D IMPORT SERVICE INSPECTION", Res.plgPMPImportService);
            CommandInfo.MenuLocationSet(Res.plgMnuImportServiceInspection);
        }

        protected override IMLib.ECommandReturnCodes ExecuteInternal(IMLib.IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                // Only Yes continues; No and Cancel both return ECRC_CANCEL.
                if (MessageBox.Show(Res.importMeasQuestion, @"I++ Import", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    return IMLib.ECommandReturnCodes.ECRC_CANCEL;
                }

                // These empty strings are what the search receives if the lookup below fails or
                // its macro does not succeed.
                var piece = "";
                var plan = "";

                try
                {
                    var macro = new Command();
                    macro.DisableAdvancedErrorChecking = true;

                    // Clears the feature selection and selects feature 1, then reads its
                    // InspectionPlan and InspectionTask custom properties into output variables
                    // that are filled when the macro runs.
                    macro.Append(Command.TreeviewFeatureSelectNone());
                    macro.Append(Command.TreeviewFeatureSelect(1, "On"));
                    macro.Append(Command.TreeviewObjectPropertiesCustomGet(CustomProperties.ObjectCustomProperties.InspectionPlan.Name, out var plann));
                    macro.Append(Command.TreeviewObjectPropertiesCustomGet(CustomProperties.ObjectCustomProperties.InspectionTask.Name, out var task));

                    // The values are copied only if Execute returns true; nothing is recorded
                    // during this lookup.
                    if (macro.Execute(CommandBase.ExecutionOptions.EO_RECORD_NONE, ""))
                    {
                        piece = task.Value;
                        plan = plann.Value;
                    }
                }
                catch(Exception ex)
                {
                    // A failed lookup is logged at info level, and the search then opens with
                    // empty terms.
                    Log.Info("Unable to get Inspection plan from current features! Ex:" + ex, nameof(ExecuteInternal));
                }

                // The task and plan read above become the search's piece and plan arguments. A
                // null or empty result cancels the command.
                var list = SearchInspection.ShowInterop(piece, plan);
                if (list == null || list.Count == 0)
                {
                    return IMLib.ECommandReturnCodes.ECRC_CANCEL;
                }

                LogTransaction.StartTransaction("Import from service", CPolyWorksBase.MainWindow);
                foreach (var inspection in list)
                {
                    inspection.SaveToZipFile(Path.Combine(Settings.UserDataDir, inspection.FileName));
                    var macro = new Command();

                    // Saves the project, creates a piece from the part ID, then selects and
                    // deletes every feature, comparison point and reference target, so the build
                    // below starts from an empty set. The return value of Execute is not checked.
                    macro.Append(Command.FileSave_Project());
                    macro.Append(Command.PieceNew(inspection.Inspection.PartID));
                    macro.Append(Command.TreeviewObjectSelectNone());
                    macro.Append(Command.TreeviewFeatureSelectAll());
                    macro.Append(Command.TreeviewComparison_PointSelectAll());
                    macro.Append(Command.TreeviewReference_TargetSelectAll());
                    macro.Append(Command.EditObjectDelete());
                    macro.Execute(CommandBase.ExecutionOptions.EO_RECORD_ALL, "");

                    // A new store, factory and converter are made for each inspection, so objects
                    // from one inspection do not carry over into the next.
                    var cd3DClass = new CD3DClass();
                    var options = new ObjectCreationOptions
                    {
                        IsParsed = true,
                        Storage = cd3DClass
                    };
                    var factory = new PwObjectsFactory { CreationOptions = options };
                    cd3DClass.ObjectsFactory = factory;

                    var converter = new DmsConverter();
                    converter.Load(inspection, cd3DClass);
                    cd3DClass.RemoveLeftOrRightObjects(SYBETROConfig.Default.ImportGeneral.DontCreateLeftObjects, SYBETROConfig.Default.ImportGeneral.DontCreateRightObjects, SYBETROConfig.Default.ImportGeneral.DontCreateObjectsInYZero);

                    var objectCreator = new CPWCreate(cd3DClass);
                    objectCreator.BuildObjectsWithinPw(new InteractiveSelectObjectActionsForm(), SYBETROConfig.Default.ImportGeneral.PwObjAlreadyExistsAction, SYBETROConfig.Default.Measurement.InspectionMode);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, nameof(ExecuteInternal));
            }

            // Placed after the catch, so the transaction is also ended when an inspection in the
            // loop throws.
            LogTransaction.EndTransaction(true);

            return IMLib.ECommandReturnCodes.ECRC_OK;
        }
    }

    public class CmdSYBETROImportTelvidexService : SYBETROCmd
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        public override bool ShouldLoad => CPolyWorksBase.UseIxvivanIpp;

        protected override void InitInternal()
        {
            // The menu description string marks this command as internal.
            CommandInfo = new CComCmdInfo("D3D IMPORT TEGGGI CAD", "ONLY FOR INTERNAL USE");
            CommandInfo.CreateParam("eImport File", IMLib.EParameterDirection.EPD_INPUT, IMLib.EParameterType.EPT_STRING);
            CommandInfo.CreateParam("Output Directory", IMLib.EParameterDirection.EPD_INPUT, IMLib.EParameterType.EPT_STRING);
        }

        protected override IMLib.ECommandReturnCodes ExecuteInternal(IMLib.IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                // Argument 0 is read into inDir and argument 1 into path. Import receives argument
                // 1 first and argument 0 second.
                var inDir = ComIO.In<MString>(iIMComArgEnum, 0);
                var path = ComIO.In<MString>(iIMComArgEnum, 1);

                TeGggiCadInterface.Import(path, inDir);
            }
            catch (Exception ex)
            {
                Log.Error(ex, nameof(ExecuteInternal));
                // Unlike the service imports, a failure here returns ECRC_ERROR instead of
                // ECRC_OK.
                return IMLib.ECommandReturnCodes.ECRC_ERROR;
            }

            return IMLib.ECommandReturnCodes.ECRC_OK;
        }
    }
}
