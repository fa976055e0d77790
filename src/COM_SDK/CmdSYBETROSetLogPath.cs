/*
 * Lets a macro move the SYBETRO log file to another folder. The given path is replaced by its UNC
 * form when one is found, otherwise it is checked as a directory name. Either way it must name an
 * existing directory before logging is reinitialised there. Each failed check echoes a message and
 * returns CCRC_eInvalidContent.
 */
using MsclEngine.COM;
using IMPluginLib;
using SYBETRO.Tools;
using MsclEngine;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Command for setting default path of SYBETRO++ log file manually.
    /// </summary>
    /// <seealso cref="SYBETRO.PW.CPolyWorksBase" />
    public class CmdSYBETROSetLogPath : SYBETROCmd
    {
        /// <inheritdoc />
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SET LOG_PATH" ,
                "Sets default path of SYBETRO log file \"SYBETRO++.log\".");

            CommandInfo.CreateParam("Path of log file" , EParameterDirection.CPD_in , EParameterType.CPT_String);
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            string path = ComIO.In<MString>(iIMComArgEnum , 0);

            // A non-empty UNC form replaces the path and skips the validity check. The raw path
            // must pass CheckIfIsValidDir only when no UNC form comes back.
            string uncPath = SYBETROTools.PathToUNC(path);
            if (!string.IsNullOrEmpty(uncPath))
            {
                path = uncPath;
            }
            else if (!SYBETROTools.CheckIfIsValidDir(path))
            {
                Command.MacroEcho("Given path is not valid.").Execute();
                return ECommandReturnCodes.CCRC_eInvalidContent; 
            }
            // Both UNC and plain paths must point to an existing directory.
            if (!SYBETROTools.CheckDirectoryExists(path))
            {
                Command.MacroEcho("Given directory does not exists.").Execute();
                return ECommandReturnCodes.CCRC_eInvalidContent;
            }

            // Logging is reinitialised so that later log output goes to SYBETRO++.log in that folder.
            SYBETRO.Base.InitializeLogging(path);

            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
