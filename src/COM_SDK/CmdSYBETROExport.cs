/*
 * Export command, run from the menu or a script, that writes the current data to a file through
 * Base.FileExportAny. ExecuteInternal takes one of two paths. If the file name is empty, or the
 * format is DIALOG or empty, it asks for the target in a save dialog; that dialog's FileOk handler
 * checks the typed extension against the chosen filter. Otherwise it runs in batch mode: it
 * resolves the format string, creates the target directory and replaces the file extension. The
 * chosen filter index is stored in the user settings for the next dialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SYBETRO;
using SYBETRO.Properties;
using SYBETRO.PW;
using SyvoZo;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
	public class CmdSYBETROExport : SYBETROCmd
	{
		private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
		public override bool ShouldLoad
		{
			get { return !CPolyWorksBase.RalsaroPlugin; }
		}

		protected override void InitInternal()
		{
			CommandInfo = new CComCmdInfo("SYBETRO EXPORT", Res.plgExportPMPFile);
			var paramFileName = CommandInfo.CreateParam(Res.plgExportFileName, EParameterDirection.IN, EParameterType.Str);
			var paramType = CommandInfo.CreateParam(Res.plgExportFormat, EParameterDirection.IN, EParameterType.Str);
			var paramAdmPart = CommandInfo.CreateParam(Res.plgShowHeaderDialog, EParameterDirection.IN, EParameterType.Int);

			paramFileName.StringDefaultValue = "";
			// The allowed format values are DIALOG followed by every export type from DCG through
			// MasterValueXls in enum order; the last one gets no trailing comma.
			string values = "\"DIALOG\"";
			for (var i = EExportType.Type.DCG; i <= EExportType.Type.MasterValueXls; i++)
				values += ("\"" + EExportType.ToParamString(i) + "\"" + ((i != EExportType.Type.MasterValueXls) ? ", " : ""));
			paramType.ValuesSet(values);
			paramType.StringDefaultValue = "DIALOG";
			paramAdmPart.IntDefaultValue = 0;

			CommandInfo.MenuLocationSet(Res.plgMnuExport);
		}
  
		static void ExportFileDialog_FileOk(object sender, CancelEventArgs e)
		{
			var fsd = (SaveFileDialog)sender;
			string sGivenExtension = Path.GetExtension(fsd.FileName);
			// Filter holds description|pattern pairs and FilterIndex is 1-based, so for index 2
			// the pair sits at elements 2 and 3 of the split array.
			var filters = fsd.Filter.Split('|');
			string sDerivedExtension = EExportType.GetExtensionFromType(EExportType.GetTypeFromFilter(
				filters[(fsd.FilterIndex - 1) * 2] + "|" + filters[(fsd.FilterIndex - 1) * 2 + 1]));

			if (sGivenExtension != sDerivedExtension)
			{
				// Declining cancels the close, so the dialog stays open. Accepting appends the
				// derived extension: name.txt under a filter whose extension is .abc becomes
				// name.txt.abc.
				if (SYBETROTools.ShowQstMsg(string.Format("Given file name extension: \"{0}\" is not the same extension as selected through filter: \"{1}\". Are you really sure and want to save file anyway with extension: \"{2}\"?", sGivenExtension, sDerivedExtension, (sGivenExtension + sDerivedExtension)), "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}

				fsd.FileName += sDerivedExtension;
			}
		}


		/// <returns>Success state of file dialog</returns>
		static bool GetExportFileFromDialog(ref string export_file_name, out EExportType.Type export_type)
		{
			export_type = EExportType.Type.Unknown;

			// Open a "Save file" dialog. Ask for file...
			var fileSaveDlg = new SaveFileDialog
			{
				InitialDirectory = SYBETRO.Properties.Settings.Default.Last_Export_File,
				Filter = EExportType.GetFilterString(),
				DefaultExt = Path.GetExtension(SYBETRO.Properties.Settings.Default.Last_Export_File),
				FileName = Path.GetFileName(SYBETRO.Properties.Settings.Default.Last_Export_File),
				FilterIndex = SYBETRO.Properties.Settings.Default.Last_Export_Index,
				RestoreDirectory = true
			};
			fileSaveDlg.FileOk += ExportFileDialog_FileOk;

			// If the dialog is cancelled, export_type stays Unknown and the method returns false,
			// which ExecuteInternal turns into crNegative without exporting.
			if (fileSaveDlg.ShowDialog(CPolyWorksBase.MainWindow) == DialogResult.OK)
			{
				export_file_name = fileSaveDlg.FileName;
				var filters = fileSaveDlg.Filter.Split('|');
				string filter = filters[(fileSaveDlg.FilterIndex - 1) * 2] + "|" + filters[(fileSaveDlg.FilterIndex - 1) * 2 + 1];
				export_type = EExportType.GetTypeFromFilter(filter);
				SYBETRO.Properties.Settings.Default.Last_Export_Index = fileSaveDlg.FilterIndex;
			}
			else
				return false;

			return true;
		}

		protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
		{
			string export_file_name = ComIO.In<MString>(iIMComArgEnum, 0);
			MString export_type = ComIO.In<MString>(iIMComArgEnum, 1);
			bool admin_part = ComIO.In<MInt>(iIMComArgEnum, 2) != 0;
			bool batchMode = false;

		    EExportType.Type exportFileType;
		    
		    // Get export destination via dialog
			if (export_file_name == string.Empty || export_file_name == "" ||
			    (string)export_type == "DIALOG" || (string)export_type == "") 
			{
				if (!GetExportFileFromDialog(ref export_file_name, out exportFileType)) return ECommandReturnCodes.crNegative;
			}
            // Get and validate export destination via script input (export_file_name an export_type MUST be a file path and supported extension and not MString.Empty - else a "default" behavior is assumed)
            else 
			{
				batchMode = true;

				exportFileType = EExportType.FromParamString((string)export_type);

				// create directory if not exists
				SYBETROTools.CreateDirectoryIfNotExists(Path.GetDirectoryName(export_file_name));

				// An unrecognised format string fails the command with crPositiveError before
				// anything is written, although the directory may already have been created.
				if (exportFileType != EExportType.Type.Unknown)
				{
					// Get file name without extension (ensure to delete previous extensions by not using "Path.GetFileNameWithoutExtension")
					export_file_name = SYBETROTools.GetPathWithoutExtension(export_file_name) + EExportType.GetExtensionFromType(exportFileType);
				}
				else
				{
					Log.Error("Could not guess file extension: " + (string)export_type);
					return ECommandReturnCodes.crPositiveError;
				}
			}

			// The third argument is true in dialog mode, or when the script passed a non-zero
			// third parameter; a script call with 0 passes false. A false result from the export
			// becomes crPositiveError.
			if (Base.FileExportAny(export_file_name, exportFileType, admin_part || batchMode == false))
				return ECommandReturnCodes.crPositive;
			else
				return ECommandReturnCodes.crPositiveError;
		}
	}
}
