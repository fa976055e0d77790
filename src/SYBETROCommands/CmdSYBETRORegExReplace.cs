/*
 * Macro command that replaces every match of Pattern in Input with Replacement and writes the
 * resulting string to Result.
 */
using System.Text.RegularExpressions;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public  class CmdSYBETRORegExReplace : CmdSYBETRORegEx
    {
        private StringParam Replacement = new StringParam("Replacement: The replacement string.");
        private StringParam Result = new StringParam("Result: Replaced Input / original Input if there is no match", EParameterDirection.ecp_out);
        public CmdSYBETRORegExReplace()
            : base("SYBETRO STRING REGEX REPLACE", "Uses RegEx to search and replace text (more at regex101.com)")
        {
            this.AddParameters(Input, Pattern, Replacement, Result);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // Regex.Replace substitutes all matches, not just the first, and returns Input
            // unchanged when nothing matches. Replacement may use substitutions such as $1 or
            // ${name}.
            Result.Variable.Value = Regex.Replace(Input, Pattern, Replacement);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
