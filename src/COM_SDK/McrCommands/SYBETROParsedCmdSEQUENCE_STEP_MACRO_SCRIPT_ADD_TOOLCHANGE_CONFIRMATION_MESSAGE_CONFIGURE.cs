/*
 * Registers a menu-listed build-time command that inserts a sequence step turning the manual
 * tool-change confirmation message On or Off. It declares no parameters of its own and reuses the
 * macro-command switch generator. Its script fills in a description, a two-language step name and
 * the message command, then calls that generator, which shows the On/Off dialog and inserts the
 * step.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
	/// <summary>
	/// Thin wrapper: all dialog, validation and insertion logic comes from the SEQUENCE STEP
	/// MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH command it invokes.
	/// </summary>
	public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_TOOLCHANGE_CONFIRMATION_MESSAGE_CONFIGURE : BuildtimeCommand
	{

		protected override void InitInternal()
		{
			// Invariant and "de" entries mirror the MenuLocation and Description header tags in
			// both languages.
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Sequence\\Confirmation message tool change ON/OFF" },
				{ CultureInfo.InvariantCulture, "desc", "Configures the confirmation message for manual tool change" },
				{ new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messablauf\\Bestätigungsmeldung Sensorwechsel EIN/AUS - in den Messablauf einfügen" },
				{ new CultureInfo("de"), "desc", "Konfiguriert die Bestätigungsmeldung bei manuellem Sensorwechsel" },
			};

			// The command name given here must match the header Name with the "SYBETRO MCR"
			// prefix in front, and must differ from every other command's name.
			CommandInfo = new CComCmdInfo(
				"SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD TOOLCHANGE_CONFIRMATION_MESSAGE CONFIGURE",
				Resources.Description);

			// The menu path is Mscl.CmdMenuPrefix followed by the menuLoc text.
			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
			CommandInfo.IsSequence = true;
		}

		/// <summary>
		/// Returns the same script on every call; args is not read.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// The three DECLAREs match the called command's parameters in order. scriptDescription
			// begins with '#', so it becomes the comment line of the inserted step. scriptName
			// lists English first and German second, because the called script takes element 2 as
			// the German name. macroCommand gets the chosen value appended, e.g. PROBE DEVICE CNC
			// OPTIONS MESSAGE MANUAL_TOOL_CHANGE SHOW ( "Off" ).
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
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD TOOLCHANGE_CONFIRMATION_MESSAGE CONFIGURE</Name>
#     <MenuLocation>Pelrebex-3d macros\Sequence\Confirmation message tool change ON/OFF</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Bestätigungsmeldung Sensorwechsel EIN/AUS - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Configures the confirmation message for manual tool change</Description>
#     <Description_de>Konfiguriert die Bestätigungsmeldung bei manuellem Sensorwechsel</Description_de>
# </MsclCommandInfo>
##############################################################################

DECLARE scriptDescription ""# Switch 'On' or 'Off' the display of a confirmation message when a manual tool change is required.""
DECLARE scriptName { ""Toolchange confirmation message ON OFF"", ""Bestätigungsmeldung Sensorwechsel EIN AUS"" }
DECLARE macroCommand ""PROBE DEVICE CNC OPTIONS MESSAGE MANUAL_TOOL_CHANGE SHOW""
#MACRO EXEC (""$0:h\SYBETRO SEQUENCE MACRO_COMMAND_ON_OFF INSERT.pwmacro"", $scriptDescription, $scriptName, $macroCommand ) 
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH ( $scriptDescription, $scriptName, $macroCommand )
"
				;
			// Wraps the script as a custom command for the engine to run.
			return Command.Custom(_macroContent, false);
		}
	}

}
