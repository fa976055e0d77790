/*
 * Registers a parameterless macro command whose script deletes custom project properties whose
 * names start with SYBETRO. InitInternal stores English and German descriptions and empty menu
 * locations, then builds the command info, and PrepareMacroContent returns the fixed script. The
 * script scans the user-config project.properties file from its second line onward, removing each
 * matching property and counting the removals. If the file is missing or holds no matching names,
 * it offers to remove a built-in list of known property names instead.
 */
using System.Collections.Generic;

using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdPROJECT_PROPERTIES_CUSTOM_REMOVE_SYBETRO : BuildtimeCommand
	{
		protected override void InitInternal()
		{
            this.Resources = new CommandResources();
            // Both cultures get an empty menu location, matching the empty MenuLocation tags in
            // the script header.
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Browses project properties containing SYBETRO properties and removes them");

            this.Resources.Add(new System.Globalization.CultureInfo("de"), "menuLoc", "");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Durchsucht die Projekteigenschaften nach SYBETRO Eigenschaften und löscht diese");

            // Built after the resources so that Resources.Description is already filled; the
            // command takes no parameters.
            this.CommandInfo = new CComCmdInfo("SYBETRO MCR PROJECT PROPERTIES CUSTOM REMOVE SYBETRO", Resources.Description);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // If the file exists, characters 1 to 7 of each line's first field are tested:
            // SYBETRO.Name matches and is removed, while Customer.Id is kept, and ct_prop_sel
            // counts the removals. The line number ct_prop advances until a read fails past the
            // last line. A non-zero count is then reported with a note on making the removal
            // permanent through a new project and saving the configuration as standard. A count of
            // zero offers the same built-in list removal as the missing-file path, and either
            // branch ends with MACRO END.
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
#	<Name>PROJECT PROPERTIES CUSTOM REMOVE SYBETRO</Name>
#	<MenuLocation></MenuLocation>
#   <MenuLocation_de></MenuLocation_de>
#   <Description>Browses project properties containing SYBETRO properties and removes them</Description>
#   <Description_de>Durchsucht die Projekteigenschaften nach SYBETRO Eigenschaften und löscht diese</Description_de>
#   <Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

#===========================================================
# Dieses Makro soll die durch das PlugIn ""SYBETRO ++"" erzeugten 
# Projekteigenschaften löschen
#===========================================================

DECLARE prop_all ""SYBETRO.Type_SYBETRO.Keyword_SYBETRO.Artcode_SYBETRO.Naming_SYBETRO.Artcodeprod_SYBETRO.Namingprod_SYBETRO.Supplier_SYBETRO.Suppliercode_SYBETRO.Editcode_SYBETRO.Editindex_SYBETRO.Version_SYBETRO.Objectcode_SYBETRO.Objectcode_SYBETRO.ProductId_SYBETRO.Receiptcode_SYBETRO.Meastype_SYBETRO.Name_SYBETRO.Division_SYBETRO.Phone_SYBETRO.Date_SYBETRO.Time_SYBETRO.Reportnumber_SYBETRO.Ordernumber_SYBETRO.Productstage_SYBETRO.Equipvariant_SYBETRO.Equipprod_SYBETRO.Assembly_SYBETRO.Measset""
DECLARE prop_name
DECLARE prop_name_sub
DECLARE ct_prop ""2""
DECLARE ct_prop_sel ""0""
DECLARE error ""No Error""
DECLARE del_man ""0""

# Analysieren der Datei PROJECT.PROPERTIES. Im ersten Schritt ist zu prüfen, ob diese existent ist. Wenn ja, dann sind Custom Properties in der Benutzerkonfiguration vorhanden. 
DATA_FILE READ LINE_FIELD ( ""${_USERCONFIG_PATH}\config\iminspect\project.properties"",$ct_prop,1,prop_name,, )
# Ist diese nicht vorhanden, gibt es hier einen Fehler.
MACRO GET_ERROR_STATUS ( error )
IF $Error == ""Error""
    # Die Eingaben in der Variablen prop_all können nun verwendet werden, die bekannten SYBETRO++ Properties zu löschen. Es kommt eine manuelle Abfrage
    MACRO INPUT QUESTION (del_man,""Es wurden keine Projekteigenschaften in der Benutzerkonfiguration gefunden gefunden. ${_NEWLINE}${_NEWLINE}Es besteht die Möglichkeit mit einer internen Auflistung (Aktualität nicht gewährleistet) die vorhandenen SYBETRO++ Projekteigenschaften zu entfernen. Soll dieses nun durchgeführt werden?${_NEWLINE}${_NEWLINE}${_NEWLINE}Sollten SYBETRO++ Projekteigenschaften nach der Bereinigung weiterhin vorhanden sein löschen Sie diese bitte manuell."" )
    MACRO STRING SPLIT ( $prop_all,""_"",prop_all)
    SET ct_prop SIZE ( prop_all )
    IF $del_man == ""1""
        SET ct_prop_sel ""1""
        WHILE $ct_prop_sel <= $ct_prop
            PROJECT PROPERTIES CUSTOM REMOVE ( ${prop_all[$ct_prop_sel]} )
            ++ ct_prop_sel
        ENDWHILE
    ENDIF
    # Bereinigung fertig
    MACRO END ( ""No Error"" )     
ENDIF

# Ab hier wird abgearbeitet, wenn die Datei PROJECT.PROPERTIES existent ist. Es wird begonnen, diese beginnend an Zeile 2 so lange zu analysieren, bis die analyse einer Zeile einen Fehler hervorruft. Ab dann wird beendet.
WHILE $prop_name != ""0""
    # Jede Dateizeile wird auf die ersten 7 Werte überprüft. Beginnt diese mit SYBETRO wurde eine Sybetro++ Properties gefunden. In der Variablen ct_prop_sel wird diese um einen Zähler erhöht
    MACRO STRING SUBSTRING ( $prop_name,1,7,prop_name_sub )
    IF $prop_name_sub == ""SYBETRO""
        PROJECT PROPERTIES CUSTOM REMOVE ( $prop_name )
        ++ ct_prop_sel
    ENDIF
    ++ ct_prop
    DATA_FILE READ LINE_FIELD ( ""${_USERCONFIG_PATH}\config\iminspect\project.properties"",$ct_prop,1,prop_name,, )
    MACRO GET_ERROR_STATUS ( error )
    # Ein Fehler an dieser Stelle bedeutet, die letzte Zeile in der Datei PROHJECT.PROPERTIES wurde gefunden.
    IF $Error == ""Error""
        # Beinhaltet die Variable ct_prop_sel einen Wert größer ""0"" so wurden in der Benutzerkonfiguration SYBETRO++ Projekteigenschaften gefunden. Ist der Wert ""0"" so befinden sich in der Benutzerkonfigurtion CUSTOM Properties jedoch nicht beginnend mit ""SYBETRO""
        IF $ct_prop_sel != ""0""
            MAcro PAUSE ( ""Ergebnis Suche"", ""Es wurden ${ct_prop_sel} SYBETRO++ Projekteigenschaften in der Benutzerkonfiguration gefunden gefunden. ${_NEWLINE}${_NEWLINE}Sollen diese dauerhaft entfernt werden? Dann erzeugen Sie ein neues Projekt und führen Sie dieses Makro ein weiteres Mal aus.${_NEWLINE}Speichern Sie dann die Projektkonfiguration als Standard. > Inspector > Extras > Projektkonfiguration als Standard speichern.""  )
            MACRO END ( ""No Error"" )
        ELSE
            MACRO INPUT QUESTION (del_man,""Es wurden keine SYBETRO++ Projekteigenschaften in der Benutzerkonfiguration gefunden. ${_NEWLINE}${_NEWLINE}Es besteht die Möglichkeit mit einer internen Auflistung (Aktualität nicht gewährleistet) die vorhandenen SYBETRO++ Projekteigenschaften zu entfernen. Soll dieses nun durchgeführt werden?${_NEWLINE}${_NEWLINE}${_NEWLINE}Sollten SYBETRO++ Projekteigenschaften nach der Bereinigung weiterhin vorhanden sein löschen Sie diese bitte manuell."" )
            IF $del_man == ""1""
                MACRO STRING SPLIT ( $prop_all,""_"",prop_all)
                SET ct_prop SIZE ( prop_all )
                SET ct_prop_sel ""1""
                WHILE $ct_prop_sel <= $ct_prop
                    PROJECT PROPERTIES CUSTOM REMOVE ( ${prop_all[$ct_prop_sel]} )
                    ++ ct_prop_sel
                ENDWHILE
            ENDIF
            MACRO END ( ""No Error"" )     
        ENDIF 
    ENDIF
ENDWHILE
";

            // The returned command always carries the same text, since no argument value is
            // spliced into it.
            return Command.Custom(_macroContent, false);
        }
    }
}
