/*
 * Macro command that collects every match of Pattern in Input into an out string array. When Group
 * is not blank, it collects only that group's value from each match. Matches in which the group
 * did not take part are skipped, so the array can be shorter than the number of matches.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETRORegExMatches : CmdSYBETRORegEx
    {
        private StringParam Group = new StringParam("Group: Optional Group Name to return only a group match.", EParameterDirection.ecp_in, "");
        private StringArrayParam Result = new StringArrayParam("Result: matches or groups", EParameterDirection.ecp_out);
        public CmdSYBETRORegExMatches()
            : base("SYBETRO STRING REGEX MATCHES", "Uses RegEx to search and replace text (more at regex101.com)")
        {
            this.AddParameters(Input, Pattern, Group, Result);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            MatchCollection matches = Regex.Matches(Input, Pattern);
            List<string> output = new List<string>();
            // With no match at all, the command returns an error and leaves Result unset. If there
            // are matches but none of them has the group, it still returns OK with an empty array.
            if (matches.Count > 0)
            {
                string group = Group;

                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    if (string.IsNullOrWhiteSpace(group))
                    {
                        output.Add(match.Value);
                    }
                    else
                    {
                        // Example: Input "a1 b", Pattern "[a-z](?<d>\d)?", Group "d" gives two
                        // matches. Only the first has d, so Result is ["1"].
                        Group g = match.Groups[group];
                        if (g.Success)
                        {
                            output.Add(g.Value);
                        }
                    }
                }
                Result.Variable.Value = output;
                return ECommandReturnCodes.ECRC_OK;
            }

            return ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;
        }
    }
}
