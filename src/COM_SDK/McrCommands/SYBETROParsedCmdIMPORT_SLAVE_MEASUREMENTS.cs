/*
 * Registers a build-time macro command that asks a remote instance over a TcpIp link for its
 * workspace file, project name and active device position. It then has the remote instance save
 * its project and imports that project's measurements into the local one. InitInternal fills
 * Resources first and then builds CommandInfo from them, declaring one string input for the
 * instance key. PrepareMacroContent splices the name of the caller's first argument variable into
 * a script text and hands that text to Command.Custom. The key is therefore read when the script
 * runs, not when the text is built.
 */
using System.Collections.Generic;
using System.Globalization;

using MsclEngine;
using MsclEngine.COM;


namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Both members are overrides, so when they run is decided outside this class. This class only
    /// assigns Resources, CommandInfo and _macroContent, none of which it declares itself.
    /// </summary>
    public class SYBETROParsedCmdIMPORT_SLAVE_MEASUREMENTS: BuildtimeCommand
    {
        /// <summary>
        /// Initializes the Command.
        /// </summary>
        protected override void InitInternal()
        {
            // Each entry is a culture, a key and a text, and only invariant-culture texts are
            // given here. The "desc" and "paramDesc0" texts repeat word for word in the script
            // header's Description and Arg desc, so a change to one should be made in both.
            Resources = new CommandResources
            { 
                { CultureInfo.InvariantCulture, "desc",            "Connect to remote instance, save project and import measurements into the current project. Requires a configured TcpIp connection to the node machine!" },
                { CultureInfo.InvariantCulture, "paramDesc0",      "TCPIP Instance Key" }
            };

            // Resources.Description is read here, so the Resources assignment above must run
            // first. The command name is the header's <Name> with a "SYBETRO MCR" prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR IMPORT_SLAVE_MEASUREMENTS", Resources.Description);
            // Declares the single string input for the instance key. Its position is the first,
            // matching the args[0] variable whose name PrepareMacroContent splices into the
            // DECLARE SlaveName line.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.IMPLUGIN_PARADIR_IN, IMPluginLib.EParameterType.IMPLUGIN_PARATYPE_STRING);
        }

        /// <summary>
        /// Prepares the Macro content.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // With fewer than two macro arguments the key falls back to "1" for testing. Each
            // remote query writes into SYBETRO_RemoteMacroReturnValue, which is returned into the
            // named local variable. Stop-on-error is switched off only around the remote save so a
            // failed save can clear the guiding instructions before ending; the import must follow
            // the save so the workspace file holds current data.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2019 Contoso Metrology AG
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
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>IMPORT_SLAVE_MEASUREMENTS</Name>
#     <Description>Connect to remote instance, save project and import measurements into the current project. Requires a configured TcpIp connection to the node machine!</Description>
#     <Arguments>
#           <Arg desc=""TCPIP Instance Key"" dir=""IN"" type=""STRING""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE SlaveName $" + args[0].MsclVal.Name + @"

# Only for Testing #
DECLARE NumMacroArguments $#
If $NumMacroArguments < 2
    SET SlaveName ""1""
ENDIF

#Show Errors to user
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

#Variables
DECLARE RemoteMacro
DECLARE RemoteMacroResult
DECLARE SlavePwk
DECLARE SlavePrj
DECLARE SlaveDevicePosition


SET RemoteMacro ""PROJECT PROPERTIES WORKSPACE_FILENAME GET ( SYBETRO_RemoteMacroReturnValue )""
SYBETRO TCPIP CLIENT MACRO_COMMAND ( $SlaveName, $RemoteMacro, SlavePwk )

SET RemoteMacro ""PROJECT PROPERTIES NAME GET ( SYBETRO_RemoteMacroReturnValue )""
SYBETRO TCPIP CLIENT MACRO_COMMAND ( $SlaveName, $RemoteMacro, SlavePrj )

SET RemoteMacro ""ALIGN DEVICE_POSITION ACTIVE GET ( SYBETRO_RemoteMacroReturnValue )""
SYBETRO TCPIP CLIENT MACRO_COMMAND ( $SlaveName, $RemoteMacro, SlaveDevicePosition )

# Localization
DECLARE msgSave ""Saving remote project '${SlavePrj}'...""
DECLARE msgImporting ""Importing measurements of '${SlavePrj}'...""
DECLARE language
CONFIG language GET ( language )
IF $language == ""German""
    SET msgSave ""Das Projekt '${SlavePrj}' wird gespeichert...""
    SET msgImporting ""Import der Messungen aus dem Projekt '${SlavePrj}'...""
ENDIF

MACRO END_ON_ERROR ( ""Off"" )
DECLARE ErrStatus
MACRO GUIDING_INSTRUCTIONS ( ""On"", $msgSave )
SET RemoteMacro ""FILE SAVE_PROJECT ( , )""
SYBETRO TCPIP CLIENT MACRO_COMMAND ( $SlaveName, $RemoteMacro, RemoteMacroResult )
MACRO GET_ERROR_STATUS ( ErrStatus )
IF $ErrStatus == ""Error""
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
    MACRO END ( ""Error"" )
ENDIF
MACRO GUIDING_INSTRUCTIONS ( ""On"", $msgImporting )
FILE IMPORT_MEASUREMENTS ( $SlavePwk, $SlavePrj, $SlaveDevicePosition )
MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
";

            // args must hold at least one element, because args[0] is indexed without a check
            // while the text above is built. The text is rebuilt on every call, so the spliced
            // variable name always comes from the current args.
            return Command.Custom(_macroContent, false);
        }
    }
}
