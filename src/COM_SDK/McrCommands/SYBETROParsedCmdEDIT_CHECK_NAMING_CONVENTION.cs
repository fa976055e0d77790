/*
 * Registers a build-time macro command whose script takes no input and passes the selected objects
 * to a single naming-convention check command. InitInternal must fill Resources before it builds
 * CommandInfo, because the description and the menu location are both read from Resources.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdEDIT_CHECK_NAMING_CONVENTION : BuildtimeCommand
	{
		protected override void InitInternal()
		{
            // Resources
            Resources = new CommandResources
			{
				{CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Edit\Check naming convention of selected objects"}
				,
				{CultureInfo.InvariantCulture, "desc", @"Checks the naming convention (Valvivia, IXVIVAN, Evlelix, MELLETOR) of the selected objects and edits it if the location of the objects does not match name "}
				,
				{new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Bearbeiten\Ausgewählte Objekte mit Namenskonvention umbenennen"}
				,
				{new CultureInfo("de"), "desc", @"Überprüft die Namenskonvention von Valvivia, IXVIVAN, Evlelix oder MELLETOR der ausgewählten Objekte und bearbeitet diese, wenn der Ort der Objekte nicht mit dem Namen übereinstimmt. Zum Beispiel bei gespiegelten Objekten"}
				,
			};
			
          // Command Info
			CommandInfo = new CComCmdInfo("SYBETRO MCR EDIT CHECK NAMING CONVENTION", Resources.Description);

			// The menu path joins Mscl.CmdMenuPrefix with the menu location from Resources, so a
			// menuLoc entry must already be present when this runs.
			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
		}
		
        /// <summary>
        /// InitInternal declares no parameter and args is never read, so every call yields the same
        /// fixed script with nothing substituted.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
// The script header only describes the command; the work is done by the single SYBETRO CHECK
// NAMING_CONVENTION call.
_macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#    <Name>EDIT CHECK NAMING CONVENTION</Name>
#    <MenuLocation>Pelrebex-3d macros\Edit\Check naming convention of selected objects</MenuLocation>
#    <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Ausgewählte Objekte mit Namenskonvention umbenennen</MenuLocation_de>
#    <Description>Checks the naming convention (Valvivia, IXVIVAN, Evlelix, MELLETOR) of the selected objects and edits it if the location of the objects does not match name </Description>
#    <Description_de>Überprüft die Namenskonvention von Valvivia, IXVIVAN, Evlelix oder MELLETOR der ausgewählten Objekte und bearbeitet diese, wenn der Ort der Objekte nicht mit dem Namen übereinstimmt. Zum Beispiel bei gespiegelten Objekten</Description_de>
# </MsclCommandInfo>
###########################################################################

SYBETRO CHECK NAMING_CONVENTION";
			return Command.Custom(_macroContent, false);
		}
	}
}
