/*
 * Registers a parameterless build-time command that lets the user pick one of the project's
 * control views and inserts a sequence step that restores that view in the 3D scene. InitInternal
 * sets English and German descriptions, the command text and the sequence flag.
 * PrepareMacroContent returns a fixed script with no argument splicing. That script stops with an
 * error when the project holds no control view, shows a naming dialog, and passes the composed
 * step text to the shared FROM_STRING insertion command.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
	/// <summary>
	/// Generator for a 'restore control view' sequence step; unlike the switch command, it builds
	/// the step as one newline-joined string rather than an array of lines.
	/// </summary>
	public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_MEASURE_CONTROL_VIEW_RESTORE_CONFIGURE : BuildtimeCommand
	{

		/// <summary>
		/// No parameters are created, matching the script header, which lists no Arguments block.
		/// </summary>
		protected override void InitInternal()
		{
			// The invariant and "de" entries mirror the Description and Description_de tags in the
			// script header.
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "desc", "Restores a configurable Control View in the 3D Scene" },
				{ new CultureInfo("de"), "desc", "Zeigt eine konfigurierbare Prüfmerkmalsansicht in der 3D-Ansicht an" },
			};

			// The command text equals the header Name with the "SYBETRO MCR" prefix in front,
			// since callers invoke the command by this text.
			CommandInfo = new CComCmdInfo(
				"SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD MEASURE CONTROL_VIEW RESTORE CONFIGURE",
				Resources.Description);

			// Matches IsSequence="true" in the script header.
			CommandInfo.IsSequence = true;
		}

		/// <summary>
		/// Builds the same script on every call; the args list is never read.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// The script counts control views and ends with Error below one, lists all view names
			// for the drop-down, and localizes the dialog texts when the language is German. It
			// then shows the name and view list and ends with Error when res is 0. For a view
			// named Front, macroContent becomes an empty line, the comment naming Front, an empty
			// line, MACRO INTERACTIVITY ( "On" ) and MEASURE CONTROL_VIEW RESTORE ( "Front" ).
			// ${_quotes} emits literal quote characters so the quoting survives into the inserted
			// step.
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
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD MEASURE CONTROL_VIEW RESTORE CONFIGURE</Name>
#     <Description>Restores a configurable Control View in the 3D Scene</Description>
#     <Description_de>Zeigt eine konfigurierbare Prüfmerkmalsansicht in der 3D-Ansicht an</Description_de>
# </MsclCommandInfo>
##############################################################################

# validate control views
DECLARE controlViewCount
MEASURE CONTROL_VIEW COUNT GET ( controlViewCount)
IF $controlViewCount < 1
    SYBETRO MESSAGE ERROR ( ""Please create at least one Control View before"", ""Bitte erstellen Sie zunächst mindestens eine Prüfmerkmalsansicht."" )
    MACRO END ( ""Error"" )
ENDIF

DECLARE controlViews
MEASURE CONTROL_VIEW NAME ALL GET ( controlViews )

# Get current language
DECLARE language
CONFIG language GET ( language )

# Dialog configuration
DECLARE id
DECLARE res
DECLARE controlView
DECLARE mode
DECLARE txtCancel ""Cancel""
DECLARE scriptNameInSequence ""Restore Control View""
DECLARE txtTitle ""Add script to sequence""
DECLARE txtDesc ""The script '${scriptNameInSequence}' will be added to the sequence""
DECLARE txtControlView ""Control View""
DECLARE opt3dOnly ""Restore 3D Scene only""
DECLARE optControlView ""Restore 3D Scene and Control View""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET scriptNameInSequence ""Prüfmerkmalsansicht anzeigen""
    SET txtTitle ""Skript in den Messablauf einfügen""
    SET txtDesc ""Das Skript '${scriptNameInSequence}' ${_NEWLINE}wird oberhalb der aktuell ausgewählten Position in den Messablauf eingefügt""
    SET txtControlView ""Prüfmerkmalsansicht""
    SET opt3dOnly ""Nur die 3D-Ansicht wiedherstellen""
    SET optControlView ""3D-Anischt und Prüfmerkmalsliste wiederherstellen""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, ""Name"", $scriptNameInSequence )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtControlView, ""Off"", $controlViews )
#MACRO INPUT DIALOG_BOX RADIO_GROUP ( $id, , {$opt3dOnly, $optControlView} )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, scriptNameInSequence, controlView )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )
MACRO INTERACTIVITY ( ""On"" )

# Generate Script content
DECLARE macroContent ""${_newline}# Restores the Control View '${controlView}' in the 3D Scene${_newline}""
SET macroContent ""${macroContent}${_newline}MACRO INTERACTIVITY ( ${_quotes}On${_quotes} )""
# The following option is currently not working, maybe a bug, we will see
#IF $mode == $optControlView
#SET macroContent ""${macroContent}${_newline}MACRO INTERACTIVE_MODE SCRIPTED_MODE BEGIN""
#SET macroContent ""${macroContent}${_newline}WINDOW VIEW ( ${_quotes}Control Reviewer${_quotes} ,${_quotes}On${_quotes})""
#SET macroContent ""${macroContent}${_newline}WINDOW CONTROL_REVIEWER SOURCE ( ${_quotes}Specific Control View${_quotes}, ${_quotes}${controlView}${_quotes} )""
#SET macroContent ""${macroContent}${_newline}MACRO INTERACTIVE_MODE SCRIPTED_MODE END""   
#ELSE
SET macroContent ""${macroContent}${_newline}MEASURE CONTROL_VIEW RESTORE ( ${_quotes}${controlView}${_quotes} )""
#ENDIF

# Add script to sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $macroContent, $scriptNameInSequence )
";
			// Hands the fixed script back as a custom command through the inherited _macroContent
			// field.
			return Command.Custom(_macroContent, false);
		}
	}

}
