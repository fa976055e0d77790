/*
 * Registers a buildtime macro command that copies measured deviations from one or more source
 * objects in the treeview onto a single target object and builds the target's measured component.
 * InitInternal runs first: it fills the localized resource strings and declares four input
 * parameters. PrepareMacroContent then splices the caller's variable names into a fixed macro
 * script and returns that script as a custom command. The script checks the inputs and derives
 * measured coordinates from the sources' deviations. It then creates the measured comparison point
 * or feature primitive, can bind it to a data object, and finally restores the selection and
 * refresh state.
 */
using System;
using System.Collections.Generic;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The name given to CComCmdInfo and the name in the embedded script header differ only by the
    /// leading SYBETRO MCR prefix. The four parameters declared in InitInternal are read back by
    /// position as args[0] to args[3] in PrepareMacroContent. Their order must therefore stay in
    /// step across both methods and the header's Arguments block.
    /// </summary>
    public class SYBETROParsedCmdMEASURE_TRANSFER_DEVIATIONS : MsclEngine.COM.BuildtimeCommand
    {
        /// <summary>
        /// The resource table is filled before CommandInfo is built because the command description
        /// and every parameter description are read from Resources; constructing CComCmdInfo first
        /// would read Resources before this method assigns it. Each key (desc, paramDesc0 to
        /// paramDesc3) has an invariant-culture text and a German text under the same key. Adding a
        /// parameter therefore means adding both entries and another CreateParam call.
        /// </summary>
        protected override void InitInternal()
        {

            //Create resources
            this.Resources = new CommandResources
            {
                {
                    System.Globalization.CultureInfo.InvariantCulture,
                    "desc",
                    "Transferes deviations from an object in treeview to another object"
                },
                {
                    System.Globalization.CultureInfo.InvariantCulture,
                    "paramDesc0",
                    "Target object name"
                },
                {
                    System.Globalization.CultureInfo.InvariantCulture,
                    "paramDesc1",
                    "Source object name"
                },
                {
                    System.Globalization.CultureInfo.InvariantCulture,
                    "paramDesc2",
                    "Only active controls"
                },
                {
                    System.Globalization.CultureInfo.InvariantCulture,
                    "paramDesc3",
                    "Linked data object"
                },
                {
                    new System.Globalization.CultureInfo("de"),
                    "desc",
                    "Überträgt die Abweichungen von einem Objekt auf das Andere"
                },
                {
                    new System.Globalization.CultureInfo("de"),
                    "paramDesc0",
                    "Ziel Objekt"
                },
                {
                    new System.Globalization.CultureInfo("de"),
                    "paramDesc1",
                    "Quell Objekt"
                },
                {
                    new System.Globalization.CultureInfo("de"),
                    "paramDesc2",
                    "Nur aktive Prüfmerkmale verwenden"
                },
                {
                    new System.Globalization.CultureInfo("de"),
                    "paramDesc3",
                    "Verknüpftes Datenobjekt"
                }
            };

            // Define command parameters
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE TRANSFER_DEVIATIONS", Resources.Description);

            // The target name is a single string. The script rejects a target whose SIZE is not 1
            // and accepts only the subtypes Surface, Circle, Sphere, Rectangle, Slot, Point,
            // Polygon and Ellipse. Its type then picks the output: a Comparison Point gets its
            // measured XYZ set directly unless virtual probing already produced data points. A
            // Feature gets a measured primitive built from the computed values plus orientations
            // read from its nominal primitive.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.Input, EParameterType.String);
            // Source names arrive as a string array, so several objects can feed the deviation
            // summary. The script stops with an error when this value tests false. Only when it
            // holds exactly one entry does the script read that source's subtype, which is needed
            // to take the surface fast path.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.Input, EParameterType.StringArray);
            // This integer flag is passed straight through to the deviation summary call. Any
            // non-zero value also rules out the surface fast path, which requires NOT
            // $onlyActiveControls. For the nominal read on the target, the script always passes 0
            // instead.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.Input, EParameterType.Integer);
            // This is the optional data-object name. An empty value skips linking. The literal
            // RESOLVE makes the script look the name up from the first source object and write it
            // back into the target's macro parameter at index 4 (PARAM_IDX_DATA_OBJECT). Any other
            // value is selected directly and bound through ALIGN TRANSFORMATION_GROUP, but only
            // for Feature targets. For a comparison point, a non-empty value instead triggers the
            // probe-method and probe-connection checks before virtual probing.
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.Input, EParameterType.String);

        }

        /// <summary>
        /// Returns the whole macro as text instead of running steps in C#. Each argument
        /// contributes only its variable name, placed after $ in a DECLARE line, so the script
        /// reads the caller's variables at run time; with args[0] naming tgt, the line becomes
        /// DECLARE targetObject $tgt. Fewer than four args makes the indexer throw before any
        /// script is built. When the script runs with $# below 2, it reloads these values from the
        /// target's own macro parameters and sets debugActive. Summary lookups then go through
        /// MACRO EXEC of .pwmacro files instead of the registered commands.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Order matters here. Inputs are checked before TREEVIEW OBJECT SELECT PUSH, so the
            // early MACRO END exits happen before the selection is pushed, and the final POP and
            // refresh On pair with that push. Measured values come from one of two paths. With a
            // single Surface source on a Surface target and active-only off, the point moves along
            // its normal: point (10, 0, 5), normal (0, 0, 1) and deviation 0.2 give (10, 0, 5.2).
            // Otherwise each of six nominal slots gets its deviation added, and measRLWD[4]
            // doubles measRLWD[1]: 5 + 0.1 = 5.1 gives 10.2, which only polygon creation uses.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2020 Example Metrology Ltd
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
#	<Name>MEASURE TRANSFER_DEVIATIONS</Name>
#	<Description>Transferes deviations from an object in treeview to another object</Description>
#	<Description_de>Überträgt die Abweichungen von einem Objekt auf das Andere</Description_de>
#	<Arguments>
#       <Arg desc=""Target object name"" desc_de=""Ziel Objekt"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Source object name"" desc_de=""Quell Objekt"" dir=""IN"" type=""STRING_ARR"" />
#       <Arg desc=""Only active controls"" desc_de=""Nur aktive Prüfmerkmale verwenden"" dir=""IN"" type=""INT"" />
#       <Arg desc=""Linked data object"" desc_de=""Verknüpftes Datenobjekt"" dir=""IN"" type=""STRING"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 15.04.2020 XX: Initial version
#

