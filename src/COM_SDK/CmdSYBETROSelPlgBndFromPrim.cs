/*
 * Registers a scripting command that selects polygonal boundary points from primitives. It
 * forwards data names, primitive names, maximum distance and maximum angle unchanged to
 * Settings.PolyWorksBase.SelectPolygonBndFromPrim and returns OK after the call.
 */
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSelPlgBndFromPrim : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SELECT POLYGONAL_BOUNDARY FROM_PRIMITIVES", "Selects polygonal boundary points from primitives");

            CComCmdParamInfo inpDat = CommandInfo.CreateParam("Data name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpPrim = CommandInfo.CreateParam("Primitive name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpDist = CommandInfo.CreateParam("Maximum Distance ([0 = PolyWorks Value], -1 = 4mm, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpAngle = CommandInfo.CreateParam("Maximum Angle ([0 = PolyWorks Value], -1 = 15°, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);

            // Both name lists default to "ALL" and both limits to 0, so the command can run with
            // no arguments. The meaning given for 0 and -1 is not applied here.
            inpDat.StringDefaultValue = "ALL";
            inpPrim.StringDefaultValue = "ALL";
            inpDist.DoubleDefaultValue = 0;
            inpAngle.DoubleDefaultValue = 0;

            inpDat.ValuesSet("\"ALL\" or specific data name(s)");
            inpPrim.ValuesSet("\"ALL\" or specific primitive name(s)");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Argument indices 0 to 3 follow the CreateParam order in InitInternal, so the two
            // must change together.
            MStringList inpDat = ComIO.In<MStringList>(iIMComArgEnum, 0); //DATA PNTS
            MStringList inpPrim = ComIO.In<MStringList>(iIMComArgEnum, 1); //FEATURE PRIMITIVE
            MDbl inpDist = ComIO.In<MDbl>(iIMComArgEnum, 2); //MAX DISTANCE
            MDbl inpAngle = ComIO.In<MDbl>(iIMComArgEnum, 3);  //ANGLE

            Settings.PolyWorksBase.SelectPolygonBndFromPrim(inpDat.Value, inpPrim.Value, inpDist, inpAngle);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
