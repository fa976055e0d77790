/*
 * Runs a scripting command that compares nominal and measured values through Base.CadCompare. It
 * takes a deviation threshold and returns two name lists: the objects whose values differ, and the
 * objects with no measured value. InitInternal declares the two outputs before the input, so the
 * deviation is read at index 2 and the lists go to indices 0 and 1.
 */
using SYBETRO;
using SYBETRO.PW.PWObjects;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROCompareNomMeas : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO COMPARE_NOM_MEAS", "Internal Macro, used to get a List of objects where Nominal and Measured differ. Example usage is to compare two CADs. (Flush and Gap will not be compared)");

            CommandInfo.CreateParam("Returns the objectnames that should be updated", EParameterDirection.OUT, EParameterType.STRING_ARRAY);
            CommandInfo.CreateParam("Returns the objectnames where no measured was found", EParameterDirection.OUT, EParameterType.STRING_ARRAY);
            // This is declared third, so ExecuteInternal reads the deviation at argument index 2.
            // Reordering these parameters shifts that index.
            CommandInfo.CreateParam("Deviation to identify changes", EParameterDirection.INP, EParameterType.DOUBLE);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            //Deviation
            MDbl inpDeviation = ComIO.In<MDbl>(iIMComArgEnum, 2);

            //Creating output
            string[] outArrIdent;
            string[] outArrNoMeas;

            //Calculate Working Copy vs Measurend
            Base.CadCompare(out outArrIdent, out outArrNoMeas, inpDeviation);

            //Updte: Changed objects
            if (outArrIdent != null && outArrIdent.Length > 0) ComIO.OutStrArr(iIMComArgEnum, 0, outArrIdent);

            //Some measured objects without measured found
            if (outArrNoMeas != null && outArrNoMeas.Length > 0) ComIO.OutStrArr(iIMComArgEnum, 1, outArrNoMeas);

            // Each output is written only when its array is non-null and non-empty, so an empty
            // result leaves that slot unset. OK is returned either way.
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
