/*
 * Puts the controller into override mode over serial channel 0 for as long as a blocking dialog
 * stays open, then returns it to joystick mode. InitInternal registers the command name and
 * descriptions in two cultures. PrepareMacroContent returns a fixed script that takes no
 * arguments.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdCNC_CMM_PANTEC_OVERRIDE_MODE : BuildtimeCommand
    {

        protected override void InitInternal()
        {
            Resources = new MsclEngine.COM.CommandResources();
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture,
                "menuLoc", @"");
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture,
                "desc", @"Activates the Pantec Override-Mode to confirm errors and move the machine in critical situations");

            Resources.Add(new System.Globalization.CultureInfo("de"),
                "menuLoc", @"");
            Resources.Add(new System.Globalization.CultureInfo("de"),
                "desc", @"Aktiviert den Pantec Override-Modus um Fehler zu quittieren und die Achsen auch bei Kollision zu verfahren");

            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR CNC_CMM PANTEC OVERRIDE_MODE", Resources.Description);

        }

        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // The probe device connection state is read before it is switched off. The same saved
            // value is passed back at the end, so the device returns to the state it had rather
            // than always reconnecting. Unlike the manual-mode command, this script configures
            // channel 0 before closing and opening it. MACRO PAUSE blocks until the user confirms.
            // Only then is joystick mode (2) written; after 100 ms the channel closes and the
            // saved connection state is restored.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>CNC_CMM PANTEC OVERRIDE_MODE</Name>
#	<MenuLocation></MenuLocation>
#   <MenuLocation_de></MenuLocation_de>
#	<Description>Activates the Pantec Override-Mode to confirm errors and move the machine in critical situations</Description>
#	<Description_de>Aktiviert den Pantec Override-Modus um Fehler zu quittieren und die Achsen auch bei Kollision zu verfahren</Description_de>
#	<Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################


# Read SERIAL_PORT CONFIGURATION from current controller
DECLARE Port ""COM1""
DECLARE BaudRate 115200
PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES CONTROLLER CONNECTION SERIAL PORT GET ( Port )
PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES CONTROLLER CONNECTION SERIAL BITS_PER_SECOND GET ( BaudRate )

# Remember current Connection state
DECLARE ProbeDeviceConnection
PROBE DEVICE CONNECT GET ( ProbeDeviceConnection )
PROBE DEVICE CONNECT ( ""Off"" )

# Initialize SERIAL_PORT
DECLARE CR
SYBETRO STRING FROM_DEZ_ASCII ( CR, 13 )
SYBETRO SERIAL_PORT CONFIGURE ( 0, $Port, $BaudRate ,, ""RequestToSend"", 500 )
SYBETRO SERIAL_PORT CLOSE ( 0 )
SYBETRO SERIAL_PORT OPEN ( 0 )

# START Override Mode
SYBETRO SERIAL_PORT WRITE ( 0, ""M949=3${CR}"" )

# Wait for user to END the override mode
MACRO PAUSE ( ""ACHTUNG - Override Mode aktiv !"", ""Betätigen Sie OK um den Override Mode zu beenden""  )

#START Joystick Mode
SYBETRO SERIAL_PORT WRITE ( 0, ""M949=2${CR}"" )
MACRO SLEEP ( 100 )
SYBETRO SERIAL_PORT CLOSE ( 0 )

#Reconnect to Device
PROBE DEVICE CONNECT ( $ProbeDeviceConnection )";

            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