# Arguments
DECLARE targetObject $" + args[0].MsclVal.Name + @"
DECLARE sourceObjects $" + args[1].MsclVal.Name + @"
DECLARE onlyActiveControls $" + args[2].MsclVal.Name + @"
DECLARE linkedDataObject $" + args[3].MsclVal.Name + @"
DECLARE PARAM_IDX_DATA_OBJECT 4

# The following lines are only for debuging #####
DECLARE debugActive
If $# < 2
    TREEVIEW OBJECT PROPERTIES NAME GET ( targetObject )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, sourceObjects, $targetObject)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 3, onlyActiveControls, $targetObject)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( $PARAM_IDX_DATA_OBJECT, linkedDataObject, $targetObject)
    SET debugActive 1
ENDIF
#################################################


# Is there a source object?
IF NOT $sourceObjects
    SYBETRO MESSAGE ERROR ( ""Please define at least one source object!"", ""Bitte geben Sie mindestens ein Quell-Objekt an!"" )
    MACRO END ( ""Error"" )    
ENDIF

# Is there more than one target object?
IF SIZE ( targetObject ) != 1
    SYBETRO MESSAGE ERROR ( ""Results can be written to ONE object!"", ""Ergebnisse können nur in EIN Objekt geschrieben werden!"" )
    MACRO END ( ""Error"" )    
ENDIF

#get the type of the target object
DECLARE targetObjectType
DECLARE targetObjectSubType
TREEVIEW OBJECT PROPERTIES TYPES GET ( targetObjectType, targetObjectSubType, ,$targetObject )

#check type of target object
IF $targetObjectSubType == ""Surface""     
ELSEIF $targetObjectSubType == ""Circle""    
ELSEIF $targetObjectSubType == ""Sphere""    
ELSEIF $targetObjectSubType == ""Rectangle""    
ELSEIF $targetObjectSubType == ""Slot""    
ELSEIF $targetObjectSubType == ""Point""    
ELSEIF $targetObjectSubType == ""Polygon""     
ELSEIF $targetObjectSubType == ""Ellipse""     
ELSE
    SYBETRO MESSAGE ERROR (""The target object ${targetObject} is not supported."" ,""Das Ziel-Objekt ${targetObject} wird nicht unterstützt."")
    MACRO END ( ""Error"" )    
