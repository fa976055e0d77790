/*
 * Import command that reads one or more measurement or plan files into a CD3DClass storage and
 * then builds the objects inside PolyWorks. OnPreExecute first sets the global modeless-dialog
 * flag from the second argument, and ExecuteInternal hands the file list to Start, which wraps the
 * import in a LogTransaction. FileImportAny asks for files in a dialog when none are given,
 * ValidateImportFiles derives one common import type, and a switch hands the files to the matching
 * parser. Start then drops unwanted objects, builds the rest, shows alignment hints and turns
 * logged errors into crPositiveError.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SYBETRO;
using SYBETRO.IO.Parsers;
using SYBETRO.IO.Parsers.MdmXml;
using SYBETRO.IO.IppDms;
using SYBETRO.IO.PlmXml;
using SYBETRO.IppDms;
using SYBETRO.Properties;
using SYBETRO.PW;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools;
using IMPluginLib;
using MsclEngine.COM;
using SYBETRO.PW.CustomProperties;
using System;
using System.Linq;
using SYBETRO.Tools.LoggingSystem;

namespace SyvoZo.COM_SDK
{
	public class CmdSYBETROImport : SYBETROCmd
	{
		private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
  
		public override bool ShouldLoad
		{
			get { return !CPolyWorksBase.RalsaroPlugin; }
		}

		protected override void InitInternal()
		{
			CommandInfo = new CComCmdInfo("SYBETRO IMPORT", Res.plgPMPImport);
			
			var paramFileName = CommandInfo.CreateParam(Res.plgStrArrFileImport, EParameterDirection.IN, EParameterType.StrArray);
			var paramModelessDialog = CommandInfo.CreateParam("Show modeless dialog", EParameterDirection.IN, EParameterType.Str);

			paramFileName.StringDefaultValue = "";
			paramModelessDialog.StringDefaultValue = "Yes";
			paramModelessDialog.PossibleValues = SYBETROTools.ToPossibleValuesString(new[] { "Yes", "No" });

			CommandInfo.MenuLocationSet(Res.plgMnuImport);
		}


		protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
		{
			// Only a case-insensitive Yes enables modeless dialogs; No or any other text disables
			// them. The flag is set before the base pre-execute step runs.
			CPolyWorksBase.ShowModelessDialogs = string.Equals("Yes", ComIO.In<MsclEngine.MString>(arg_enum, 1).Value, System.StringComparison.InvariantCultureIgnoreCase);
			return base.OnPreExecute(arg_enum);
		}

		protected override void OnPostExecute(ECommandReturnCodes ret)
		{
			base.OnPostExecute(ret);
		}
		
		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
		{
			var fileNames = ComIO.In<MsclEngine.MStringList>(iIMComArgEnum, 0);
			return Start(fileNames.Value);
		}


        /// <param name="fileNames">Name of the import file. If empty dialog is shown.</param>
        /// <returns>Success state of the command</returns>
        private static ECommandReturnCodes Start(IList<string> fileNames)
        {
	        using (var transaction = new LogTransaction("Import", CPolyWorksBase.MainWindow, true))
	        {
		        CD3DClass storage;
		        // A cancelled dialog, a failed validation or an exception while parsing all end
		        // here as crNegative, before anything is built.
		        if (!FileImportAny(fileNames, out storage))
			        return ECommandReturnCodes.crNegative;

		        // Objects are removed from storage according to the left, right and Y-zero
		        // settings before BuildObjectsWithinPw, so they never reach PolyWorks.
		        storage.RemoveLeftOrRightObjects(SYBETROConfig.Default.ImportGeneral.DontCreateLeftObjects, SYBETROConfig.Default.ImportGeneral.DontCreateRightObjects, SYBETROConfig.Default.ImportGeneral.DontCreateObjectsInYZero);
		        new CPWCreate(storage).BuildObjectsWithinPw(new SYBETRO.Forms.InteractiveSelectObjectActionsForm(), SYBETROConfig.Default.ImportGeneral.PwObjAlreadyExistsAction, SYBETROConfig.Default.Measurement.InspectionMode);

		        // The hint to use the SYBETRO alignment appears only for host versions below 18,
		        // and only if at least one object is a local or global alignment.
		        if (CPolyWorksBase.VersionGetter.GetPolyWorksVersion().Major < 18 && storage.PwObjects.Any(o => o.GetPwType() == EObject.TYPE.ttlocalalign || o.GetPwType() == EObject.TYPE.ttalign))
		        {
			        SYBETROTools.ShowInfoMsg(Res.InfoUseSYBETROAlign, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		        }


		        // Counts the distinct non-empty local alignment group values. For objects in
		        // groups A, A and B plus one object without a group, the count is 2 and the hint
		        // below is given.
		        var localAlignmentObjectGroups = storage.PwObjects.Where(o => !string.IsNullOrEmpty(o.GetCPVal(ObjectCustomProperties.LocaAlignGroup))).GroupBy(o => o.GetCPVal(ObjectCustomProperties.LocaAlignGroup)).Count();
		        if (localAlignmentObjectGroups > 1)
		        {
			        // With PMP automation the hint is a message box; otherwise it becomes a logged
			        // warning.
			        if (CPolyWorksBase.UseValviviaPmpAutomation)
			        {
				        SYBETROTools.ShowInfoMsg(Res.InfoUseSYBETROAlignForLocalAlignment, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			        }
			        else
			        {
				        Log.Warn(Res.WarnUseSYBETROAlignForLocalAlignment);
			        }
		        }

		        // Any error logged during the transaction lowers the result to crPositiveError,
		        // even when objects were built.
		        return transaction.ErrorsOccurred ? ECommandReturnCodes.crPositiveError : ECommandReturnCodes.crPositive;
			}
		}

		/// <param name="importFiles">List of files to import. If null, File Import dialog is shown.</param>
		/// <param name="storage">Storage to add imported SYBETRO objects. Will not be null if method is sucessfull!!</param>
		/// <returns>True if operation succedded, otherwise false.</returns>
		private static bool FileImportAny(IList<string> importFiles, out CD3DClass storage)
		{
			storage = null;
			try
			{
				// A null or empty list, or one whose first entry is an empty string, counts as no
				// input and opens the file dialog.
				if ((importFiles == null) || (importFiles.Count <= 0) || (importFiles[0] == ""))
				{
					if ((importFiles = GetImportFilesFromDialog()) == null) return false;
				}

				EImportType.Type import_file_type;

				if (!ValidateImportFiles(importFiles, out import_file_type))
				{
					Log.Error(Res.MsgPleaseCheckFormat);
					return false;
				}

				var list = new List<string>();
				list.AddRange(importFiles);

				// storage is created only after validation, so each earlier false return leaves it
				// null. From this point on it is non-null, even if the method fails.
				storage = new CD3DClass();

				switch (import_file_type)
				{
					case EImportType.Type.ToleranzTool:
						// The PMP notices and the file copy happen only when PMP automation is
						// active, VW measure methods are off and the import question is enabled.
						// The CSV parser runs afterwards in every case.
						if (CPolyWorksBase.UseValviviaPmpAutomation && !CPolyWorksBase.EnableVwMeasureMethods && SYBETROConfig.Default.ValviviaPmp.ShowPmpImportQuestion)
						{
							if (SYBETROConfig.Default.Measurement.InspectionMode == EInspectionMode.PMP_TTT)
							{
								SYBETROTools.ShowInfoMsg(Res.MsgPMPInstalledAndSet, Res.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else if (SYBETROConfig.Default.Measurement.InspectionMode == EInspectionMode.PMP)
							{
								SYBETROTools.ShowInfoMsg(Res.MsgPMPInstalledAndNotSet, Res.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							SYBETROConfig.Default.Save();

							if (SYBETROConfig.Default.Measurement.InspectionMode == EInspectionMode.PMP_TTT)
							{
								var user_data_folder = SYBETROTools.GetPathWithoutExtension(Settings.ProjectFilesDir) + "_Files\\user-data\\";
								// The question is asked only if some file is missing from that
								// folder or differs in last write time. Any is evaluated first, so
								// the message box appears only after such a file is found.
								if (importFiles.Any(f => !File.Exists(Path.Combine(user_data_folder, SYBETROTools.ExtractFileName(f, true))) ||
								                         new FileInfo(f).LastWriteTime != new FileInfo(Path.Combine(user_data_folder, SYBETROTools.ExtractFileName(f, true))).LastWriteTime) && SYBETROTools.ShowQstMsg(string.Format(Res.QstCopyPmpFiles, Settings.ProjectName), Res.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									foreach (var s in list)
									{
										var v = Path.Combine(user_data_folder, SYBETROTools.ExtractFileName(s, true));
										// A file already inside the user-data folder is not copied
										// onto itself; other files overwrite the existing copy.
										if (!v.Equals(s, System.StringComparison.InvariantCultureIgnoreCase))
										{
											File.Copy(s, v, true);
										}
									}
								}
							}
						}
						new EvlelixCsvParser(storage, SYBETROConfig.Default.Measurement.InspectionMode).LoadFiles(list);
						break;
					case EImportType.Type.GOM:
						// ReSharper disable once ObjectCreationAsStatement
						new GomParser(storage, list);
						break;
					case EImportType.Type.AHT:
						new IxvivanCsvParser(storage).LoadFiles(list);
						break;
					case EImportType.Type.INS:
						new VwInsParser(storage).LoadFiles(list);
						break;
					case EImportType.Type.SOL:
						var parser = new IxvivanSolParser(storage);
						// SOL accepts exactly one file, checked by an assertion before parsing.
						SYBETROTools.Assert(list.Count == 1, "Only one file supported!");
						parser.LoadFiles(list);
						break;
					case EImportType.Type.LOM:
					case EImportType.Type.DMS:
						// LOM and DMS share one PwObjectsFactory, set on storage before any file
						// is read, so the parsers in the loop that fill storage create objects
						// through it.
						var options = new ObjectCreationOptions { IsParsed = true, Storage = storage };
						var pwObjFactory = new PwObjectsFactory { CreationOptions = options };
						storage.ObjectsFactory = pwObjFactory;
						foreach (var file in list)
						{
							// Each file's content chooses its path: MDM-XML is tested first, then
							// PLM-XML. All other files, including every DMS file, go to the I++
							// import.
							if (import_file_type == EImportType.Type.LOM && IsEvlelixMdmXml(file))
							{
								Log.Warn("Evlelix MDM-XML is in BETA status. Only basic Features and ComparisonPoints without tolerances will be imported.");
								new MdmXmlParser().LoadFile(file, storage);
							}
							else if (import_file_type == EImportType.Type.LOM && IsVwPlmXml(file))
							{
								// PLM-XML is imported as CAD into the user data directory, not
								// into storage.
								new ImportPlmXml().ImportCad(file, Settings.UserDataDir);
							}
							else
							{
								ImportIxvivanIpp(storage, file);
							}
						}
						break;
					case EImportType.Type.PENO:
						// Single throws when the list has more than one file; the catch below logs
						// the exception and the method returns false.
						ImportIxvivanEImport(storage, list.Single());
						break;
					default:
						Log.Error("Not regognized import file type.");
						return false;
				}

				if (list.Count != 0) SYBETRO.Properties.Settings.Default.Last_Import_File = list[0];

				// The second assignment replaces the first, so the setting holds the directory of
				// the first file, which the open dialog uses as its initial directory.
				if (list.Count != 0) SYBETRO.Properties.Settings.Default.Last_Import_File = Path.GetDirectoryName(list[0]);

				return true;
			}
			catch (System.Exception ex)
			{
				// An exception from any parser or file operation is logged and ends the import as
				// a failure.
				Log.Error(ex);
				return false;
			}
		}

		private static void ImportIxvivanIpp(CD3DClass storage, string file)
		{
			// I++ XML or Zip files are loaded only when the I++ option is enabled. The file is
			// first copied into the user data directory with overwrite, then converted into
			// storage.
			if (CPolyWorksBase.UseIxvivanIpp)
			{
				var converter = new DmsConverter();

				SYBETROTools.TryCopyFileToDirectory(file, Settings.UserDataDir, true);
				converter.LoadFile(file, storage);
			}
			else
			{
				Log.Error("This version of SYBETRO++ doesn't support I++ XML- or Zip-Files! Please ask your supplier for a SYBETRO++ version that supports I++ DMS Options.");
			}
		}

		private static void ImportIxvivanEImport(CD3DClass storage, string file)
		{
			try
			{
				CPolyWorksBase.ImportMeasured = true;
                
                var folder = Path.GetDirectoryName(file);
                
                var configFile = new IxvivanConfigFile(file);
                
                //import measured points from csv file listed in config file
                var files = configFile["importer.source"].Split(';');
                // importer.source lists files separated by semicolons, and only .csv entries in
                // any letter case are loaded from the config file's folder. For example,
                // m1.csv;notes.txt;M2.CSV loads m1.csv and M2.CSV.
                foreach (var currentFile in files)
                {
	                if (string.IsNullOrEmpty(currentFile) || !currentFile.ToLower().EndsWith(".csv")) continue;

	                // A path with no directory makes folder null and throws
	                // InvalidOperationException, which the catch below logs.
	                var sourceFilePath = Path.Combine(folder ?? throw new System.InvalidOperationException(), currentFile.Trim());
	                // A missing CSV is logged and skipped; the remaining entries are still read.
	                if (File.Exists(sourceFilePath))
	                {
		                new IxvivanCsvParser(storage).LoadFile(sourceFilePath);
	                }
	                else
	                {
		                Log.Error("File could not be found! File:" + sourceFilePath);
	                }
                }

                //import theroretical values from i++
                var iplan = IppConnection.LoadInspectionPlan(configFile["importer.iplan.refnumber"], configFile["importer.iplan.version"], configFile["importer.iplan.drawingindex"], configFile["importer.mhead.owner"]);
                
                // The inspection plan is fetched over the I++ connection using the config's plan
                // reference, version, drawing index and owner keys. Its theoretical values are
                // then loaded into storage.
                var loader = new DmsConverter();
                // A factory is created only when none exists, so one set by an earlier step is
                // reused.
                if (storage.ObjectsFactory == null)
                {
	                var options = new ObjectCreationOptions() { IsParsed = true, Storage = storage };
	                var objectsFactory = new PwObjectsFactory() { CreationOptions = options };
	                storage.ObjectsFactory = objectsFactory;
                }
                loader.Load(iplan, storage);

                IxvivanCadImport.Import(iplan, Settings.UserDataDir);
            }
			catch (System.Exception ex)
			{
				// Errors are logged and not rethrown, so FileImportAny continues to its normal
				// return after this call.
				Log.Error(ex);
			}
		}
		
		private static bool IsEvlelixMdmXml(string file)
		{
			try
			{
				// The whole file is read and searched for the MDMExport marker; a read failure is
				// logged and counts as no match.
				return File.ReadAllText(file).Contains("MDMExport");
			}
			catch (System.Exception e)
			{
				Log.Error(e);
				return false;
			}
		}


		private static bool IsVwPlmXml(string file)
		{
			try
			{
				// Same check, using the PLMXML marker.
				return File.ReadAllText(file).Contains("PLMXML");
			}
			catch (System.Exception e)
			{
				Log.Error(e);
				return false;
			}
		}


		/// <summary>
		/// All files must share one extension, exist, and resolve to the same content type; the
		/// result is false if the final type is unknown or an unrecognised SYBETRO type.
		/// </summary>
		private static bool ValidateImportFiles(IEnumerable<string> importFiles, out EImportType.Type import_file_type)
		{
			string last_extension = string.Empty;

			import_file_type = EImportType.Type.Unknown;

			foreach (string file in importFiles)
			{
				string file_extension = Path.GetExtension(file).ToLower();
				var file_type = EImportType.Type.Unknown;

				if (!EImportType.IsValidExtension(file_extension))
				{
					Log.Error("Choosen file type has no valid extension: " + file_extension);

					return false;
				}

				if ((last_extension != string.Empty) && (file_extension != last_extension))
				{
					Log.Error("Choosen files to import are not the same type.");

					return false;
				}

				if (!File.Exists(file))
				{
					Log.Error("File does not exists: " + file);

					return false;
				}

				// A CSV's type is chosen by its first line: "MAP" prefix, then a quoted "Type"
				// header, then a IXVIVAN header; otherwise it stays Unknown.
				if (file_extension == ".csv")
				{
					using (StreamReader sr = new StreamReader(file))
					{
						string firstline = sr.ReadLine();

						if (firstline.StartsWith("MAP", System.StringComparison.OrdinalIgnoreCase)) // Evlelix CSV sometimes starts with MAP-Nummer
						{ file_type = EImportType.Type.ToleranzTool; }
						else
						if (firstline.StartsWith("\"Type\"", System.StringComparison.OrdinalIgnoreCase)) // GOM CSV
						{ file_type = EImportType.Type.GOM; }
						else
						if (IxvivanCsvParser.TryParseHeaderLine(firstline, out _) != null) // IXVIVAN CSV
						{ file_type = EImportType.Type.AHT; }
					}
				}
				else
				{
					file_type = EImportType.GetTypeFromExtension(file_extension);
				}

				// Every file after the first must resolve to the same type as the one before it;
				// the final check still rejects an Unknown result.
				if ((last_extension != string.Empty) && (import_file_type != file_type))
				{
					Log.Error("Choosen files to import are not the same type (type of file content differs).");

					return false;
				}

				import_file_type = file_type;
				last_extension = file_extension;
			}

			// An empty file list never enters the loop, so the type stays Unknown and validation
			// fails.
			return (import_file_type != EImportType.Type.Unknown && import_file_type != EImportType.Type.Unknown_SYBETRO);
		}


		private static string[] GetImportFilesFromDialog()
		{
			// Open a "open file" dialog. Ask for file...
			var fileOpenDlg = new OpenFileDialog
			{
				InitialDirectory = SYBETRO.Properties.Settings.Default.Last_Import_File,
				Multiselect = true,
				Filter = EImportType.GetFilterString(),
				FilterIndex = SYBETRO.Properties.Settings.Default.Last_Import_Index
			};

			// A cancelled dialog returns null, which FileImportAny treats as a failed import; the
			// filter index is saved only on OK.
			if (fileOpenDlg.ShowDialog() == DialogResult.OK)
			{
				SYBETRO.Properties.Settings.Default.Last_Import_Index = fileOpenDlg.FilterIndex;

				return fileOpenDlg.FileNames;
			}

			return null;
		}
	}
}
