/*
 * Imports flush-and-gap definitions from CSV files into a new CD3DClass, then runs one check macro
 * per imported flush-and-gap object. Each macro gets that object's nominal height, width, position
 * and normal, plus thresholds from the IxvivanFlushAndGap configuration. Paths come from the
 * string-array argument, or from an open-file dialog when none are given. The import fills the
 * storage that the loop reads, so it must run first. A failed import only shows a message, and the
 * loop then runs over whatever the storage holds. All macros run inside one log transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYBETRO.IO.Parsers;
using SYBETRO.PW;
using SYBETRO.PW.CustomProperties;
using SYBETRO.PW.PWObjects;
using SYBETRO.Properties;
using SYBETRO.Tools;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools.LoggingSystem.DLog;
using SyvoZo.COM_SDK.McrCommands;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROIxvivanCsvCheck : FlushAndGapCmd
    {
        public override bool ShouldLoad => !CPolyWorksBase.RalsaroPlugin;

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO CSV CHECK", "Check of PolyLines from source CSV");
            CommandInfo.MenuLocationSet(Res.plgCheckCSV);

            CommandInfo.CreateParam(Res.DescrParamCsvCheck, EParameterDirection.INP, EParameterType.STRING_ARRAY).StringDefaultValue = "";
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // This stays ECRC_UNKNOWN when there is no flush-and-gap object or no macro succeeds.
            // After one macro succeeds it stays OK even if later ones fail. If an exception
            // occurs, the code reached so far is returned.
            ECommandReturnCodes rCode = ECommandReturnCodes.ECRC_UNKNOWN;
            MStringList inpPath = ComIO.In<MStringList>(iIMComArgEnum, 0);  //input path, if empty will open a dialog        

            CD3DClass storage = new CD3DClass();
            // When the argument is not proper, an empty list is passed, which makes
            // FileImportNewCSV open its file dialog.
            if (!FileImportNewCSV(storage, inpPath.IsValueProper() ? inpPath.Value : new List<string>())) SYBETROTools.ShowInfoMsg($"{Res.ErrorOn} {Res.Loading} {Res.Csv.ToUpper()}-{Res.File}", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            try
            {
                //Main function
                using (new LogTransaction("CSV CHECK", CPolyWorksBase.MainWindow))
                {
                    //Nominal to flush and gap
                    foreach (IPwObject obj in storage.PwObjects)
                    {
                        //Check for type
                        if (obj.GetPwType() == EObject.TYPE.FLUSH_AND_GAP)
                        {
                            IFlushGap fg = (IFlushGap)obj;
                            double height = fg.Height.Nominal;
                            double widht = fg.Width.Nominal;
                            // The set custom property feeds both the converted object name and the
                            // macro's set argument.
                            string set = fg.GetCPVal(ObjectCustomProperties.Set);
                            string flushName = CD3DClass.ConvertPwName(fg.Name, set);
                            // The UseFgAngle flag becomes the "Yes" or "No" string the macro
                            // expects.
                            string inpUseFg = SYBETROConfig.Default.IxvivanFlushAndGap.UseFgAngle ? "Yes" : "No";

                            double posX = fg.Position.Nominal.x;
                            double posY = fg.Position.Nominal.y;
                            double posZ = fg.Position.Nominal.z;

                            double normI = fg.Normal.Nominal.i;
                            double normJ = fg.Normal.Nominal.j;
                            double normK = fg.Normal.Nominal.k;

                            Command parentCmd = BuildtimeCommands.SybetroMcrSybetroCsvCheck(SYBETROConfig.Default.IxvivanFlushAndGap.Trs3DDev, SYBETROConfig.Default.IxvivanFlushAndGap.TrsMaxStdDev, SYBETROConfig.Default.IxvivanFlushAndGap.TrsCsMax,
                                                                                    SYBETROConfig.Default.IxvivanFlushAndGap.TrsCsMin, height, widht, inpUseFg, SYBETROConfig.Default.IxvivanFlushAndGap.FgAngle, flushName, set,
                                                                                    posX, posY, posZ, normI, normJ, normK, SYBETROConfig.Default.IxvivanFlushAndGap.BestFitDist);
                            if (parentCmd.Execute()) rCode = ECommandReturnCodes.ECRC_OK;


                            //Update Window since now
                            Command parentUpdateCmd = new Command();
                            // Refreshes the window and tree view and turns on project auto update
                            // after every object, whether or not its macro succeeded, so results
                            // appear as the loop proceeds.
                            parentUpdateCmd.Append(Command.WindowRefresh("On", "On", null));
                            parentUpdateCmd.Append(Command.TreeviewRefresh("On"));
                            parentUpdateCmd.Append(Command.ProjectUpdateAuto_Update("On"));
                            parentUpdateCmd.Execute();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "ExecuteInternal");
            }

            return rCode;
        }

        /// <summary>
        /// Loads the given CSV paths into storage, or asks for a file via OpenFileDialog when the
        /// list is empty. It records the first file's folder for the next dialog. It returns false
        /// when the dialog is cancelled or the import throws, and true otherwise.
        /// </summary>
        private bool FileImportNewCSV(CD3DClass storage, IEnumerable<string> files)
        {
            List<string> list = new List<string>();
            if (files.Any()) list.AddRange(files);
            try
            {
                if (list.Count <= 0)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.InitialDirectory = Settings.Default.Last_Import_File;
                    // Single selection, so an OK result yields exactly one file name.
                    // Last_Import_Index picks the filter shown first.
                    openFileDialog.Multiselect = false;

                    openFileDialog.Filter = Res.IXVIVAN + "-" + Res.File + " " + Res.IXVIVANFilter;
                    openFileDialog.FilterIndex = Settings.Default.Last_Import_Index;
                    openFileDialog.DefaultExt = "sol";

                    if (openFileDialog.ShowDialog() != DialogResult.OK) return false;
                    list = new List<string>(openFileDialog.FileNames.Length);
                    list.AddRange(openFileDialog.FileNames);
                }

                if (list.Count != 0) new IxvivanCsvParser(storage).LoadFiles(list); //Multiple file impporter
                else if (list.Count == 0) Log.Error($"{Res.ErrorOn} {Res.Import}"); //Empty List

                if (list.Count != 0)
                {
                    // Only the folder of the first path is kept; for example, C:\data\a.csv stores
                    // C:\data.
                    Settings.Default.Last_Import_File = Path.GetDirectoryName(list[0]);
                }

                return true;

            }
            catch (Exception e)
            {
                Log.Error($"{Res.ErrorOn} FileImportAny()\r\n{e}");
                return false;
            }
        }
    }
}
