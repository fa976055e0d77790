/*
 * Registers the string and regex macro commands by appending one new instance of each to the
 * caller's list.
 */
using System.Collections.Generic;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    /// <summary>
    /// This Class represents the .Net-Framework String Commands
    /// </summary>
    public static class SYBETROStringCommands
    {
        /// <summary>
        /// The method only appends, so calling it twice puts duplicate command instances in the
        /// list. Entries appear in the order of the calls below.
        /// </summary>
        public static void InitCommands(List<CComCmd> commands)
        {
            commands.Add(new CmdSYBETROStrFindInArray());
            commands.Add(new CmdSYBETROStrExistsInArray());
            commands.Add(new CmdSYBETROStrFromDezAscii());
            commands.Add(new CmdSYBETROStrLeft());
            commands.Add(new CmdSYBETROStrLength());
            commands.Add(new CmdSYBETROStrExpressionConfig());
            commands.Add(new CmdSYBETROStrExpressionResolve());

            commands.Add(new CmdSYBETRORegExReplace());
            commands.Add(new CmdSYBETRORegExIsMatch());
            commands.Add(new CmdSYBETRORegExMatch());
            commands.Add(new CmdSYBETRORegExMatches());
            commands.Add(new CmdSYBETROStrFromMcr());
        }
    }
}
