/*
 * Registers a command with one string input that, when run, adds a macro to the active sequence as
 * a step placed above the selected step. The macro is first imported into the sequence's macro
 * list unless a macro with the same name is already there. InitInternal sets the description and
 * parameter metadata. PrepareMacroContent splices the caller's argument into the script text and
 * returns it as a custom command.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using SyvoZo;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ABOVE_SELECTED : BuildtimeCommand
    {
        protected override void InitInternal()
        {

            Resources = new CommandResources()
            {
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Add a macro script above the selected index in the active sequence" },

                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Macro to be added" }
            };
            CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED", Resources.Description);

            // This single IN string parameter matches the one Arg in the script header and is read
            // as args[0] in PrepareMacroContent.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.EPD_IN, IMPluginLib.EParameterType.EPT_STRING);
        }


        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The argument's variable name, not its value, is spliced in after a dollar sign, so
            // the script reads the caller's value when it runs; args must hold at least one entry
            // or indexing throws. The step is appended and then moved: with step 3 selected and 7
            // steps after the add, step 7 moves above step 3, while a selected index of 0 or less
            // leaves it last.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED</Name>
#     <Description>Add a macro script above the selected index in the active sequence</Description>
#		<Arguments>
#     		<Arg desc=""Macro to be added"" dir=""IN"" type=""STRING""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE macroToAdd $" + args[0].MsclVal.Name + @"

# Show errors and dialogs to user and end in case of an error
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

# Check the input parameters
IF $macroToAdd
ELSE
    SYBETRO MESSAGE ERROR ( ""Please define a macro that should be added"")
    MACRO END ( ""Error"" )
ENDIF

DECLARE macroToAddName $macroToAdd:t:r

# Import Macro
DECLARE ExistingMacros
MACRO_SCRIPT NAME ALL GET (""Sequence"", ExistingMacros)
DECLARE McrExists
SYBETRO STRING EXISTS IN_ARRAY ( McrExists, $ExistingMacros, $macroToAddName )
IF NOT $McrExists
    MACRO_SCRIPT IMPORT(""Sequence"", $macroToAdd)
ENDIF

# Store selected position
DECLARE selectedStep
SEQUENCE STEP INDEX SELECTED GET ( selectedStep )

# Add to sequence
SEQUENCE STEP MACRO_SCRIPT ADD ( , $macroToAddName )

# Move to selected position
DECLARE addedIndex
SEQUENCE STEP COUNT GET ( , addedIndex )
IF $selectedStep > 0
    SEQUENCE STEP MOVE ( , $addedIndex, $selectedStep, ""Above"" )
ENDIF



";
            return Command.Custom(_macroContent, false);
        }
    }

}
