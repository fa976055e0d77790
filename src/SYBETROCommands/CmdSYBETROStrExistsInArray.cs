/*
 * Macro command that sets an out integer to 1 when the search string equals some element of the
 * string array, and to 0 otherwise.
 */
using System.Linq;
using SyvoZo.COM_SDK;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROStrExistsInArray : SYBETROCmdV2
    {
        private IntParam _exists = new IntParam("1 if exists, otherwise 0", EParameterDirection.ecp_out);
        private StringArrayParam _array = new StringArrayParam("String array");
        private StringParam _string = new StringParam("Search string");

        public CmdSYBETROStrExistsInArray() : base("SYBETRO STRING EXISTS IN_ARRAY", "Returns 1 if the string exists in the array, otherwise 0. Case sensitive.")
        {
            AddParameters(_exists, _array, _string);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // Contains uses default string equality, which is ordinal and case-sensitive and needs
            // a whole-element match. "ab" is not found in ["AB", "abc"], and an empty array gives
            // 0.
            _exists.Variable.Value = _array.Variable.Value.Contains(_string) ? 1 : 0;
            return ECommandReturnCodes.ECRC_OK;
        }
    }

}
