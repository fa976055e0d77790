/*
 * Registers a build-time macro command whose script makes sure a CNC probe device is active and
 * then loads a tactile CNC settings configuration. InitInternal fills the invariant and German
 * description resources and builds the command info from the resolved description.
 * PrepareMacroContent stores the script text in _macroContent and wraps it in a custom command,
 * without reading its arguments.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdOPTIONS_CNC_TACTILE_CONFIGURE : BuildtimeCommand
	{
		/// <summary>
		/// Resources must be assigned before CommandInfo is built, because the command info takes
		/// its description from Resources.Description.
		/// </summary>
		protected override void InitInternal()
		{
			// Prepare Resources
			Resources = new CommandResources
			{
				// Overwrite the default resources for the command with the actual ones							
				{ CultureInfo.InvariantCulture, "desc", @"Opens a dialog for the configuration of typical settings for working with tactile CNC measuring machines" },
				{ new CultureInfo("de"), "desc", @"Öffnet einen Dialog zur Konfiguration typischer Einstellungen für die Arbeit mit taktilen CNC-Messmaschinen" }
			};

			CommandInfo = new CComCmdInfo("SYBETRO MCR OPTIONS CNC TACTILE CONFIGURE", Resources.Description);
		}

		protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
		{
			// The script counts how often the active probe device occurs in cncDevices, and a zero
			// count means no CNC device is active. In that case the user picks one: an empty
			// choice ends with No Error, and a failed device switch shows a bilingual message and
			// ends with Error. Only an already active CNC device, or a successful switch, reaches
			// the final configuration load.
			_macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>OPTIONS CNC TACTILE CONFIGURE</Name>
#	<Description>Opens a dialog for the configuration of typical settings for working with tactile CNC measuring machines</Description>
#	<Description_de>Öffnet einen Dialog zur Konfiguration typischer Einstellungen für die Arbeit mit taktilen CNC-Messmaschinen</Description_de>
#	<Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE cncDevices { \
    ""CNC CMM"", \
    ""I++ CMM"", \
    ""Zeiss CMM-OS"" }

DECLARE language
CONFIG LANGUAGE GET ( language )

DECLARE txtSelectMachine ""Some settings require the selection of a measuring device. ${_NEWLINE}Please select a measuring device:""
IF $language == ""German""
    SET txtSelectMachine ""Einige Einstellungen benötigen die Auswahl eines Messgeräts. ${_NEWLINE}Bitte wählen Sie ein Messgerät aus:""
ENDIF

DECLARE activeDevice
PROBE DEVICE GET ( activeDevice )
DECLARE activeDeviceIsCnc
MACRO ARRAY ELEMENTS COUNT_OF ( $cncDevices, $activeDevice, activeDeviceIsCnc )

IF NOT $activeDeviceIsCnc
    DECLARE selectedDevice """"
    SYBETRO INPUT QUESTION ( $txtSelectMachine, $cncDevices, $cncDevices, selectedDevice, ,, 1 )
    IF NOT $selectedDevice
        MACRO END ( ""No Error"" )
    ENDIF
    
    DECLARE errStatus
    PROBE DEVICE ( $selectedDevice )
    MACRO GET_ERROR_STATUS ( errStatus )
    IF $errStatus != ""No Error""
        SYBETRO MESSAGE ERROR ( ""The selected device is not available. Activate the corresponding plug-in in the Workspace Manager and restart the Inspector."", ""Das ausgewählte Gerät steht nicht zur Verfügung. Aktivieren Sie das entsprechende Plug-In im Workspace Manager und starten Sie den Inspector erneut."" )
        MACRO END ( ""Error"" )
    ENDIF
ENDIF

SYBETRO PW_CONFIG LOAD (""cnc_tactile.xml"")
";

			return Command.Custom(_macroContent, false);			
		}
	}
}
