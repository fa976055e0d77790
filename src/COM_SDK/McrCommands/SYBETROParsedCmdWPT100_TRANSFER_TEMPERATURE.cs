/*
 * Generates a macro script that reads one sensor temperature through the WPT100 GET_DATA command
 * and writes it into a custom measurement's measured value, and optionally into temperature
 * compensation settings. InitInternal registers four input parameters in a fixed order, and
 * PrepareMacroContent inserts the caller's variables into the script by that position. At run time
 * the script checks, in order, that the object is a numerical custom measurement, that the sensor
 * mode matches the configured temperature unit, and that the reading is not zero. It ends with an
 * error at the first check that fails. Only after all three checks pass does it write the
 * compensation settings and the measured value.
 */
using SMac = MsclEngine;
using SCom = MsclEngine.COM;
using SYBETRO;
using IMPluginLib;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SyvoZo.COM_SDK.McrCommands
{
    /////////////////////////////////// SYBETRO HEADER BEGIN //////////////////////////////////////////////////
    // <MsclCommandInfo>
    // 		<Name>SYBETRO MCR WPT100 TRANSFER_TEMPERATURE</Name>
    // 		<Description>Transferes a temperature value from WPT100-box to machine config or device position</Description>
    // 		<Description_de>Uebertraegt einen Temperaturwert von der WPT100-Box zu Maschinenkonfiguration oder Standpunkt</Description_de>
    //      <Arguments>
    //      	<Arg desc="Target object - custom measurement" desc_de="Zielobjekt - Benutzerdefinierte Messung" dir="IN" type="STRING" />
    //      	<Arg desc="Sensor number" desc_de="Sensornummer" dir="IN" type="INT" />
    //      	<Arg desc="Target for temperature (X/Y/Z/piece)" desc_de="Ziel für Temperatur (X/Y/Z/piece)" dir="IN" type="STRING" />
    //      	<Arg desc="COM Port" desc_de="COM Port" dir="IN" type="STRING" />
    // 		</Arguments>
    // </MsclCommandInfo>
    ////////////////////////////////// SYBETRO  HEADER END ///////////////////////////////////////////////////
    public class SYBETROParsedCmdWPT100_TRANSFER_TEMPERATURE : BuildtimeCommand
    {
        /// <summary>
        /// The parameter order set here fixes the args indexes used in PrepareMacroContent: 0 is
        /// the object, 1 the sensor number, 2 the target and 3 the COM port. Each text has an
        /// invariant version and a German version.
        /// </summary>
        protected override void InitInternal()
        {
            // Must be assigned before CommandInfo, which reads Resources.Description, and before
            // the CreateParam calls, which read the parameter descriptions.
            Resources = new SCom.CommandResources
            {
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Transferes a temperature value from WPT100-box to machine config or device position" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Target object - custom measurement" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Sensor number" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "Target for temperature (X/Y/Z/piece)" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc3", "COM Port" },
                { new System.Globalization.CultureInfo("de"), "desc", "Uebertraegt einen Temperaturwert von der WPT100-Box zu Maschinenkonfiguration oder Standpunkt" },
                { new System.Globalization.CultureInfo("de"), "paramDesc0", "Zielobjekt - Benutzerdefinierte Messung" },
                { new System.Globalization.CultureInfo("de"), "paramDesc1", "Sensornummer" },
                { new System.Globalization.CultureInfo("de"), "paramDesc2", "Ziel fuer Temperatur (X/Y/Z/piece)" },
                { new System.Globalization.CultureInfo("de"), "paramDesc3", "COM Port" }
            };
            CommandInfo = new SCom.CComCmdInfo("SYBETRO MCR WPT100 TRANSFER_TEMPERATURE", Resources.Description);
            // Names the target object. The script checks its type and subtype before calling
            // GET_DATA, so a wrong object fails without touching the port.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.eParamInput, EParameterType.eParamString);
            // An integer that indexes the mode and temperature arrays returned by GET_DATA; in its
            // shown checks, GET_DATA accepts only arrays of 12 entries.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.eParamInput, EParameterType.eParamInt);
            // Accepts X, Y, Z, piece or an empty string; any other value ends the script with an
            // error.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.eParamInput, EParameterType.eParamString);
            // Passed unchanged to GET_DATA, which closes, configures and opens the port itself.
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.eParamInput, EParameterType.eParamString);
        }

        /// <summary>
        /// Needs at least four arguments. Each name goes in after a $, so the DECLARE lines copy
        /// the caller's current values into local script variables. The script never sets any
        /// argument.
        /// </summary>
        protected override SMac.Command PrepareMacroContent(IList<SCom.MsclArg> args)
        {
            // If $# is below 2, the script replaces the inputs with fixed test values: sensor 1,
            // target X, COM5, and the name from TREEVIEW OBJECT PROPERTIES NAME GET. It also sets
            // debug to 1, which GET_DATA receives as its simulation mode, so GET_DATA answers with
            // canned strings instead of using the port. For the mode check, with the unit set to
            // Celsius, sensor mode 1 or 3 passes and mode 2 fails. An empty target skips
            // compensation entirely. A target of piece requires the device position method to be
            // From Material and Temperature.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2020 PELREBEX-3D AG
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
#	<Name>WPT100 TRANSFER_TEMPERATURE</Name>
#	<Description>Transferes a temperature value from WPT100-box to machine config or device position</Description>
#	<Description_de>Uebertraegt einen Temperaturwert von der WPT100-Box zu Maschinenkonfiguration oder Standpunkt</Description_de>
#	<Arguments>
#       <Arg desc=""Target object - custom measurement"" desc_de=""Zielobjekt - Benutzerdefinierte Messung"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Sensor number"" desc_de=""Sensornummer"" dir=""IN"" type=""INT"" />
#       <Arg desc=""Target for temperature (X/Y/Z/piece)"" desc_de=""Ziel fuer Temperatur (X/Y/Z/piece)"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""COM Port"" desc_de=""COM Port"" dir=""IN"" type=""STRING"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 19.08.2020 MK: Initial version
# 01.06.2021 MK: Empty string as 'target' allowed

DECLARE object $" + args[0].MsclVal.Name + @"
DECLARE nbSensor $" + args[1].MsclVal.Name + @"
DECLARE target $" + args[2].MsclVal.Name + @"
DECLARE comPort $" + args[3].MsclVal.Name + @"

DECLARE mode
DECLARE temp
DECLARE tempUnit
DECLARE devicePosMethod

# The following lines are only for debuging #####
DECLARE debug 0
If $# < 2
    SET debug 1
    SET nbSensor 1
    SET target ""X""
    TREEVIEW OBJECT PROPERTIES NAME GET ( object )
    SET comPort ""COM5""
ENDIF
#################################################

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

DECLARE objType
DECLARE objSubtype
TREEVIEW OBJECT PROPERTIES TYPES GET ( objType, objSubtype, , $object )

IF $objType != ""Custom Measurement"" OR $objSubtype != ""Numerical""
    SYBETRO MESSAGE ERROR ( ""Measuring method is only valid for Custom Measurements!"", ""Messmethode ist nur gueltig fuer Benutzerdefinierte Messungen!"" )
    MACRO END ( ""Error"" ) 
ENDIF

CONFIG UNITS TEMPERATURE GET ( tempUnit )

# Read temperature from WPT100
#MACRO EXEC ( ""C:\SYBETRO WPT100 GET_DATA.pwmacro"", mode, temp, $comPort, $debug )
SYBETRO MCR WPT100 GET_DATA ( mode, temp, $comPort, $debug )

# mode 0 - off
# mode 1 - cable sensor celsius
# mode 2 - cable sensor fahrenheit
# mode 3 - radio sensor celsius
# mode 4 - radio sensor fahrenheit
IF $tempUnit == ""Celsius"" AND ( $mode[$nbSensor] == 1 OR $mode[$nbSensor] == 3 )
ELSEIF $tempUnit == ""Fahrenheit"" AND ( $mode[$nbSensor] == 2 OR $mode[$nbSensor] == 4 )
ELSE
    SYBETRO MESSAGE ERROR ( ""PolyWorks tempertaure unit and mode of sensor does not match!"", ""PolyWorks Temperatureinheit und Betriebsart Sensor passen nicht zusammen!"" )
    MACRO END ( ""Error"" ) 
ENDIF

# Error if temperature value is zero
IF $temp[$nbSensor] == 0
    SYBETRO MESSAGE ERROR ( ""Sensor not connected!"", ""Sensor nicht angeschlossen!"" )
    MACRO END ( ""Error"" )
ENDIF

# PolyWorks Temperature Compensation
IF $target
    IF $target == ""X"" OR $target == ""Y"" OR $target == ""Z""
        # set temperature to maschine config 
        PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES TEMPERATURE_COMPENSATION AXES METHOD FROM_COEFFICIENT_AND_TEMPERATURE TEMPERATURE ( $target, $temp[$nbSensor], )
        
    ELSEIF $target == ""piece""
        # set temperature to device position
        ALIGN DEVICE_POSITION TEMPERATURE_COMPENSATION METHOD GET ( , devicePosMethod )    
        IF $devicePosMethod == ""From Material and Temperature""
            ALIGN DEVICE_POSITION TEMPERATURE_COMPENSATION METHOD FROM_MATERIAL_AND_TEMPERATURE TEMPERATURE ( , $temp[$nbSensor] )
        ELSE
            SYBETRO MESSAGE ERROR ( ""Method of temperature compensation must be 'From Material and Temperature'!"", ""Methode Temperaturkompensation muss 'Aus Material und Temperatur' sein!"" )
            MACRO END ( ""Error"" ) 
        ENDIF
        
    ELSE   
        SYBETRO MESSAGE ERROR ( ""Parameter 'Target' of measuring method must be X, Y, Z or 'piece'!"", ""Parameter 'Target' der Messmethode muss X, Y, Z oder 'piece' sein!"" )
        MACRO END ( ""Error"" )    
    ENDIF
ENDIF

# Set measuring value
MEASURE CONTROL MEASURED ( ""Custom"", $temp[$nbSensor], $object )";

            // _macroContent is rebuilt on each call, so the returned command reflects this call's
            // argument names.
            return SMac.Command.Custom(_macroContent, false);
        }    
    }
}
