using SYBETRO;
using SYBETRO.Properties;
using SYBETRO.PW;
using SYBETRO.PW.ObjectMeasureMethods;
using SYBETRO.PW.Measurements;
using SYBETRO.Tools;
using SYBETRO.Tools.Performance;

using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Base class for all SYBETRO commands.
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
                SYBETROTools.ShowErrMsg(Res.SYBETROIsOldMessage, Res.Error);
                return false;
            }

			// Synchronize PolyWorksBase values (that are used by D3D core code) with plug-in's settings --------------------
			CPolyWorksBase.CreateMirroredObjects = SYBETROConfig.Default.ImportGeneral.CreateMirroredObjects;
			CPolyWorksBase.LinkSrfPtToReference = SYBETROConfig.Default.ImportGeneral.LinkSrfPtToReference;
			CPolyWorksBase.RpsPlaneRadius = SYBETROConfig.Default.Alignment.RpsPlaneRadius;
			CPolyWorksBase.FGHeight = SYBETROConfig.Default.IxvivanFlushAndGap.FgHeight;
			CPolyWorksBase.FGWidth = SYBETROConfig.Default.IxvivanFlushAndGap.FgWidth;
			CPolyWorksBase.UseFGAngle = SYBETROConfig.Default.IxvivanFlushAndGap.UseFgAngle;
			CPolyWorksBase.FGAngle = SYBETROConfig.Default.IxvivanFlushAndGap.FgAngle;
            CPolyWorksBase.FGTrs3DDev = SYBETROConfig.Default.IxvivanFlushAndGap.Trs3DDev;
            CPolyWorksBase.FGTrsMaxStdDev = SYBETROConfig.Default.IxvivanFlushAndGap.TrsMaxStdDev;
			CPolyWorksBase.FGTrsCsMax = SYBETROConfig.Default.IxvivanFlushAndGap.TrsCsMax;
			CPolyWorksBase.FGTrsCsMin = SYBETROConfig.Default.IxvivanFlushAndGap.TrsCsMin;
			CPolyWorksBase.FGBestFitDist = SYBETROConfig.Default.IxvivanFlushAndGap.BestFitDist;
			// Base.Init supplies both version and path data; the assert below depends on this
			// assignment.
			CPolyWorksBase.VersionGetter = Base.Init;
			CPolyWorksBase.PathGetter = Base.Init;
			
			// sanity check
			SYBETROTools.Assert(CPolyWorksBase.VersionGetter != null, "Fatal error - VersionGetter is null!");

            CPolyWorksBase.CreateLayers = SYBETROConfig.Default.ImportGeneral.CreateLayers;
            CPolyWorksBase.EqualityToleranceIjk = SYBETROConfig.Default.General.EqualityToleranceIjk;
            CPolyWorksBase.EqualityToleranceXyz = SYBETROConfig.Default.General.EqualityToleranceXyz;
            CPolyWorksBase.PlaneSize = SYBETROConfig.Default.ImportGeneral.PlaneSize;
            CPolyWorksBase.NoAdditionalPlanesImport = SYBETROConfig.Default.ImportGeneral.NoAdditionalPlanesImport;

			// The ValviviaPmpAutomation mode is only kept when that automation is available;
			// otherwise the setting is switched to LocalCoordSystem and saved, so it stays
			// corrected in later runs.
			if (!(bool)CPolyWorksBase.UseValviviaPmpAutomation && SYBETROConfig.Default.Measurement.InspectionMode == EInspectionMode.ValviviaPmpAutomation)
			{
				SYBETROConfig.Default.Measurement.InspectionMode = EInspectionMode.LocalCoordSystem;
				SYBETROConfig.Default.Save();
			}

			CPolyWorksBase.InspectionMode = SYBETROConfig.Default.Measurement.InspectionMode;

            // ExportOnlySelectedObjects takes precedence over ExportOnlyImportedObjects; with
            // neither set, objects imported from data are exported.
            if (SYBETROConfig.Default.ExportGeneral.ExportOnlySelectedObjects)
			{
				CPolyWorksBase.ObjectsExportType = CPolyWorksBase.EExportType.Selected;
			}
			else
				if (SYBETROConfig.Default.ExportGeneral.ExportOnlyImportedObjects)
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
