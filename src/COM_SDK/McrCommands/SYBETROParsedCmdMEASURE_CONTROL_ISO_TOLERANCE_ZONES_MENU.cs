/*
 * Registers a menu entry whose macro only calls another command, SYBETRO MCR MEASURE CONTROL ISO
 * TOLERANCE_ZONES, so the tolerance work itself happens in that command. InitInternal sets the
 * localized menu path and description and builds CommandInfo. PrepareMacroContent supplies the
 * short script that makes the call.
 */
namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES_MENU : BuildtimeCommand
    {
        /// <summary>
        /// Uses the same setup order as the angle command: resources first, then CommandInfo built
        /// from them, then the prefixed menu location.
        /// </summary>
        protected override void InitInternal()
        {
            Resources = new MsclEngine.COM.CommandResources();
            // Both the invariant and the German menu paths mark this entry as the older variant
            // and place it under the Measure menu.
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Set ISO Tolerances (old Version)");
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Sets the tolerance of distance features to ISO norms");
            Resources.Add(new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Setze ISO Toleranzen (alte Version)");
            Resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Für Abstandsmerkmale werden die Toleranzen nach ausgewählter ISO Norm zugeordnet");

            // The registered name is the called command's name with MENU added, so the two remain
            // separate entries.
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES MENU",
                Resources.Description);
            CommandInfo.MenuLocationSet(MsclEngine.Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Arguments are ignored here. The script header declares none, and the script's last line
        /// passes none to the called command.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(System.Collections.Generic.IList<MsclEngine.COM.MsclArg> args)
        {
            /* PREPARE THE MACRO CONTENT */
            _macroContent = @"
#==============================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- Version       :    2018 IR5 (build 4910)
# ---- Datum         :    Dienstag, 23. Oktober 2018 - 19:41:54
#--------------------------------------------------------------
############################# DISCLAIMER ################################
#
# This macro script is provided ""AS IS"", and may contain bugs, errors, and 
# other problems that could cause system or other failures and data loss. 
# Pelrebex-3d AG disclaims any warranty or liability obligations 
# of any kind to the user of this macro.
# 
# Für dieses Makroskript gilt keine Gewährleistung. Es kann Programmierfehler,
# Abweichungen und andere Fehler enthalten. Diese können zu Systemausfällen
# und Datenverlust führen. Die Pelrebex-3d AG übernimmt keinerlei Gewähr jeglicher
# Art für den Anwender dieses Makroskripts.
#
###################### END DISCLAIMER ##########################

############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#   <Name>MEASURE CONTROL ISO TOLERANCE_ZONES MENU</Name>
#   <MenuLocation>Pelrebex-3d macros\Measure\Set ISO Tolerances (old Version)</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Messen\Setze ISO Toleranzen (alte Version)</MenuLocation_de>
#   <Description>Sets the tolerance of distance features to ISO norms</Description>
#   <Description_de>Für Abstandsmerkmale werden die Toleranzen nach ausgewählter ISO Norm zugeordnet</Description_de>
#   <Arguments>
#   </Arguments>
# </MsclCommandInfo>
##############################################################################

SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES ";

            // In the script, all lines but the last are comment header text. The single command
            // line at the end is what does the work when this command runs.
            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
