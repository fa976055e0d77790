/*
 * Macro command that returns the first match of Pattern in Input. When Group is not blank, it
 * returns only that named group of the first match. No match, or a group that did not take part in
 * the match, ends in a general execution error and leaves Result unset.
 */
using System.Text.RegularExpressions;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETRORegExMatch : CmdSYBETRORegEx
    {
        private StringParam Group = new StringParam("Group: Optional Group Name to return only a group match.", EParameterDirection.ecp_in, "");
        private StringParam Result = new StringParam("Result: First match or group", EParameterDirection.ecp_out);
        public CmdSYBETRORegExMatch()
            : base("SYBETRO STRING REGEX MATCH", "Uses RegEx to search and replace text (more at regex101.com)")
        {
            this.AddParameters(Input, Pattern, Group, Result);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            Match match = Regex.Match(Input, Pattern);
            if (match.Success)
            {
                string group = Group;
                // A blank or whitespace-only Group, including the empty default, selects the whole
                // match.
                if (string.IsNullOrWhiteSpace(group))
                {
                    Result.Variable.Value = match.Value;
                    return ECommandReturnCodes.ECRC_OK;
                }
                else
                {
                    // Groups[name] with an unknown name yields a Group whose Success is false, so
                    // the call falls through to the error. A numeric name such as "1" selects the
                    // numbered group.
                    Group g = match.Groups[group];
                    if (g.Success)
                    {
                        Result.Variable.Value = g.Value;
                        return ECommandReturnCodes.ECRC_OK;
                    }
                }
            }

            return ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;
        }
    }
}
