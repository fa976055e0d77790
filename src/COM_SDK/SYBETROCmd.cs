using System.Windows.Forms;

using D3D;
using D3D.Properties;
using D3D.Dialogs;
using Mscl=MsclEngine.Mscl;
using D3D.PW;
using D3D.PW.ObjectMeasureMethods;
using D3D.PW.Measurements;
using D3D.PW.Calculator;
using D3D.PW.CustomProperties;
using D3D.PW.Report;
using D3D.Tools;
using D3D.Tools.Performance;
using D3D.ExternalMeasurements;
using D3D.RampDocument;
using JT_Interface;
using D3D.Valvivia;

using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

using SyvoZo.COM_SDK;
using SyvoZo.Tools;

using Path = System.IO.Path;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Base class for all D3D commands.
	/// </summary>
	public abstract class SYBETROCmd : CComCmd
	{
		/// <summary>
		/// Executes the preprocessing needed before command execution.
		/// </summary>
		/// <param name="arg_enum">
		/// Enumeration of the arguments passed to this command
		/// (set by the caller before executing the command).</param>
		/// <returns>
		/// <c>true</c> if the command should continue, or <c>false</c>
		/// if it should be terminated.
		/// </returns>
		protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
		{
            if (!base.OnPreExecute(arg_enum))
			{
				return false;
			}

            // Stops before any settings are copied, so a refused command leaves the engine state
            // untouched.
            if (!Base.Init.IsSyvoZoAllowed())
            {
                D3DTools.ShowErrMsg(Res.D3DIsOldMessage, Res.Error);
                return false;
            }

			// Synchronize PolyWorksBase values (that are used by D3D core code) with plug-in's settings --------------------
			CPolyWorksBase.CreateMirroredObjects = D3DConfig.Default.ImportGeneral.CreateMirroredObjects;
			CPolyWorksBase.LinkSrfPtToReference = D3DConfig.Default.ImportGeneral.LinkSrfPtToReference;
			CPolyWorksBase.RpsPlaneRadius = D3DConfig.Default.Alignment.RpsPlaneRadius;
			CPolyWorksBase.FGHeight = D3DConfig.Default.IxvivanFlushAndGap.FgHeight;
			CPolyWorksBase.FGWidth = D3DConfig.Default.IxvivanFlushAndGap.FgWidth;
			CPolyWorksBase.UseFGAngle = D3DConfig.Default.IxvivanFlushAndGap.UseFgAngle;
			CPolyWorksBase.FGAngle = D3DConfig.Default.IxvivanFlushAndGap.FgAngle;
            CPolyWorksBase.FGTrs3DDev = D3DConfig.Default.IxvivanFlushAndGap.Trs3DDev;
            CPolyWorksBase.FGTrsMaxStdDev = D3DConfig.Default.IxvivanFlushAndGap.TrsMaxStdDev;
			CPolyWorksBase.FGTrsCsMax = D3DConfig.Default.IxvivanFlushAndGap.TrsCsMax;
			CPolyWorksBase.FGTrsCsMin = D3DConfig.Default.IxvivanFlushAndGap.TrsCsMin;
			CPolyWorksBase.FGBestFitDist = D3DConfig.Default.IxvivanFlushAndGap.BestFitDist;
			// Base.Init supplies both version and path data; the assert below depends on this
			// assignment.
			CPolyWorksBase.VersionGetter = Base.Init;
			CPolyWorksBase.PathGetter = Base.Init;
			
			// sanity check
			D3DTools.Assert(CPolyWorksBase.VersionGetter != null, "Fatal error - VersionGetter is null!");

            CPolyWorksBase.CreateLayers = D3DConfig.Default.ImportGeneral.CreateLayers;
            CPolyWorksBase.EqualityToleranceIjk = D3DConfig.Default.General.EqualityToleranceIjk;
            CPolyWorksBase.EqualityToleranceXyz = D3DConfig.Default.General.EqualityToleranceXyz;
            CPolyWorksBase.PlaneSize = D3DConfig.Default.ImportGeneral.PlaneSize;
            CPolyWorksBase.NoAdditionalPlanesImport = D3DConfig.Default.ImportGeneral.NoAdditionalPlanesImport;

			// The ValviviaPmpAutomation mode is only kept when that automation is available;
			// otherwise the setting is switched to LocalCoordSystem and saved, so it stays
			// corrected in later runs.
			if (!(bool)CPolyWorksBase.UseValviviaPmpAutomation && D3DConfig.Default.Measurement.InspectionMode == EInspectionMode.ValviviaPmpAutomation)
			{
				D3DConfig.Default.Measurement.InspectionMode = EInspectionMode.LocalCoordSystem;
				D3DConfig.Default.Save();
			}

			CPolyWorksBase.InspectionMode = D3DConfig.Default.Measurement.InspectionMode;

            // ExportOnlySelectedObjects takes precedence over ExportOnlyImportedObjects; with
            // neither set, objects imported from data are exported.
            if (D3DConfig.Default.ExportGeneral.ExportOnlySelectedObjects)
			{
				CPolyWorksBase.ObjectsExportType = CPolyWorksBase.EExportType.Selected;
			}
			else
				if (D3DConfig.Default.ExportGeneral.ExportOnlyImportedObjects)
                {
                    CPolyWorksBase.ObjectsExportType = CPolyWorksBase.EExportType.ImportedFromPwdr;
                }
                else
                {
                    CPolyWorksBase.ObjectsExportType = CPolyWorksBase.EExportType.ImportedFromData;
                }

			// The timer key uses the command name; OnPostExecute stops it with the same key.
			PerformanceManager.Start("D3D_CMD_PERF_" + CmdNameGet());

			// The engine objects are created once, on the first command, and reused afterwards.
			if (Settings.PolyWorksBase == null)
			{
				Settings.PolyWorksBase = new CPolyWorksBase();
                Settings.PolyWorksBase.InitializePWExtensions();
				Base.AlignObject = Settings.PwAlign;
                Base.MeasureObject = Settings.PwInspect;

				CPolyWorksBase.ResolvePolyWorksMainWindow();
			}

			// Cached project data and stored measurement data are cleared before each command so
			// nothing from a previous project or run is reused.
			Settings.ProjectName.Reset();
			Settings.ProjectFilesDir.Reset();

			ObjectCp.ResetStoredCpData();
			VwMeasMethods.Reset();

            return true;
        }

        protected override void OnPostExecute(ECommandReturnCodes ret)
        {
			PerformanceManager.Stop("D3D_CMD_PERF_" + CmdNameGet());
            base.OnPostExecute(ret);
        }
	}
}