ENDIF

TREEVIEW OBJECT SELECT PUSH

DECLARE measXYZ
DECLARE measRLWD
DECLARE sourceObjectSubType
IF SIZE ( sourceObjects ) == 1
    TREEVIEW OBJECT PROPERTIES TYPES GET ( , sourceObjectSubType, ,$sourceObjects )
ENDIF
IF $targetObjectSubType == ""Surface"" AND $sourceObjectSubType == ""Surface"" AND NOT $onlyActiveControls
    #Use faster calculation for Surface Points
    
    #Get the deviations
    DECLARE deviations
    DECLARE deviationsCount
    IF $debugActive
        MACRO EXEC (""$0:h\MEASURE CONTROL VALUES SUMMARY GET.pwmacro"", deviations, deviationsCount, $sourceObjects, ""Surface Distance"", ""Deviation"", $onlyActiveControls )
    ELSE
        SYBETRO MCR MEASURE CONTROL VALUES SUMMARY GET(deviations, deviationsCount, $sourceObjects, ""Surface Distance"", ""Deviation"", $onlyActiveControls )
    ENDIF
    
    DECLARE point
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( point[1], point[2], point[3], $targetObject )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( point[4], point[5], point[6], $targetObject )
    
    SET measXYZ[1] EXPR ( $point[1] + $point[4] * $deviations[1] )
    SET measXYZ[2] EXPR ( $point[2] + $point[5] * $deviations[1] )
    SET measXYZ[3] EXPR ( $point[3] + $point[6] * $deviations[1] )
    
