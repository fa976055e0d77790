/*
 * Generates a macro script that finds the visual layout folder of the running session and returns
 * the path of its macro subfolder through the caller's output variable. InitInternal registers the
 * command name, its description and one output string parameter. PrepareMacroContent then puts the
 * caller's variable name into a fixed script and wraps the script as a custom command. At run time
 * the script lists the directories under the current_layout configuration folder with PowerShell.
 * It ends with an error if that listing is empty or has more than one entry.
 */
using SMac = MsclEngine;
using SCom = MsclEngine.COM;
using SYBETRO;
using IMPluginLib;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows.Forms;


namespace SyvoZo.COM_SDK.McrCommands
{
    /////////////////////////////////// SYBETRO HEADER BEGIN //////////////////////////////////////////////////
    // <MsclCommandInfo>
    //     <Name>SYBETRO MCR WINDOW VISUAL_LAYOUT PATH GET</Name>
    //     <Description>Returns the path to the visual layout</Description>
    //     <Arguments>
    //           <Arg desc="visual layout path" dir="OUT" type="STRING"/>
    //     </Arguments>
    // </MsclCommandInfo>
    ////////////////////////////////// SYBETRO  HEADER END ///////////////////////////////////////////////////
    public class SYBETROParsedCmdWINDOW_VISUAL_LAYOUT_PATH_GET : BuildtimeCommand
    {
        /// <summary>
        /// Must run before PrepareMacroContent, because the parameter created here at index 0 is
        /// the one read there as args[0].
        /// </summary>
        protected override void InitInternal()
        {
            // Built first because the next two statements read Resources.Description and
            // GetParamDescription(0); only the invariant culture is supplied.
            Resources = new SCom.CommandResources
            {
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Returns the path to the visual layout" },
                { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "visual layout path" },
            };
            CommandInfo = new SCom.CComCmdInfo("SYBETRO MCR WINDOW VISUAL_LAYOUT PATH GET", Resources.Description);
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.eParamOutput, EParameterType.eParamString);
        }

        /// <summary>
        /// Needs at least one argument. The variable name goes in after SET without a $, so the
        /// script assigns into the caller's variable rather than reading its value.
        /// </summary>
        protected override SMac.Command PrepareMacroContent(IList<SCom.MsclArg> args)
        {
            // In this verbatim string each doubled quote becomes one quote in the script. Example:
            // if the only directory found is abc, the output becomes ${currentLayout}abc\macro\.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2019 PELREBEX-3D AG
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
#     <Name>WINDOW VISUAL_LAYOUT PATH GET</Name>
#     <Description>Returns the path to the visual layout</Description>
#     <Arguments>
#           <Arg desc=""visual layout path"" dir=""OUT"" type=""STRING""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################
# 

DECLARE currentLayout ""${_USERCONFIG_PATH}\config\iminspect\current_layout\""
DECLARE visualLayoutDirectories """"
DECLARE exitCode
DECLARE psCmd ""Get-ChildItem -directory ${_QUOTES}${_QUOTES}${_QUOTES}${currentLayout}\*${_QUOTES}${_QUOTES}${_QUOTES} -name""
SYBETRO COMMAND EXEC2 (""Powershell.exe"", $psCmd, exitCode, visualLayoutDirectories)

IF $visualLayoutDirectories == """"
    SYBETRO MESSAGE ERROR ( ""Unable to get a visual layout directory!"" )
    MACRO END ( ""Error"" )
ENDIF

IF SIZE ( visualLayoutDirectories ) > 1 
    SYBETRO MESSAGE ERROR ( ""More than one PW instance is open. Unable to get the right visual layout directory!"" )
    MACRO END ( ""Error"" )
ENDIF

SET " + args[0].MsclVal.Name + @" ""${currentLayout}${visualLayoutDirectories}\macro\""
";

            // _macroContent is overwritten on every call, so the returned command carries this
            // call's argument name.
            return SMac.Command.Custom(_macroContent, false);
        }      
    }
}
