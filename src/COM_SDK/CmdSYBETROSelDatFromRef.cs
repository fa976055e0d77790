/*
 * Registers a scripting command that selects data points from reference surfaces. It passes its
 * five arguments unchanged to Settings.PolyWorksBase.SelectSurface. The 0 and -1 conventions in
 * the parameter descriptions are not applied here; no value is translated before it is forwarded.
 */
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSelDatFromRef : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SELECT DATA_POINTS FROM_REFERENCE_SURFACES", "Selects surface data points from reference surfaces");

            CComCmdParamInfo inpDat = CommandInfo.CreateParam("Data name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpRef = CommandInfo.CreateParam("Reference name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpDist = CommandInfo.CreateParam("Maximum Distance ([0 = PolyWorks Value], -1 = 4mm, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpRes = CommandInfo.CreateParam("Resize value ([0 = no resize], neg./pos. = shrink/grow selection)", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpAngle = CommandInfo.CreateParam("Maximum Angle ([0 = PolyWorks Value], -1 = 15°, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);

            // These defaults let the command be called with no arguments: both name lists default
            // to "ALL", and distance, resize and angle default to 0.
            inpDat.StringDefaultValue = "ALL";
            inpRef.StringDefaultValue = "ALL";
            inpDist.DoubleDefaultValue = 0;
            inpRes.DoubleDefaultValue = 0;
            inpAngle.DoubleDefaultValue = 0;

            inpDat.ValuesSet("\"ALL\" or specific data name(s)");
            inpRef.ValuesSet("\"ALL\" or specific reference name(s)");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Indices 0 to 4 follow the CreateParam order in InitInternal, so reordering either
            // side shifts every argument.
            MStringList inpDat = ComIO.In<MStringList>(iIMComArgEnum, 0); //DATA PNTS
            MStringList inpRef = ComIO.In<MStringList>(iIMComArgEnum, 1); //REF
            MDbl inpDist = ComIO.In<MDbl>(iIMComArgEnum, 2); //DISTANCE
            MDbl inpRes = ComIO.In<MDbl>(iIMComArgEnum, 3); //RESIZE
            MDbl inpAngle = ComIO.In<MDbl>(iIMComArgEnum, 4); //ANGLE

            Settings.PolyWorksBase.SelectSurface(inpDat.Value, inpRef.Value, inpDist, inpRes, inpAngle);
            // No result of the selection is checked, and OK is returned whenever the call does not
            // throw.
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
