/*
 * Registers a menu command whose body is a fixed macro script that exports the measured points of
 * the current piece to a tab-delimited text file. InitInternal builds the localized caption,
 * tooltip and command info. PrepareMacroContent then passes the script text to Command.Custom, and
 * the args list is not read. The script stores the chosen output folder in a custom piece
 * property, so the user is asked for a folder only until a path has been saved. The file is named
 * after the piece.
 */
using System;
using System.Collections.Generic;
using MsclEngine;
using MsclEngine.COM;
using Microsoft.Win32;


namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Subclass of BuildtimeCommand that declares no fields of its own. It works through the
    /// inherited Resources, CommandInfo and _macroContent members.
    /// </summary>
    public class SYBETROParsedCmdCNC_CMM_FILE_EXPORT : BuildtimeCommand
    {
        #region Public Interface

        /// <summary>
        /// Resources must be assigned before CommandInfo, because CommandInfo is built from
        /// Resources.Description and its menu location from Resources.MenuLocation. The same
        /// caption and tooltip texts are repeated in the script's header block, so a wording change
        /// needs to be made in both places.
        /// </summary>
        protected override void InitInternal()
        {
            //Command Caption and Tooltip string in various languages
            Resources = new CommandResources()
                            {
                                    //Invariant culture defines which value shall be used in case of missing translations
                                    { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\CNC CMM Setup\\Export Measurement..."},  //Command Caption String
                                    { System.Globalization.CultureInfo.InvariantCulture, "desc", "Exports values of a CNC-CMM measurement"                   },  //Command Tooltip string
                                    
                                    //German Languages
                                    { new System.Globalization.CultureInfo( "de" ), "menuLoc", @"Pelrebex-3d Makros\CNC-KMG Einrichtung\Export Messung in Textdatei..." },
                                    { new System.Globalization.CultureInfo( "de" ), "desc",  "Exportiert die Werte einer CNC-KMG Einrichtung in eine Textdatei" }

                            };

            //Add MCC Commandinformation
            CommandInfo = new CComCmdInfo( "SYBETRO MCR CNC_CMM FILE_EXPORT", Resources.Description );
            // The localized menu path is appended to Mscl.CmdMenuPrefix, so the
            // backslash-separated levels of the caption sit beneath that prefix.
            CommandInfo.MenuLocationSet( Mscl.CmdMenuPrefix + Resources.MenuLocation );
        }
        /// <summary>
        /// Ignores args and overwrites _macroContent on every call, so the script is fixed text and
        /// takes no parameters.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Doubled quotes in this verbatim string become single quotes, and backslashes stay
            // literal. Output_Folder acts as a marker: "0" is replaced by "1", and "1" means no
            // folder has been chosen, so the user is asked for one. If the answer is still "1",
            // the macro ends without exporting; otherwise the path is saved. The export options
            // are set before the export runs, and the selection is cleared so that only the three
            // Export groups are written. For example, folder C:\Out and piece P7 give
            // C:\Out\P7.txt.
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
#     <Name>CNC_CMM FILE_EXPORT</Name>
#     <MenuLocation>Pelrebex-3d macros\CNC CMM Setup\Export Measurement...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\CNC-KMG Einrichtung\Export Messung in Textdatei...</MenuLocation_de>
#     <Description>Exports values of a CNC-CMM measurement</Description>
#     <Description_de>Exportiert die Werte einer CNC-KMG Einrichtung in eine Textdatei</Description_de>
#     <Override>false</Override>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

#Anleitung:
#
#1.	Abnahme messung muß durchgelaufen sein
#2. Makro starten 
#3. Die Messwerte werden unter dem Teilenamen in eine Textdatei in den gewünschten Ordner gespeichert.
DECLARE folder
DECLARE piece


PIECE PROPERTIES CUSTOM GET ( ,""Output_Folder"",folder )
IF $folder == ""0""
    PIECE PROPERTIES CUSTOM ADD ( , ""Output_Folder"", ""1"" )
ENDIF
PIECE PROPERTIES CUSTOM GET ( ,""Output_Folder"",folder )
IF $folder == ""1""
    MACRO INPUT FOLDER_PATH ( folder )
    IF $folder == ""1""
        MACRO END ( ""No Error"" )
    ENDIF
    PIECE PROPERTIES CUSTOM (,""Output_Folder"",$folder)
ENDIF


TREEVIEW DATA_ALIGNMENT SELECT ( 1, 1, ""On"" )
FILE OPTIONS EXPORT TEXT_FILE NB_DIGITS_AFTER_DECIMAL_SYMBOL ( 6 )
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""Off"" )
PIECE PROPERTIES STANDARD GET ( ,""Piece Name"",piece)
FILE OPTIONS EXPORT TEXT_FILE FIELD_DELIMITER ( ""Tab"" )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT (""Export"",""On"")
TREEVIEW OBJECT_GROUP SELECT (""ExportFront"",""On"")
TREEVIEW OBJECT_GROUP SELECT (""ExportBack"",""On"")
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POINTS2 ( ""${folder}\${piece}.txt"", ""Names + Points"", ""Feature"", )";
			// Hands the finished script to Command.Custom, which builds the Command returned to
			// the base class, with false as its second argument.
			return Command.Custom( _macroContent, false );
		}

        #endregion
	}
}
