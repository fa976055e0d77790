/*
 * Registers two plugin commands: one exports the mesh model to PiWeb and one exports a Q-DAS file.
 * Each command declares its macro parameters in InitInternal and reads them back by position in
 * ExecuteInternal, so the order of the CmdParamAdd calls fixes the argument indexes. Both commands
 * return CCRC_eOK only when the export call reports true. A false result or any caught exception
 * gives CCRC_eInvalidExecution, and exceptions are logged. The PiWeb export also hands the
 * exporter a callback that runs a distance calculation macro command.
 */
using System;
using SYBETRO.PW;
using IMPluginLib;
using SyvoZo.COM_SDK.McrCommands;
using SYBETRO.Tools.LoggingSystem.DLog;

using Newtonsoft.Json;
using MsclEngine.COM;
using MsclEngine;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Commandclass, to start export to PiWeb
    /// </summary>
    public class CmdSYBETROExportPiWeb : SYBETROCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <inheritdoc />
        public override bool ShouldLoad
        {
            // The command is loaded only when PiWeb support is enabled in CPolyWorksBase.
            get { return CPolyWorksBase.EnablePiWeb; }
        }

        /// <inheritdoc />
        protected override void InitInternal()
        {
            // the SYBETRO command
            CommandInfo = new CComCmdInfo("SYBETRO EXPORT PIWEB_MESHMODEL", SYBETRO.Properties.Res.plgExportPiWeb);

            // Parameter 0 is the target file, and its empty default is passed to the exporter as
            // it is.
            CommandInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ExportFile",
                EParameterDirection.CPD_in, EParameterType.CPT_String) { StringDefaultValue = "" }));

            // A new submenu with Mesh-3D Export Commands
            CommandInfo.MenuLocationSet(SYBETRO.Properties.Res.plgMnuplgExportPiWeb);
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                // Host versions below 18.5 are rejected before any export work starts. For
                // example, 18.4 fails here while 18.5 and 19.0 continue.
                if (SYBETRO.Base.Init.PolyWorks.Version < new Version(18, 5))
                {
                    Log.Error("Your Polyworks Version doesn't support the reuquested features. Please contact you supplier to get the latest version of PolyWorks.");
                    return ECommandReturnCodes.CCRC_eInvalidExecution;
                }

               

                // The exporter gets the user data directory, the file from argument 0, a progress
                // text, DistanceCalcCommand as a callback and the colour scale folder. A false
                // return is mapped to CCRC_eInvalidExecution.
                if ( ! new SYBETRO.IO.PiWeb.ExportPiWebMesh().Export(Settings.UserDataDir, ComIO.In<MString>(iIMComArgEnum, 0), SYBETRO.Properties.Res.PiWebExportProgress, DistanceCalcCommand, SYBETRO.Base.Init.MeshModelColorScalesDir))
                    return ECommandReturnCodes.CCRC_eInvalidExecution;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return ECommandReturnCodes.CCRC_eInvalidExecution;
            }
            return ECommandReturnCodes.CCRC_eOK;
        }

        /// <summary>
        /// Callback for the PiWeb exporter. It forwards its two strings and its integer unchanged
        /// to the distance calculation macro command and returns the result of that command's
        /// Execute.
        /// </summary>
        private bool DistanceCalcCommand(string arg1, string arg2, int arg3)
        {
            var cmd = BuildtimeCommands.SybetroMcrSybetroExportPiweb_MeshmodelCalculateDistances(arg1, arg2, arg3);
            // Advanced error checking is switched off for this inner command before it runs.
            cmd.DisableAdvancedErrorChecking = true;
            return cmd.Execute();
        }

    }

    /// <summary>
    /// Command class, to export qdas dfq file far from the current measurement document
    /// </summary>
    public class CmdSYBETROExportQdas : SYBETROCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <inheritdoc />
        protected override void InitInternal()
        {
            // the SYBETRO command
            CommandInfo = new CComCmdInfo("SYBETRO EXPORT QDAS", "Export Q-DAS *.dfq File");

            CommandInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ExportFile",
                EParameterDirection.CPD_in, EParameterType.CPT_String) { StringDefaultValue = "" }));

            // Parameter 1 selects the mode. Its value is cast straight to QdasExportMode, so 0, 1
            // and 2 map to the modes named in the label.
            CommandInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Mode GuiAndExport = 0 (Default), GuiOnly = 1, ExportWithoutGui = 2",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) { IntDefaultValue = 0 }));
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            try
            {
                var exportFile = ComIO.In<MString>(iIMComArgEnum, 0);
               
                var mode = ComIO.In<MInt>(iIMComArgEnum, 1);
                
                var qe = new SYBETRO.Aqdef.QdasExtender();
                
                // The export runs inside a log transaction tied to the main window, and the
                // transaction is ended after Export returns.
                SYBETRO.Tools.LoggingSystem.LogTransaction.StartTransaction("Q-Das Export", CPolyWorksBase.MainWindow);

                // mode.Value.Value unwraps the argument to the plain int before the cast.
                var result = qe.Export(exportFile, Settings.UserDataDir, (SYBETRO.Aqdef.QdasExtender.QdasExportMode)mode.Value.Value);

                SYBETRO.Tools.LoggingSystem.LogTransaction.EndTransaction(true);

                // A false result gives InvalidExecution, and an exception is logged and also
                // gives InvalidExecution.
                if(!result)
                    return ECommandReturnCodes.CCRC_eInvalidExecution;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return ECommandReturnCodes.CCRC_eInvalidExecution;
            }
            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
