/*
 * Defines two build-time commands that each register a name, descriptions and typed parameters in
 * InitInternal, then emit a macro script in PrepareMacroContent that is returned as a custom
 * command. The first writes caller-supplied macro lines to a uniquely named temporary macro file,
 * imports it, appends it as a sequence step and moves it above the selected step. The second
 * gathers object names, either given or taken from the steps above the current marker, tests them,
 * and on failure shows a guiding instruction and can stop execution. In both, the order of
 * CreateParam calls is the index order read from args.
 */
namespace SyvoZo.COM_SDK.McrCommands
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using MsclEngine;
    using MsclEngine.COM;

    /// <summary>
    /// Command that inserts macro content as a new sequence step placed above the currently
    /// selected step.
    /// </summary>
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ABOVE_SELECTED_FROM_STRING : BuildtimeCommand
    {
        /// <summary>
        /// The paramDesc keys and the CreateParam calls are in the same order, so description N
        /// belongs to args[N] in PrepareMacroContent.
        /// </summary>
        protected override void InitInternal()
        {
            this.Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Add a macro script content above the selected index in the active sequence" },
                { CultureInfo.InvariantCulture, "paramDesc0", "Macro content to be added (without version declaration)" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Filename without extension of the file that should be used (If the filename already exists this macro will generate a uniquie name)" },
                { CultureInfo.InvariantCulture, "paramDesc2", "Disable Back On/Off" },
                { CultureInfo.InvariantCulture, "paramDesc3", "Disable Skip On/Off" },
            };

            this.CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING", Resources.Description);
            // Parameter 0 is a string array: each element becomes one line of the imported macro
            // file.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING);
            // The script only compares against "On", so any other value, including this "Off"
            // default, leaves Back and Skip allowed.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "Off";
            this.CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "Off";
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Each DECLARE takes the caller's variable name from args and prefixes it with $, so
            // the script reads the caller's current values. The unique-name loop starts idx at 1
            // and increments before building a name: with "Probe" and "Probe (2)" already present,
            // it tries "Probe (2)", then settles on "Probe (3)". A version line is written ahead
            // of the content because the content is expected without one. The selected index is
            // read before the step is added, and the step count is used as the new step's index,
            // so the step is taken to be appended last before MOVE puts it above the selection;
            // with no selection (index 0) it stays at the end.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING</Name>
#     <Description>Add a macro script content above the selected index in the active sequence</Description>
#		<Arguments>
#     		<Arg desc=""Macro content to be added (without version declaration)"" dir=""IN"" type=""STRING_ARR""/>
#     		<Arg desc=""Filename without extension of the file that should be used (If the filename already exists this macro will generate a uniquie name)"" dir=""IN"" type=""STRING""/>
#     		<Arg desc=""Disable Back On/Off"" dir=""IN"" type=""STRING"" default_value=""Off""/>
#     		<Arg desc=""Disable Skip On/Off"" dir=""IN"" type=""STRING"" default_value=""Off""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE macroContentToAdd $" + args[0].MsclVal.Name + @"
DECLARE scriptName $" + args[1].MsclVal.Name + @"
DECLARE disableBack $" + args[2].MsclVal.Name + @"
DECLARE disableSkip $" + args[3].MsclVal.Name + @"

# Show errors and dialogs to user and end in case of an error
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

# Check the input parameters
IF $macroContentToAdd
ELSE
    SYBETRO MESSAGE ERROR ( ""Please define a macro content that should be added"")
    MACRO END ( ""Error"" )
ENDIF
IF $scriptName
ELSE
    SYBETRO MESSAGE ERROR ( ""Please define a macro filename that should be used"")
    MACRO END ( ""Error"" )
ENDIF

# Import Macro
DECLARE ExistingMacros
MACRO_SCRIPT NAME ALL GET (""Sequence"", ExistingMacros)
DECLARE McrExists
DECLARE scriptNameValidated $scriptName
DECLARE idx 1
SYBETRO STRING EXISTS IN_ARRAY ( McrExists, $ExistingMacros, $scriptName )
WHILE $McrExists
    ++idx
    SET scriptNameValidated ""${scriptName} ($idx)""
    SYBETRO STRING EXISTS IN_ARRAY ( McrExists, $ExistingMacros, $scriptNameValidated )
ENDWHILE

# Store in tempfile
DECLARE scriptFile ""${_TEMP_PATH}\${scriptNameValidated}.pwmacro""
DATA_FILE CREATE ( $scriptFile, ""Unicode"", ""Yes"" )
DATA_FILE APPEND LINES ( $scriptFile, ""version ${_QUOTES}5.0${_QUOTES}"" )
DATA_FILE APPEND LINES ( $scriptFile, $macroContentToAdd )

# Import script
MACRO_SCRIPT IMPORT(""Sequence"", $scriptFile)

# Store selected position
DECLARE selectedStep
SEQUENCE STEP INDEX SELECTED GET ( selectedStep )

# Add to sequence
SEQUENCE STEP MACRO_SCRIPT ADD ( , $scriptNameValidated )
DECLARE addedIndex
SEQUENCE STEP COUNT GET ( , addedIndex )

# Disable Skip/Back
IF $disableBack == ""On""
    SEQUENCE STEP EXECUTION ALLOW_BACK ( , $addedIndex, ""Off"" )
ENDIF
IF $disableSkip == ""On""
    SEQUENCE STEP EXECUTION ALLOW_SKIP ( , $addedIndex, ""Off"" )
ENDIF

# Move to selected position
IF $selectedStep > 0
    SEQUENCE STEP MOVE ( , $addedIndex, $selectedStep, ""Above"" )
ENDIF



";
            // trackExecution is false, so this generated script text is not written to the execution
            // log.
            return Command.Custom(_macroContent, trackExecution: false);
        }
    }

    /// <summary>
    /// Command that checks a set of objects and, when the check fails, shows a guiding instruction
    /// and optionally stops the sequence.
    /// </summary>
    public class SYBETROParsedCmdSEQUENCE_STEP_GUIDING_INSTRUCTION_CONDITIONAL : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Stops the Sequence and displays a Guiding Instruction when not all Objects are in tolerance" },
                { CultureInfo.InvariantCulture, "paramDesc0", "Objects ABOVE_IN_SEQUENCE/ABOVE_IN_GROUP or Object Names" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Test mode ALL_IN_TOL/ALL_MEASURED" },
                { CultureInfo.InvariantCulture, "paramDesc2", "Control View" },
                { CultureInfo.InvariantCulture, "paramDesc3", "Instruction" },
                { CultureInfo.InvariantCulture, "paramDesc4", "Instruction2" },
                { CultureInfo.InvariantCulture, "paramDesc5", "Stop Execution" },
            };

            this.CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP GUIDING_INSTRUCTION CONDITIONAL", Resources.Description);
            // Parameter 0 is either a list of object names or a single keyword, ABOVE_IN_SEQUENCE
            // or ABOVE_IN_GROUP, as its first element.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING_ARR);
            // Only ALL_IN_TOL and ALL_MEASURED are handled; any other mode reports an error and
            // leaves the result at 0, so the guiding instruction is still shown.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "ALL_IN_TOL";
            this.CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "";
            this.CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "";
            this.CommandInfo.CreateParam(Resources.GetParamDescription(4), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "";
            // Stop Execution defaults to "On", so a failed check halts the sequence unless the
            // caller passes another value.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(5), IMPluginLib.EParameterDirection.ED_IN, IMPluginLib.EParameterType.EP_STRING).StringDefaultValue = "On";
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // With a keyword, objectNames is overwritten with the measurement object names of the
            // steps from startIdx to the marker. ABOVE_IN_SEQUENCE starts at 1; ABOVE_IN_GROUP
            // walks upward from the marker: with marker 5 and a Group step at 3, startIdx goes 4,
            // then 3 and stops there, and with no group it ends at 1. ALL_MEASURED passes only
            // when at least one object is measured and none is unmeasured, so an all-unmeasured
            // list fails. An empty name list is an error that stops execution before any test
            // runs.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>SEQUENCE STEP GUIDING_INSTRUCTION CONDITIONAL</Name>
#     <Description>Stops the Sequence and displays a Guiding Instruction when not all Objects are in tolerance</Description>
#		<Arguments>
#     		<Arg desc=""Objects ABOVE_IN_SEQUENCE/ABOVE_IN_GROUP or Object Names"" dir=""IN"" type=""STRING_ARR""/>
#     		<Arg desc=""Test mode ALL_IN_TOL/ALL_MEASURED"" dir=""IN"" type=""STRING"" default_value=""ALL_IN_TOL""/>
#     		<Arg desc=""Control View"" dir=""IN"" type=""STRING"" default_value=""""/>
#     		<Arg desc=""Instruction"" dir=""IN"" type=""STRING"" default_value=""""/>
#     		<Arg desc=""Instruction2"" dir=""IN"" type=""STRING"" default_value=""""/>
#     		<Arg desc=""Stop Execution"" dir=""IN"" type=""STRING"" default_value=""On""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE objectNames $" + args[0].MsclVal.Name + @"
DECLARE testMode $" + args[1].MsclVal.Name + @"
DECLARE controlView $" + args[2].MsclVal.Name + @"
DECLARE instruction1 $" + args[3].MsclVal.Name + @"
DECLARE instruction2 $" + args[4].MsclVal.Name + @"
DECLARE stopExecution $" + args[5].MsclVal.Name + @"

MACRO INTERACTIVITY ( ""On"" )
#MACRO END_ON_ERROR ( ""On"" )

DECLARE markerIdx
SEQUENCE STEP INDEX AFTER_MARKER GET ( markerIdx )

IF $objectNames[1] == ""ABOVE_IN_GROUP"" OR $objectNames[1] == ""ABOVE_IN_SEQUENCE""
    
    DECLARE startIdx 1
    
    IF $objectNames[1] == ""ABOVE_IN_GROUP""
        
        # Search upwards for the next group
        DECLARE stepType
        SET  startIdx $markerIdx
        WHILE $startIdx > 1
            -- startIdx
            SEQUENCE STEP TYPE GET ( , $startIdx, stepType )
            IF $stepType == ""Group""
                BREAK
            ENDIF
        ENDWHILE
    ENDIF
    
    SYBETRO MCR SEQUENCE STEP MEASUREMENT_OBJECT NAMES GET ( objectNames, , , $startIdx, $markerIdx  )
ENDIF

IF NOT $objectNames
    SYBETRO MESSAGE ERROR ( ""The currently executed script was not able to detect any Object that should be checked."" )
    STOP EXECUTION
    MACRO END ( ""Error"" )
ENDIF

DECLARE testResult 0
IF $testMode == ""ALL_IN_TOL""
    SYBETRO MCR MEASURE CONTROL TEST SUMMARY GET ( $objectNames, testResult )
ELSEIF $testMode == ""ALL_MEASURED""
    DECLARE measuredCount 0
    DECLARE unmeasuredCount 0
    DECLARE isMeasured
    DECLARE i
    WHILE $i < SIZE ( objectNames )
        ++i
        TREEVIEW OBJECT PROPERTIES MEASURED GET ( isMeasured, $objectNames[$i] )
        IF $isMeasured == ""On""
            ++measuredCount
        ELSE
            ++unmeasuredCount
        ENDIF
    ENDWHILE
    
    IF $measuredCount > 0 AND $unmeasuredCount == 0
        SET testResult 1
    ELSE
        SET testResult 0
    ENDIF
ELSE 
    SYBETRO MESSAGE ERROR ( ""Invalid test mode argument ${testMode}"" )
ENDIF

IF $testResult
    # All Objects are in tolerance
ELSE
    IF $controlView
        MEASURE CONTROL_VIEW RESTORE ( $controlView )
    ENDIF
    
    MACRO GUIDING_INSTRUCTIONS ( ""On"", $instruction1, $instruction2,, ""On"" )
    IF $stopExecution == ""On""
        STOP EXECUTION
    ENDIF
ENDIF

";
            // As in the first command, the generated script text is returned untracked.
            return Command.Custom(_macroContent, trackExecution: false);
        }
    }
}
