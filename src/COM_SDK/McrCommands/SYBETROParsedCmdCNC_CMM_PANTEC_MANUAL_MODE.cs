/*
 * Toggles a controller between two operating modes over a serial link and shows progress to the
 * user. InitInternal registers the command name and descriptions in two cultures.
 * PrepareMacroContent returns a fixed script that reads the port settings from the machine
 * configuration, opens serial channel 0, queries the current mode, writes the mode change and
 * closes the channel. The command takes no arguments, so the script is the same on every call.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdCNC_CMM_PANTEC_MANUAL_MODE : BuildtimeCommand
    {

        protected override void InitInternal()
        {

            // Both cultures get an empty menu location and a description. The header block inside
            // the script repeats the same texts, so changing one wording means changing both.
            Resources = new MsclEngine.COM.CommandResources();
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture,
                "menuLoc", @"");
            Resources.Add(System.Globalization.CultureInfo.InvariantCulture,
                "desc", @"Activates the Pantec Manual-Mode to move the machine manually (without Joystick). This Macro only works if the Controller is connected with TCPIP and Serial. PolyWorks will use the TCPIP Connection and SYBETRO++ will use the Serial Port in Background.");

            Resources.Add(new System.Globalization.CultureInfo("de"),
                "menuLoc", @"");
            Resources.Add(new System.Globalization.CultureInfo("de"),
                "desc", @"Aktiviert den Pantec Manual-Modus zum manuellen Bewegen der Maschine (ohne Joystick). Dieses Makro funktioniert nur, wenn der Controller mit TCPIP und Seriell verbunden ist. PolyWorks verwendet die TCPIP-Verbindung und SYBETRO++ den seriellen Anschluss im Hintergrund.");

            // The registered name differs from the Name tag in the script header, which is only
            // '#' comment text inside the script.
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR CNC_CMM PANTEC MANUAL_MODE", Resources.Description);

        }

        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // COM1 and 115200 are declared before the two GET calls, so both variables hold a
            // value before the configuration is read. Carriage return (ASCII 13) ends every write
            // and is the delimiter for the first read. Channel 0 is closed before it is configured
            // and opened, so each run starts from a closed channel. Emergency mode (1) is written
            // before either branch. A search result of 1 or more for a 9 in the reply takes the
            // joystick branch (mode 2, guiding banner off); anything else takes the manual branch
            // (mode 9, banner on). Running the command twice therefore toggles back. The last read
            // only drains the reply to the probe-point command.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>CNC_CMM PANTEC MANUAL_MODE</Name>
#	<MenuLocation></MenuLocation>
#   <MenuLocation_de></MenuLocation_de>
#	<Description>Activates the Pantec Manual-Mode to move the machine manually (without Joystick). This Macro only works if the Controller is connected with TCPIP and Serial. PolyWorks will use the TCPIP Connection and SYBETRO++ will use the Serial Port in Background.</Description>
#	<Description_de>Aktiviert den Pantec Manual-Modus zum manuellen Bewegen der Maschine (ohne Joystick). Dieses Makro funktioniert nur, wenn der Controller mit TCPIP und Seriell verbunden ist. PolyWorks verwendet die TCPIP-Verbindung und SYBETRO++ den seriellen Anschluss im Hintergrund.</Description_de>
#	<Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################


# Read SERIAL_PORT CONFIGURATION from current controller
DECLARE Port ""COM1""
DECLARE BaudRate 115200
PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES CONTROLLER CONNECTION SERIAL PORT GET ( Port )
PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES CONTROLLER CONNECTION SERIAL BITS_PER_SECOND GET ( BaudRate )

# Initialize SERIAL_PORT
DECLARE CR
SYBETRO STRING FROM_DEZ_ASCII ( CR, 13 )
SYBETRO SERIAL_PORT CLOSE ( 0 )
SYBETRO SERIAL_PORT CONFIGURE ( 0, $Port, $BaudRate ,, ""RequestToSend"", 500 )
SYBETRO SERIAL_PORT OPEN ( 0 )

# Ask for current Mode
DECLARE Answer
SYBETRO SERIAL_PORT WRITE ( 0, ""M892${CR}"" )
SYBETRO SERIAL_PORT READ TO ( 0, $CR, Answer )
MACRO ECHO ( ""Current Operation Mode M892 is ${Answer}"" )

# Switch to Emergency Mode
SYBETRO SERIAL_PORT WRITE ( 0, ""M949=1${CR}"" )
MACRO SLEEP ( 100 )

DECLARE OpModeIs9
MACRO STRING FIND_FIRST ( $Answer, ""9"", , OpModeIs9 )
IF $OpModeIs9 >= 1    
    
    SYBETRO PROGRESSBAR START ( ""Switch to JOYSTICK-MODE"", 1 )
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
    # Switch to Joystick Mode
    SYBETRO SERIAL_PORT WRITE ( 0, ""M949=2${CR}"" )
    
ELSE
    
    SYBETRO PROGRESSBAR START ( ""Switch to MANUAL-MODE"", 1 )
    MACRO GUIDING_INSTRUCTIONS ( ""On"", "" - PANTEC MANUAL_MODE ACTIVE - "" )
    # Switch to Manual Mode
    SYBETRO SERIAL_PORT WRITE ( 0, ""M949=9${CR}"" )
    
ENDIF

#Enable Probe point gathering
MACRO SLEEP ( 100 )
SYBETRO SERIAL_PORT WRITE ( 0, ""M916=1${CR}"" )
MACRO SLEEP ( 100 )    
SYBETRO SERIAL_PORT READ EXISTING ( 0, Answer )

# Close Connection
SYBETRO SERIAL_PORT CLOSE ( 0 )

SYBETRO PROGRESSBAR UPDATE ( )
MACRO SLEEP ( 1000 )    
SYBETRO PROGRESSBAR END

";

            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
