/*
 * Plays a named sound through the plugin's sound center. At registration it scans the sound folder
 * of the host installation and offers the extracted file names as the parameter's possible values.
 * At execution it plays the chosen name, or a fallback when none is given.
 */
using System;
using System.IO;
using System.Linq;
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine.COM;
using IPoint = IMPluginLib.IPoint;
using SYBETRO.Tools.LoggingSystem.DLog;
using System.Collections.Generic;
using SYBETRO.Tools;


namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Command class for playing sound
    /// </summary>
    public class CmdSYBETROPlaySound : SYBETROSlimCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROPlaySound"/> class.
        /// </summary>
        public CmdSYBETROPlaySound() : base("SYBETRO PLAY_SOUND", "Plays sound from given list of sounds")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            string allSoundsAsCommaSeperatedString;
            // If the folder cannot be read, the error is logged and the list of choices stays
            // empty, but the command is still registered.
            try
            {
                var list = new List<string>();
                foreach (var f in Directory.GetFiles(Path.Combine(SYBETRO.Base.Init.PolyWorks.InstallDir, "sound")))
                {
                    list.Add(f.ExtractFileName(false));
                }
                // Names are joined with commas, so three files named A, B and C give "A,B,C" as
                // PossibleValues.
                allSoundsAsCommaSeperatedString = string.Join(",", list);
            }
            catch (Exception e)
            {
                allSoundsAsCommaSeperatedString = string.Empty;
                Log.Error(e);
            }

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Sound name",
                EParameterDirection.CPD_in, EParameterType.CPT_String)
            { StringDefaultValue = "", PossibleValues = allSoundsAsCommaSeperatedString }));
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            var soundName = ComIO.In<MsclEngine.MString>(iIMComArgEnum, 0);

            // An empty or missing name falls back to "ProbingEnd". If no sound center exists,
            // nothing plays and the command still returns CCRC_eOK.
            SYBETROComPlugin.SndCenter?.Play(string.IsNullOrEmpty(soundName) ? "ProbingEnd" : soundName);

            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
