/*
 * Registers a macro command that CNC-probes a comparison point with the shank of the stylus rather
 * than its tip, and generates the script that carries out the measurement. InitInternal builds
 * localized text resources first and then the command signature with five input parameters.
 * PrepareMacroContent turns the caller's arguments into a script that validates the object and the
 * tool, and works out the tool orientation in the active alignment. The script then probes a
 * shifted duplicate of the point, shifts the result back, and hands it to the virtual stylus
 * command. Parameter order in the signature must match the argument indexes used in the script.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;


namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Command built at build time whose whole behavior lives in the generated script text; the C#
    /// side only declares the signature and fills in argument variable names.
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_SHANK : BuildtimeCommand
    {
        /// <summary>
        /// Fills Resources before CommandInfo because the command description and every parameter
        /// description are read back from Resources. Reversing the two blocks would leave
        /// CommandInfo without its texts.
        /// </summary>
        protected override void InitInternal()
        {


            // Keys follow the pattern read back by GetParamDescription: "desc" for the command and
            // "paramDescN" for the parameter at zero-based position N.
            Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "desc", "Measure Comparision Points relativ to another CP or Feature");
            // Parameter descriptions are registered only for the invariant culture, while the
            // command description below also gets a German text.
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", "Object name");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", "Probe offset");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc2", "Shank diameter");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc3", "Tool name");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc4", "Alignment Group");
            // German text for the command description only, matching the Description_de entry in
            // the script header.
            Resources.Add(new CultureInfo("de"), "desc", "Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt oder Feature gemessen");



            // The registered command name is "SYBETRO MCR" followed by the name in the script
            // header; it uses the same prefix the script itself uses when it calls the
            // VIRTUAL_STYLUS command at its end.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CNC COMPARISON_POINT SHANK", Resources.Description);
            // Parameter 0 is the name of the comparison point. The script checks that the object
            // is of type "Comparison Point", has a Surface, Trimmed Edge or Hemmed Edge subtype,
            // and uses the "CNC Probe" method. If any check fails, it reports an object error and
            // ends.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.IN, EParameterType.STRING);
            // Parameter 1 becomes shankOffsetFromTip, a distance along the local tool axis. With a
            // local orientation of (0,0,1) and an offset of 20, the duplicate is translated by
            // (0,0,20). A probed point at (10,5,30) is then moved back to (10,5,10).
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.IN, EParameterType.DBL);
            // Parameter 2 becomes shankDiameter. If the active tool differs from the configured
            // one, the user is prompted for a new diameter, and the answer is stored back into the
            // object's script parameter at index 3. A set diameter selects the uncompensated
            // probing point; otherwise the compensated point is read.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.IN, EParameterType.DBL);
            // Parameter 3 becomes toolName. When it is empty, the active tool's name is written
            // into the object's script parameter at index 4, so the next run can compare against
            // it.
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.IN, EParameterType.STRING);
            // Parameter 4 becomes the alignment group. If it is empty and the project has at most
            // one group, the first group's name is read. With more groups, an error message asks
            // the user to set the parameter.
            CommandInfo.CreateParam(Resources.GetParamDescription(4), EParameterDirection.IN, EParameterType.STRING);

        }

        /// <summary>
        /// Reads args[0] through args[4] in the order declared in InitInternal. Only each
        /// argument's MsclVal.Name is spliced into the script, so the script refers to the caller's
        /// variables rather than to their values.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Inside the verbatim string, doubled quotes produce literal quotes in the script.
            // Each argument name is preceded by "$", so the DECLARE lines copy the caller's
            // variables. The script turns the tool axis from machine into local coordinates by
            // transforming a temporary comparison point: first with the exported CNC matrix, then
            // with the active alignment's 4x4 matrix. It then deletes that point. Error-abort is
            // switched off around probing, so a failed probe can delete the duplicate before the
            // script ends.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2021 Sample Measurement Ltd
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
#	<Name>MEASURE CNC COMPARISON_POINT SHANK</Name>
#	<Description>Measure Comparision Points relativ to another CP or Feature</Description>
#	<Description_de>Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt oder Feature gemessen</Description_de>
#	<Arguments>
#       <Arg desc=""Object name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Probe offset"" dir=""IN"" type=""DBL"" />
#       <Arg desc=""Shank diameter"" dir=""IN"" type=""DBL"" />
#       <Arg desc=""Tool name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Alignment Group"" dir=""IN"" type=""STRING"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################


############################# Description################################
#
# CNC Probe a Comparison Point with the shank of the tool
# See SYBETRO++ documentation for detailed information
#
#########################################################################

# Arguments
DECLARE numberOfArguments $#
DECLARE objectName $" + args[0].MsclVal.Name + @"
DECLARE shankOffsetFromTip $" + args[1].MsclVal.Name + @"
DECLARE shankDiameter $" + args[2].MsclVal.Name + @"
DECLARE shankDiameterArgIdx 3
DECLARE toolName $" + args[3].MsclVal.Name + @"
DECLARE toolNameArgIdx 4
DECLARE alignmentGroup $" + args[4].MsclVal.Name + @"
DECLARE executionOutsideMeasureScript $6
# If you want to execute it outside of an Measurement use this as last argument = 1
# Background: You are not allowed to set the nominal outside of a Script
#             If you set it anyway the Measurement Type will switch to Custom
#             Also used for debugging

# Constants
DECLARE supportedobjectType ""Comparison Point""

# Localization, when required
DECLARE language
CONFIG language GET ( language )

# The following lines are only for debuging #####
If $numberOfArguments < 2
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, shankOffsetFromTip, $objectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( $shankDiameterArgIdx, shankDiameter, $objectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( $toolNameArgIdx, ToolName, $objectName)
    SET executionOutsideMeasureScript 1
ENDIF
#################################################

# Check the type of the selected Object and input parameters
DECLARE objectType
DECLARE objectSubType
TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,$objectName )
IF $objectType != $supportedobjectType
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The object measurement script is only valid for ${supportedobjectType}! Please validate the properties"", ""Die Messmethode ist nur für Objekte vom Typ '${supportedobjectType}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )
ENDIF

# Check for CNC Probe Method
DECLARE measMethod
IF $objectSubType == ""Surface""  
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
ELSEIF $objectSubType == ""Trimmed Edge""  
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
ELSEIF $objectSubType == ""Hemmed Edge""  
    TREEVIEW COMPARISON_POINT HEM PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
ELSE
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object measurement script is not valid for ${objectSubType}! Please validate the properties"", ""Die ausgewählte Messmethode ist nicht für Objekte vom Typ '${objectSubType}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )    
ENDIF

IF $measMethod != ""CNC Probe""
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The object measurement script is not valid for ${measMethod}! Please validate the properties"", ""Die Messmethode ist nicht für Skriptmethode ${measMethod} zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )    
ENDIF

# Validate the Tool and the shank diameter
DECLARE activeToolName
PROBE DEVICE TOOL GET ( activeToolName )
IF $toolName
    IF $activeToolName != $ToolName
        
        DECLARE msgTitle ""CNC Probe Comparison Point with shank""
        DECLARE msgInputParameterShank ""The currently used Tool (${activeToolName}) differs from the configured Tool (${toolName}). ${_NEWLINE}Please enter the shank diameter of the current Tool. ${_NEWLINE}${_NEWLINE}Enter '0' if it is a shaft stylus""
        IF $language == ""German""
            SET msgTitle ""Vergleichspunkt mit CNC-Schaftantastung""
            SET msgInputParameterShank ""Der aktuell verwendete Taster (${activeToolName}) unterscheidet sich zum konfigurierten Taster (${toolName}). ${_NEWLINE}Bitte geben Sie den Schaftdurchmesser des aktuellen Tasters ein. ${_NEWLINE}${_NEWLINE}Tragen Sie '0' ein, wenn es sich um einen Schafttaster handelt""
        ENDIF
        
        DECLARE errStatus        
        MACRO INPUT DOUBLE ( shankDiameter, $msgTitle, $msgInputParameterShank, $shankDiameter )
        MACRO GET_ERROR_STATUS ( errStatus )
        IF $errStatus != ""No Error""
            STOP EXECUTION
        ENDIF
        
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( $shankDiameterArgIdx, $shankDiameter, $objectName)            
    ENDIF
ELSE
    # currently no Tool defined -> Store current tool for later validation
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( $toolNameArgIdx, $activeToolName, $objectName)
ENDIF    

# Validate some incompatible parameters
DECLARE useLinkedObj
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_LINKED_OBJECT GET ( useLinkedObj, $objectName )
IF $useLinkedObj != ""Off""
    SYBETRO MESSAGE WARNING (""The shaft probing of the comparison point ${objectName} found an incompatible parameter. The link to the CAD reference has been removed."", ""Die Schaftantastung des Vergleichspunkts ${objectName} hat einen inkompatiblen Parameter gefunden. Die Verknüpfung zur CAD Referenz wurde entfernt."" )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_LINKED_OBJECT ( ""Off"" , $objectName)
ENDIF

DECLARE nomSurf
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES PROBE NOMINAL_SURFACE  GET ( nomSurf, $objectName)
IF $nomSurf != ""Comparison Point Disc""
    SYBETRO MESSAGE WARNING (""The shaft probing of the comparison point ${objectName} found an incompatible parameter. Surfaces used for calculations are now Comparison Point Disc."", ""Die Schaftantastung des Vergleichspunkts ${objectName} hat einen inkompatiblen Parameter gefunden. Die Flächen, die für Berechnungen verwendet werden wurden auf Vergleichspunktscheibe umgestellt."" )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES PROBE NOMINAL_SURFACE ( ""Comparison Point Disc"", $objectName)
ENDIF

DECLARE probeAngle
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES PROBE USE_MAX_PROBE_TO_NOMINAL_SURFACE_ANGLE GET ( probeAngle, $objectName)
IF $probeAngle != ""Off""
    SYBETRO MESSAGE WARNING (""The shaft probing of the comparison point ${objectName} found an incompatible parameter. Max probe-to-nominal-surface angle is now deactivated."", ""Die Schaftantastung des Vergleichspunkts ${objectName} hat einen inkompatiblen Parameter gefunden. Der max. Winkel Taster zu Soll-Fläche wurde deaktiviert."" )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES PROBE USE_MAX_PROBE_TO_NOMINAL_SURFACE_ANGLE ( ""Off"", $objectName)
ENDIF



# Validate the Alignemnt
IF $AlignmentGroup
    # Alignment group is specified by argument
ELSE
    # Read the first Alignment group name
    DECLARE alignmentGroupCount
    TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( alignmentGroupCount)
    IF $alignmentGroupCount <= 1
        TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( 1, AlignmentGroup )
    ELSE
        SYBETRO MESSAGE ERROR ( ""There is more than one Alignment group in this project. Please define the parameter 'Alignment group' of the object ${ObjectName}!"" )
    ENDIF
ENDIF

# Show errors and dialogs to user and end in case of an error
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

TREEVIEW REFRESH ( ""Off"" )
TREEVIEW OBJECT SELECT PUSH

#### Get the Tool orientation in the active context

# Tool Ori in machine system
DECLARE toolOriMachine
PROBE DEVICE TOOL ORIENTATION IJK GET (toolOriMachine[1], toolOriMachine[2], toolOriMachine[3])

# Create a tempCP for transformation
DECLARE tempCpName ""TempCpForOriCalculation""
TREEVIEW NAME GENERATE_UNIQUE ( $tempCpName, tempCpName )
MEASURE COMPARISON_POINT SURFACE OPTIONS CREATE USE_LINKED_OBJECT ( ""Off"" )
MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY (0,0,0, $tempCpName, $toolOriMachine[1], $toolOriMachine[2], $toolOriMachine[3])

# Apply Machine Matrix to Orientation
DECLARE tempCmmMatrixFile ""${_TEMP_PATH}\tmpCmmMatrix.txt""
PROBE DEVICE CNC_CMM CONFIGURATION COORDINATE_SYSTEM USER_DEFINED TRANSFORMATION_MATRIX EXPORT ( $tempCmmMatrixFile )
ALIGN TRANSFORM_USING_MATRIX CREATE FROM_FILE SELECTED_OBJETS ($tempCmmMatrixFile, ""Off"", $tempCpName)

# Apply Alignment Matrix to Orientation
DECLARE activeAlignment
ALIGN DATA_ALIGNMENT ACTIVE GET ( $AlignmentGroup, activeAlignment )
DECLARE tempAlignMatrixFile ""${_TEMP_PATH}\tmpAlignMatrix.txt""
ALIGN DATA_ALIGNMENT EXPORT_4X4 ( $tempAlignMatrixFile, $AlignmentGroup, $activeAlignment  )
ALIGN TRANSFORM_USING_MATRIX CREATE FROM_FILE SELECTED_OBJETS ($tempAlignMatrixFile, ""Off"", $tempCpName)

# Read the local orientation and delete the temp CP
DECLARE toolOriLocal
TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( toolOriLocal[1], toolOriLocal[2], toolOriLocal[3], $tempCpName )
EDIT OBJECT DELETE ($tempCpName)
####

# Calculate the Offset
DECLARE xyzOffset
SET xyzOffset[1] EXPR ( $toolOriLocal[1] * $shankOffsetFromTip )
SET xyzOffset[2] EXPR ( $toolOriLocal[2] * $shankOffsetFromTip )
SET xyzOffset[3] EXPR ( $toolOriLocal[3] * $shankOffsetFromTip )


# Create a duplicate to measure
EDIT OBJECT DELETE MEASURED_COMPONENT ( $objectName )
EDIT OBJECT DUPLICATE ( $objectName )
DECLARE ShiftPoint
TREEVIEW OBJECT PROPERTIES NAME GET ( ShiftPoint )

# Move the duplicate along Tool orientation by the offset
ALIGN MANUAL TRANSLATION ( $xyzOffset[1], $xyzOffset[2], $xyzOffset[3], $ShiftPoint )

# Probe the duplicate
MACRO END_ON_ERROR ( ""Off"" )
MEASURE COMPARISON_POINT CNC_PROBE_MEASURED ()
DECLARE errStatus
PROBE DEVICE CNC WAIT_FOR_DEVICE ( ,errStatus )
IF $errStatus != ""No Error""
    EDIT OBJECT DELETE ($ShiftPoint)
    SYBETRO MESSAGE OBJECT ERROR ($objectName, ""The Point couldn´t be measured"", ""Der Punkt ${objectName} konnte nicht gemessen werden"" )
    MACRO END ( ""Error"" )
ENDIF

#Check if the shifted Point is measured if not cancel everything
DECLARE nbDataPoints
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( nbDataPoints,$ShiftPoint )
IF $nbDataPoints < 1
    EDIT OBJECT DELETE ($ShiftPoint)
    SYBETRO MESSAGE OBJECT ERROR ($objectName, ""The Point couldn´t be measured"", ""Der Punkt ${objectName} konnte nicht gemessen werden"" )
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )

# Read the probing point
DECLARE measuredPoint
# When there is no shank configured we take the compensated otherwise uncompensated
IF $shankDiameter
    TREEVIEW OBJECT PROPERTIES MEASURED_POINT PROBING UNCOMPENSATED_POINT GET (1, measuredPoint[1], measuredPoint[2], measuredPoint[3], $ShiftPoint)
ELSE
    TREEVIEW OBJECT PROPERTIES MEASURED_POINT GET (1, measuredPoint[1], measuredPoint[2], measuredPoint[3], $ShiftPoint)
ENDIF

# Delete the duplicate
EDIT OBJECT DELETE ($ShiftPoint)

# Move the probed point back to the original position
DECLARE measuredPointMovedBack
SET measuredPointMovedBack[1] EXPR ( $measuredPoint[1] + $toolOriLocal[1] * $shankOffsetFromTip * -1 )
SET measuredPointMovedBack[2] EXPR ( $measuredPoint[2] + $toolOriLocal[2] * $shankOffsetFromTip * -1 )
SET measuredPointMovedBack[3] EXPR ( $measuredPoint[3] + $toolOriLocal[3] * $shankOffsetFromTip * -1 )

# Fake-Probe the point using the shank diameter    
SYBETRO MCR MEASURE CNC COMPARISON_POINT VIRTUAL_STYLUS ($objectName, $shankDiameter, $measuredPointMovedBack)

TREEVIEW REFRESH ( ""On"" )
TREEVIEW OBJECT SELECT POP
";
            // Returns the assembled script as a custom command. _macroContent is overwritten on
            // each call, so it always reflects the latest arguments.
            return Command.Custom(_macroContent, false);
        }
    }
}
