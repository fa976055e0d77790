/*
 * A command with no parameters. It opens the logging system's window of recent messages through
 * LogTransaction.ShowLastMessages and then reports success.
 */
using SYBETRO.Tools.LoggingSystem;
using IMPluginLib;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROShowLastCommands : SYBETROSlimCmd
    {
        public CmdSYBETROShowLastCommands()
            : base("SYBETRO SHOW LAST_MESSAGES", "Shows window with last messages.")
        {
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            LogTransaction.ShowLastMessages();
            return ECommandReturnCodes.eCommandReturnCodes_success;
        }
    }
}
