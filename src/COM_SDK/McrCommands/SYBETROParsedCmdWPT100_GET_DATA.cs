using SMac = MsclEngine;
using SCom = MsclEngine.COM;
using SYBETRO;
using IMPluginLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SyvoZo.COM_SDK.McrCommands
{
    /////////////////////////////////// SYBETRO HEADER BEGIN //////////////////////////////////////////////////
    // <MsclCommandInfo>
    // 		<Name>SYBETRO MCR WPT100 GET_DATA</Name>
    // 		<Description>Reads data from WPT100-box</Description>
    // 		<Description_de>Liest Daten von der WPT100-Box</Description_de>
    //      <Arguments>
    //      	<Arg desc="Array sensor modes" desc_de="Array Betriebsarten Sensoren" dir="OUT" type="STRING_ARR" />
    //      	<Arg desc="Array temperatures" desc_de="Array Temperaturen" dir="OUT" type="STRING_ARR" />
    //      	<Arg desc="COM Port" desc_de="COM Port" dir="IN" type="STRING" />
    //          <Arg desc="Simulation mode" desc_de="Simulationsmodus" dir="IN" type="INT" />
    // 		</Arguments>
    // </MsclCommandInfo>
    ////////////////////////////////// SYBETRO  HEADER END ///////////////////////////////////////////////////
    public class SYBETROParsedCmdWPT100_GET_DATA : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new SCom.CommandResources
            {
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Reads data from WPT100-box" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Array sensor modes" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Array temperatures" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "COM Port" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc3", "Simulation mode" },
                { new System.Globalization.CultureInfo("de"), "desc", "Liest Daten von der WPT100-Box" },
                { new System.Globalization.CultureInfo("de"), "paramDesc0", "Array Betriebsarten Sensoren" },
                { new System.Globalization.CultureInfo("de"), "paramDesc1", "Array Temperaturen" },
                { new System.Globalization.CultureInfo("de"), "paramDesc2", "COM Port" },
                { new System.Globalization.CultureInfo("de"), "paramDesc3", "Simulationsmodus" }
            };
            CommandInfo = new SCom.CComCmdInfo("SYBETRO MCR WPT100 GET_DATA", Resources.Description);
			CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.eParamOutput, EParameterType.eParamStringArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.eParamOutput, EParameterType.eParamStringArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.eParamInput, EParameterType.eParamString);            
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.eParamInput, EParameterType.eParamInt);
        }

        protected override SMac.Command PrepareMacroContent(IList<SCom.MsclArg> args)
        {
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
#	<Name>WPT100 GET_DATA</Name>
#	<Description>Reads data from WPT100-box</Description>
#	<Description_de>Liest Daten von der WPT100-Box</Description_de>
#	<Arguments>
#       <Arg desc=""Array sensor modes"" desc_de=""Array Betriebsarten Sensoren"" dir=""OUT"" type=""STRING_ARR"" />
#       <Arg desc=""Array temperatures"" desc_de=""Array Temperaturen"" dir=""OUT"" type=""STRING_ARR"" />
#       <Arg desc=""COM Port"" desc_de=""COM Port"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Simulation mode"" desc_de=""Simulationsmodus"" dir=""IN"" type=""INT"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 19.08.2020 MK: Initial version
#

DECLARE mode
DECLARE temp
DECLARE comPort $" + args[2].MsclVal.Name + @"
DECLARE debug $" + args[3].MsclVal.Name + @"
DECLARE STX
DECLARE CR
DECLARE comNb

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

MACRO STRING REPLACE ( $comPort, ""COM"", """", 1, 1, comNb )
#SET comNb EXPR_I ( $comNb )

SYBETRO STRING FROM_DEZ_ASCII ( STX, 2 )
SYBETRO STRING FROM_DEZ_ASCII ( CR, 13 )

IF $debug == 0  
    
    SYBETRO SERIAL_PORT CLOSE ( $comNb )
    SYBETRO SERIAL_PORT CONFIGURE ( $comNb, $comPort, , , , 100 )
    SYBETRO SERIAL_PORT OPEN ( $comNb )
    
    # read mode channel 1-12
    SYBETRO SERIAL_PORT WRITE ( $comNb, ""${STX}B|0|0${CR}"" )
    MACRO SLEEP ( 100 )
    
    #SYBETRO SERIAL_PORT READ EXISTING ( $comNb, mode )
    # example answer """ + "\u0002" + @"B|0|0|1|1|1|1|0|0|0|0|0|0|0|0${_newline}""
    
    SYBETRO SERIAL_PORT READ TO ( $comNb, $CR, mode )
    # example answer """ + "\u0002" + @"B|0|0|1|1|1|1|0|0|0|0|0|0|0|0""
    
    # read temperature channel 1-12
    SYBETRO SERIAL_PORT WRITE ( $comNb, ""${STX}B|2|0${CR}"" )
    MACRO SLEEP ( 100 )
    #SYBETRO SERIAL_PORT READ EXISTING ( $comNb, temp )
    # example answer """ + "\u0002" + @"B|2|0|21.11|22.22|23.33|24.44|0.00|0.00|0.00|0.00|0.00|0.00|0.00|0.00${_newline}""
    
    SYBETRO SERIAL_PORT READ TO ( $comNb, $CR, temp )
    # example answer """ + "\u0002" + @"B|2|0|21.11|22.22|23.33|24.44|0.00|0.00|0.00|0.00|0.00|0.00|0.00|0.00""
    
    SYBETRO SERIAL_PORT CLOSE ( $comNb )
    
ELSE 
    # following lines are only for debuging    
    # answer with SYBETRO SERIAL_PORT READ EXISTING
    SET mode """ + "\u0002" + @"B|0|0|1|1|1|1|0|0|0|0|0|0|0|0${_newline}""
    SET temp """ + "\u0002" + @"B|2|0|21.11|22.22|23.33|24.44|0.00|0.00|0.00|0.00|0.00|0.00|0.00|0.00${_newline}""
    # answer with SYBETRO SERIAL_PORT READ TO
    SET mode """ + "\u0002" + @"B|0|0|1|1|1|1|0|0|0|0|0|0|0|0""
    SET temp """ + "\u0002" + @"B|2|0|21.11|22.22|23.33|24.44|0.00|0.00|0.00|0.00|0.00|0.00|0.00|0.00""
ENDIF

DECLARE charsMode
DECLARE charsTemp
MACRO STRING SUBSTRING ( $mode, 1, 7, charsMode )
MACRO STRING SUBSTRING ( $temp, 1, 7, charsTemp )

# invalid answer
IF $charsMode != ""${STX}B|0|0|"" OR $charsTemp != ""${STX}B|2|0|""
    SYBETRO MESSAGE ERROR ( ""Error of COM-interface communication!"", ""Kommunikationfehler der COM-Schnittstelle!"" )
    MACRO END ( ""Error"" ) 
ENDIF

# delete question from answer
MACRO STRING REPLACE ( $mode, ""${STX}B|0|0|"", """", 1, 1, mode )
MACRO STRING REPLACE ( $temp, ""${STX}B|2|0|"", """", 1, 1, temp )

# build arrays
MACRO STRING SPLIT ( $mode, ""|"", mode )
MACRO STRING SPLIT ( $temp, ""|"", temp )

# invalid answer
# arrays must have 12 values
IF SIZE ( mode ) != 12 OR SIZE ( temp ) != 12
    SYBETRO MESSAGE ERROR ( ""Error of COM-interface communication!"", ""Kommunikationfehler der COM-Schnittstelle!"" )
    MACRO END ( ""Error"" ) 
ENDIF

SET " + args[0].MsclVal.Name + @" $mode 
SET " + args[1].MsclVal.Name + @" $temp 
";

            return SMac.Command.Custom(_macroContent, false);
        }    
    }
}
