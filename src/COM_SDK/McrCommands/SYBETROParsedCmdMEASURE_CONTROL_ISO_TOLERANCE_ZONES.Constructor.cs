/*
 * Supplies the parameterless constructor for this partial command class.
 */
namespace SyvoZo.COM_SDK.McrCommands
{
    public partial class SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES : BuildtimeCommand
    {
        /// <summary>
        /// Empty body, but BuildtimeCommand's parameterless constructor still runs implicitly.
        /// </summary>
        public SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES()
        { }
    }
}
