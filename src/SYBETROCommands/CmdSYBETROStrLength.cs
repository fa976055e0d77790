/*
 * Macro command SYBETRO STRING LENGTH writes the number of characters of its input string to its
 * output integer parameter.
 */
using SyvoZo.COM_SDK;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROStrLength : SYBETROCmdV2
    {
        private IntParam _length = new IntParam("Number of characters", EParameterDirection.ecp_out);
        private StringParam _string = new StringParam("String");

        public CmdSYBETROStrLength() : base("SYBETRO STRING LENGTH", "Returns the number of characters of a string.")
        {
            AddParameters(_length, _string);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // Length counts UTF-16 code units, so "" gives 0.
            _length.Variable.Value = _string.Value.Length;
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
