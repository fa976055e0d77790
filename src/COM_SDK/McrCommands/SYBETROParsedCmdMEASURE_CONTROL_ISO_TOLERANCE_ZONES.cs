/*
 * Builds an invariant and a German description for this command during initialization, then
 * registers its command info under a fixed command name with that description.
 */
using System.Globalization;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public partial class SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES : BuildtimeCommand
    {
        #region Command Interface


        protected override void InitInternal()
        {
            var resources = new CommandResources();
            resources.Add(CultureInfo.InvariantCulture, "desc", "Sets the tolerance of distance features to ISO norms");
            resources.Add(new CultureInfo("de"), "desc", "Für Abstandsmerkmale werden die Toleranzen nach ausgewählter ISO Norm zugeordnet");

            // Assign Resources first, because the next line reads the command info's description
            // from Resources.
            Resources = resources;
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES", Resources.Description);
        }

        #endregion
    }
}
