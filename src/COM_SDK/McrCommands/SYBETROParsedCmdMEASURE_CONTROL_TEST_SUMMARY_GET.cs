/*
 * Builds a macro command that reports whether every measurement control on a set of objects
 * passes. InitInternal registers the command name, description and two parameters: an input string
 * array of objects and an output integer. PrepareMacroContent then writes a script around the
 * caller's argument variable names and returns it as a custom command.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_CONTROL_TEST_SUMMARY_GET : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Returns 1 when all controls of all objects PASS (0 if no controls are found or one control is not PASSING)" },
                { CultureInfo.InvariantCulture, "paramDesc0", $"Objects to test" },
                { CultureInfo.InvariantCulture, "paramDesc1", $"Test result 0/1" },
            };
            this.CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CONTROL TEST SUMMARY GET", Resources.Description);
            // Parameters are created in the same order that PrepareMacroContent reads them, so
            // args[0] is this object list and args[1] is the result variable.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.PARAMETER_IN, EParameterType.PARAMETER_STRING_ARR);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.PARAMETER_OUT, EParameterType.PARAMETER_INTEGER);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {

            // The script skips objects whose first control name is "0". It counts passes and
            // failures, presetting TestResult to "INVALID" so any reply other than "Pass" counts
            // as a failure. AllOK is 1 only with at least one pass and no failures: 3 passes and 1
            // failure give 0, and no controls at all also give 0. The doubled braces emit a
            // literal ${...} for the script to resolve.
            this._macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>MEASURE CONTROL TEST SUMMARY GET</Name>
#     <Description>Returns 1 when all controls of all objects PASS (0 if no controls are found or one control is not PASSING)</Description>
#     <Arguments>
#           <Arg desc=""Objects to test"" dir=""IN"" type=""STRING_ARR""/>
#           <Arg desc=""Test result 0/1"" dir=""OUT"" type=""INT"" />
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE ReferencedObjects ${args[0].MsclVal.Name}

# Only for Testing #
DECLARE NumMacroArguments $#
If $NumMacroArguments < 2
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, ReferencedObjects, )
ENDIF
####################

IF $ReferencedObjects
ELSE    
    SYBETRO MESSAGE ERROR ( ""No referenced object selected! Please select a referenced object."" )
    MACRO END ( ""Error"" )
ENDIF

# Check every Control of every selected Object and count the Failed and Passed Controls
DECLARE TestResult
DECLARE NbTestResultPass
DECLARE NbTestResultFail
DECLARE nbObjects
DECLARE Controls
DECLARE nbControls
DECLARE i
DECLARE j
SET nbObjects SIZE ( ReferencedObjects )
SET i 1
WHILE $i <= $nbObjects
    MEASURE CONTROL NAME ALL GET ( Controls , $ReferencedObjects[$i])
    IF $Controls[1] == ""0""
        MACRO ECHO ( ""Object ${{ReferencedObjects[$i]}} has no controls"" )
    ELSE
        SET nbControls SIZE ( Controls )
        SET j 1
        WHILE $j <= $nbControls
            SET TestResult ""INVALID""
            MEASURE CONTROL TEST GET ( $Controls[$j], TestResult, $ReferencedObjects[$i] )
            IF $TestResult == ""Pass""
                ++NbTestResultPass
            ELSE
                ++NbTestResultFail
            ENDIF
            ++j
        ENDWHILE
    ENDIF    
    ++i
ENDWHILE

DECLARE AllOK 0
IF $NbTestResultPass > 0 
    Set AllOK 1
ENDIF
IF $NbTestResultFail > 0 
    Set AllOK 0
ENDIF

SET {args[1].MsclVal.Name} $AllOK ";
            // The generated text is also kept in _macroContent before being wrapped.
            return Command.Custom(this._macroContent, false);
        }
    }
}
