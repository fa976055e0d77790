/*
 * Registers a scripting command that builds a data point selection range from reference surfaces.
 * It reads six arguments and hands them unchanged to Settings.PolyWorksBase.SelectSurfaceRange.
 * Compared with the plain reference-surface selection, it adds a range width argument at index 3,
 * which moves the offset and angle to indices 4 and 5.
 */
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSelDatFromRefRange : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE", "Creates a surface data point selection range from reference surfaces");

            CComCmdParamInfo inpDat = CommandInfo.CreateParam("Data name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpRef = CommandInfo.CreateParam("Reference name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpDist = CommandInfo.CreateParam("Maximum Distance ([0 = PolyWorks Value], -1 = 4mm, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpRange = CommandInfo.CreateParam("Range width ([0 = 1mm], pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);
            // The local variable is named inpRes, but its description speaks of an offset.
            // ExecuteInternal reads it as argument 4.
            CComCmdParamInfo inpRes = CommandInfo.CreateParam("Offset value ([0 = no offset], neg./pos. = shrink/grow selection)", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpAngle = CommandInfo.CreateParam("Maximum Angle ([0 = PolyWorks Value], -1 = 15°, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);

            inpDat.StringDefaultValue = "ALL";
            inpRef.StringDefaultValue = "ALL";
            inpDist.DoubleDefaultValue = 0;
            // All numeric defaults are 0. The descriptions map 0 to the PolyWorks value, a 1 mm
            // range and no offset, but that mapping is not done in this command.
            inpRange.DoubleDefaultValue = 0;
            inpRes.DoubleDefaultValue = 0;
            inpAngle.DoubleDefaultValue = 0;

            inpDat.ValuesSet("\"ALL\" or specific data name(s)");
            inpRef.ValuesSet("\"ALL\" or specific reference name(s)");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            MStringList inpDat = ComIO.In<MStringList>(iIMComArgEnum, 0); //DATA PNTS
            MStringList inpRef = ComIO.In<MStringList>(iIMComArgEnum, 1); //REF
            MDbl inpDist = ComIO.In<MDbl>(iIMComArgEnum, 2); //DISTANCE
            MDbl inpRange = ComIO.In<MDbl>(iIMComArgEnum, 3); //RANGE
            MDbl inpRes = ComIO.In<MDbl>(iIMComArgEnum, 4); //RESIZE
            MDbl inpAngle = ComIO.In<MDbl>(iIMComArgEnum, 5);  //ANGLE

            // Values are forwarded untranslated, and OK is returned whenever the call does not
            // throw.
            Settings.PolyWorksBase.SelectSurfaceRange(inpDat.Value, inpRef.Value, inpDist, inpRange, inpRes, inpAngle);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