ELSE
    
    TREEVIEW REFRESH ( ""Off"" )
    WINDOW REFRESH ( ""Off"", ""Off"", ""Off"" )
    
    #Get the deviations
    DECLARE deviations
    DECLARE deviationsCount
    IF $debugActive
        MACRO EXEC (""$0:h\MEASURE CONTROL VALUES SUMMARY GET.pwmacro"", deviations, deviationsCount, $sourceObjects, """", ""Deviation"", $onlyActiveControls )
    ELSE
        SYBETRO MCR MEASURE CONTROL VALUES SUMMARY GET(deviations, deviationsCount, $sourceObjects, """", ""Deviation"", $onlyActiveControls )
    ENDIF
    
    # Read nominals
    DECLARE nominals
    DECLARE nominalsCount
    IF $debugActive
        MACRO EXEC (""$0:h\MEASURE CONTROL VALUES SUMMARY GET.pwmacro"", nominals, nominalsCount, $targetObject, """", ""Nominal"", 0)
    ELSE
        SYBETRO MCR MEASURE CONTROL VALUES SUMMARY GET ( nominals, nominalsCount, $targetObject, """", ""Nominal"", 0)
    ENDIF
    
    #calculate measured from deviation and nominal
    SET measXYZ[1] EXPR ( $nominals[1] + $deviations[1] )
    SET measXYZ[2] EXPR ( $nominals[2] + $deviations[2] )
    SET measXYZ[3] EXPR ( $nominals[3] + $deviations[3] )
    SET measRLWD[1] EXPR ( $nominals[4] + $deviations[4] )
    SET measRLWD[2] EXPR ( $nominals[5] + $deviations[5] )
    SET measRLWD[3] EXPR ( $nominals[6] + $deviations[6] )
    SET measRLWD[4] EXPR ( $measRLWD[1] * 2.0 )
    
ENDIF


# create measured components
IF $targetObjectType == ""Comparison Point""
    
    DECLARE cpIsMeasured 0    
    
    # Create measured - 3D Point
    IF $linkedDataObject
        DECLARE measMethod
        SYBETRO MCR TREEVIEW OBJECT PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $targetObject)
        IF $measMethod == ""Probe"" OR $measMethod == ""CNC Probe""
            DECLARE isProbingDeviceConnected
            PROBE DEVICE CONNECT GET ( isProbingDeviceConnected )
            IF $isProbingDeviceConnected == ""On""           
                
                # Virtual probe if probing device is connected
                SYBETRO MCR MEASURE CNC COMPARISON_POINT VIRTUAL_STYLUS ($targetObject, 0, $measXYZ)
                
                TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( cpIsMeasured, $targetObject )    
                IF NOT $cpIsMeasured
                    SYBETRO MESSAGE WARNING (""Comparison point ${targetObject} could not be probed and not added to a transformation group."" ,""Der Vergleichspunkt ${targetObject} konnte konnte nicht getastet werden. Der Ist-Wert wird keiner Transformationsgruppe zugeordnet."")    
                ENDIF
            ELSE
                SYBETRO MESSAGE WARNING (""Comparison point ${targetObject} could not be added to a transformation group. For Comparison Points this is currently only with a connected probing device possible."" ,""Der Vergleichspunkt ${targetObject} konnte konnte keiner Transformationsgruppe zugeordnet werden. Dies ist bei Vergleichspunkten aktuell nur mit einer verbundenen CNC Maschine möglich."")    
            ENDIF
        ELSE
            SYBETRO MESSAGE WARNING (""Comparison point ${targetObject} could not be added to a transformation group. For Comparison Points this is currently only possible for probing or CNC probing."" ,""Der Vergleichspunkt ${targetObject} konnte konnte keiner Transformationsgruppe zugeordnet werden. Dies ist bei Vergleichspunkten aktuell nur mit einer taktilen Messmethode möglich."")    
        ENDIF
    ENDIF
    
    IF NOT $cpIsMeasured
        TREEVIEW COMPARISON_POINT PROPERTIES MEASURED ( $measXYZ[1], $measXYZ[2], $measXYZ[3], $targetObject )
    ENDIF
    
ELSEIF $targetObjectType == ""Feature""
    
    DECLARE nomAxisIJK
    DECLARE nomLengthIJK
    
    # same commands for all features
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT ( $targetObject )
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( $targetObject )
    
    IF $targetObjectSubType == ""Circle"" 
        # get missing data and create measured
        TREEVIEW PRIMITIVE CIRCLE PROPERTIES AXIS_ORIENTATION GET ( nomAxisIJK[1], nomAxisIJK[2], nomAxisIJK[3] )
        FEATURE PRIMITIVE CIRCLE CREATE ( $measXYZ[1], $measXYZ[2], $measXYZ[3], $nomAxisIJK[1], $nomAxisIJK[2], $nomAxisIJK[3], $measRLWD[1], ""Measured"", $targetObject )
        
    ELSEIF $targetObjectSubType == ""Sphere""
        # get missing data and create measured
        FEATURE PRIMITIVE SPHERE CREATE ( $measXYZ[1], $measXYZ[2], $measXYZ[3], $measRLWD[1], ""Measured"", $targetObject )
        
    ELSEIF $targetObjectSubType == ""Point""     
        # create measured
        FEATURE PRIMITIVE POINT CREATE ( $measXYZ[1], $measXYZ[2], $measXYZ[3], ""Measured"", $targetObject )
        
    ELSEIF $targetObjectSubType == ""Rectangle""
        # get missing data and create measured
        TREEVIEW PRIMITIVE RECTANGLE PROPERTIES LENGTH_ORIENTATION GET ( nomLengthIJK[1], nomLengthIJK[2], nomLengthIJK[3] )
        TREEVIEW PRIMITIVE RECTANGLE PROPERTIES AXIS_ORIENTATION GET ( nomAxisIJK[1], nomAxisIJK[2], nomAxisIJK[3] )
        FEATURE PRIMITIVE RECTANGLE CREATE ( $measXYZ[1], $measXYZ[2], $measXYZ[3], $nomLengthIJK[1], $nomLengthIJK[2], $nomLengthIJK[3], $nomAxisIJK[1], $nomAxisIJK[2], $nomAxisIJK[3], $measRLWD[2], $measRLWD[3], , ""Measured"", $targetObject )
        
    ELSEIF $targetObjectSubType == ""Slot""   
        # get missing data and create measured
        TREEVIEW PRIMITIVE SLOT PROPERTIES LENGTH_ORIENTATION GET ( nomLengthIJK[1], nomLengthIJK[2], nomLengthIJK[3] )
        TREEVIEW PRIMITIVE SLOT PROPERTIES AXIS_ORIENTATION GET ( nomAxisIJK[1], nomAxisIJK[2], nomAxisIJK[3] )
        FEATURE PRIMITIVE SLOT CREATE ( $measXYZ[1], $measXYZ[2], $measXYZ[3], $nomLengthIJK[1], $nomLengthIJK[2], $nomLengthIJK[3], $nomAxisIJK[1], $nomAxisIJK[2], $nomAxisIJK[3], $measRLWD[2], $measRLWD[3], ""Measured"", $targetObject )
        
    ELSEIF $targetObjectSubType == ""Polygon""  
        # get missing data and create measured
        TREEVIEW PRIMITIVE POLYGON PROPERTIES VERTEX_DIRECTION GET ( nomLengthIJK[1], nomLengthIJK[2], nomLengthIJK[3] )
        TREEVIEW PRIMITIVE POLYGON PROPERTIES AXIS_ORIENTATION GET ( nomAxisIJK[1], nomAxisIJK[2], nomAxisIJK[3] )
        DECLARE nbSides
        TREEVIEW PRIMITIVE POLYGON PROPERTIES NB_SIDES GET ( nbSides )
        FEATURE PRIMITIVE POLYGON CREATE ( $nbSides, $measXYZ[1], $measXYZ[2], $measXYZ[3], $nomLengthIJK[1], $nomLengthIJK[2], $nomLengthIJK[3], $nomAxisIJK[1], $nomAxisIJK[2], $nomAxisIJK[3], $measRLWD[4], ""Measured"", $targetObject, )
        
    ELSEIF $targetObjectSubType == ""Ellipse""   
        # get missing data and create measured
        TREEVIEW PRIMITIVE ELLIPSE PROPERTIES MAJOR_AXIS_ORIENTATION GET ( nomLengthIJK[1], nomLengthIJK[2], nomLengthIJK[3] )
        TREEVIEW PRIMITIVE ELLIPSE PROPERTIES AXIS_ORIENTATION GET ( nomAxisIJK[1], nomAxisIJK[2], nomAxisIJK[3] )
        FEATURE PRIMITIVE ELLIPSE CREATE ( $measXYZ[1], $measXYZ[2], $measXYZ[3], $nomLengthIJK[1], $nomLengthIJK[2], $nomLengthIJK[3], $nomAxisIJK[1], $nomAxisIJK[2], $nomAxisIJK[3], $measRLWD[2], $measRLWD[3], ""Measured"", $targetObject )
    ELSE   
        SYBETRO MESSAGE ERROR (""The target object ${targetObject} is not supported."" ,""Das Ziel-Objekt ${targetObject} wird nicht unterstützt."")
    ENDIF
    
ENDIF

# Link to transformation group
IF $targetObjectType == ""Feature""
    
    IF $linkedDataObject AND $linkedDataObject == ""RESOLVE""
        IF $debugActive
            MACRO EXEC (""$0:h\TREEVIEW DATA NAMES GET_FROM_OBJECTS.pwmacro"", $sourceObjects[1], linkedDataObject)
        ELSE
            SYBETRO MCR TREEVIEW DATA NAMES GET_FROM_OBJECT ($sourceObjects[1], linkedDataObject)
        ENDIF        
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( $PARAM_IDX_DATA_OBJECT, $linkedDataObject[1], $targetObject)
    ENDIF
    
    IF $linkedDataObject        
        DECLARE errStatus
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( $targetObject )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( $targetObject )
        TREEVIEW OBJECT SELECT ( $linkedDataObject[1] )
        MACRO GET_ERROR_STATUS ( errStatus )
        IF $errStatus != ""No Error""
            SYBETRO MESSAGE ERROR (""${targetObject}: The linked Data object ${linkedDataObject} doesn't exist."" ,""${targetObject}: Das verknüpfte Datenobjekt ${linkedDataObject} existiert nicht."")
        ELSE
            ALIGN TRANSFORMATION_GROUP BIND_OBJECTS_TO_DATA_REFERENCE ( ) 
        ENDIF
    ENDIF
    
ENDIF

TREEVIEW OBJECT SELECT POP
TREEVIEW REFRESH ( ""On"" )
WINDOW REFRESH ( ""On"", ""On"", ""On"" )
";
            // trackExecution false keeps this script out of the command history.
            return Command.Custom(_macroContent, trackExecution: false);
        }
    }
}
