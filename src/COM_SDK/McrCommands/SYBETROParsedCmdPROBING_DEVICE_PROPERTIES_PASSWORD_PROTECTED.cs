/*
 * Registers a parameterless macro command that puts a password prompt in front of the probe device
 * properties dialog, keeping the password in a text file under the user configuration path.
 * InitInternal sets up English and German descriptions and the command info, and
 * PrepareMacroContent returns the script that does the work. On a first run the script only stores
 * a new password. Each later run compares the typed password with the stored one before opening
 * the dialog.
 */
using System.Collections.Generic;
using System.Text;

using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdPROBING_DEVICE_PROPERTIES_PASSWORD_PROTECTED : BuildtimeCommand
	{
		/// <summary>
		/// Resources are filled before CommandInfo is built because the CComCmdInfo constructor
		/// receives Resources.Description as its second argument.
		/// </summary>
		protected override void InitInternal()
		{
            this.Resources = new CommandResources();
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Opens the probing device properties after password entry");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Öffnet die Geräteeinstellungen nach Passworteingabe");

            // No parameters are created on this command info, so PrepareMacroContent gets an
            // argument list it never reads.
            this.CommandInfo = new CComCmdInfo("SYBETRO MCR PROBING_DEVICE_PROPERTIES PASSWORD_PROTECTED", Resources.Description);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // When the file exists, the stored line is split on colons and item 2 of the resulting
            // 1-based list is the password. For example, SYBETROProbingDeviceProperties:abc gives
            // abc, so typing abc opens the dialog and anything else shows the two-language error
            // message. A cancelled prompt on either path ends the macro with No Error.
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
#	<Name>PROBING_DEVICE_PROPERTIES PASSWORD_PROTECTED</Name>
#	<Description>Opens the probing device properties after password entry</Description>
#	<Description_de>Öffnet die Geräteeinstellungen nach Passworteingabe</Description_de>
#	<Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE path ""${_USERCONFIG_PATH}\config\iminspect\current_layout""
DECLARE pswd
DECLARE validate
DECLARE Error ""No Error""
DECLARE language

CONFIG LANGUAGE GET ( language )

# Read password file
DATA_FILE READ LINE ( ""${path}\d3dpw"",1,pswd )
MACRO GET_ERROR_STATUS ( Error )

IF $Error == ""Error""
    # Password file does not exist - create new password
    
    SET Error ""No Error""
    IF $language == ""German""
        MACRO INPUT PASSWORD ( pswd,""Passwortvergabe"",""Bitte neues Passwort zur Anzeige der Geräteeinstellungen vergeben."" )
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            MACRO END ( ""No Error"" )
        ENDIF
    ELSE
        MACRO INPUT PASSWORD ( pswd,""Set password"",""Please enter a new password for enabling the Probing Device Properties."" )
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            MACRO END ( ""No Error"" )
        ENDIF
    ENDIF
    DATA_FILE CREATE ( ""${path}\d3dpw"",""Ascii"",""Yes"")
    DATA_FILE APPEND LINE ( ""${path}\d3dpw"",""SYBETROProbingDeviceProperties:${pswd}"" )
    
ELSE
    # Password file exists - check input and open ""Probing Device Properties""
    MACRO STRING SPLIT ( $pswd,"":"",pswd)   
    
    IF $language == ""German""
        MACRO INPUT PASSWORD ( validate,""Bitte Passwort eingeben"",""Bitte das Passwort zur Anzeige der Geräteeinstellungen eingeben."" )
    ELSE
        MACRO INPUT PASSWORD ( validate,""Enter passwort"",""Please enter the passwort to display the Probing Device Properties."" )
    ENDIF
    MACRO GET_ERROR_STATUS ( Error )
    IF $Error == ""Error""
        MACRO END ( ""No Error"" )
    ENDIF
    
    IF $validate == $pswd[2]   
        # Password correct - open settings
        PROBE DEVICE PROPERTIES 
    ELSE
        SYBETRO MESSAGE ERROR ( ""The entered password is wrong.${_NEWLINE}Please try again."", ""Das eingegebene Passwort ist falsch.${_NEWLINE}Bitte wiederholen Sie den Vorgang."" )
    ENDIF    
    MACRO END ( ""No Error"" )    
ENDIF

";

            // Hands the script text to the engine as a custom command.
            return Command.Custom(_macroContent, false);
        }
	}
}
