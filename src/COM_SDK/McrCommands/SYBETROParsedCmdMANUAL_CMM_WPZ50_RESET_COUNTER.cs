/*
 * Registers a build-time macro command that zeros the counters of a WPZ 50 manual CMM controller
 * at its current position over a serial port. InitInternal fills Resources and builds CommandInfo
 * with one string input naming the axes, with a default of "XYZ". The script first ends with an
 * error unless the probing device is "Manual CMM" with the "WPZ 50" protocol. It then reads the
 * port from the device settings, disconnects the device and opens serial channel 0. Each command
 * it writes is followed by a read up to a carriage return, which keeps requests and answers in
 * step. It resets each axis whose letter occurs in the axis string, returns the controller to run
 * mode, closes the port and restores the saved connection state.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Both members are overrides, so when they run is decided outside this class. This class only
    /// assigns Resources, CommandInfo and _macroContent, none of which it declares itself.
    /// </summary>
    public class SYBETROParsedCmdMANUAL_CMM_WPZ50_RESET_COUNTER: BuildtimeCommand
    {
        /// <summary>
        /// Initializes the Command.
        /// </summary>
        protected override void InitInternal()
        {
            // The texts mirror the script header's tags. menuLoc is an empty string for both
            // cultures, like the empty MenuLocation and MenuLocation_de tags.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "menuLoc",         "" },
                { CultureInfo.InvariantCulture, "desc",            "The corresponding counter values are set to 0 at the current position" },
                { CultureInfo.InvariantCulture, "paramDesc0",      "Axis to Reset X, Y or Z. Empty to Reset all" },
                { new CultureInfo("de"),        "menuLoc",         "" },
                { new CultureInfo("de"),        "desc",            "Zurücksetzen der Zählerkoordinate auf 0 in der aktuellen Position" }
            };

            // Resources.Description is read here, so the Resources block above must be assigned
            // first. The command name is the header's <Name> with a "SYBETRO MCR" prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MANUAL CMM WPZ50 RESET COUNTER", Resources.Description);
            // CreateParam returns the new parameter, and its StringDefaultValue is set to "XYZ".
            // That is the same default the header lists and the same value the script falls back
            // to. Axis letters are matched with FIND_FIRST, so order does not matter: "ZX" finds Z
            // and X but not Y, and sends RSX and then RSZ. Characters other than X, Y and Z
            // trigger no reset.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.IMPLUGIN_PARADIR_IN, IMPluginLib.EParameterType.IMPLUGIN_PARATYPE_STRING).StringDefaultValue = "XYZ";
        }

        /// <summary>
        /// Prepares the Macro content.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The argument is spliced in by variable name, not by value, so the macro reads it at
            // run time through a "$" reference. The device connection is switched off before the
            // port is opened and only restored at the end; an error between those points leaves
            // the device disconnected. Without an axis string, or with an empty one, it forces "XYZ"
            // and asks the user before resetting, so an explicit axis string skips the question.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2019 Contoso Metrology AG
#
# Redistribution and use in source and binary forms, with or without modification, 
# are permitted provided that the following conditions are met:
#
# 1. Redistributions of source code must retain the above copyright notice, 
#    this list of conditions and the following disclaimer.
#
# 2. Redistributions in binary form must reproduce the above copyright notice, 
#    this list of conditions and the following disclaimer in the documentation 
#    and/or other materials provided with the distribution.
#
# THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS ""AS IS"" AND ANY EXPRESS 
# OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY 
# AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT HOLDER 
# OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR 
# CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR 
# SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON 
# ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING 
# NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, 
# EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.
#
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MANUAL CMM WPZ50 RESET COUNTER</Name>
#	<MenuLocation></MenuLocation>
#   <MenuLocation_de></MenuLocation_de>
#	<Description>The corresponding counter values are set to 0 at the current position</Description>
#	<Description_de>Zurücksetzen der Zählerkoordinate auf 0 in der aktuellen Position</Description_de>
#	<Arguments>
#     <Arg desc=""Axis to Reset X, Y or Z. Empty to Reset all"" dir=""IN"" type=""STRING"" default_value=""XYZ""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Check for WPZ50 selection
DECLARE ProbingDevice
PROBE DEVICE GET ( ProbingDevice )
IF $ProbingDevice != ""Manual CMM""
    SYBETRO MESSAGE ERROR ( ""This Command is only for Manual CMM valid! Please select Manual CMM Device"" )
    MACRO END ( ""Error"" )
ENDIF
DECLARE ProbingDeviceProtocol
PROBE DEVICE MANUAL_CMM PROTOCOL GET ( ProbingDeviceProtocol )
IF $ProbingDeviceProtocol != ""WPZ 50""
    SYBETRO MESSAGE ERROR ( ""This Command is only for WPZ 50 valid! Please select WPZ 50 protocol"" )
    MACRO END ( ""Error"" )
ENDIF

# Read SERIAL_PORT CONFIGURATION from current controller
DECLARE Port ""COM1""
DECLARE BaudRate 9600
PROBE DEVICE MANUAL_CMM PROTOCOL SERIAL PORT GET ( Port )

# Remember current Connection state
DECLARE ProbeDeviceConnection
PROBE DEVICE CONNECT GET ( ProbeDeviceConnection )
PROBE DEVICE CONNECT ( ""Off"" )

# Initialize SERIAL_PORT
DECLARE CR
DECLARE WpzAnswer
SYBETRO STRING FROM_DEZ_ASCII ( CR, 13 )
SYBETRO SERIAL_PORT CLOSE ( 0 )
SYBETRO SERIAL_PORT CONFIGURE ( 0, $Port, $BaudRate ,,, 500 )
SYBETRO SERIAL_PORT OPEN ( 0 )

# Quitt and Homing Mode
SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}Q${CR}"" )
SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )
SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}H${CR}"" )
SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )

# Reset counter at current position
DECLARE NbOfArgs $#
DECLARE AxisToReset $" + 
args[0].MsclVal.Name + @"
If $NbOfArgs < 1 OR $AxisToReset == """"
    SET AxisToReset ""XYZ""
    # Ask user to continue?
    DECLARE ContinueWithCounterReset
    MACRO INPUT QUESTION ( ContinueWithCounterReset, ""Möchten Sie den Zähler an der aktuellen Position nullen?"" )
    IF $ContinueWithCounterReset == 0
        SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}R${CR}"" )
        SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )
        SYBETRO SERIAL_PORT CLOSE ( 0 )
        PROBE DEVICE CONNECT ( $ProbeDeviceConnection )
        MACRO END ( ""No Error"" )
    ENDIF
ENDIF
SYBETRO MESSAGE INFO ( ""Resetting WPZ50 AXIS: ${AxisToReset}"")
DECLARE ResetX
DECLARE ResetY
DECLARE ResetZ
MACRO STRING FIND_FIRST ( $AxisToReset, ""X"", 1, ResetX )
MACRO STRING FIND_FIRST ( $AxisToReset, ""Y"", 1, ResetY )
MACRO STRING FIND_FIRST ( $AxisToReset, ""Z"", 1, ResetZ )
IF $ResetX > 0
    SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}RSX${CR}"" )
    SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )
ENDIF
IF $ResetY > 0
    SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}RSY${CR}"" )
    SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )
ENDIF
IF $ResetZ > 0
    SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}RSZ${CR}"" )
    SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )
ENDIF

# Go back to Run Mode
SYBETRO SERIAL_PORT WRITE ( 0, ""${_DOLLAR}R${CR}"" )
SYBETRO SERIAL_PORT READ TO ( 0, $CR, WpzAnswer )
SYBETRO SERIAL_PORT CLOSE ( 0 )

# Reconnect to Device
PROBE DEVICE CONNECT ( $ProbeDeviceConnection )";
            
            // args must hold at least one element, because args[0] is indexed while the text is
            // built. The script checks $# for the actual argument count only when it runs. The
            // text is rebuilt on each call from the current args.
            return Command.Custom(_macroContent, false);
        }
    }
}
