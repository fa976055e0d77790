/*
 * Generates, when the command is built, a macro script that measures one comparison point or
 * feature by CNC probe, optionally inside a temporary best-fit alignment fitted to a given set of
 * objects. PrepareMacroContent places the caller's argument variable names into the script text.
 * InitInternal registers the command name, the localized descriptions and three input parameters
 * whose order matches args[0] to args[2]. When the script runs, it checks the object's type and
 * measurement method and records each alignment group's active alignment. It then creates and
 * checks the temporary alignment, measures, reactivates the recorded alignments and deletes the
 * temporary one.
 */
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using IMPluginLib;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Declares no fields of its own; it fills the base members _macroContent, Resources and
    /// CommandInfo.
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CNC_ALIGNED : BuildtimeCommand
    {
        /// <summary>
        /// Each DECLARE line is built as "$" plus an argument's variable name, so the values are
        /// read from the caller's variables when the script runs rather than fixed into the text.
        /// args must hold at least three entries because args[2] is indexed. If the script gets
        /// fewer than two arguments, it instead fills objectName from the tree view and the align
        /// objects and lock flag from parameters 2 and 3 of that object's macro script properties.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The subtype is tested before the type, so a comparison point with subtype "Trimmed
            // Edge" reads its method through the TRIM branch. Any other kind of object ends the
            // macro, as does any method other than "CNC Probe". A nonzero lockRotation turns
            // standard constraints on with the three rotations Off and the three translations On.
            // Creation fails on an error status, or when FIND returns anything but -1 for the name
            // among objects in error; only the second path restores alignments before ending. An
            // unsupported type at the measure step only reports an error, so recovery still runs.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE CNC_PROBE LOCAL_ALIGNED</Name>
#	<Description>Measures an object with a temporary created BFMO-Alignment</Description>
#	<Description_de>Der Vergleichspunkt oder das Feature wird wird in einer temporären Best-Fit Ausrichtung gemessen</Description_de>
#	<Arguments>
#       <Arg desc=""Object Name"" desc_de=""Objekt Name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Local alignment objects"" desc_de=""Objekte für die lokale Ausrichtung"" dir=""IN"" type=""STRING_ARR"" />
#       <Arg desc=""Lock rotation of alignment"" desc_de=""Rotation der Ausrichtung sperren"" dir=""IN"" type=""INT"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE objectName $" + args[0].MsclVal.Name + @"
DECLARE alignObjects $" + args[1].MsclVal.Name + @"
DECLARE lockRotation $" + args[2].MsclVal.Name + @"

# The following lines are only for debuging #####
If $# < 2
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, alignObjects, $objectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 3, lockRotation, $objectName)
ENDIF
#################################################

DECLARE objectType
DECLARE objectSubType
DECLARE measMethod
DECLARE errStatus

TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,$objectName )
IF $objectSubType == ""Surface""  
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
ELSEIF $objectType == ""Feature""  
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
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

DECLARE activeAlignments
DECLARE alignmentGroupNames
DECLARE AlignmentName ""${objectName}_localAlignment""
DECLARE i 1

