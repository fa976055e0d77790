/*
 * Registers a menu-listed build-time command that inserts a fixed 'go home' step above the
 * selected position in the active sequence. InitInternal sets English and German menu paths and
 * descriptions, then the command text and the sequence flag. PrepareMacroContent returns a script
 * that takes no input and shows no dialog. Before inserting the step, it checks only that a
 * sequence exists and that its editor is shown.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
	/// <summary>
	/// Generator for a sequence step that homes the probe device, inserted under the fixed step
	/// name PROBE DEVICE GO_HOME.
	/// </summary>
	public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_PROBE_DEVICE_GO_HOME : BuildtimeCommand
	{

		protected override void InitInternal()
		{
			// menuLoc and desc each come in an invariant and a "de" variant, mirroring the
			// MenuLocation, MenuLocation_de, Description and Description_de header tags.
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Sequence\\Go Home" },
				{ CultureInfo.InvariantCulture, "desc", "Moves the Sensor to home position" },
				{ new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messablauf\\Gehe auf Home-Position - in den Messablauf einfügen" },
				{ new CultureInfo("de"), "desc", "Fährt den Sensor auf Home-Position" },
			};

			// Must match the header Name with the "SYBETRO MCR" prefix in front.
			CommandInfo = new CComCmdInfo(
				"SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD PROBE_DEVICE GO_HOME",
				Resources.Description);

			// The menu entry path is Mscl.CmdMenuPrefix joined directly to the menuLoc text, for
			// example the prefix followed by the ...\Sequence\Go Home path.
			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
			CommandInfo.IsSequence = true;
		}

		/// <summary>
		/// Returns the same script on every call; args is not read.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// The step is a 14-element array: a comment, an empty line, MACRO INTERACTIVITY On,
			// then a branch on the CNC mode. ${_DOLLAR} writes a literal $, so $cncMode is read
			// when the step runs, not when this script builds it; ${_TAB} indents the branch
			// bodies. If CNC mode is already On, the step homes and waits. Otherwise it switches
			// CNC mode On, homes, waits for the device and switches the mode back Off, leaving the
			// mode as it found it.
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
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD PROBE_DEVICE GO_HOME</Name>
#	  <MenuLocation>Pelrebex-3d macros\Sequence\Go Home</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Gehe auf Home-Position - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Moves the Sensor to home position</Description>
#     <Description_de>Fährt den Sensor auf Home-Position</Description_de>
# </MsclCommandInfo>
##############################################################################

# Check requirements
DECLARE numberSequences
DECLARE sequenceEditorVisible
SEQUENCE COUNT GET ( numberSequences )
WINDOW VIEW GET ( ""Sequence Editor"", sequenceEditorVisible )
IF $numberSequences == 0 OR $sequenceEditorVisible == ""Off""
    SYBETRO MESSAGE ERROR ( ""No sequence available or sequence editor not displayed!"", ""Kein Messablauf verfügbar oder Messablaufeditor ausgeblendet!"" )
    MACRO END ( ""Error"" )
ENDIF

# Generate Script content
DECLARE scriptContent ""# Go to home position""
SET scriptContent[2] """"
SET scriptContent[3] ""MACRO INTERACTIVITY ( ${_QUOTES}On${_QUOTES} )""
SET scriptContent[4] ""DECLARE cncMode""
SET scriptContent[5] ""PROBE DEVICE CNC MODE GET ( cncMode )""
SET scriptContent[6] ""IF ${_DOLLAR}cncMode == ${_QUOTES}On${_QUOTES}""
SET scriptContent[7] ""${_TAB}PROBE DEVICE GO_HOME""
SET scriptContent[8] ""${_TAB}PROBE DEVICE CNC WAIT_FOR_DEVICE (  )""
SET scriptContent[9] ""ELSE""
SET scriptContent[10] ""${_TAB}PROBE DEVICE CNC MODE ( ${_QUOTES}On${_QUOTES} )""
SET scriptContent[11] ""${_TAB}PROBE DEVICE GO_HOME""
SET scriptContent[12] ""${_TAB}PROBE DEVICE CNC WAIT_FOR_DEVICE (  )""
SET scriptContent[13] ""${_TAB}PROBE DEVICE CNC MODE ( ${_QUOTES}Off${_QUOTES} )""
SET scriptContent[14] ""ENDIF""

# Import script to Sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $scriptContent, ""PROBE DEVICE GO_HOME"" )
";
			// Wraps the script as a custom command.
			return Command.Custom(_macroContent, false);
		}
	}

}
