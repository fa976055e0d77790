/*
 * Builds the plugin's list of host commands according to the plugin mode, then validates that
 * list. The constructor registers commands common to both host modes, adds inspector-only commands
 * in INSPECTOR mode, and finally runs PostInit. PostInit initializes every command, drops built-in
 * commands that a runtime command with the same name replaces, and registers sequence dispatchers.
 * It then renames commands for the Ralsaro host and asserts that loaded names and menu locations
 * are unique. The plugin reads the result through LoadedCommands, and Base and MahrManager receive
 * delegates that query these collections later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SYBETRO;
using SYBETRO.MAHR;
using SYBETRO.MsclMacros;
using SYBETRO.PW;
using SYBETRO.Tools;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools.LoggingSystem.DLog;
using SyvoZo.SYBETROCommands;
using SyvoZo.Sequence;
using MsclEngine.COM;
using MsclEngine;

namespace SyvoZo.COM_SDK
{
    public class SYBETROCommandsManager
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so every manager instance adds to and reads from the same list.
        /// </summary>
        private static readonly List<CComCmd> _commands = new List<CComCmd>();

        /// <summary>
        /// Any exception stops registration where it happened and is only logged, so PostInit may
        /// not run and the list can be incomplete.
        /// </summary>
        public SYBETROCommandsManager(SYBETROComPlugin.EPluginMode pluginMode)
        {
            try
            {
                InitCommonCommands();
                if (pluginMode == SYBETROComPlugin.EPluginMode.INSPECTOR)
                {
                    InitInspectorCommands();
                }

                PostInit();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// FindAll copies the matching commands at the moment of the call, so callers get a
        /// snapshot that later changes to the list do not affect.
        /// </summary>
        public IEnumerable<CComCmd> LoadedCommands => _commands.FindAll(cmd => cmd.Loaded);

        private void InitCommonCommands()
        {
            // Register all command here
            _commands.Add(new CmdSYBETROSupport());
            _commands.Add(new CmdSYBETROTips());
            _commands.Add(new CmdSYBETROConfigSetValue());
            _commands.Add(new CmdSYBETROConfigGetValue());
            _commands.Add(new CmdSYBETROErrStatusGet());
            _commands.Add(new CmdSYBETROErrStatusClear());
            _commands.Add(new CmdSYBETROErrStatusCollectMessages());
            _commands.Add(new CmdSYBETROErrStatusGetMessages());
            _commands.Add(new CmdSYBETROErrStatusGetMessagesAll());
            _commands.Add(new CmdSYBETROMessageError());
            _commands.Add(new CmdSYBETROMessageWarn());
            _commands.Add(new CmdSYBETROMessageInfo());
            _commands.Add(new CmdSYBETROMessageObjectError());
            _commands.Add(new CmdSYBETROMessageDisable());
            _commands.Add(new CmdSYBETROSysUserGet());
            _commands.Add(new CmdSYBETROSetLogPath());
            _commands.Add(new CmdSYBETROPlaySound());
            _commands.Add(new CmdSYBETROSendMail());
            _commands.Add(new CmdSYBETROCommandExec());
            _commands.Add(new CmdSYBETROCommandExec2());
            // Some command groups register themselves into the list, so the order of entries here
            // also fixes their position in the host's command enumeration.
            SYBETROStringCommands.InitCommands(_commands);
            _commands.Add(new CmdSYBETROSerialPortConfigure());
            _commands.Add(new CmdSYBETROSerialPortOpen());
            _commands.Add(new CmdSYBETROSerialPortClose());
            _commands.Add(new CmdSYBETROSerialPortWrite());
            _commands.Add(new CmdSYBETROSerialPortReadTo());
            _commands.Add(new CmdSYBETROSerialPortReadExisting());
            _commands.Add(new CmdSYBETROSerialPortRegisterEvent());
            _commands.Add(new CmdSYBETROSerialPortUnRegisterEvent());
            _commands.Add(new CmdSYBETROTcpIpClientConfigure());
            _commands.Add(new CmdSYBETROTcpIpClientReceiveEndles());
            _commands.Add(new CmdSYBETROTcpIpClientReceiveInt());
            _commands.Add(new CmdSYBETROTcpIpClientReceiveString());
            _commands.Add(new CmdSYBETROTcpIpClientSend());
            _commands.Add(new CmdSYBETROTcpIpClientSendInt());
            _commands.Add(new CmdSYBETROTcpIpClientConnect());
            _commands.Add(new CmdSYBETROTcpIpClientDisconnect());
            _commands.Add(new CmdSYBETROTcpIpServerConfigure());
            _commands.Add(new CmdSYBETROTcpIpServerSend());
            _commands.Add(new CmdSYBETROTcpIpServerSendInt());
            _commands.Add(new CmdSYBETROTcpIpServerReceiveInt());
            _commands.Add(new CmdSYBETROTcpIpServerReceiveString());
            _commands.Add(new CmdSYBETROTcpIpServerShutdown());
            _commands.Add(new CmdSYBETROTcpIpServerListenAccept());
            _commands.Add(new CmdSYBETROTcpIpClientExecMcr());
            _commands.Add(new CmdSYBETROShowLastCommands());
            _commands.Add(new CmdSYBETROToleranceWrite());
            _commands.Add(new CmdSYBETROGetRuntimeDir());
            _commands.Add(new CmdSYBETROProgressStart());
            _commands.Add(new CmdSYBETROProgressUpdate());
            _commands.Add(new CmdSYBETROProgressEnd());
            _commands.Add(new CmdSYBETROSharedVariableGet());
            _commands.Add(new CmdSYBETROSharedVariableSet());
            // PENDING _commands.Add(new CmdSYBETROTimer());
            _commands.Add(new CmdSYBETROInputQuestion());
            _commands.Add(new CmdSYBETROToleranceSelector());
            SYBETROHttpClientCommands.InitCommands(_commands);
            SYBETROXmlCommands.InitCommands(_commands);
            SYBETROJsonCommands.InitCommands(_commands);
            _commands.Add(new CmdSYBETROGuidNew());
            _commands.Add(new CmdSYBETROWebBrowser());
        }

        private void InitInspectorCommands()
        {
            // Add inspector commands
            _commands.Add(new CmdSYBETROImport());
            _commands.Add(new CmdD3DRPSAlign());
            _commands.Add(new CmdSYBETROExtractMeas());
            _commands.Add(new CmdSYBETROExport());
            _commands.Add(new CmdSYBETROConfig());
            _commands.Add(new CmdSYBETROSelDatFromRef());
            _commands.Add(new CmdSYBETROSelDatFromRefRange());
            _commands.Add(new CmdSYBETROSelMask());
            _commands.Add(new CmdSYBETROSelPlgBndFromRef());
            _commands.Add(new CmdSYBETROSelPlgBndFromPrim());
            _commands.Add(new CmdSYBETROLoadUserConfig());
            _commands.Add(new CmdSYBETROCompareNomMeas());
            _commands.Add(new CmdSYBETROCheckNamingConvention());
            // PENDING _commands.Add(new CmdSYBETROShowWhatsNew());
            _commands.Add(new CmdSYBETROLibrary());
            // The constructor receives true only when the host is not the Ralsaro variant.
            _commands.Add(new CmdSYBETRORuntimeMacrosInfo(!CPolyWorksBase.RalsaroPlugin));
            MahrCommands.InitCommands(_commands);
            _commands.Add(new CmdSYBETROCalcMinDistOfTwoLines());
            _commands.Add(new CmdSYBETROCalcMinDistOfPointAndLine());
            _commands.Add(new CmdSYBETROExportQdas());
            if (CPolyWorksBase.EnableJt)
            {
                // PENDING _commands.Add(new CmdSYBETROExportJt());
                // PENDING _commands.Add(new CmdSYBETROImportJt());
            }

            _commands.Add(new CmdSYBETROIxvivanContourBestFit());
            _commands.Add(new CmdSYBETROIxvivanExportLin());
            _commands.Add(new CmdSYBETROIxvivanCadCheck());
            _commands.Add(new CmdSYBETROIxvivanCsvCheck());
            _commands.Add(new CmdSYBETROValviviaPMPAutomation());
            _commands.Add(new CmdSYBETROEnablePmpMeasure());
            _commands.Add(new CmdSYBETROImportService());
            _commands.Add(new CmdSYBETROImportInspectionService());
            _commands.Add(new CmdSYBETROImportTelvidexService());
            _commands.Add(new CmdSYBETROExportPiWeb());
            _commands.Add(new CmdSYBETROLoadConfig());

            // Times only the loading of integrated and sequence commands for the debug log.
            Stopwatch sw = Stopwatch.StartNew();
            _commands.AddNotNull(IntegratedCommands.BuildAndRuntimeCommands);
            _commands.AddNotNull(SequenceManager.SequenceCommands.Select(e => e.HostCommmand));
            // Delegates rather than copies, so Base always reads the current collections.
            Base.GetBuildAndRunTimeCommands = () => IntegratedCommands.BuildAndRuntimeCommands;
            Base.GetSequenceCommands = () => SequenceManager.SequenceCommands;
            sw.Stop();
            Log.Debug($"Loading Integrated commands time: {sw.Elapsed}");

            // init search command with available commands
            MahrManager.GetAllCommands = () => LoadedCommands;
        }

        /// <summary>
        /// Runs once per construction, after every command has been registered. Each step depends
        /// on the one before it: overrides are resolved over the full list, and duplicates are
        /// checked only after the Ralsaro renaming.
        /// </summary>
        private void PostInit()
        {
            // Call all post init functions of classes
            foreach (CComCmd cmd in _commands)
            {
                Log.Debug($"Init command: {cmd.CmdNameGet()} ({cmd.GetType().Name})");
                // A command whose Init fails is logged but stays in the list; the counts below
                // separate these from commands that were not meant to load.
                if (!cmd.Init())
                {
                    Log.Error($"[SYBETROCommands] Failed to load: {cmd.CmdNameGet()} ({cmd.GetType().Name})");
                }
            }

            // Remove commands overridden by RuntimeCommands
            foreach (CComCmd runtimeCommand in _commands.FindAll(cmd => cmd is McrCommands.RuntimeCommand))
            {
                CComCmd c = _commands.FirstOrDefault(m => m.CmdNameGet().Equals(runtimeCommand.CmdNameGet(), StringComparison.InvariantCultureIgnoreCase)
                                                          && !(m is McrCommands.RuntimeCommand));
                if (c != null)
                {
                    _commands.Remove(c);
                }
            }

            // Only loaded integrated commands flagged as sequences get a SequenceDispatcher.
            foreach (IntegratedCommand integratedCommand in IntegratedCommands.BuildAndRuntimeCommands)
            {
                if (integratedCommand.Loaded && integratedCommand.CommandInfo.IsSequence)
                {
                    SequenceManager.SequenceCommands.Add(new SequenceDispatcher(integratedCommand));
                }
            }

            // Renaming happens after the override and duplicate checks on names would otherwise
            // compare prefixed and unprefixed names inconsistently; here only the displayed name
            // and menu are rewritten for the Ralsaro host.
            if (CPolyWorksBase.RalsaroPlugin)
            {
                foreach (CComCmd cmd in _commands)
                {
                    if (cmd.CommandInfo != null)
                    {
                        // Example: with the Ralsaro host, the name "SYBETRO Import" becomes
                        // CmdNamePrefix + "Import", and the menu "SYBETRO++\Tools" becomes
                        // CmdMenuPrefix + "Tools". Entries without CommandInfo keep their names.
                        cmd.CommandInfo.Name = cmd.CommandInfo.Name.Replace("SYBETRO ", CPolyWorksBase.CmdNamePrefix);
                        cmd.CommandInfo.MenuLocation = cmd.CommandInfo.MenuLocation.Replace("SYBETRO++\\", CPolyWorksBase.CmdMenuPrefix);
                    }
                }
            }

            Log.Debug($"    Loaded commands: {_commands.Count(c => c.Loaded)}");
            Log.Debug($"    Not available commands: {_commands.Count(c => !c.Loaded)}");
            // Failed commands are those that should load but did not, as opposed to commands that
            // are not available in this setup.
            Log.Debug($"    Failed to load \"{_commands.Count(c => !c.Loaded && c.ShouldLoad)}\" command(s)");

            // Both checks look only at loaded commands. Commands with an empty or null menu
            // location may share it, but any repeated name or non-empty menu raises one assertion
            // per group.
            IEnumerable<IGrouping<string, CComCmd>> commandsWithSameName = LoadedCommands.GroupBy(m => m.CmdNameGet()).Where(c => c.Count() > 1);
            IEnumerable<IGrouping<string, CComCmd>> commandsWithSameMenu =
                LoadedCommands.GroupBy(m => m.MenuLocationGet()).Where(c => c.Count() > 1 && !string.IsNullOrEmpty(c.Key));
            foreach (IGrouping<string, CComCmd> commandsGrouped in commandsWithSameName)
            {
                SYBETROTools.Assert(false,
                    $"Command with given name: \"{commandsGrouped.Key}\" exists more than once! Number of occurences: {commandsGrouped.Count()} ");
            }

            foreach (IGrouping<string, CComCmd> commandsGrouped in commandsWithSameMenu)
            {
                SYBETROTools.Assert(false,
                    $"Command with given menu location: \"{commandsGrouped.Key}\" exists more than once! Number of occurences: {commandsGrouped.Count()} ");
            }
        }
    }
}
