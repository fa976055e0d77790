/*
 * Macro command that tells a macro, as an integer 1 or 0, whether Pattern finds a match in Input.
 */
using System.Text.RegularExpressions;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETRORegExIsMatch : CmdSYBETRORegEx
    {
        private IntParam Result = new IntParam("Result: 0 or 1", EParameterDirection.ecp_out);
        public CmdSYBETRORegExIsMatch()
            : base("SYBETRO STRING REGEX IS_MATCH", "Uses RegEx to analyze text (more at regex101.com)")
        {
            this.AddParameters(Input, Pattern,  Result);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // Regex.IsMatch is unanchored, so a match anywhere in Input gives 1. An invalid
            // pattern throws ArgumentException instead of producing 0.
            Result.Variable.Value =  Regex.IsMatch(Input, Pattern) ? 1 : 0;
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
