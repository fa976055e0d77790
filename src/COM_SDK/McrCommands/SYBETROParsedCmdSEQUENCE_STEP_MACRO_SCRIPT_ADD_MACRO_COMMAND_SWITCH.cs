/*
 * Registers a build-time command that takes a description, a two-language step name and a macro
 * command. When run, it produces a script that asks the user for a step name and an On/Off
 * setting, then inserts a new macro step calling that command into the active sequence.
 * InitInternal declares the command text and its three input parameters. PrepareMacroContent
 * splices the caller's argument variable names into the script text and returns it as a custom
 * command. The parameter order declared in InitInternal must match the args indices read in
 * PrepareMacroContent.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
	/// <summary>
	/// All of this command's run-time behaviour lives in the script text built by
	/// PrepareMacroContent; the tool-change confirmation command calls it by name to reuse its
	/// dialog and step insertion.
	/// </summary>
	public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_MACRO_COMMAND_SWITCH : BuildtimeCommand
	{

		/// <summary>
		/// Only invariant-culture texts are registered, so the description and the three parameter
		/// descriptions read the same in every UI language.
		/// </summary>
		protected override void InitInternal()
		{
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "desc", "Configures and adds the passed macro command to the active sequence" },
				{ CultureInfo.InvariantCulture, "paramDesc0", "Script description (comment) of the macro to be inserted" },
				{ CultureInfo.InvariantCulture, "paramDesc1", "Script name of the macro in the sequence (English and German)" },
				{ CultureInfo.InvariantCulture, "paramDesc2", "Macro command to be inserted" },
			};

			// Must match the header Name with the "SYBETRO MCR" prefix in front, because callers
			// invoke it by this text.
			CommandInfo = new CComCmdInfo(
				"SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH",
				Resources.Description);

			// Index 0, a plain string written as the first element of the generated step; the
			// tool-change caller passes a line starting with '#', so it becomes a comment there.
			CommandInfo.CreateParam(
				Resources.GetParamDescription(0),
				EParameterDirection.epdIn,
				EParameterType.eptString);

			// Index 1, a multi-language string array; the script takes element 2 as the German
			// name, so callers pass the English name first and the German name second.
			CommandInfo.CreateParam(
				Resources.GetParamDescription(1),
				EParameterDirection.epdIn,
				EParameterType.eptStringMultiLang);

			// Index 2, the macro command text, written into the step followed by the On/Off choice
			// in parentheses.
			CommandInfo.CreateParam(
				Resources.GetParamDescription(2),
				EParameterDirection.epdIn,
				EParameterType.eptString);
		}

		/// <summary>
		/// Reads args[0] to args[2], so the list needs at least three entries or indexing fails.
		/// Only each argument's variable name is inserted, behind a $, so the generated DECLARE
		/// lines take their values from the caller's variables when the script runs, not when it is
		/// built.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// The script ends with Error if no sequence exists or the sequence editor is hidden,
			// and again on cancel (res 0) or an empty name. The dialog offers the name and an
			// On/Off list that defaults to Off. The step is a four-element array: the description,
			// an empty line, MACRO INTERACTIVITY On, then the command with the choice, so X with
			// switch On gives X ( "On" ). The German branch narrows the name to element 2 before
			// re-setting txtDesc, so the German text quotes the German name.
			_macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2021 PELREBEX-3D AG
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
############################# DISCLAIMER END #############################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH</Name>
#     <Description>Configures and adds the passed macro command to the active sequence</Description>
#		<Arguments>
#     		<Arg desc=""Script description (comment) of the macro to be inserted"" dir=""IN"" type=""STRING""/>
#     		<Arg desc=""Script name of the macro in the sequence (English and German)"" dir=""IN"" type=""STRING_ARR""/>
#     		<Arg desc=""Macro command to be inserted"" dir=""IN"" type=""STRING""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE scriptDescription $" + args[0].MsclVal.Name + @"
DECLARE scriptNameInSequence $" + args[1].MsclVal.Name + @"
DECLARE macroCommand $" + args[2].MsclVal.Name + @"

# Check requirements
DECLARE numberSequences
DECLARE sequenceEditorVisible
SEQUENCE COUNT GET ( numberSequences )
WINDOW VIEW GET ( ""Sequence Editor"", sequenceEditorVisible )
IF $numberSequences == 0 OR $sequenceEditorVisible == ""Off""
    SYBETRO MESSAGE ERROR ( ""No sequence available or sequence editor not displayed!"", ""Kein Messablauf verfügbar oder Messablaufeditor ausgeblendet!"" )
    MACRO END ( ""Error"" )
ENDIF

# Get current language
DECLARE language
CONFIG language GET ( language )

# Dialog configuration
DECLARE id
DECLARE res
DECLARE switch
DECLARE txtCancel ""Cancel""

DECLARE txtTitle ""Add script to sequence""
DECLARE txtDesc ""The script '${scriptNameInSequence}' will be added to the sequence.""
DECLARE txtSwitch ""Setting""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET scriptNameInSequence $scriptNameInSequence[2]
    SET txtTitle ""Skript in den Messablauf einfügen""
    SET txtDesc ""Das Skript '${scriptNameInSequence}' ${_NEWLINE}wird oberhalb der aktuell ausgewählten Position in den Messablauf eingefügt.""
    SET txtSwitch ""Einstellung""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, ""Name"", $scriptNameInSequence )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtSwitch, ""Off"", {""On"", ""Off""} )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, scriptNameInSequence, switch )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )

# Check user input
IF NOT $scriptNameInSequence
    SYBETRO MESSAGE ERROR ( ""Name not defined!"", ""Name nicht definiert!"" )
    MACRO END ( ""Error"" )
ENDIF

# Generate Script content
DECLARE scriptContent $scriptDescription
SET scriptContent[2] """"
SET scriptContent[3] ""MACRO INTERACTIVITY ( ${_QUOTES}On${_QUOTES} )""
SET scriptContent[4] ""${macroCommand} ( ${_QUOTES}${switch}${_QUOTES} )""

# Import script to Sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $scriptContent, $scriptNameInSequence )
";
			// Returns the assembled script, held in the inherited _macroContent field, wrapped as
			// a custom command.
			return Command.Custom(_macroContent, false);
		}

	}

}
