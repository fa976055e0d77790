/*
 * Macro command SYBETRO STRING LEFT reads a string and a count and writes the first characters of
 * the string to its output parameter.
 */
using System;
using SyvoZo.COM_SDK;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROStrLeft : SYBETROCmdV2
    {
        private StringParam _left = new StringParam("Left part of the string", EParameterDirection.ecp_out);
        private StringParam _string = new StringParam("String");
        private IntParam _count = new IntParam("Number of characters");

        public CmdSYBETROStrLeft() : base("SYBETRO STRING LEFT", "Returns the first characters of a string, the whole string if it is shorter.")
        {
            AddParameters(_left, _string, _count);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            string s = _string;
            // Math.Min caps the count at the length, so "abc" with 5 gives "abc"; a negative count
            // makes Substring throw.
            _left.Variable.Value = s.Substring(0, Math.Min(_count, s.Length));
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
