/*
 * Runs the polyline export macro with a target folder and Yes/No flags for SGS and IGES output.
 * Either flag may be "Default", which is replaced by the matching ExportIxvivanCsv setting. An
 * empty folder argument opens a folder browser instead. The chosen folder is created if missing,
 * given a trailing backslash and stored as Last_Export_File before the macro runs.
 */
using System;
using System.Windows.Forms;
using SYBETRO.PW;
using SYBETRO.Properties;
using SYBETRO.Tools.LoggingSystem.DLog;
using SyvoZo.COM_SDK.McrCommands;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.IO;
using SYBETRO;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Scripting command that exports polylines as SGS and/or IGES into one directory; it is hidden
    /// when the Ralsaro plug-in flag is set.
    /// </summary>
    public class CmdSYBETROIxvivanExportLin : FlushAndGapCmd
    {
        public override bool ShouldLoad => !CPolyWorksBase.RalsaroPlugin;

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO EXPORT POLYLINES", "Export of PolyLines as SGS or IGES format");
            CommandInfo.MenuLocationSet(Res.plgExportPolyLines);

            // ExecuteInternal reads these three parameters back at indices 0, 1 and 2, so adding
            // or reordering them here shifts those reads.
            CComCmdParamInfo inpRootDir = CommandInfo.CreateParam("Export directory, if not specified default directory will be used (from SYBETRO++ settings)", EParameterDirection.INP, EParameterType.STRING);
            CComCmdParamInfo inpExpAsSgs = CommandInfo.CreateParam("Export as SGS, if Default used then SYBETRO++ setting will be used", EParameterDirection.INP, EParameterType.STRING);
            CComCmdParamInfo inpExpAsIges = CommandInfo.CreateParam("Export as IGES, if Default used then SYBETRO++ setting will be used", EParameterDirection.INP, EParameterType.STRING);

            inpRootDir.StringDefaultValue = "";
            // ValuesSet only lists the offered choices. ExecuteInternal treats only "Default"
            // specially and passes any other text through.
            inpExpAsSgs.ValuesSet("\"Yes\", \"No\", \"Default\"");
            inpExpAsSgs.StringDefaultValue = "Default";
            inpExpAsIges.ValuesSet("\"Yes\", \"No\", \"Default\"");
            inpExpAsIges.StringDefaultValue = "Default";
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                MString inpFilePath = ComIO.In<MString>(iIMComArgEnum, 0); //Path
                string inpExpAsSgs = ComIO.In<MString>(iIMComArgEnum, 1); //SGS
                string inpExpAsIges = ComIO.In<MString>(iIMComArgEnum, 2); //IGES

                //If default it will be determined by settings
                string expAsSgsString = inpExpAsSgs.Equals("Default", StringComparison.InvariantCultureIgnoreCase) ? SYBETROConfig.Default.ExportIxvivanCsv.ExportSgs ? "Yes" : "No" : inpExpAsSgs; //Exp as SGS?
                // The match against "Default" ignores case. For example, "default" with ExportIges
                // false becomes "No", while "Yes" or any other string is kept as given.
                string expAsIgesString = inpExpAsIges.Equals("Default", StringComparison.InvariantCultureIgnoreCase) ? SYBETROConfig.Default.ExportIxvivanCsv.ExportIges ? "Yes" : "No" : inpExpAsIges; //Exp as IGES?

                //Checks if the first param is empty, then a new window will open and we can define the folder
                string filePath = string.Empty;

                if (!string.IsNullOrEmpty(inpFilePath))
                    filePath = inpFilePath;
                else
                {
                    // The browser starts in the last export folder, or with no preset when none is
                    // stored. Cancelling returns ECRC_ABORT without exporting.
                    var dialog = new FolderBrowserDialog
                    {
                        Description = Res.MsgSelectCSVPath,
                        SelectedPath = string.IsNullOrEmpty(Settings.Default.Last_Export_File) ? "" : Settings.Default.Last_Export_File
                    };
                    if (dialog.ShowDialog() != DialogResult.OK) return ECommandReturnCodes.ECRC_ABORT;
                    filePath = dialog.SelectedPath;
                }

                // CreateDirectory also creates missing parent folders; for example, it creates
                // C:\out\a\b when only C:\out exists.
                if (!Directory.Exists(filePath)) Directory.CreateDirectory(filePath);

                //Checks on the last char, if not "\\" then add it ... 
                if (!filePath.EndsWith("\\", StringComparison.InvariantCultureIgnoreCase)) filePath = filePath + "\\";
                // The stored value includes the trailing backslash; for example, C:\Export becomes
                // C:\Export\. It is saved before the macro runs, so a failed export still updates
                // it.
                Settings.Default.Last_Export_File = filePath;

                // The macro takes the IGES flag before the SGS flag, which is the reverse of the
                // parameter order.
                Command parentCmd = BuildtimeCommands.SybetroMcrSybetroExportPolylines(expAsIgesString, expAsSgsString, filePath);
                if (parentCmd.Execute()) return ECommandReturnCodes.ECRC_OK;
            }
            catch (Exception e)
            {
                Log.Error(e, "ExecuteInternal");
            }

            // Reached when Execute returns false or after an exception has been logged.
            return ECommandReturnCodes.ECRC_INPUTERROR;
        }
    }
}
