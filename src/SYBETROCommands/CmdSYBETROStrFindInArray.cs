/*
 * Macro command that searches a string array for a string and returns the 1-based positions of
 * every hit as an int array. Two "On"/"Off" options select case-insensitive matching (default
 * "On") and substring matching (default "Off"); each branch tests only for "On". With no hit the
 * result is the single value -1. An empty array is rejected with a wrong-arguments code.
 */
using SyvoZo.COM_SDK;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public  class CmdSYBETROStrFindInArray : SYBETROSlimCmd
    {
        public CmdSYBETROStrFindInArray() : base("SYBETRO STRING FIND IN_ARRAY", "Gets the indices of a string in a string array ") { }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // Creation order sets the argument indices read in ExecuteInternal: 0 is the output, 1
            // the array, 2 the search string, 3 the case option and 4 the partial option.
            cmdInfo.CreateParam("String indices -1 if not found", EParameterDirection.ecp_out, EParameterType.ept_int_array);
            cmdInfo.CreateParam("String array", EParameterDirection.ecp_in, EParameterType.ept_string_array);
            cmdInfo.CreateParam("Search string", EParameterDirection.ecp_in, EParameterType.ept_string);

            var caseParam = cmdInfo.CreateParam("Ignore Case [\"On\"]", EParameterDirection.ecp_in, EParameterType.ept_string);
            var parctialParam = cmdInfo.CreateParam("Partial Search [\"Off\"]", EParameterDirection.ecp_in, EParameterType.ept_string);

            // With these defaults, an omitted option means case-insensitive, whole-string
            // matching.
            caseParam.ValuesSet("\"On\", \"Off\"");
            caseParam.StringDefaultValue = "On";

            parctialParam.ValuesSet("\"On\", \"Off\"");
            parctialParam.StringDefaultValue = "Off";
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            MStringList StringList = ComIO.In<MStringList>(iIMComArgEnum, 1);
            string searchStr = ComIO.In<MString>(iIMComArgEnum, 2);
            MString caseCheck = ComIO.In<MString>(iIMComArgEnum, 3);
            MString paritalCheck = ComIO.In<MString>(iIMComArgEnum, 4);

            // The array is sized to the list length because that is the largest possible number of
            // hits. It is trimmed to the real count at the end.
            int[] indices = new int[StringList.Value.Count];

            // This check must stay before indices[0] is written, because a zero-length array has
            // no slot 0.
            if (StringList.Value.Count <= 0)
            {
                return ECommandReturnCodes.ECRC_WRONG_ARGUMENTS;
            }
            // The -1 is set in advance so that the single slot kept when nothing matches holds -1.
            indices[0] = -1;
            int indiceCounter = 0;

            // A null or empty search string skips the loop and yields [-1].
            if (!string.IsNullOrEmpty(searchStr))
            {
                for (int i = 0; i < StringList.Value.Count; ++i)
                {
                    if (caseCheck == "On")
                    {
                        if (paritalCheck == "On")
                        {
                            // ToLower and IndexOf(string) both use the current culture, so case
                            // folding and substring matching follow its rules.
                            if (StringList.Value[i].ToLower().IndexOf(searchStr.ToLower()) != -1)
                            {
                                // Positions are stored 1-based: a hit at list index 0 is reported
                                // as 1.
                                indices[indiceCounter] = i + 1;
                                ++indiceCounter;
                            }
                        }
                        else
                        {
                            if (searchStr.ToLower() == StringList.Value[i].ToLower())
                            {
                                indices[indiceCounter] = i + 1;
                                ++indiceCounter;
                            }
                        }
                    }
                    else
                    {
                        if (paritalCheck == "On")
                        {
                            if (StringList.Value[i].IndexOf(searchStr) != -1)
                            {
                                indices[indiceCounter] = i + 1;
                                ++indiceCounter;
                            }
                        }
                        else
                        {
                            // Plain == on strings is an ordinal, case-sensitive comparison.
                            if (searchStr == StringList.Value[i])
                            {
                                indices[indiceCounter] = i + 1;
                                ++indiceCounter;
                            }
                        }

                    }
                }
            }
            // Example: list ["Ab","x","ab"] searched for "ab" with the defaults hits at 1 and 3,
            // so the array shrinks from three slots to [1,3]. With no hit, counter 0 shrinks it to
            // the preset [-1].
            if (indiceCounter == 0)
                System.Array.Resize(ref indices, 1);
            else
                System.Array.Resize(ref indices, indiceCounter);
            ComIO.OutIntArr(iIMComArgEnum, 0, indices);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
