/*
 * Registers a menu command whose macro script inserts a sequence step that turns collision
 * detection on or off. InitInternal sets the localized menu and description texts and the command
 * identity, and PrepareMacroContent returns the fixed script. That script only declares a
 * description line, an English and a German step name, and the COLLISION_AVOIDANCE OPTIONS
 * COLLISION_DETECTION command string. It then passes all three to SYBETRO MCR SEQUENCE STEP
 * MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH, which does the rest.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_COLLISION_DETECTION_CONFIGURE : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Sequence\Collision detection ON/OFF");
            Resources.Add(CultureInfo.InvariantCulture, "desc", @"Configures the collision detection");
            Resources.Add(new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Messablauf\Kollisionserkennung EIN/AUS - in den Messablauf einfügen");
            Resources.Add(new CultureInfo("de"), "desc", @"Konfiguriert die Kollisionserkennung");
            // The Name in the script header is this command name without the leading 'SYBETRO MCR
            // '.
            CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD COLLISION_DETECTION CONFIGURE", Resources.Description);
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            CommandInfo.IsSequence = true;
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // scriptName is a two-element array with the English name first and the German name
            // second; doubled quotes in this verbatim string become single quotes in the macro
            // text.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD COLLISION_DETECTION CONFIGURE</Name>
#	  <MenuLocation>Pelrebex-3d macros\Sequence\Collision detection ON/OFF</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Kollisionserkennung EIN/AUS - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Configures the collision detection</Description>
#     <Description_de>Konfiguriert die Kollisionserkennung</Description_de>
# </MsclCommandInfo>
##############################################################################

DECLARE scriptDescription ""# Switch 'On' or 'Off' the Collision Detection.""
DECLARE scriptName { ""Collision Detection ON OFF"", ""Kollisionserkennung EIN AUS"" }
DECLARE macroCommand ""COLLISION_AVOIDANCE OPTIONS COLLISION_DETECTION""
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH ( $scriptDescription, $scriptName, $macroCommand )

";
            return Command.Custom(_macroContent, false);
        }
    }
}