IF $alignObjects
    
    MACRO INTERACTIVITY ( ""On"" )
    
    # save all active alignments
    TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME ALL GET ( alignmentGroupNames )
    WHILE $i <= SIZE ( alignmentGroupNames )
        ALIGN DATA_ALIGNMENT ACTIVE GET ($alignmentGroupNames[$i] , activeAlignments[$i] )
        ++i
    ENDWHILE
    
    # create new alignment
    TREEVIEW NAME GENERATE_UNIQUE ( $AlignmentName, AlignmentName )
    ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE AUTOMATIC_PREALIGNMENT ( ""Off"" )
    ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE SCALE ( ""Off"" )
    IF $lockRotation
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS ( ""On"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS TYPE ( ""Standard"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS STANDARD ROTATION_X ( ""Off"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS STANDARD ROTATION_Y ( ""Off"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS STANDARD ROTATION_Z ( ""Off"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS STANDARD TRANSLATION_X ( ""On"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS STANDARD TRANSLATION_Y ( ""On"" )
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS STANDARD TRANSLATION_Z ( ""On"" )
    ELSE
        ALIGN BEST_FIT MEASUREMENT_OBJECTS OPTIONS CREATE CONSTRAINTS ( ""Off"" )
    ENDIF
    
    ALIGN BEST_FIT MEASUREMENT_OBJECTS CREATE ($alignObjects, $AlignmentName )
    MACRO GET_ERROR_STATUS ( errStatus )
    IF $errStatus == ""Error""
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The local alignment could not be created properly. Please validate the properties."", ""Die lokale Ausrichtung konnte nicht fehlerfrei erstellt werden. Bitte überprüfen Sie ihre Einstellungen."")
        MACRO END ( ""Error"" )
    ELSE
        # Check the status of the alignment
        DECLARE objectsInError
        PROJECT UPDATE OBJECTS_IN_ERROR ( objectsInError )
        DECLARE isAlignmentInError
        SYBETRO STRING FIND IN_ARRAY ( isAlignmentInError, $objectsInError, $AlignmentName )
        IF $isAlignmentInError != -1
            SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The local alignment could not be created properly. Please validate the properties."", ""Die lokale Ausrichtung konnte nicht fehlerfrei erstellt werden. Bitte überprüfen Sie ihre Einstellungen."")
            SET i 1
            WHILE $i <= SIZE ( alignmentGroupNames )
                ALIGN DATA_ALIGNMENT ACTIVE ($alignmentGroupNames[$i] , $activeAlignments[$i], ""Off"" )
                EDIT OBJECT DELETE DATA_ALIGNMENT ($alignmentGroupNames[$i] , $AlignmentName )
                ++i
            ENDWHILE
            MACRO INTERACTIVITY ( ""Off"" )
            MACRO END ( ""Error"" )
        ENDIF
    ENDIF
ENDIF

# measure
IF $objectType == ""Comparison Point""  
    MEASURE COMPARISON_POINT CNC_PROBE_MEASURED ($objectName)
ELSEIF $objectType == ""Feature""  
    FEATURE CNC_PROBE_MEASURED ($objectName)
ELSE
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object measurement script is not valid for ${objectType}! Please validate the properties"", ""Die ausgewählte Messmethode ist nicht für Objekte vom Typ '${objectType}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
ENDIF

IF $alignObjects
    
    # recover alignments
    TREEVIEW REFRESH ( ""Off"" )
    WINDOW REFRESH ( ""Off"" )
    SET i 1
    WHILE $i <= SIZE ( alignmentGroupNames )
        ALIGN DATA_ALIGNMENT ACTIVE ($alignmentGroupNames[$i] , $activeAlignments[$i], ""Off"" )
        EDIT OBJECT DELETE DATA_ALIGNMENT ($alignmentGroupNames[$i] , $AlignmentName )
        ++i
    ENDWHILE
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"" )
    MACRO INTERACTIVITY ( ""Off"" )
    
ENDIF

";

            // Wraps the finished script text in a custom engine command, which is the method's
            // result.
            return MsclEngine.Command.Custom(_macroContent, false);
        }

        /// <summary>
        /// Registers metadata only and generates no script; the order in which parameters are
        /// created here is the order PrepareMacroContent reads them from args.
        /// </summary>
        protected override void InitInternal()
        {
            // Entries are keyed by culture and key; "paramDesc0" to "paramDesc2" line up with the
            // indices passed to GetParamDescription below, and the "de" entries mirror the
            // invariant ones.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Measures an object with a temporary created BFMO-Alignment" },
                { CultureInfo.InvariantCulture, "paramDesc0", "Object Name" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Local alignment objects" },
                { CultureInfo.InvariantCulture, "paramDesc2", "Lock rotation of alignment" },
                { CultureInfo.GetCultureInfo("de"), "desc", "Der Vergleichspunkt oder das Feature wird wird in einer temporären Best-Fit Ausrichtung gemessen" },
                { CultureInfo.GetCultureInfo("de"), "paramDesc0", "Objekt Name" },
                { CultureInfo.GetCultureInfo("de"), "paramDesc1", "Objekte für die lokale Ausrichtung" },
                { CultureInfo.GetCultureInfo("de"), "paramDesc2", "Rotation der Ausrichtung sperren" },
            };

            // The English description registered here repeats the Description in the script's
            // header block.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CNC_PROBE LOCAL_ALIGNED", Resources.Description);
            // Parameter 0 is the object name, a string, read as args[0].
            CommandInfo
                .CreateParam(Resources.GetParamDescription(0), EParameterDirection.PD_IN, EParameterType.PT_STRING);

            // Parameter 1 is the string array of alignment objects, read as args[1] and tested by
            // the script's IF $alignObjects.
            CommandInfo
                .CreateParam(Resources.GetParamDescription(1), EParameterDirection.PD_IN, EParameterType.PT_STRING_ARRAY);

            // Parameter 2 is the integer lock flag, read as args[2] and used by the script as a
            // truth value in IF $lockRotation.
            CommandInfo
                .CreateParam(Resources.GetParamDescription(2), EParameterDirection.PD_IN, EParameterType.PT_INT);

        }
    }
}
