/*
 * Registers a scripting command that selects polygonal boundary points from reference surfaces. It
 * passes data names, reference names, maximum distance and maximum angle untouched to
 * Settings.PolyWorksBase.SelectPolygonBndFromRef. It mirrors the primitive-based boundary command,
 * with reference names in place of primitive names.
 */
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSelPlgBndFromRef : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SELECT POLYGONAL_BOUNDARY FROM_REFERENCE_SURFACES", "Selects polygonal boundary points from reference surfaces");

            CComCmdParamInfo inpDat = CommandInfo.CreateParam("Data name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpRef = CommandInfo.CreateParam("Reference name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpDist = CommandInfo.CreateParam("Maximum Distance ([0 = PolyWorks Value], -1 = 4mm, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpAngle = CommandInfo.CreateParam("Maximum Angle ([0 = PolyWorks Value], -1 = 15°, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);

            // The defaults of "ALL" and 0 allow a call with no arguments, and no value is
            // translated before it is forwarded.
            inpDat.StringDefaultValue = "ALL";
            inpRef.StringDefaultValue = "ALL";
            inpDist.DoubleDefaultValue = 0;
            inpAngle.DoubleDefaultValue = 0;

            inpDat.ValuesSet("\"ALL\" or specific data name(s)");
            inpRef.ValuesSet("\"ALL\" or specific reference name(s)");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Indices 0 to 3 must stay in step with the CreateParam order above. OK is returned
            // whenever the forwarded call does not throw.
            MStringList inpDat = ComIO.In<MStringList>(iIMComArgEnum, 0); //DATA PNTS
            MStringList inpRef = ComIO.In<MStringList>(iIMComArgEnum, 1); //REF
            MDbl inpDist = ComIO.In<MDbl>(iIMComArgEnum, 2); //DISTANCE
            MDbl inpAngle = ComIO.In<MDbl>(iIMComArgEnum, 3);  //ANGLE

            Settings.PolyWorksBase.SelectPolygonBndFromRef(inpDat.Value, inpRef.Value, inpDist, inpAngle);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
