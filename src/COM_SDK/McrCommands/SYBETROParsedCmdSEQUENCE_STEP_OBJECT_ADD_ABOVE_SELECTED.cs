/*
 * Registers a macro command that adds a measurement object step to the active sequence and moves
 * it above the step that was selected beforehand. InitInternal declares a single string input, and
 * PrepareMacroContent splices the caller's variable name for it into the script.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdSEQUENCE_STEP_OBJECT_ADD_ABOVE_SELECTED : BuildtimeCommand
	{
		protected override void InitInternal()
		{
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "desc", "Add a object above the selected index in the active sequence" },
				{ CultureInfo.InvariantCulture, "paramDesc0", "object to be added / empty to use selected object" },
			};
			CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP OBJECT ADD ABOVE SELECTED", Resources.Description);
			// The empty default is passed unchanged to the add command as its object argument.
			CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epInput,
				EParameterType.eptString).StringDefaultValue = "";
		}

		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// The selection is stored before the add because the new step's index is then taken
			// from the step count, which relies on the add appending at the end. For example, with
			// step 3 selected and 8 steps after the add, step 8 moves above step 3. A selection of
			// 0 leaves the new step last. With END_ON_ERROR on, a failed add ends the script
			// before the move.
			_macroContent = 
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>SEQUENCE STEP OBJECT ADD ABOVE SELECTED</Name>
#     <Description>Add a object above the selected index in the active sequence</Description>
#		<Arguments>
#     		<Arg desc=""object to be added / empty to use selected object"" dir=""IN"" type=""STRING"" default_value=""""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE objectToAdd $" + args[0].MsclVal.Name + @"

# Show errors and dialogs to user and end in case of an error
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

# Store selected position
DECLARE selectedStep
SEQUENCE STEP INDEX SELECTED GET ( selectedStep )

# Add to sequence
SEQUENCE STEP MEASUREMENT_OBJECT ADD ( , $objectToAdd )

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
