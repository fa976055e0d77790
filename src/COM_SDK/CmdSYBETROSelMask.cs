/*
 * Registers a scripting command that masks a data point selection with feature primitives. It
 * forwards its six arguments unchanged to Settings.PolyWorksBase.SelectMask. The mask method and
 * keep sign are free strings whose allowed values are only listed through ValuesSet; this command
 * does not check them.
 */
using SYBETRO.PW;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSelMask : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SELECT DATA_POINTS MASK", "Masks a selection using feature primitive(s)");

            CComCmdParamInfo inpDat = CommandInfo.CreateParam("Data name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            // This parameter is registered without a local variable, so it gets no default or
            // value list, unlike the data names.
            CommandInfo.CreateParam("Feature primitive name(s)", EParameterDirection.INP, EParameterType.STRING_ARRAY);
            CComCmdParamInfo inpMask = CommandInfo.CreateParam("Mask Method add (ADD), substract (SUB) or invert (INV) selection", EParameterDirection.INP, EParameterType.STRING);
            CComCmdParamInfo inpKeep = CommandInfo.CreateParam("Keep Sign keep selection if sign is pos/ne (ALL) pos. (POS) or neg. (NEG)", EParameterDirection.INP, EParameterType.STRING);
            CComCmdParamInfo inpDist = CommandInfo.CreateParam("Maximum distance", EParameterDirection.INP, EParameterType.DOUBLE);
            CComCmdParamInfo inpAngle = CommandInfo.CreateParam("Maximum Angle ([0 = PolyWorks Value], -1 = 15°, pos. = user value)", EParameterDirection.INP, EParameterType.DOUBLE);

            inpDat.StringDefaultValue = "ALL";
            inpMask.StringDefaultValue = "ADD";
            inpKeep.StringDefaultValue = "ALL";
            inpDist.DoubleDefaultValue = 0;
            inpAngle.DoubleDefaultValue = 0;

            inpDat.ValuesSet("\"ALL\" or specific data name");
            inpMask.ValuesSet("[\"ADD\"], \"SUB\", \"INV\"");
            inpKeep.ValuesSet("[\"ALL\"], \"POS\", \"NEG\"");
            // The 0 and -1 conventions are only text shown for the distance. Its default of 0 is
            // forwarded as is.
            inpDist.ValuesSet("\"{[0 = PolyWorks Value],-1 = 4mm, pos. = user value\"");
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Indices 0 to 5 mirror the CreateParam order above, including the feature primitive
            // parameter at index 1 that was registered without a local variable.
            MStringList inpDat = ComIO.In<MStringList>(iIMComArgEnum, 0); //DATA PNTS
            MStringList inpFea = ComIO.In<MStringList>(iIMComArgEnum, 1); //FEATURE PRIMITIVE
            MString inpMask = ComIO.In<MString>(iIMComArgEnum, 2); //MASK METHOD
            MString inpKeep = ComIO.In<MString>(iIMComArgEnum, 3); //KEEP SIGN
            MDbl inpDist = ComIO.In<MDbl>(iIMComArgEnum, 4); //MAX DISTANCE
            MDbl inpAngle = ComIO.In<MDbl>(iIMComArgEnum, 5);  //ANGLE

            // The mask result is not checked, and OK is returned whenever SelectMask does not
            // throw.
            Settings.PolyWorksBase.SelectMask(inpDat.Value, inpFea.Value, inpMask, inpKeep, inpDist, inpAngle);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
