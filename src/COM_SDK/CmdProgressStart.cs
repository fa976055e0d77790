/*
 * Three slim commands let a macro drive one progress bar window. START shows it with a description
 * and a maximum, UPDATE changes the value, texts and maximum, and END hides it. All three act on
 * FormProgressBar.SingleInstance, so a macro calls START before any UPDATE and finishes with END.
 * Repeated START calls reuse that same window. Each command returns CCRC_eOK unconditionally, and
 * the handling of unusual values is left to the progress form.
 */
using IMPluginLib;
using MsclEngine.COM;
using SYBETRO.PW;
using SYBETRO.Tools.Controls;



namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Command for starting progressbar, which blocks the UI/PolyWorks
    /// </summary>
    public class CmdSYBETROProgressStart : SYBETROSlimCmd
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROProgressStart"/> class.
        /// </summary>
        public CmdSYBETROProgressStart() : base("SYBETRO PROGRESSBAR START", "Starts showing a progressbar")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // Neither parameter has a default, so a macro must supply both the description (index
            // 0) and the maximum (index 1).
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Description",
                EParameterDirection.CPD_in, EParameterType.CPT_String)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("MaxValue",
                EParameterDirection.CPD_in, EParameterType.CPT_Int)));
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            var description = ComIO.In<MsclEngine.MString>(iIMComArgEnum, 0);
            var maxValue = ComIO.In<MsclEngine.MInt>(iIMComArgEnum, 1);

            // The bar is started with the host main window passed in. The class summary states it
            // blocks the host while visible.
            FormProgressBar.SingleInstance.Start(description, maxValue, CPolyWorksBase.MainWindow);

            return ECommandReturnCodes.CCRC_eOK;
        }
    }


    /// <summary>
    /// Command class, for updating the progress
    /// </summary>
    public class CmdSYBETROProgressUpdate : SYBETROSlimCmd
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROProgressUpdate"/> class.
        /// </summary>
        public CmdSYBETROProgressUpdate() : base("SYBETRO PROGRESSBAR UPDATE", "Updates the progressbar")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // Every UPDATE parameter has a default, so a macro can pass only the values it
            // changes. The defaults of -1, empty strings and 0 are handed to Progress unchanged,
            // and their meaning depends on that method.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Value",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) { IntDefaultValue = -1 }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Progress",
                EParameterDirection.CPD_in, EParameterType.CPT_String) { StringDefaultValue = "" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Description",
                EParameterDirection.CPD_in, EParameterType.CPT_String) { StringDefaultValue = "" }));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("MaxValue",
                EParameterDirection.CPD_in, EParameterType.CPT_Int) { IntDefaultValue = 0 }));
        }


        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Arguments are read at the same positions in which InitInternal declared them: value
            // at 0, progress text at 1, description at 2 and maximum at 3.
            var value = ComIO.In<MsclEngine.MInt>(iIMComArgEnum, 0);
            var progress = ComIO.In<MsclEngine.MString>(iIMComArgEnum, 1);
            var description = ComIO.In<MsclEngine.MString>(iIMComArgEnum, 2);
            var maxValue = ComIO.In<MsclEngine.MInt>(iIMComArgEnum, 3);

            FormProgressBar.SingleInstance.Progress(value, progress, description, maxValue);

            return ECommandReturnCodes.CCRC_eOK;
        }
    }

    /// <summary>
    /// Command class for ending progressbar
    /// </summary>
    public class CmdSYBETROProgressEnd : SYBETROSlimCmd
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdSYBETROProgressEnd"/> class.
        /// </summary>
        public CmdSYBETROProgressEnd() : base("SYBETRO PROGRESSBAR END", "Hides the progressbar")
        {
        }


        /// <inheritdoc />
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Hides the bar opened by START. No parameters are declared for this command.
            FormProgressBar.SingleInstance.End();

            return ECommandReturnCodes.CCRC_eOK;
        }
    }
}
