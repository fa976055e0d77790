/*
 * Acts as the COM entry point the host measurement application loads, and wires the host's command
 * centers into the macro engine and the plugin environment. The host calls Load first: InitPlugin
 * detects whether the host is the inspector or the modeler, stores that in the static PluginMode,
 * and creates command centers for InitSYBETRO. Commands are built lazily: the first CmdsGetNb call
 * with an empty list runs CreateCommands, which fills _commands from a SYBETROCommandsManager
 * built for PluginMode. CmdGet then hands commands out by index, and Unload saves settings,
 * empties the list and cleans up the Mahr connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using SYBETRO;
using SYBETRO.Forms;
using SYBETRO.MAHR;
using SYBETRO.MsclMacros;
using SYBETRO.Properties;
using SYBETRO.PW;
using SYBETRO.Tools;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools.LoggingSystem.DLog;
using IMEditLib;
using IMInspectLib;
using IMPluginLib;
using IMWorkspaceManagerLib;
using MsclEngine;
using MsclEngine.COM;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using IIMCommand = IMPluginLib.IIMCommand;
using IIMHost = IMPluginLib.IIMHost;

namespace SyvoZo.COM_SDK
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SYBETROComPlugin : IIMPlugin, IIMCommandEnum
    {
        /// <summary>
        /// Commands exposed to the host through CmdsGetNb and CmdGet; the index a host passes to
        /// CmdGet is a position in this list.
        /// </summary>
        private readonly List<CComCmd> _commands = new List<CComCmd>();
        private SYBETROCommandsManager _commandsManager;

        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();
        private IIMWorkspaceManager _workspaceManager;

        private const string _pluginName = "SYBETRO++";

        internal static ISoundCenter SndCenter { get; private set; }

        /// <summary>
        /// Set at the start of Load so that code elsewhere can measure how long loading has taken.
        /// </summary>
        public static DateTime LoadingStartTime;

        /// <summary>
        /// Written by InitPlugin before any commands exist; CreateCommands reads it to decide
        /// whether inspector-only commands and the toolbar are set up.
        /// </summary>
        public static EPluginMode PluginMode;

        public void CreateCommands()
        {
            try
            {
                // Hooked before any command type is created, so that assemblies referenced by the
                // commands can be found in the plugin directory through MyResolveEventHandler.
                AppDomain.CurrentDomain.AssemblyResolve += MyResolveEventHandler;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Log.Debug("Adding commands --------------------------------------");
                // The manager catches its own exceptions, so a partial set of commands can still
                // arrive here; only commands whose Loaded flag is set are copied.
                _commandsManager =
                    new SYBETROCommandsManager(PluginMode);
                _commands.AddRange(_commandsManager.LoadedCommands);
                Log.Debug("Commands added ---------------------------------------");

                // Show Tips
                if (Settings.Default.ShowTips && SYBETROConfig.Default.General.ShowTipsMode < (int)SYBETROConfig.ShowTipsMode.CloseAll)
                {
                    TipsForm.NewInstance.ShowTipsDelayed();
                }

                // init remote server and macro
                Base.InitRemoteMacro();
                Base.InitIppDmeServer();
                Base.InitAutoStartMacroDelayed();
                if (PluginMode == EPluginMode.INSPECTOR)
                {
                    Base.InitToolbarDelayed();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error while adding SYBETRO commands to Poly Works: " + ex.Message, ex);
            }
        }

        public void ClearCommands() => _commands.Clear();

        public string PlgNameGet() => _pluginName;

        /// <summary>
        /// The third out value is the Revision component of the version, not the Build component.
        /// </summary>
        public void PlgVersionGet(ref int major_, ref int minor_, ref int dot_)
        {
            major_ = Base.Init.SYBETRO.Version.Major;
            minor_ = Base.Init.SYBETRO.Version.Minor;
            dot_ = Base.Init.SYBETRO.Version.Revision;
        }

        /// <summary>
        /// Returns 1 for loaded and 0 for refused. A null host or a failed InitPlugin gives 0, and
        /// on failure the host's COM reference is released first. If InitPlugin throws, the
        /// exception is shown in a message box and 1 is still returned.
        /// </summary>
        public int Load(IIMHost host)
        {
            // Save current time stamp for loading process indicator
            LoadingStartTime = DateTime.Now;
            // For plugin to be loaded host parameter have to be castable to certain interface
            if (host == null)
            {
                return 0;
            }

            try
            {
                if (!InitPlugin(host))
                {
                    if (Marshal.IsComObject(host)) Marshal.ReleaseComObject(host);
                    return 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            return 1;
        }

        /// <summary>
        /// Order matters here: Mscl is initialized with both command centers before
        /// Base.Initialize, and the language query runs only after both succeed. A failed
        /// Base.Initialize returns false with no further setup. The version warnings that follow
        /// are informational only: both branches still return true.
        /// </summary>
        public bool InitSYBETRO(MsclEngine.ICommandCenter pluginCommandCenter, MsclEngine.ICommandCenter workspaceCommandCenter)
        {
            // Initialize SYBETRO.MsclMacros engine
            Mscl.Initialize(pluginCommandCenter, workspaceCommandCenter, new MsclLoggerImpl(), new MsclMessageSystemImpl());

            // Initialize SYBETRO environment
            if (!Base.Initialize())
            {
                return false;
            }

            Mscl.ShowCommandHistory = SYBETROConfig.Default.General.ShowCommandHistory;
            Mscl.AdvancedErrorCheckingActive = SYBETROConfig.Default.General.AdvancedErrorCheckingActive;
            // Keeps Mscl in step with later configuration changes instead of only copying the
            // value once at startup.
            SYBETROConfig.Default.General.AdvancedErrorCheckingActiveChanged += (sender, args) =>
            {
                Mscl.AdvancedErrorCheckingActive = SYBETROConfig.Default.General.AdvancedErrorCheckingActive;
            };

            Mscl.CmdNamePrefix = CPolyWorksBase.CmdNamePrefixMcr;
            Mscl.CmdMenuPrefix = CPolyWorksBase.CmdMenuPrefix;

            // Load language setting from PW
            WCMD.CONFIG.LANGUAGE.GET.Create(out MString language).Execute();
            // Only "german", in any letter case, selects "de"; every other host language falls
            // back to "en" before the language resources are reloaded.
            switch (((string)language).ToLower())
            {
                case "german":
                    Settings.Default.Language = "de";
                    break;
                default:
                    Settings.Default.Language = "en";
                    break;
            }

            Base.ReloadLanguage();

            // Allowed but outdated shows an information message; not allowed shows an error
            // message. When the plugin is allowed and no warning is due, nothing is shown.
            if (Base.Init.IsSyvoZoAllowed() && Base.Init.ShouldShowPluginUpdateWarning())
            {
                SYBETROTools.ShowInfoMsg(
                    Res.SYBETROIsOldInfoMessage,
                    "Information",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            else if (!Base.Init.IsSyvoZoAllowed())
            {
                SYBETROTools.ShowErrMsg(
                    Res.SYBETROIsOldMessage,
                    Res.Error,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }

            return true;
        }

        /// <summary>
        /// The host's runtime type decides the mode: IMInspect gives INSPECTOR and IMEdit gives
        /// MODELER, each with its own sound center and command center wrapper. The project object
        /// is released once its command center has been created. For any other host, the mode stays
        /// NOT_SUPPORTED, no workspace manager is created, and the method returns false.
        /// </summary>
        private bool InitPlugin(IIMHost host)
        {
            PluginMode = EPluginMode.NOT_SUPPORTED;
            MsclEngine.ICommandCenter pluginCommandCenter = null;

            if (host is IMInspect imInspect)
            {
                PluginMode = EPluginMode.INSPECTOR;
                imInspect.ProjectGetCurrent(out IIMInspectProject project);
                {
                    project.CommandCenterCreate(out IMInspectLib.IIMCommandCenter commandCenter);
                    SndCenter = new InspectorSoundCenter((IMInspectLib.IIMSoundCenter)imInspect);
                    pluginCommandCenter = new MsclEngine.InspectorCommandCenter(commandCenter);
                }
                if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
            }
            else if (host is IMEdit imEdit)
            {
                PluginMode = EPluginMode.MODELER;
                imEdit.ProjectGetCurrent(out IIMEditProject project);
                {
                    project.CommandCenterCreate(out IMEditLib.IIMCommandCenter commandCenter);
                    SndCenter = new EditSoundCenter((IMEditLib.IIMSoundCenter)imEdit);
                    pluginCommandCenter = new MsclEngine.EditCommandCenter(commandCenter);
                }
                if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
            }

            if (PluginMode == EPluginMode.NOT_SUPPORTED)
            {
                Log.Info("Plugin mode not supported");
                return false;
            }

            _workspaceManager = new IMWorkspaceManagerClass();
            _workspaceManager.CommandCenterCreate(out IMWorkspaceManagerLib.IIMCommandCenter workspaceCommandCenterCom);

            var workspaceCommandCenter = new MsclEngine.WorkspaceCommandCenter(workspaceCommandCenterCom);

            if (!InitSYBETRO(pluginCommandCenter, workspaceCommandCenter))
            {
                return false;
            }

            Log.Info($"SYBETRO++ plugin initialized successfully. ({PluginMode})");
            return true;
        }

        #region Unload
        /// <summary>
        /// Stores the running version in the user settings before saving them, then drops the
        /// command list so a later CmdsGetNb would rebuild it.
        /// </summary>
        public int Unload()
        {
            Log.Debug("SYBETRO++ Unload");

            Settings.Default.Version = Base.Init.GetSYBETROVersion().ToString();
            Settings.Default.Save();

            ClearCommands();

            // Cleanup Mahr disconnecting
            MahrManager.Cleanup();

            return 1;
        }

        #endregion

        #region IIMCommandEnum interface

        /// <summary>
        /// Command creation is deferred to the host's first count request; if creation yields no
        /// loaded commands, every later call tries CreateCommands again.
        /// </summary>
        public int CmdsGetNb()
        {
            Log.Debug("Getting commands number", "CmdsGetNb");

            if (_commands.Count == 0)
            {
                CreateCommands();
            }

            return _commands.Count;
        }

        public void CmdGet(int index, out IMPluginLib.IIMCommand cmd)
        {
            // Out-of-range indexes, including negative ones, give a null command instead of
            // throwing.
            cmd = null;

            if (index >= 0 && index < _commands.Count)
            {
                cmd = _commands[index];
            }
        }

        #endregion

        public static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            string strAssemblyFile = "";

            //Attempt to dynamically load the requested .Net assembly
            int offset = args.Name.IndexOf(",");
            try
            {
                string shortName = string.Empty;
                if (offset != -1)
                {
                    shortName += args.Name.Substring(0, offset);
                }
                else
                {
                    // A requested name with no comma is treated as a load failure; the catch below
                    // logs it and returns null.
                    throw new ArgumentOutOfRangeException("Loading: Assembly " + args.Name + " could not be loaded");
                }

                AssemblyName[] referencedAssemblies = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                foreach (var assemblyName in referencedAssemblies)
                {
                    if (assemblyName.FullName.Substring(0, assemblyName.FullName.IndexOf(",")) == shortName)
                    {
                        strAssemblyFile = Base.Init.PolyWorks.PlugInDir + shortName + "\\" + shortName + ".dll";
                        Log.Debug("Loading: Assembly " + strAssemblyFile);
                        break;
                    }
                }

                if (strAssemblyFile.Any() && File.Exists(strAssemblyFile))
                {
                    assembly = Assembly.LoadFrom(strAssemblyFile);
                    Log.Debug("Success: Assembly " + strAssemblyFile + " loaded");
                }
            }
            catch (Exception ex)
            {
                // Failures for the two XmlSerializers names are returned as null without being
                // logged.
                if (args.Name.Length > 0 && args.Name != "SYBETRO.MsclMacros.XmlSerializers" &&
                    args.Name != "SYBETRO.IO.XmlSerializers")
                    Log.Info("Error: [" + args.Name + "] Assembly " + strAssemblyFile + " could not be loaded. " + ex);
                return null;
            }

            return assembly;
        }

        public enum EPluginMode
        {
            INSPECTOR,
            MODELER,
            NOT_SUPPORTED
        }
    }
}
