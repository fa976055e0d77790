/*
 * Registers a build-time macro command that reads a temperature from a machine-controller sensor.
 * It can pass that temperature to an axis temperature compensation or to the device position, and
 * it records it as the measured value of a numerical custom measurement. InitInternal sets
 * bilingual Resources, then builds CommandInfo from them with three inputs in this order: target
 * object, sensor number and target. PrepareMacroContent splices the names of the three caller
 * variables into the script in the same order and returns the text through Command.Custom. The
 * script ends with an error if the object is not a numerical custom measurement, the reading is
 * zero, or the target does not fit a known case.
 */
using IMPluginLib;

using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;


namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Both members are overrides, so when they run is decided outside this class. This class only
    /// assigns Resources, CommandInfo and _macroContent, none of which it declares itself.
    /// </summary>
    public class SYBETROParsedCmdMACHINE_CONTROLLER_TRANSFER_TEMPERATURE: BuildtimeCommand
    {
        /// <summary>
        /// Initializes the Command.
        /// </summary>
        protected override void InitInternal()
        {

            // Invariant texts sit next to German ones under the "de" culture, for the description
            // and for all three parameter descriptions. The script header repeats the same pairs
            // as Description/Description_de and desc/desc_de, so edits belong in both places.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc",       "Transferes a temperature value from the controller to machine config or device position" },
                { CultureInfo.InvariantCulture, "paramDesc0", "Target object - custom measurement" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Sensor number" },
                { CultureInfo.InvariantCulture, "paramDesc2", "Target for temperature (X/Y/Z/piece)" },
                { new CultureInfo("de"),        "desc",       "Uebertraegt einen Temperaturwert vom Controller zu Maschinenkonfiguration oder Standpunkt" },
                { new CultureInfo("de"),        "paramDesc0", "Zielobjekt - Benutzerdefinierte Messung" },
                { new CultureInfo("de"),        "paramDesc1", "Sensornummer" },
                { new CultureInfo("de"),        "paramDesc2", "Ziel fuer Temperatur (X/Y/Z/piece)" }
            };

            // Resources.Description is read here, so the Resources block above must be assigned
            // first. The name is the header's <Name> with a "SYBETRO MCR" prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MACHINE_CONTROLLER TRANSFER_TEMPERATURE", Resources.Description);
            // The three CreateParam calls follow the order in which args[0], args[1] and args[2]
            // are spliced into the script: object, sensor number, target.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.IMPLUGIN_PARADIR_IN, EParameterType.IMPLUGIN_PARATYPE_STRING);
            // The sensor number is declared as an integer, matching type INT in the header. The
            // script passes it unchanged to the controller's temperature query.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.IMPLUGIN_PARADIR_IN, EParameterType.IMPLUGIN_PARATYPE_INTEGER);
            // The target string chooses the compensation. "X", "Y" or "Z" writes the temperature
            // to that machine axis, and "piece" writes it to the device position, but only when
            // that position's method is "From Material and Temperature". Any other value that
            // passes the outer IF $target test ends the script with an error.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.IMPLUGIN_PARADIR_IN, EParameterType.IMPLUGIN_PARATYPE_STRING);
        }

        /// <summary>
        /// Prepares the Macro content.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // A reading of zero is treated as an unconnected sensor, so an actual reading of
            // exactly 0 also stops the script. The measured value is set only after every check
            // has passed. For example, target "Y" with a reading of 21.3 first sets the Y-axis
            // compensation temperature to 21.3 and then records 21.3 as the custom measurement's
            // value.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2020 Contoso Metrology AG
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
#	<Name>MACHINE_CONTROLLER TRANSFER_TEMPERATURE</Name>
#	<Description>Transferes a temperature value from the controller to machine config or device position</Description>
#	<Description_de>Uebertraegt einen Temperaturwert vom Controller zu Maschinenkonfiguration oder Standpunkt</Description_de>
#	<Arguments>
#       <Arg desc=""Target object - custom measurement"" desc_de=""Zielobjekt - Benutzerdefinierte Messung"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Sensor number"" desc_de=""Sensornummer"" dir=""IN"" type=""INT"" />
#       <Arg desc=""Target for temperature (X/Y/Z/piece)"" desc_de=""Ziel fuer Temperatur (X/Y/Z/piece)"" dir=""IN"" type=""STRING"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE object $" + args[0].MsclVal.Name + @"
DECLARE nbSensor $" + args[1].MsclVal.Name + @"
DECLARE target $" + args[2].MsclVal.Name + @"
DECLARE temperature
DECLARE devicePosMethod

# The following lines are only for debuging #####
DECLARE sim 0
If $# < 2
    SET sim 1
    SET nbSensor 1
    #SET target ""X""
    TREEVIEW OBJECT PROPERTIES NAME GET ( object )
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

# Read temperature from machine controller
IF $sim == 0   
    PROBE DEVICE CNC_CMM MACHINE_CONTROLLER TEMPERATURE GET ( $nbSensor, temperature )
ELSE
    SET temperature 23.45
ENDIF

# Error if temperature value is zero
IF $temperature == 0
    SYBETRO MESSAGE ERROR ( ""Sensor not connected!"", ""Sensor nicht angeschlossen!"" )
    MACRO END ( ""Error"" )
ENDIF

# PolyWorks Temperature Compensation
IF $target
    IF $target == ""X"" OR $target == ""Y"" OR $target == ""Z""
        # set temperature to maschine config 
        PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES TEMPERATURE_COMPENSATION AXES METHOD FROM_COEFFICIENT_AND_TEMPERATURE TEMPERATURE ( $target, $temperature, )
        
    ELSEIF $target == ""piece""
        # set temperature to device position
        ALIGN DEVICE_POSITION TEMPERATURE_COMPENSATION METHOD GET ( , devicePosMethod )    
        IF $devicePosMethod == ""From Material and Temperature""
            ALIGN DEVICE_POSITION TEMPERATURE_COMPENSATION METHOD FROM_MATERIAL_AND_TEMPERATURE TEMPERATURE ( ,$temperature )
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
MEASURE CONTROL MEASURED ( ""Custom"", $temperature, $object )";

            // args must hold at least three elements, because args[0] to args[2] are indexed
            // without checks while the text is built. The text is rebuilt on each call from the
            // current args.
            return Command.Custom(_macroContent, false);
        }
    }
}
