/*
 * Registers a command with one output parameter. Each run fills that parameter with a newly
 * generated GUID and reports success.
 */
using System;
using IMPluginLib;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROGuidNew : SYBETROCmdV2
    {
        private StringParam OutputParameter = new StringParam("New GUID", EParameterDirection.eParameterDirection_out);

        public CmdSYBETROGuidNew()
            : base("SYBETRO GUID NEW_GUID", "Returns a new GUID. GUID Represents a globally unique identifier.")
        {
            AddParameters(OutputParameter);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // ToString() with no format gives the 36-character hyphenated form of 8-4-4-4-12 hex
            // digits.
            OutputParameter.Variable.Value = Guid.NewGuid().ToString();
            return ECommandReturnCodes.eCommandReturnCodes_success;
        }
    }
}
