/*
 * Registers a menu command whose macro script moves a CNC coordinate measuring machine along a
 * single axis in equal steps, without needing a calibrated tool. InitInternal sets up the
 * localized caption, tooltip and command info, and PrepareMacroContent returns the script through
 * Command.Custom. The script gets each move by writing a target into the machine's go-home
 * position, issuing GO_HOME and waiting for the device. It saves the original home position first
 * and writes it back on both the cancel path and the normal exit, so the stored home position ends
 * up unchanged.
 */
using System;
using System.Collections.Generic;
using MsclEngine;
using MsclEngine.COM;
using Microsoft.Win32;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Same structure as the export command. It has no fields of its own and relies on the
    /// inherited Resources, CommandInfo and _macroContent.
    /// </summary>
    public class SYBETROParsedCmdCNC_CMM_GOTO_WITHOUT_TOOL : BuildtimeCommand
    {
        
        #region Public Interface

        /// <summary>
        /// Resources is filled before CommandInfo because CommandInfo reads its description from
        /// it. The German caption and tooltip here must match the _de entries in the script header.
        /// </summary>
        protected override void InitInternal()
        {
            //Command Caption and Tooltip string in various languages
            Resources = new CommandResources()
                            {
                                    //Invariant culture defines which value shall be used in case of missing translations
                                    { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\CNC CMM Setup\\Goto Without Tool..."   },  //Command Caption String
                                    { System.Globalization.CultureInfo.InvariantCulture, "desc", "Dialog: Relative or absolut Go-To without a calibrated tool"                   },  //Command Tooltip string
                                    
                                    //German Languages
                                    { new System.Globalization.CultureInfo( "de" ), "menuLoc", "Pelrebex-3d Makros\\CNC-KMG Einrichtung\\Gehe-zu Befehl ohne Taster..." },
                                    { new System.Globalization.CultureInfo( "de" ), "desc",  "Dialog: Relativer oder absoluter Gehe-zu Befehl ohne Sensorsystem"                    }
                            };

            //Add MCC Commandinformation
            CommandInfo = new CComCmdInfo( "SYBETRO MCR CNC_CMM GOTO WITHOUT_TOOL", Resources.Description );
            // Places the caption's backslash-separated menu path under Mscl.CmdMenuPrefix.
            CommandInfo.MenuLocationSet( Mscl.CmdMenuPrefix + Resources.MenuLocation );
        }

        /// <summary>
        /// args is unused, and the script is rebuilt as identical text on each call. The question
        /// prompt is split into two verbatim literals joined with +. Markers such as ${_newline}
        /// and $starting_point[1] are macro variables left for the macro engine, not C#
        /// interpolation.
        /// </summary>
        protected override Command PrepareMacroContent( IList<MsclArg> args )
        {
            // The script stops early if the probe status is Ready or the coordinate system is
            // User-Defined. Exactly one distance must be nonzero; otherwise direction stays
            // "false" and the macro ends. nb_steps is abs(distance/stepwidth) as an integer, and a
            // negative distance flips the sign of stepwidth. For example, X = -10 with stepwidth 2
            // gives 5 steps of -2. The delay is multiplied by 1000, so 1.5 becomes 1500 for MACRO
            // SLEEP. A delay of 0 means the user presses Continue after each step. The machine
            // first moves to the start point if any coordinate differs from the current position.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2019 PELREBEX-3D AG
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
#     <Name>CNC_CMM GOTO WITHOUT_TOOL</Name>
#     <MenuLocation>Pelrebex-3d macros\CNC CMM Setup\Goto Without Tool...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\CNC-KMG Einrichtung\Gehe-zu Befehl ohne Taster...</MenuLocation_de>
#     <Description>Dialog: Relative or absolut Go-To without a calibrated tool</Description>
#     <Description_de>Dialog: Relativer oder absoluter Gehe-zu Befehl ohne Sensorsystem</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################
##History####################################################################
#
#AB 20190722: Change the whole Macro script to be better usable for CNC CMM calibration
#
###############################################################################
#Anleitung:
#
#1.	Makro Starten
#2. Startpunkt wird abgefragt, Abstand und eine Schrittweite
#3. KMG fährt vom Startpunkt in einer Achsrichtung die Schritte ab

DECLARE tool
DECLARE orientation
DECLARE CoordSyst
DECLARE status
DECLARE question

DECLARE home_position
DECLARE current_position
DECLARE starting_point
DECLARE distance
DECLARE stepwidth ""false""
DECLARE sleep
DECLARE direction
DECLARE nb_steps
DECLARE count_steps
DECLARE next_position


PROBE DEVICE TOOL GET ( tool )
PROBE DEVICE TOOL ORIENTATION GET ( orientation )

PROBE DEVICE STATUS GET (status )
IF $status == ""Ready""
    MACRO PAUSE ( ""Makro Ende"",""Der ausgewählte Taster ist eingemessen"" )
    MACRO END ( ""No Error"" )
ENDIF

PROBE DEVICE CNC_CMM CONFIGURATION COORDINATE_SYSTEM TYPE GET ( CoordSyst )
IF $CoordSyst == ""User-Defined""
    MACRO PAUSE (""Makro Ende"",""KMG verfahren ist nur im KMG Koordinatensystem möglich"" )
    MACRO END ( ""No Error"" )
ENDIF

#Get the koordinates of the home position
PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION GET ( home_position[1],home_position[2],home_position[3] )

#get the current DRO value
PROBE DEVICE POSITION GET ( current_position[1],current_position[2],current_position[3] )

#Ask user for starting point
MACRO INPUT MULTIPLE_PARAMETERS (""Starting Point"",""Starting Point:"",{""double"",""X"",$current_position[1],""double"",""Y"",$current_position[2],""double"",""Z"",$current_position[3]},starting_point[1],starting_point[2],starting_point[3])

#Ask user for length and Steps
MACRO INPUT MULTIPLE_PARAMETERS (""Distance & Stepwidth"",""Distance & Stepwidth [mm]"",{""double"",""Distance X"",0,""double"",""Distance Y"",0,""double"",""Distance Z"",0,""double"",""Stepwidth [mm]"",""""},distance[1],distance[2],distance[3],stepwidth )



IF $stepwidth == 0
    MACRO PAUSE ( ""Macro End"",""The stepwidht value must be larger than 0"" )
    MACRO END ( ""No Error"" )
ENDIF

SET direction ""false""

IF $distance[1] != 0
    IF $distance[2] == 0
        IF $distance[3] == 0
            SET direction ""X""
            SET nb_steps EXPR_I (abs ($distance[1]/$stepwidth) )
            IF $distance[1] < 0
                SET stepwidth EXPR ( -1*$stepwidth )
            ENDIF
        ENDIF
    ENDIF
ENDIF


IF $distance[2] != 0
    IF $distance[1] == 0
        IF  $distance[3] == 0
            SET direction ""Y""
            SET nb_steps EXPR_I (abs ($distance[2]/$stepwidth) )
            IF $distance[2] < 0
                SET stepwidth EXPR ( -1*$stepwidth )
            ENDIF
        ENDIF
    ENDIF
ENDIF


IF $distance[3] != 0
    IF $distance[1] == 0
        IF $distance[2] == 0
            SET direction ""Z""
            SET nb_steps EXPR_I (abs ($distance[3]/$stepwidth) )
            IF $distance[3] < 0
                SET stepwidth EXPR ( -1*$stepwidth )
            ENDIF
        ENDIF
    ENDIF
ENDIF

IF $direction == ""false""
    MACRO PAUSE ( ""Macro End"",""CMM movmemnt only allowed for a single axis and the stepwidht must be smaller than the distance to travel"" )
    MACRO END ( ""No Error"" )
ENDIF


##ask User for the delay between the delay steps
MACRO INPUT DOUBLE ( sleep,""Delay between the Steps [s]"",""If delay is set to 0 user has to confirm after each step"",0 )

SET sleep EXPR ( $sleep*1000 )

MACRO INPUT QUESTION ( question,""Should the Sequence start? " + @"${_newline} Startpoint: ${_newline} x: $starting_point[1] ${_newline} y: $starting_point[2] ${_newline} z: $starting_point[3] ${_newline} Distance ${_newline} x: $distance[1] ${_newline} y: $distance[2] ${_newline} z: $distance[3] ${_newline} Stepwidth: $stepwidth ${_newline} Steps: ${nb_steps} ${_newline} Direction: ${direction}"")


IF $question == 0
    PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION ($home_position[1],$home_position[2],$home_position[3])
    MACRO END ( ""No Error"" )
ENDIF

PROBE DEVICE CNC MODE (""On"")



IF $current_position[1] != $starting_point[1]
    PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION ($starting_point[1],$starting_point[2],$starting_point[3])
    PROBE DEVICE GO_HOME
    PROBE DEVICE CNC WAIT_FOR_DEVICE (  )
ELSEIF $current_position[2]!= $starting_point[2]
    PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION ($starting_point[1],$starting_point[2],$starting_point[3])
    PROBE DEVICE GO_HOME
    PROBE DEVICE CNC WAIT_FOR_DEVICE (  )
ELSEIF $current_position[3] != $starting_point[3]
    PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION ($starting_point[1],$starting_point[2],$starting_point[3])
    PROBE DEVICE GO_HOME
    PROBE DEVICE CNC WAIT_FOR_DEVICE (  )
ENDIF

IF $sleep == 0
    MACRO GUIDING_INSTRUCTIONS ( ""On"",""Press Coninue to execute the Next Step"",""Current Step: Start"",,""On"")
ELSE
    MACRO GUIDING_INSTRUCTIONS ( ""On"",""Starting Position"",,,""Off"")
    MACRO SLEEP ( $sleep  )
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
ENDIF

SET count_steps 1

SET next_position[1] $starting_point[1]
SET next_position[2] $starting_point[2]
SET next_position[3] $starting_point[3]

WHILE $count_steps <= $nb_steps
    IF $direction == ""X""
        SET next_position[1] EXPR ( $next_position[1]+$stepwidth )
    ELSEIF $direction == ""Y""
        SET next_position[2] EXPR ( $next_position[2]+$stepwidth )
    ELSEIF $direction == ""Z"" 
        SET next_position[3] EXPR ( $next_position[3]+$stepwidth )
    ENDIF
    PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION ($next_position[1],$next_position[2],$next_position[3])
    PROBE DEVICE CNC MODE ( ""On"" )
    PROBE DEVICE GO_HOME
    PROBE DEVICE CNC WAIT_FOR_DEVICE (  )
    IF $sleep == 0
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Press Coninue to execute the Next Step"",""Current Step: ${count_steps}"",,""On"")
    ELSE
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Step: ${count_steps}"",,,""Off"")
        MACRO SLEEP ( $sleep  )
        MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
    ENDIF
    ++ count_steps
    
ENDWHILE

PROBE DEVICE CNC_CMM CONFIGURATION MACHINE PROPERTIES GO_HOME_POSITION ( $home_position[1],$home_position[2],$home_position[3] )


";
			// Returns the script wrapped by Command.Custom with false as the second argument, the
			// same call used by the export command.
			return Command.Custom( _macroContent, false );
		}

        #endregion
	}
}
