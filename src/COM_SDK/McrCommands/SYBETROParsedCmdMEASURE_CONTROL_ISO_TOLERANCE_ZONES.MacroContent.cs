/*
 * Builds one fixed macro script and hands it to the engine as a custom command; the override
 * ignores its args and always returns the same text. The script writes an HTA form to the temp
 * folder and runs it, then reads the chosen tolerance class back from a results file. Next it
 * walks the selected features, gauges, comparison points and custom measurements one object at a
 * time. For each, it lists the matching controls in a second form and writes tolerance limits into
 * the chosen controls by comparing each nominal with ascending size bounds. Gauges, comparison
 * points and custom measurements are only processed when the chosen class is a length class.
 */
using IMPluginLib;
using MsclEngine.COM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Macro Command Metadata MarkupProvder for SYBETRO C#
    /// </summary>  
    public partial class SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES : BuildtimeCommand
    {


        #region Abstract Members
        /// <summary>
        /// Provide the final form of the macro content that can be run by PolyWorks. 
        /// This function is usually called on the last step of the Macro translation 
        /// and if overriden, can customize considerably the final form of the macro 
        /// content that will be executed by PolyWorks.
        /// </summary>
        /// <param name="args">This list of arguments. If you did not specialize your group of macro
        /// commands, you should find in this list all the arguments that were declared 
        /// in the source template.</param> <returns>The macro command union to be inserted in sequence with other union.</returns>
        /// <remarks>
        /// The macro command can be of various forms. To create macro commands from text, used <see cref="MsclEngine.Command.Custom(string, bool)"/>. 
        /// Various other command types can be created (IMAnnotation, Keyboard, GUI, etc.). 
        /// The command can also be created from file with <see cref="MsclEngine.Command.CustomFromFile(string, bool)"/>.
        /// Many macro instruction lines can be written in a single string to create a complete macro. 
        /// This string can be made of many lines concatenated using  the newline (\n) character. For some 
        /// commands of the SYBETRO API, you have the freedom of customizing the final output of macro commands.
        /// </remarks>
        #endregion
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            _macroContent = @"
#==============================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- Version       :    2018 IR5 (build 4910)
# ---- Datum         :    Dienstag, 23. Oktober 2018 - 19:41:54
# ---- Author        :    Sample Metrology Ltd | XY
#--------------------------------------------------------------
############################# DISCLAIMER ################################
#
# This macro script is provided ""AS IS"", and may contain bugs, errors, and 
# other problems that could cause system or other failures and data loss. 
# Sample Metrology Ltd disclaims any warranty or liability obligations 
# of any kind to the user of this macro.
# 
# Für dieses Makroskript gilt keine Gewährleistung. Es kann Programmierfehler,
# Abweichungen und andere Fehler enthalten. Diese können zu Systemausfällen
# und Datenverlust führen. Die Sample Metrology Ltd übernimmt keinerlei Gewähr jeglicher
# Art für den Anwender dieses Makroskripts.
#
# Dieses Makro schreibt basierend auf einer Toleranzklassenauswahl aus einer HTA Datei heraus 
# innerhalb zuvor in der Baumansicht ausgewählter Objekte bei (festgelegten Prüfmerkmalen) neue Toleranzwerte
# 
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 28.01.2018 - Bugfix in der Toleranzzuweisung, Überschriften im HTA verkürzt, ISO 8062 hinzugefügt (AB/Sample Metrology Ltd), HTA Quellcode reduziert
# V3 / 28.02.2019 - Toleranztabelle hinzugefügt: DIN 16742 - Tabelle 2 - Kunststoff-Formtoleranzen als symmetrische Grenzabmaße für Größentoleranzen (XY für CD/Sample Metrology Ltd), 
# Bugfix bei Toleranzzuordnung mit Toleranztabellen, die mehr als 8 Spalten haben, Limit für Toleranztabellen hinzugefügt. Sollwerte die größer sind als die Toleranztabellen vorgeben bekommen jetzt die Toleranz +-0.0
# V4 / 12.04.2019 - Bugfix in der Zuordung von Prüfmerkmalen für die Toleranzklasse ISO 13920, Versionsinformation in die Kopfzeifen der HTA Maske eingefügt
# V5 / 29.04.2019 - Bugfix in den Toleranztabellen der DIN ISO 8062 - Es wurden die doppelten Toleranzwerte geschriben, Es wurde ein Dauerlauf Modus für Längenbezogenen Toleranzen hinzugefügt. Dieser überspring die Abfragen der gewählten Einzelobjekte, Das Prüfmerkmal ""Kantenlänge"" wurde bei den Längen- und Dimensionsmerkmalen hinzugefügt, Das Prüfmerkmal ""Durchmesser"" wurde bei den Radien- und Kantenmerkmalen hinzugefügt
# V7 / 23.08.2019 - Erweiterung ISO 13920 um Tabelle 2 und 3 (Winkel, Geradheit, Ebenheit und Rechtwinkligkeit) - fehlender Objektnamen in der Guiding Instruction -Fehler behoben wenn bei Schiebern die Einzelauswahl abgebrochen wird - Benennung der Button in den HTA Dateien angepasst - Umbau das die PW Sprache auf das Makro keinen Einfluss haben, getestet in Deutsch und Englisch
# V8 / 08.12.2019 - Erweiterung um EN ISO 6960 und EN ISO 9013 - Anpassung der Benutzeroberfläche sowie Auslagerung der neuen Toleranztabellen 
#
###################### END DISCLAIMER / HISTROY ##########################

############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#   <Name>MEASURE CONTROL ISO TOLERANCE_ZONES</Name>
#   <Description>Sets the tolerance of distance features to ISO norms</Description>
#   <Description_de>Für Abstandsmerkmale werden die Toleranzen nach ausgewählter ISO Norm zugeordnet</Description_de>
#   <Arguments>
#   </Arguments>
# </MsclCommandInfo>
##############################################################################

# Entwicklermodus schreibt nur die HTA Datei und zeigt den Pfad um den Datenimport zu überprüfen
DECLARE DeveloperMode 0
DECLARE MacroVer ""V8""

TREEVIEW OBJECT VIEW PUSH

IF $DeveloperMode == 0
    WINDOW REFRESH ( ""On"",""On"",""On"")
    TREEVIEW REFRESH (""On"")
    MACRO COMMAND ECHO ( ""On"" )
ENDIF

# Beginne die HTA Datei zu schreiben und 
DECLARE form_path ""${_TEMP_PATH}\SelectionForm.hta""
DECLARE results_path ""${_TEMP_PATH}\Results.txt""
DECLARE result_table ""${_TEMP_PATH}\Result_${MacroVer}.txt""
DECLARE Error ""No Error""

# Schreibe Code für HTA Auswahlmenü
DATA_FILE CREATE (""$form_path"", ""Unicode"", ""Yes"")
DATA_FILE APPEND LINES (""$form_path"", ""<head>"")
DATA_FILE APPEND LINES (""$form_path"", ""<style type=${_QUOTES}text/css${_QUOTES}>"")
DATA_FILE APPEND LINES (""$form_path"", ""		body{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
DATA_FILE APPEND LINES (""$form_path"", ""		table tr td{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
DATA_FILE APPEND LINES (""$form_path"", ""	</style>"")
DATA_FILE APPEND LINES (""$form_path"", ""<title>Auswahl der Toleranzklasse / ${MacroVer}</title"")
DATA_FILE APPEND LINES (""$form_path"", ""</head>"")
DATA_FILE APPEND LINES (""$form_path"", ""<script language=${_QUOTES}VBScript${_QUOTES}>"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""dim ResultsPath"")
DATA_FILE APPEND LINES (""$form_path"", ""Sub Window_Onload"")
DATA_FILE APPEND LINES (""$form_path"", ""On Error Resume Next"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""'Retrieve arguments."")
DATA_FILE APPEND LINES (""$form_path"", ""'passVariable = Split(appHTA.commandLine, chr(34))"")
DATA_FILE APPEND LINES (""$form_path"", ""ResultsPath = ${_QUOTES}${results_path}${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""' Set window size and position"")
DATA_FILE APPEND LINES (""$form_path"", ""Set x = document.getElementById(${_QUOTES}FullInterface${_QUOTES})"")
DATA_FILE APPEND LINES (""$form_path"", ""Height = x.offsetHeight + 80"")
DATA_FILE APPEND LINES (""$form_path"", ""Width = x.offsetWidth + 60"")
DATA_FILE APPEND LINES (""$form_path"", ""intHorizontal = Screen.Width"")
DATA_FILE APPEND LINES (""$form_path"", ""intVertical = Screen.Height"")
DATA_FILE APPEND LINES (""$form_path"", ""intLeft = (intHorizontal - Width) / 2"")
DATA_FILE APPEND LINES (""$form_path"", ""intTop = (intVertical - Height) / 2"")
DATA_FILE APPEND LINES (""$form_path"", ""window.resizeTo Width,Height"")
DATA_FILE APPEND LINES (""$form_path"", ""window.moveTo intLeft, intTop"")
DATA_FILE APPEND LINES (""$form_path"", ""On Error GoTo 0"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""'To manage the ${_QUOTES}X${_QUOTES} button"")
DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ResultsPath"")
DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName, True)"")
DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")
DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""Sub RunScript"")
DATA_FILE APPEND LINES (""$form_path"", ""	strFileName = ResultsPath"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFile3  = objFSO.CreateTextFile(strFileName , True)"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile3.Close"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
DATA_FILE APPEND LINES (""$form_path"", ""	SelectionType = ${_QUOTES}${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", ""	For Each objButton in RadioValue"")
DATA_FILE APPEND LINES (""$form_path"", ""	If objButton.Checked Then"")
DATA_FILE APPEND LINES (""$form_path"", ""	SelectionType  = objButton.Value"")
DATA_FILE APPEND LINES (""$form_path"", ""	End If"")
DATA_FILE APPEND LINES (""$form_path"", ""	Next"")
DATA_FILE APPEND LINES (""$form_path"", ""	Input1 = ${_QUOTES}${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in SelectValue"")
DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input1) > 0 then"")
DATA_FILE APPEND LINES (""$form_path"", ""Input1 = Input1 & ${_QUOTES} ${_QUOTES} & objButton.Value"")
DATA_FILE APPEND LINES (""$form_path"", ""ELSE"")
DATA_FILE APPEND LINES (""$form_path"", ""Input1  = objButton.Value"")
DATA_FILE APPEND LINES (""$form_path"", ""END IF"")
DATA_FILE APPEND LINES (""$form_path"", ""Next"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.WriteLine ${_QUOTES}N${_QUOTES} & SelectionType"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.WriteLine Input1"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.Close"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""'Close form"")
DATA_FILE APPEND LINES (""$form_path"", ""	Self.Close()"")
DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""Sub RunScript2"")
DATA_FILE APPEND LINES (""$form_path"", ""	strFileName = ResultsPath"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFile3  = objFSO.CreateTextFile(strFileName , True)"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile3.Close"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
DATA_FILE APPEND LINES (""$form_path"", ""	SelectionType = ${_QUOTES}${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", ""	For Each objButton in RadioValue"")
DATA_FILE APPEND LINES (""$form_path"", ""	If objButton.Checked Then"")
DATA_FILE APPEND LINES (""$form_path"", ""	SelectionType  = objButton.Value"")
DATA_FILE APPEND LINES (""$form_path"", ""	End If"")
DATA_FILE APPEND LINES (""$form_path"", ""	Next"")
DATA_FILE APPEND LINES (""$form_path"", ""Input1 = ${_QUOTES}${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in SelectValue"")
DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input1) > 0 then"")
DATA_FILE APPEND LINES (""$form_path"", ""Input1 = Input1 & ${_QUOTES} ${_QUOTES} & objButton.Value"")
DATA_FILE APPEND LINES (""$form_path"", ""ELSE"")
DATA_FILE APPEND LINES (""$form_path"", ""Input1  = objButton.Value"")
DATA_FILE APPEND LINES (""$form_path"", ""END IF"")
DATA_FILE APPEND LINES (""$form_path"", ""Next"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.WriteLine ${_QUOTES}J${_QUOTES} & SelectionType"")
DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input1"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.Close"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""'Close form"")
DATA_FILE APPEND LINES (""$form_path"", ""	Self.Close()"")
DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
DATA_FILE APPEND LINES (""$form_path"", ""Sub CancelScript"")
DATA_FILE APPEND LINES (""$form_path"", ""	strFileName = ResultsPath"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFile3  = objFSO.CreateTextFile(strFileName , True)"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile3.Close"")
DATA_FILE APPEND LINES (""$form_path"", ""	Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.WriteLine ${_QUOTES}Error${_QUOTES}"")
DATA_FILE APPEND LINES (""$form_path"", ""	objFile.Close"")
DATA_FILE APPEND LINES (""$form_path"", ""	Self.Close()"")
DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
DATA_FILE APPEND LINES (""$form_path"", """")
DATA_FILE APPEND LINES (""$form_path"", ""</script>"")
DATA_FILE APPEND LINES (""$form_path"", ""<body scroll=${_QUOTES}auto${_QUOTES}>"")
DATA_FILE APPEND LINES (""$form_path"", ""	<div id=${_QUOTES}FullInterface${_QUOTES} style=${_QUOTES}float: left;${_QUOTES}>"")
DATA_FILE APPEND LINES (""$form_path"", ""		<table border rules=groups border=${_QUOTES}1${_QUOTES}>"")
DATA_FILE APPEND LINES (""$form_path"", ""		<thead>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}12${_QUOTES}><b>ISO 2768-1</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Grenzabmaße für Längenmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 0.5 0 3 0.05 6 0.05 30 0.1 120 0.15 400 0.2 1000 0.3 2000 0.5${_QUOTES}/>-f (fein)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} checked name=${_QUOTES}RadioValue${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 0.5 0 3 0.1 6 0.1 30 0.2 120 0.3 400 0.5 1000 0.8 2000 1.2 4000 2 8000 3${_QUOTES}/>-m (mittel)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 0.5 0 3 0.15 6 0.2 30 0.5 120 0.8 400 1.2 1000 2 2000 3 4000 4 8000 5${_QUOTES}/>-c (grob)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 0.5 0 3 0 6 0.5 30 1 120 1.5 400 2.5 1000 4 2000 6 4000 8 8000 12${_QUOTES}/>-v (sehr grob)</td><td colspan=${_QUOTES}1${_QUOTES}></td><td colspan=${_QUOTES}1${_QUOTES}></td><tr"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Grenzabmaße für Rundungshalbmesser und Fasenhöhen</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}4 0.5 0 3 0.2 6 0.5 30 1 120 2 400 4${_QUOTES}/>-f (fein)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}4 0.5 0 3 0.2 6 0.5 30 1 120 2 400 4${_QUOTES}/>-m (mittel)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}4 0.5 0 3 0.4 6 1 30 2 120 4 400 8${_QUOTES}/>-c (grob)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}4 0.5 0 3 0.4 6 1 30 2 120 4 400 8${_QUOTES}/>-v (sehr grob)</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Grenzabmaße für Winkelmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}5 10 1 50 0.5 120 0.33333 400 0.16666 4000 0.08333${_QUOTES}/>-f (fein)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}5 10 1 50 0.5 120 0.33333 400 0.16666 4000 0.08333${_QUOTES}/>-m (mittel)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}5 10 1.5 50 1 120 0.5 400 0.25 4000 0.16666${_QUOTES}/>-c (grob)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}5 10 3 50 2 120 1 400 0.5 4000 0.16666${_QUOTES}/>-v (sehr grob)</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	    </head>"")
DATA_FILE APPEND LINES (""$form_path"", ""  	<tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}12${_QUOTES}><b>ISO 2768-2</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}3${_QUOTES}>Allgemeintoleranzen für Geradheit und Ebenheit</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}6 10 0.02 30 0.05 100 0.1 300 0.2 1000 0.3 3000 0.4${_QUOTES}/>H</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}6 10 0.05 30 0.1 100 0.2 300 0.4 1000 0.6 3000 0.8${_QUOTES}/>K</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}6 10 0.1 30 0.2 100 0.4 300 0.8 1000 1.2 3000 1.6${_QUOTES}/>L</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}3${_QUOTES}>Allgemeintoleranzen für Rechtwinkligkeit</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}7 100 0.2 300 0.3 1000 0.4 3000 0.5${_QUOTES}/>H</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}7 100 0.4 300 0.6 1000 0.8 3000 1${_QUOTES}/>K</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}7 100 0.6 300 1 1000 1.5 3000 2${_QUOTES}/>L</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}3${_QUOTES}>Allgemeintoleranzen für Symmetrie</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}8 3000 0.5${_QUOTES}/>H</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}8 100 0.6 300 0.6 1000 0.8 3000 1.0${_QUOTES}/>K</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}8 100 0.6 300 1.0 1000 1.5 3000 2.0${_QUOTES}/>L</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}3${_QUOTES}>Allgemeintoleranzen für Lauf</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}9 2 0.1${_QUOTES}/>H</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}9 2 0.2${_QUOTES}/>K</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}9 2 0.5${_QUOTES}/>L</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   </tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   <tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}12${_QUOTES}><b>DIN 1685</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 1. Abmaße für Längenmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 4.5 30 7.5 50 8 80 9 120 9 180 10 250 11 315 11 400 12 500 13 630 14 800 15 1000 16 1250 18 1600 19 2000 21 2500 23 3150 25 4000 27 6300 33 10000 39${_QUOTES}/>GTB 20</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 4.5 30 4.7 50 5 80 5.5 120 6 180 6.5 250 7 315 7.5 400 8 500 8.5 630 9.5 800 10 1000 11 1250 12 1600 13 2000 14 2500 15 3150 17 4000 19 6300 22 10000 26${_QUOTES}/>GTB 19</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 2.9 30 3 50 3.2 80 3.4 120 3.7 180 4.1 250 4.4 315 4.7 400 5 500 5.5 630 6 800 6.5 1000 7 1250 7.5 1600 8.5 2000 9 2500 10 3150 11 4000 12 6300 14 10000 17${_QUOTES}/>GTB 18</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 1.8 30 1.9 50 2 80 2.1 120 2.3 180 2.5 250 2.7 315 2.9 400 3.1 500 3.3 630 3.5 800 3.8 1000 4.1 1250 4.4 1600 4.9 2000 5.5 2500 6 3150 6.5 4000 7${_QUOTES}/>GTB 17</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 1.1 30 1.2 50 1.3 80 1.4 120 1.5 180 1.6 250 1.8 315 1.9 400 2 500 2.1 630 2.3 800 2.4 1000 2.6 1250 2.8${_QUOTES}/>GTB 16</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 0.85 30 0.95 50 1 80 1.1 120 1.2 180 1.3 250 1.4 315 1.5 400 1.6 500 1.7 630 1.8 800 1.9${_QUOTES}/>GTB 15</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 2. Abmaße für Dickenmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 18 0 30 7.5 50 11 80 12 120 13 180 14${_QUOTES}/>GTB 20</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES}  name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0 18 4.5 30 7.5 50 8 80 8.5 120 9 180 10${_QUOTES}/>GTB 19</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 6 0 10 2.5 18 4.5 30 4.7 50 5 80 5.5 120 6 180 6.5${_QUOTES}/>GTB 18</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 6 1.5 10 2.5 18 2.9 30 3 50 3.2 80 3.4 120 3.7${_QUOTES}/>GTB 17</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 6 1.5 10 1.8 18 1.8 30 1.9 50 2 80 2.1 120 2.3${_QUOTES}/>GTB 16</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 6 0.95 10 1 18 1.1 30 1.2 50 1.3 80 1.4${_QUOTES}/>GTB 15</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   	</tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	<tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}12${_QUOTES}><b>DIN 16742</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}> Tabelle 2 - Kunststoff-Formteiltoleranzen</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.007 6 0.012 10 0.018 18 0.022 30 0.026 50 0.031 80 0.037 120 0.044${_QUOTES}/>TG1 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.013 6 0.02 10 0.029 18 0.035 30 0.042 50 0.05 80 0.06 120 0.09 180 0.13 250 0.15 315 0.16 400 0.18 500 0.2${_QUOTES}/>TG2 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.02 6 0.031 10 0.05 18 0.06 30 0.07 50 0.08 80 0.1 120 0.15 180 0.2 250 0.23 315 0.26 400 0.29 500 0.4 630 0.55 800 0.63 1000 0.7${_QUOTES}/>TG3 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.03 6 0.05 10 0.08 18 0.09 30 0.11 50 0.13 80 0.15 120 0.23 180 0.32 250 0.35 315 0.41 400 0.45 500 0.63 630 0.88 800 1.0 1000 1.15${_QUOTES}/>TG4 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.05 6 0.08 10 0.11 18 0.14 30 0.17 50 0.20 80 0.23 120 0.36 180 0.50 250 0.58 315 0.65 400 0.70 500 1.0 630 1.4 800 1.6 1000 1.8${_QUOTES}/>TG5 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.07 6 0.12 10 0.18 18 0.22 30 0.26 50 0.31 80 0.37 120 0.57 180 0.80 250 0.93 315 1.05 400 1.15 500 1.6 630 2.2 800 2.5 1000 2.8${_QUOTES}/>TG6 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.13 6 0.20 10 0.29 18 0.35 30 0.42 50 0.50 80 0.60 120 0.90 180 1.25 250 1.45 315 1.6 400 1.8 500 2.6 630 3.5 800 4.0 1000 4.5${_QUOTES}/>TG7 W</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.20 6 0.31 10 0.45 18 0.55 30 0.65 50 0.80 80 0.95 120 1.4 180 2.0 250 2.3 315 2.6 400 2.85 500 4.0 630 5.5 800 6.25 1000 7.0${_QUOTES}/>TG8 W</td><td colspan=${_QUOTES}1${_QUOTES} rowspan=${_QUOTES}2${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.3 6 0.49 10 0.75 18 0.90 30 1.05 50 1.25 80 1.5 120 2.25 180 3.15 250 3.6 315 4.05 400 4.45 500 6.2 630 8.5 800 10.0 1000 11.50${_QUOTES}/>TG9</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.012 6 0.018 10 0.022 18 0.026 30 0.031 50 0.037 80 0.044 120 0.050${_QUOTES}/>TG1 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.02 6 0.029 10 0.035 18 0.042 30 0.05 50 0.06 80 0.09 120 0.13 180 0.15 250 0.16 315 0.18 400 0.20 500 0.22${_QUOTES}/>TG2 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.031 6 0.05 10 0.06 18 0.07 30 0.08 50 0.10 80 0.15 120 0.2 180 0.23 250 0.26 315 0.29 400 0.4 500 0.55 630 0.63 800 0.7 1000 0.77${_QUOTES}/>TG3 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.05 6 0.08 10 0.09 18 0.11 30 0.13 50 0.15 80 0.23 120 0.32 180 0.35 250 0.41 315 0.45 400 0.63 500 0.88 630 1.0 800 1.15 1000 1.30${_QUOTES}/>TG4 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.08 6 0.11 10 0.14 18 0.17 30 0.20 50 0.23 80 0.36 120 0.50 180 0.58 250 0.65 315 0.70 400 1.0 500 1.4 630 1.6 800 1.8 1000 2.1${_QUOTES}/>TG5 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.12 6 0.18 10 0.22 18 0.26 30 0.31 50 0.37 80 0.57 120 0.80 180 0.93 250 1.05 315 1.15 400 1.6 500 2.2 630 2.5 800 2.8 1000 3.1${_QUOTES}/>TG6 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.20 6 0.29 10 0.35 18 0.42 30 0.50 50 0.60 80 0.90 120 1.25 180 1.45 250 1.6 315 1.8 400 2.6 500 3.5 630 4.0 800 4.5 1000 5.0${_QUOTES}/>TG7 NW</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 1 0 3 0.31 6 0.45 10 0.55 18 0.65 30 0.80 50 0.95 80 1.4 120 2.0 180 2.3 250 2.6 315 2.85 400 4.0 500 5.5 630 6.25 800 7.0 1000 7.75${_QUOTES}/>TG8 NW</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   	</tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	<tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""         <tr><td colspan=${_QUOTES}12${_QUOTES}><b>DIN ISO 8062</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Gusstoleranzgrad</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.045 16 0.05 25 0.055 40 0.06 63 0.065 100 0.07 160 0.075 ${_QUOTES}/>CT 1</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.065 16 0.07 25 0.075 40 0.085 63 0.09 100 0.1 160 0.11 250 0.12 ${_QUOTES}/>CT 2</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.09 16 0.1 25 0.11 40 0.12 63 0.13 100 0.14 160 0.15 250 0.17 400 0.2 ${_QUOTES}/>CT 3</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.13 16 0.14 25 0.15 40 0.16 63 0.18 100 0.2 160 0.22 250 0.25 400 0.28 630 0.32 ${_QUOTES}/>CT 4</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.18 16 0.19 25 0.21 40 0.23 63 0.25 100 0.28 160 0.31 250 0.35 400 0.39 630 0.45 1000 0.5 ${_QUOTES}/>CT 5</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.26 16 0.27 25 0.29 40 0.32 63 0.35 100 0.39 160 0.44 250 0.5 400 0.55 630 0.6 1000 0.7 1600 0.8 ${_QUOTES}/>CT 6</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.37 16 0.39 25 0.41 40 0.45 63 0.5 100 0.55 160 0.6 250 0.7 400 0.8 630 0.9 1000 1 1600 1.1 2500 1.3 ${_QUOTES}/>CT 7</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.5 16 0.55 25 0.6 40 0.65 63 0.7 100 0.8 160 0.9 250 1 400 1.1 630 1.3 1000 1.4 1600 1.6 2500 1.9 4000 2.2 ${_QUOTES}/>CT 8</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0.75 16 0.8 25 0.85 40 0.9 63 1 100 1.1 160 1.25 250 1.4 400 1.6 630 1.8 1000 2 1600 2.3 2500 2.7 4000 3.1 6300 3.5 ${_QUOTES}/>CT 9</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 1 16 1.1 25 1.2 40 1.3 63 1.4 100 1.6 160 1.8 250 2 400 2.2 630 2.5 1000 3 1600 3.5 2500 4 4000 4.5 6300 5 10000 5.5 ${_QUOTES}/>CT 10</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 1.4 16 1.5 25 1.6 40 1.8 63 2 100 2.2 160 2.5 250 2.8 400 3.1 630 3.5 1000 4 1600 5 2500 6 4000 7 6300 8 10000 9 ${_QUOTES}/>CT 11</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 2.1 16 2.2 25 2.3 40 2.5 63 2.8 100 3 160 3.5 250 4 400 4.5 630 5 1000 5.5 1600 6.5 2500 7.5 4000 8.5 6300 10 10000 11.5 ${_QUOTES}/>CT 12</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0 16 0 25 3 40 3.5 63 4 100 4.5 160 5 250 5.5 400 6 630 7 1000 8 1600 9 2500 10.5 4000 12 6300 14 10000 16 ${_QUOTES}/>CT 13</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0 16 0 25 4 40 4.5 63 5 100 5.5 160 6 250 7 400 8 630 9 1000 10 1600 11.5 2500 13 4000 15 6300 17.5 10000 20 ${_QUOTES}/>CT 14</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0 16 0 25 5 40 5.5 63 6 100 7 160 8 250 9 400 10 630 11 1000 12.5 1600 14.5 2500 16.5 4000 19 6300 22 10000 25 ${_QUOTES}/>CT 15</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 10 0 16 0 25 6 40 7 63 8 100 9 160 10 250 11 400 12.5 630 14 1000 16 1600 18.5 2500 21 4000 24.5 6300 28 10000 32 ${_QUOTES}/>CT 16</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   	</tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	<tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}12${_QUOTES}><b>EN ISO 9013</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Grenzabmaße der Nennmaße der Toleranzklasse 1/2</td><td colspan=${_QUOTES}3${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s01${_QUOTES}/>Tabelle 6 / Toleranzklasse 1</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}001${_QUOTES} >bis 1</option><option value=${_QUOTES}002${_QUOTES} selected =${_QUOTES}selected${_QUOTES}>1 bis 3,15</option><option value=${_QUOTES}003${_QUOTES} >3,15 bis 6,3</option><option value=${_QUOTES}004${_QUOTES} >6,3 bis 10</option><option value=${_QUOTES}005${_QUOTES} >10 bis 50</option><option value=${_QUOTES}006${_QUOTES} >50 bis 100</option><option value=${_QUOTES}007${_QUOTES} >100 bis 1500</option><option value=${_QUOTES}008${_QUOTES} >150 bis 200</option><option value=${_QUOTES}009${_QUOTES} >200 bis 250</option><option value=${_QUOTES}010${_QUOTES} >250 bis 300</option><td colspan=${_QUOTES}3${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s02${_QUOTES}/>Tabelle 7 / Toleranzklasse 2</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}011${_QUOTES} >bis 1</option><option value=${_QUOTES}012${_QUOTES} selected =${_QUOTES}selected${_QUOTES}>1 bis 3,15</option><option value=${_QUOTES}013${_QUOTES} >3,15 bis 6,3</option><option value=${_QUOTES}014${_QUOTES}>6,3 bis 10</option><option value=${_QUOTES}015${_QUOTES} >10 bis 50</option><option value=${_QUOTES}016${_QUOTES} >50 bis 100</option><option value=${_QUOTES}017${_QUOTES} >100 bis 1500</option><option value=${_QUOTES}018${_QUOTES} >150 bis 200</option><option value=${_QUOTES}019${_QUOTES} >200 bis 250</option><option value=${_QUOTES}020${_QUOTES} >250 bis 300</option></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   	</tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	<tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}12${_QUOTES}><b>EN ISO 6930</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 1 - Grenzabmaße für Längenmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s03${_QUOTES}/>f</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}021${_QUOTES} >bis 1</option><option value=${_QUOTES}022${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}023${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}024${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}025${_QUOTES} >über 10</option><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s04${_QUOTES}/>m</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}026${_QUOTES} >bis 1</option><option value=${_QUOTES}027${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}028${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}029${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}030${_QUOTES} >über 10</option></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s05${_QUOTES}/>g</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}031${_QUOTES} >bis 1</option><option value=${_QUOTES}032${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}033${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}034${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}035${_QUOTES} >über 10</option></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s06${_QUOTES}/>sg</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}036${_QUOTES} >bis 1</option><option value=${_QUOTES}037${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}038${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}039${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}040${_QUOTES} >über 10</option></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 2 - Grenzabmaße für Rundungshalbmesser</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s07${_QUOTES}/>f/m</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}041${_QUOTES} >bis 1</option><option value=${_QUOTES}042${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}043${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}044${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}045${_QUOTES} >über 10</option><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s08${_QUOTES}/>g/sg</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}046${_QUOTES} >bis 1</option><option value=${_QUOTES}047${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}048${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}049${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}050${_QUOTES} >über 10</option></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 3 - Grenzabmaße für Winkel an ebenen Stanzteilen</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}12 6 1 10 1 25 0.5 63 0.5 160 0.33333 400 0.16666 1000 0.08333 2500 0.08333${_QUOTES}/>f</td><td colspan=${_QUOTES}1${_QUOTES}></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}12 6 1.5 10 1.5 25 0.83333 63 0.83333 160 0.41667 400 0.25 1000 0.16666 2500 0.16666${_QUOTES}/>m</td><td></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}12 6 3 10 3 25 2 63 2 160 1 400 0.5 1000 0.33334 2500 0.33334${_QUOTES}/>g/sg</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 4 - Grenzabmaße für Längenmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s09${_QUOTES}/>f</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}051${_QUOTES} >bis 1</option><option value=${_QUOTES}052${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}053${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}054${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}055${_QUOTES} >über 10</option><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s10${_QUOTES}/>m</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}056${_QUOTES} >bis 1</option><option value=${_QUOTES}057${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}058${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}059${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}060${_QUOTES} >über 10</option></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s11${_QUOTES}/>g</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}061${_QUOTES} >bis 1</option><option value=${_QUOTES}062${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}063${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}064${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}065${_QUOTES} >über 10</option></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s12${_QUOTES}/>sg</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}066${_QUOTES} >bis 1</option><option value=${_QUOTES}067${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}068${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}069${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}070${_QUOTES} >über 10</option></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Tabelle 5 - Grenzabmaße für Rundungshalbmesser</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s13${_QUOTES}/>f</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}071${_QUOTES} >bis 1</option><option value=${_QUOTES}072${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}073${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}074${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}075${_QUOTES} >über 10</option><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s14${_QUOTES}/>m</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}076${_QUOTES} >bis 1</option><option value=${_QUOTES}077${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}078${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}079${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}080${_QUOTES} >über 10</option></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s15${_QUOTES}/>g</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}081${_QUOTES} >bis 1</option><option value=${_QUOTES}082${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}083${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}084${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}085${_QUOTES} >über 10</option></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}s16${_QUOTES}/>sg</td><td colspan=${_QUOTES}1${_QUOTES}><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}086${_QUOTES} >bis 1</option><option value=${_QUOTES}087${_QUOTES} selected =${_QUOTES}selected${_QUOTES}> über 1 bis 3</option><option value=${_QUOTES}088${_QUOTES} >über 3 bis 6</option><option value=${_QUOTES}089${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}090${_QUOTES} >über 10</option></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   	</tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	<tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}12${_QUOTES}><b>ISO 13920</b></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Allgemeintoleranzen für Längenmaße</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 2 0 30 1 120 1 400 1 1000 2 2000 3 4000 4 8000 5 12000 6 16000 7 20000 8 200000 9${_QUOTES}/>A</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 2 0 30 1 120 2 400 2 1000 3 2000 4 4000 6 8000 8 12000 10 16000 12 20000 14 200000 16${_QUOTES}/>B</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 2 0 30 1 120 3 400 4 1000 6 2000 8 4000 11 8000 14 12000 18 16000 21 20000 24 200000 27${_QUOTES}/>C</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}3 2 0 30 1 120 4 400 7 1000 9 2000 12 4000 16 8000 21 12000 27 16000 32 20000 36 200000 40${_QUOTES}/>D</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Grenzabmaße für Winkelmaße (in Grad)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 0.33333 1000 0.25 10000 0.1666${_QUOTES}/>A</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 0.75 1000 0.5 10000 0.3333${_QUOTES}/>B</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 1 1000 0.75 10000 0.5${_QUOTES}/>C</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 1.5 1000 1.25 10000 1${_QUOTES}/>D</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Grenzabmaße für Winkelmaße (mm/m)</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 6 1000 4.5 10000 3${_QUOTES}/>A</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 13 1000 9 10000 6${_QUOTES}/>B</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 18 1000 13 10000 9${_QUOTES}/>C</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}10 400 26 1000 22 10000 18${_QUOTES}/>D</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}3${_QUOTES}>Geradheits-. Ebenheits- und Parallelitätstoleranzen</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}11 30 0 120 0.5 400 1 1000 1.5 2000 2 4000 3 8000 4 12000 5 16000 6 20000 7 200000 8${_QUOTES}/>E</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}11 30 0 120 1 400 1.5 1000 3 2000 4.5 4000 6 8000 8 12000 10 16000 12 20000 14 200000 16${_QUOTES}/>F</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}11 30 0 120 1.5 400 3 1000 5.5 2000 9 4000 11 8000 16 12000 20 16000 22 20000 25 200000 25${_QUOTES}/>G</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}center${_QUOTES}><input type=${_QUOTES}radio${_QUOTES} name=${_QUOTES}RadioValue${_QUOTES} value=${_QUOTES}11 30 0 120 2.5 400 5 1000 9 2000 14 4000 18 8000 26 12000 32 16000 36 20000 40 200000 40${_QUOTES}/>H</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	   	</tbody>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	<tfoot>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}12${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES} class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Anwenden${_QUOTES} name=${_QUOTES}ok_button${_QUOTES} onclick=${_QUOTES}RunScript${_QUOTES} style=${_QUOTES}Background-Color: LimeGreen; width: 150px${_QUOTES}>   Einzelabfrage</td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}4${_QUOTES}><input id=${_QUOTES}autorunbutton${_QUOTES} class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Anwenden (Auto)${_QUOTES} name=${_QUOTES}auto_ok_button${_QUOTES} onclick=${_QUOTES}RunScript2${_QUOTES} style=${_QUOTES}Background-Color: gray; width: 150px${_QUOTES}>   Schnelldurchlauf</td><td colspan=${_QUOTES}8${_QUOTES} align=${_QUOTES}left${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES}class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Abbrechen${_QUOTES} name=${_QUOTES}cancel_button${_QUOTES} onclick=${_QUOTES}CancelScript${_QUOTES}style=${_QUOTES}Background-Color: OrangeRed; width: 150px${_QUOTES}></td></tr>"")
DATA_FILE APPEND LINES (""$form_path"", ""	  	</tfoot>"")
DATA_FILE APPEND LINES (""$form_path"", ""		</table>"")
DATA_FILE APPEND LINES (""$form_path"", ""	</div>"")
DATA_FILE APPEND LINES (""$form_path"", ""</body>"")

DECLARE toleranzklasse
DECLARE nb_tolklas
DECLARE avail_control
DECLARE nb_avail_control
DECLARE autorun
DECLARE kind_control
DECLARE outsource

MACRO GUIDING_INSTRUCTIONS ( ""On"",""Auswahl der Toleranzklassen"",,,""Off"")

# Und nun die HTA Datei ausführen
SYSTEM COMMAND EXEC (""On"", ""${_QUOTES}${form_path}${_QUOTES}"")  

MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""Off"")

# Jetzt noch in die Result.txt die freigegebenen Controls schreiben
DATA_FILE APPEND LINES ( $results_path, ""X.Y.Z.3D Distance.Diameter.Radius.Length.Width.X Distance.Y Distance.Z Distance.3D Signed Distance.X Signed Distance.Y Signed Distance.Z Signed Distance.Min Distance.Max Distance.Centroid X.Centroid Y.Centroid Z.Midpoint X.Midpoint Y.Midpoint Z.Normal Distance.Tangent Distance.Midplane Centroid X.Midplane Centroid Y.Midplane Centroid Z.Surface Point X.Surface Point Y.Surface Point Z.3D Point X.3D Point Y.3D Point Z.Length.1st Tip Endpoint 3D Distance.1st Tip Endpoint X.1st Tip Endpoint Y.1st Tip Endpoint Z.2nd Tip Endpoint 3D Distance.2nd Tip Endpoint X.2nd Tip Endpoint Y.2nd Tip Endpoint Z.1st Tip Contact Point 3D Distance.1st Tip Contact Point X.1st Tip Contact Point Y.1st Tip Contact Point Z.2nd Tip Contact Point 3D Distance.2nd Tip Contact Point X.2nd Tip Contact Point Y.2nd Tip Contact Point Z.Edge Length"" )
DATA_FILE APPEND LINES ( $results_path, ""radius.Diameter.X Distance.Y Distance.Z Distance.3D Signed Distance.X Signed Distance.Y Signed Distance.Z Signed Distance"" )
DATA_FILE APPEND LINES ( $results_path, ""X Angle.Y Angle.Z Angle.X Acute Angle.Y Acute Angle.Z Acute Angle.X/Y Angle.Y/Z Angle.Z/X Angle.3D Acute Angle.3D Angle 1.3D Angle 2.3D Angle 3.3D Angle 4.3D Angle"" )
DATA_FILE APPEND LINES ( $results_path, ""Flatness 1.Flatness 2.Flatness 3.Flatness 4.Straightness 1.Straightness 2.Straightness 3.Straightness 4"" )
DATA_FILE APPEND LINES ( $results_path, ""Perpendicularity 1.Perpendicularity 2.Perpendicularity 3.Perpendicularity 4"" )
DATA_FILE APPEND LINES ( $results_path, ""Symmetry 1.Symmetry 2.Symmetry 3.Symmetry 4"" )
DATA_FILE APPEND LINES ( $results_path, ""Total Runout 1.Total Runout 2.Total Runout 3.Total Runout 4"" )
DATA_FILE APPEND LINES ( $results_path, ""X Angle.Y Angle.Z Angle.X Acute Angle.Y Acute Angle.Z Acute Angle.X/Y Angle.Y/Z Angle.Z/X Angle.3D Acute Angle.3D Angle 1.3D Angle 2.3D Angle 3.3D Angle 4.3D Angle"" )
DATA_FILE APPEND LINES ( $results_path, ""Flatness 1.Flatness 2.Flatness 3.Flatness 4.Straightness 1.Straightness 2.Straightness 3.Straightness 4.Perpendicularity 1.Perpendicularity 2.Perpendicularity 3.Perpendicularity 4"" )
DATA_FILE APPEND LINES ( $results_path, ""X Angle.Y Angle.Z Angle.X Acute Angle.Y Acute Angle.Z Acute Angle.X/Y Angle.Y/Z Angle.Z/X Angle.3D Acute Angle.3D Angle 1.3D Angle 2.3D Angle 3.3D Angle 4.3D Angle"" )

# Das Ergebnis der HTA Auswahl auslesen
DATA_FILE READ LINE_FIELDS ( $results_path,1,toleranzklasse )

# Analysieren, ob Autorun aktiv und berechtig ist. Ist nur für die Controls von Linie 2/3 zulässig
SET avail_control ${toleranzklasse[1]}

MACRO STRING SUBSTRING ( $avail_control,1,1,autorun )

# Ab hier erweiterte Analyse der Auswahl wegen der ausgegliderten Toleranztabllen von 9013 & 6930
MACRO STRING SUBSTRING ( $avail_control,2,1,outsource )
IF $outsource == ""s""
    MACRO STRING SUBSTRING ( $avail_control,3,2,outsource )
    DATA_FILE READ LINE_FIELD ( $results_path,2,$outsource,outsource )    
    # Schreibe Toleranzdatei für Norm 6930 & 9013
    DATA_FILE CREATE (""$result_table"", ""Unicode"", ""Yes"")
    #EN ISO 9013:2002 Tabelle6
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0.04 10 0.1 35 0.1 125 0.2 315 0.2 1000 0.3 2000 0.3 4000 0.3"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0.1 10 0.2 35 0.2 125 0.3 315 0.3 1000 0.4 2000 0.4 4000 0.4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0.3 10 0.3 35 0.4 125 0.4 315 0.5 1000 0.5 2000 0.5 4000 0.6"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0.5 35 0.6 125 0.6 315 0.7 1000 0.7 2000 0.7 4000 0.8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0.6 35 0.7 125 0.7 315 0.8 1000 1.0 2000 1.6 4000 2.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 1.3 125 1.3 315 1.4 1000 1.7 2000 2.2 4000 3.1"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 1.9 125 2 315 2.1 1000 2.3 2000 2.9 4000 3.8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 2.6 125 2.7 315 2.7 1000 3 2000 3.6 4000 4.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 0 125 0 315 0 1000 3.7 2000 4.2 4000 5.2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 0 125 0 315 0 1000 4.4 2000 4.9 4000 5.9"")
    #EN ISO 9013:2002 Tabelle7
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0.1 10 0.3 35 0.4 125 0.5 315 0.7 1000 0.8 2000 0.9 4000 0.9"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0.2 10 0.4 35 0.5 125 0.7 315 0.8 1000 0.9 2000 1 4000 1.10"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0.5 10 0.7 35 0.8 125 0.9 315 1.1 1000 1.2 2000 1.3 4000 1.3"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 1 35 1.1 125 1.3 315 1.4 1000 1.5 2000 1.6 4000 1.7"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 1.8 35 1.8 125 1.8 315 1.9 1000 2.3 2000 3 4000 4.2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 2.5 125 2.5 315 2.6 1000 3 2000 3.7 4000 4.9"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 3.2 125 3.3 315 3.4 1000 3.7 2000 4.4 4000 5.7"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 4 125 4 315 4.1 1000 4.5 2000 5.2 4000 6.4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 0 125 0 315 0 1000 5.2 2000 5.9 4000 7.2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 3 0 10 0 35 0 125 0 315 0 1000 6 2000 6.7 4000 7.9"")    
    #EN ISO 6930-2:2011 Tabelle1
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.05 10 0.08 25 0.1 63 0.1 160 0.15 400 0.2 1000 0.4 6300 0.8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.08 10 0.1 25 0.1 63 0.15 160 0.15 400 0.3 1000 0.4 6300 0.8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.1 10 0.15 25 0.15 63 0.2 160 0.2 400 0.3 1000 0.5 6300 0.8"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.2 25 0.2 63 0.3 160 0.3 400 0.4 1000 0.5 6300 1"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.4 25 0.4 63 0.4 160 0.4 400 0.5 1000 0.8 6300 1"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.1 10 0.15 25 0.2 63 0.25 160 0.3 400 0.5 1000 0.8 6300 1.2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.15 10 0.2 25 0.25 63 0.3 160 0.4 400 0.6 1000 0.8 6300 1.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.25 25 0.3 63 0.4 160 0.5 400 0.6 1000 1 6300 1.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.3 10 0.4 25 0.4 63 0.5 160 0.6 400 0.8 1000 1 6300 2"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.4 25 0.6 63 0.6 160 0.8 400 1 1000 1.5 6300 2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.3 25 0.4 63 0.5 160 0.6 400 1 1000 1.6 6300 2.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.3 10 0.4 25 0.5 63 0.6 160 0.8 400 1.2 1000 1.6 6300 2.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.5 25 0.6 63 0.8 160 1 400 1.2 1000 2 6300 3"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 0.8 25 0.8 63 1 160 1.2 400 1.6 1000 2 6300 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.8 10 0.8 25 1 63 1.2 160 1.6 400 2 1000 3 6300 4"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.5 10 0.8 25 1 63 1 160 1.5 400 1.5 1000 2.5 6300 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.5 10 1 25 1 63 1 160 1.5 400 2 1000 2.5 6300 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.8 10 1 25 1.5 63 1.5 160 2 400 2.5 1000 3 6300 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1.2 10 1.5 25 1.5 63 2 160 3 400 3 1000 4 6300 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1.5 10 1.5 25 2 63 3 160 3 400 3 1000 4 6300 4"")
    #EN ISO 6930-2:2011 Tabelle2    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.3 25 0.4 63 0.5 160 0.8 400 1 40000 1.6"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.3 10 0.4 25 0.5 63 0.6 160 1 400 1.2 40000 2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.5 10 0.5 25 0.6 63 0.8 160 1.2 400 1.5 40000 2.2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0.6 25 0.8 63 1 160 1.4 400 1.8 40000 2.5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 1 63 1.2 160 1.6 400 2 40000 3"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.6 25 0.8 63 1 160 1.6 400 2 40000 3.2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 0.8 25 1 63 1.2 160 2 400 2.4 40000 4"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1 10 1 25 1.2 63 1.6 160 2.4 400 3 40000 4.4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 1.2 25 1.6 63 2 160 2.8 400 3.6 40000 5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 2 63 2.4 160 3.2 400 4 40000 6"")
    #EN ISO 6930-2:2011 Tabelle4   
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.1 10 0.16 25 0.2 63 0.2 160 0.3 400 0.4 1000 0.8 2500 1.6"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.16 10 0.2 25 0.2 63 0.3 160 0.3 400 0.6 1000 0.8 2500 1.6"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.3 25 0.3 63 0.4 160 0.4 400 0.6 1000 1 2500 1.6"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.4 25 0.4 63 0.6 160 0.6 400 0.8 1000 1 2500 2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.8 10 0.8 25 0.8 63 0.8 160 0.8 400 1 1000 1.6 2500 2"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.3 25 0.4 63 0.5 160 0.6 400 1 1000 1.6 2500 2.4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.3 10 0.4 25 0.5 63 0.6 160 0.8 400 1.2 1000 1.6 2500 3"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.5 25 0.6 63 0.8 160 1 400 1.2 1000 2 2500 3"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 0.8 25 0.8 63 1 160 1.2 400 1.6 1000 2 2500 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.8 10 0.8 25 1.2 63 1.2 160 1.6 400 2 1000 3 2500 4"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.6 25 0.8 63 1 160 1.2 400 2 1000 3.2 2500 5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 0.8 25 1 63 1.2 160 1.6 400 2.4 1000 3.2 2500 5"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.8 10 1.2 25 1.2 63 1.6 160 2 400 2.4 1000 4 2500 6"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1.2 10 1.6 25 1.6 63 2 160 2.4 400 3.2 1000 4 2500 8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1.6 10 1.6 25 1.8 63 2.4 160 3.2 400 4 1000 6 2500 8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1 10 1.6 25 2 63 2 160 3 400 3 1000 5 2500 8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1 10 2 25 2 63 2 160 3 400 4 1000 5 2500 8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 1.6 10 2 25 3 63 3 160 4 400 5 1000 6 2500 8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 2 10 3 25 3 63 4 160 6 400 6 1000 8 2500 8"")
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 3 10 3 25 4 63 6 160 6 400 6 1000 8 2500 8"")
    #EN ISO 6930-2:2011 Tabelle5
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.2 10 0.4 25 0.6 63 0.8 160 1 400 1.2 1000 1.6"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.3 10 0.6 25 0.8 63 1 160 1.2 400 1.5 1000 2"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 0.8 25 1 63 1.2 160 1.5 400 2 1000 2.5"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 1 25 1.2 63 1.5 160 2 400 2.5 1000 3"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 1.5 63 2 160 2.5 400 3 1000 4"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.4 10 0.6 25 1 63 1.2 160 1.5 400 2 1000 2.5"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 1 25 1.2 63 1.5 160 2 400 2.5 1000 4"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 1.2 25 1.5 63 2 160 2.5 400 4 1000 6"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 1.5 25 2 63 2.5 160 4 400 6 1000 10"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 2.5 63 4 160 6 400 10 1000 15"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0.6 10 1.2 25 2 63 2.5 160 4 400 6 1000 10"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 2 25 2.5 63 4 160 6 400 10 1000 15"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 2.5 25 4 63 6 160 10 400 15 1000 25"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 0 63 0 160 15 400 25 1000 40"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 0 63 0 160 25 400 40 1000 60"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 1.6 25 2.5 63 4 160 6 400 10 1000 15"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 2 25 4 63 6 160 10 400 15 1000 25"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 2.5 25 4 63 6 160 10 400 15 1000 25"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 0 63 0 160 15 400 25 1000 40"")    
    DATA_FILE APPEND LINES (""$result_table"", ""${autorun}3 6 0 10 0 25 0 63 0 160 25 400 40 1000 60"")       
    
    DATA_FILE READ LINE_FIELDS ( $result_table,$outsource,toleranzklasse)
    MACRO STRING SUBSTRING ( $toleranzklasse,2,2,kind_control )
    DATA_FILE READ LINE ( $results_path,$kind_control,avail_control )
    
ELSE
    MACRO STRING SUBSTRING ( $avail_control,2,2,kind_control )
    DATA_FILE READ LINE ( $results_path,$kind_control,avail_control )
ENDIF

# Herausfinden um welche Toleranzklasse es sich handelt und die Controls für diese Klasse laden
# SET avail_control ${toleranzklasse[1]
MACRO STRING SPLIT ( $avail_control,""."",avail_control )
SET nb_avail_control SIZE ( avail_control )

# Bei Toleranzklassen mit Winkelbemaßungen oder GD&T muss als Ersatzsollwert eine Zusatzabfrage erzeugt werden. Diese Abfrage wird jetzt festgelegt.
# Bei GD&T ist noch eine weitere Variable notwendig da es sonst bei dem schreiben der Toleranzwerte ein Fehler aufkommt
DECLARE add_nom
DECLARE add_nom_value
DECLARE existGDT 1

IF $kind_control == 3
    SET add_nom 1
ELSEIF  $kind_control == 4
    SET add_nom 1
ELSEIF  $kind_control == 5
    SET add_nom 2
    SET autorun ""N""
ELSEIF  $kind_control == 6
    SET add_nom 3
    SET autorun ""N""
    SET existGDT 2
ELSEIF  $kind_control == 7
    SET add_nom 4
    SET autorun ""N""
    SET existGDT 2
ELSEIF  $kind_control == 8
    SET add_nom 4
    SET autorun ""N""
    SET existGDT 2
ELSEIF  $kind_control == 9
    SET add_nom 5
    SET autorun ""N""
    SET existGDT 2
ELSEIF  $kind_control == 10
    SET add_nom 6
    SET autorun ""N""
ELSEIF  $kind_control == 11
    SET add_nom 7
    SET autorun ""N""
    SET existGDT 2
ELSEIF  $kind_control == 12
    SET add_nom 8
    SET autorun ""N""
    
ELSE 
ENDIF

# Die erzeugen Dateien wieder löschen
IF $DeveloperMode == 0
    SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${form_path}${_QUOTES}"" )
    SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${results_path}${_QUOTES}"" )
    SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${result_table}${_QUOTES}"" )
ELSE  
    Macro PAUSE ( """",$_TEMP_PATH  )
    TREEVIEW OBJECT VIEW POP
    MACRO END ( ""No Error"" )
ENDIF

# Abbruchedingung wenn Abbrechen oder X gedrückt wird
IF $toleranzklasse == ""Error""
    TREEVIEW OBJECT VIEW POP
    MACRO END (  )
ENDIF

# Zähle die Toleranzklassen - Wichtig für die spätere Zuordnung innerhalb der Schleifen
SET nb_tolklas SIZE ( toleranzklasse )

# Toleranzklassenwerte auslesen und in Variablen schreiben
DECLARE a
DECLARE b
DECLARE c
DECLARE d
DECLARE e
DECLARE f
DECLARE g
DECLARE h
DECLARE i
DECLARE j
DECLARE k
DECLARE l
DECLARE m
DECLARE n
DECLARE o
DECLARE p
DECLARE q
DECLARE r
DECLARE s
DECLARE t
DECLARE u
DECLARE v

SET a $toleranzklasse[2]
SET b $toleranzklasse[4]
SET c $toleranzklasse[6]
SET d $toleranzklasse[8]
SET e $toleranzklasse[10]
SET f $toleranzklasse[12]
SET g $toleranzklasse[14]
SET h $toleranzklasse[16]
SET i $toleranzklasse[18]
SET j $toleranzklasse[20]
SET k $toleranzklasse[22]
SET l $toleranzklasse[24]
SET m $toleranzklasse[26]
SET n $toleranzklasse[28]
SET o $toleranzklasse[30]
SET p $toleranzklasse[32]
SET q $toleranzklasse[34]
SET r $toleranzklasse[36]
SET s $toleranzklasse[38]
SET t $toleranzklasse[40]
SET u $toleranzklasse[42]

SET a[2] $toleranzklasse[3]
SET b[2] $toleranzklasse[5]
SET c[2] $toleranzklasse[7]
SET d[2] $toleranzklasse[9]
SET e[2] $toleranzklasse[11]
SET f[2] $toleranzklasse[13] 
SET g[2] $toleranzklasse[15]
SET h[2] $toleranzklasse[17]
SET i[2] $toleranzklasse[19]
SET j[2] $toleranzklasse[21]
SET k[2] $toleranzklasse[23]
SET l[2] $toleranzklasse[25]
SET m[2] $toleranzklasse[27]
SET n[2] $toleranzklasse[29]
SET o[2] $toleranzklasse[31]
SET p[2] $toleranzklasse[33]
SET q[2] $toleranzklasse[35]
SET r[2] $toleranzklasse[37]
SET s[2] $toleranzklasse[39]
SET t[2] $toleranzklasse[41]
SET u[2] $toleranzklasse[43]

SET a[3] EXPR ( $a[2] * -1 )
SET b[3] EXPR ( $b[2] * -1 )
SET c[3] EXPR ( $c[2] * -1 )
SET d[3] EXPR ( $d[2] * -1 )
SET e[3] EXPR ( $e[2] * -1 )
SET f[3] EXPR ( $f[2] * -1 )
SET g[3] EXPR ( $g[2] * -1 )
SET h[3] EXPR ( $h[2] * -1 )
SET i[3] EXPR ( $i[2] * -1 )
SET j[3] EXPR ( $j[2] * -1 )
SET k[3] EXPR ( $k[2] * -1 )
SET l[3] EXPR ( $l[2] * -1 )
SET m[3] EXPR ( $m[2] * -1 )
SET n[3] EXPR ( $n[2] * -1 )
SET o[3] EXPR ( $o[2] * -1 )
SET p[3] EXPR ( $p[2] * -1 )
SET q[3] EXPR ( $q[2] * -1 )
SET r[3] EXPR ( $r[2] * -1 )
SET s[3] EXPR ( $s[2] * -1 )
SET t[3] EXPR ( $t[2] * -1 )
SET u[3] EXPR ( $u[2] * -1 )

# Das aktuelle Limit liegt bei 21 Toleranzstufen. Sollten weniger vorliegen, wird in die hinterste Toleranzstufe der letzte Wert geschrieben.
IF $nb_tolklas < 43
    -- nb_tolklas
    SET u $toleranzklasse[${nb_tolklas}]
    ++ nb_tolklas
    SET u[2] $toleranzklasse[${nb_tolklas}]
    SET u[3] EXPR ( $u[2] * -1 )
ENDIF
# Limit für Toleranztabellen hinzugefügt. Sollwerte die größer sind als die Toleranztabellen vorgeben, erhalten die Toleranz +-0.0
-- nb_tolklas
SET v $toleranzklasse[${nb_tolklas}]
SET v[2] 0
SET v[3] 0

# Ausgewählte Objekte auslesen 
DECLARE name_feature
DECLARE name_cp
DECLARE name_gauge
DECLARE name_cm
DECLARE index_object
DECLARE index_cs_object

TREEVIEW FEATURE NAME SELECTED GET( name_feature,""On"",""On"")
TREEVIEW GAUGE NAME SELECTED GET ( name_gauge )
TREEVIEW CUSTOM_MEASUREMENT NAME SELECTED GET ( name_cm )
TREEVIEW COMPARISON_POINT NAME SELECTED GET ( name_cp )

#TREEVIEW OBJECT VIEW HIDE ( )
TREEVIEW FEATURE VIEW HIDE ALL
TREEVIEW CROSS_SECTION VIEW HIDE ALL
TREEVIEW COMPARISON_POINT VIEW HIDE ALL
TREEVIEW GAUGE VIEW HIDE ALL
TREEVIEW CUSTOM_MEASUREMENT VIEW HIDE ALL
TREEVIEW REFERENCE_TARGET VIEW HIDE ALL

DECLARE count_a 1
DECLARE count_b 1
DECLARE count_c 1
DECLARE count_d 0

# Beginne die Toleranzen zu schreiben
# Es starten die Merkmale
DECLARE nb_object
DECLARE nb_control
DECLARE name_control
DECLARE nom_control
DECLARE tpye_control
DECLARE name_sel_control
DECLARE check_sel_control ""0""
DECLARE check_add_nom_value ""0""
DECLARE autorun_sel_control
DECLARE control_row

# Wenn kein Merkmal ausgewählt ist hat die variable nb_objekt den Wert 1. Er muss dann auf 0 gesetzt werden
SET nb_object SIZE( name_feature )
IF $nb_object == 1
    TREEVIEW FEATURE INDEX GET ( $name_feature,index_object )
    MACRO GET_ERROR_STATUS ( Error )
    TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP INDEX GET ( $name_feature, index_cs_object, index_object )
    MACRO GET_ERROR_STATUS ( Error )
    IF $Error == ""Error""
        SET nb_object ""0""
        SET Error ""No Error""
    ENDIF
ENDIF
TREEVIEW OBJECT SELECT NONE

# Beginne mit den Merkmalen
# Ist überhaupt ein Merkmal augewählt
IF $count_a <= $nb_object
    # Nun jedes Merkmal einzeln auswählen und beginnen die Toleranzen in den Prüfmerkmalen zu schreiben
    WHILE $count_a <= $nb_object
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW FEATURE INDEX GET ( $name_feature[${count_a}],index_object )
        TREEVIEW FEATURE SELECT ($index_object,""On"")
        TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP INDEX GET ( $name_feature[${count_a}], index_cs_object, index_object )
        TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP SELECT ( $index_cs_object,$index_object,""On"")
        TREEVIEW OBJECT VIEW RESTORE (  )
        MEASURE CONTROL COUNT GET ( nb_control )
        MEASURE CONTROL NAME ALL GET ( name_control )
        
        # Beginne die HTA Datei zu schreiben und 
        DATA_FILE CREATE (""$form_path"", ""Unicode"", ""Yes"")
        DATA_FILE APPEND LINES (""$form_path"", ""<head>"")
        DATA_FILE APPEND LINES (""$form_path"", ""<style type=${_QUOTES}text/css${_QUOTES}>"")
        DATA_FILE APPEND LINES (""$form_path"", ""		body{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
        DATA_FILE APPEND LINES (""$form_path"", ""		table tr td{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
        DATA_FILE APPEND LINES (""$form_path"", ""		th{font-family: Arial, Helvetica, sans-serif; text-align:left; font-weight:bold; color:black; background-color: #F0F0F0; font-size:x-small}"")
        DATA_FILE APPEND LINES (""$form_path"", ""		th:hover{font-family: Arial, Helvetica, sans-serif; color:white; background-color: #F0F0F0; font-size:x-small}"")
        DATA_FILE APPEND LINES (""$form_path"", ""		.special {font-family: Arial, Helvetica, sans-serif; color:black; background-color: white; font-size:x-small}"")
        DATA_FILE APPEND LINES (""$form_path"", ""	</style>"")
        DATA_FILE APPEND LINES (""$form_path"", ""<title>Auswahl d. Prüfungen / ${MacroVer}</title>"")
        DATA_FILE APPEND LINES (""$form_path"", ""</head>"")
        DATA_FILE APPEND LINES (""$form_path"", ""<script language=${_QUOTES}VBScript${_QUOTES}>"")
        DATA_FILE APPEND LINES (""$form_path"", """")
        DATA_FILE APPEND LINES (""$form_path"", ""dim ResultsPath"")
        DATA_FILE APPEND LINES (""$form_path"", ""Sub Window_Onload"")
        DATA_FILE APPEND LINES (""$form_path"", ""On Error Resume Next"")
        DATA_FILE APPEND LINES (""$form_path"", """")
        DATA_FILE APPEND LINES (""$form_path"", ""'Retrieve arguments."")
        DATA_FILE APPEND LINES (""$form_path"", ""passVariable = Split(appHTA.commandLine, chr(34))"")
        DATA_FILE APPEND LINES (""$form_path"", ""ResultsPath = ${_QUOTES}${results_path}${_QUOTES}"")
        DATA_FILE APPEND LINES (""$form_path"", """")
        DATA_FILE APPEND LINES (""$form_path"", ""' Set window size and position"")
        DATA_FILE APPEND LINES (""$form_path"", ""Set x = document.getElementById(${_QUOTES}FullInterface${_QUOTES})"")
        DATA_FILE APPEND LINES (""$form_path"", ""Height = x.offsetHeight + 95"")
        DATA_FILE APPEND LINES (""$form_path"", ""Width = x.offsetWidth + 75"")
        DATA_FILE APPEND LINES (""$form_path"", ""intHorizontal = Screen.Width"")
        DATA_FILE APPEND LINES (""$form_path"", ""intVertical = Screen.Height"")
        DATA_FILE APPEND LINES (""$form_path"", ""intLeft = (intHorizontal - Width) / 2"")
        DATA_FILE APPEND LINES (""$form_path"", ""intTop = (intVertical - Height) / 2"")
        DATA_FILE APPEND LINES (""$form_path"", ""window.resizeTo Width,Height"")
        DATA_FILE APPEND LINES (""$form_path"", ""window.moveTo intLeft, intTop"")
        DATA_FILE APPEND LINES (""$form_path"", ""On Error GoTo 0"")
        DATA_FILE APPEND LINES (""$form_path"", """")
        DATA_FILE APPEND LINES (""$form_path"", ""'To manage the ${_QUOTES}X${_QUOTES} button"")
        DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ResultsPath"")
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName, True)"")
        DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
        DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"")
        DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
        DATA_FILE APPEND LINES (""$form_path"", """")    
        DATA_FILE APPEND LINES (""$form_path"", ""Sub RunScript"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Input = ${_QUOTES}${_QUOTES}"")  
        DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in checkbox"")  
        DATA_FILE APPEND LINES (""$form_path"", ""If objButton.Checked Then"")  
        DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input) > 0 then"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Input = Input & ${_QUOTES} ${_QUOTES} & objButton.Value"")  
        DATA_FILE APPEND LINES (""$form_path"", ""ELSE"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Input = objButton.Value"")  
        DATA_FILE APPEND LINES (""$form_path"", ""END IF"")  
        DATA_FILE APPEND LINES (""$form_path"", ""END IF"")    
        DATA_FILE APPEND LINES (""$form_path"", ""Next"")  
        DATA_FILE APPEND LINES (""$form_path"", """") 
        IF $add_nom != 1
            DATA_FILE APPEND LINES (""$form_path"", ""Input1 = ${_QUOTES}${_QUOTES}"") 
            DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in SelectValue"") 
            DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input1) > 0 then"") 
            DATA_FILE APPEND LINES (""$form_path"", ""Input1 = Input1 & ${_QUOTES} ${_QUOTES} & objButton.Value"") 
            DATA_FILE APPEND LINES (""$form_path"", ""ELSE"") 
            DATA_FILE APPEND LINES (""$form_path"", ""Input1  = objButton.Value"") 
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"") 
            DATA_FILE APPEND LINES (""$form_path"", ""Next"")
        ENDIF            
        DATA_FILE APPEND LINES (""$form_path"", """") 
        DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
        DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,true,-1)"")  
        DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input"") 
        DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input1"")         
        DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"") 
        DATA_FILE APPEND LINES (""$form_path"", ""'Close form"")    
        DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
        DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Sub CancelScript"")  
        DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
        DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
        DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,True,-1)"")  
        DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"") 
        DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"")    
        DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
        DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
        DATA_FILE APPEND LINES (""$form_path"", ""</script>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""<body scroll=${_QUOTES}auto${_QUOTES} scroll=${_QUOTES}auto${_QUOTES}>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""	<div id=${_QUOTES}FullInterface${_QUOTES} style=${_QUOTES}float: left;${_QUOTES}>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""		<table border= ${_QUOTES}0${_QUOTES}>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>Bitte die mit der gewählten Toleranz</th></tr>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>zu versehenden Prüfmerkmale auswählen</th></tr>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""			<tr></tr>"") 
        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/><select name=${_QUOTES}SelectValue${_QUOTES} style=${_QUOTES}display:none${_QUOTES}><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Prüfung</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Soll-Wert</td></tr>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
        
        # Nun jeden Control auslesen und die HTA Datei damit befüllen
        WHILE $count_b <= $nb_control
            SET nom_control 0
            MEASURE CONTROL NOMINAL GET ( $name_control[${count_b}],nom_control )
            Set nom_control STRING_DECIMAL ( $nom_control, 2 )
            # Prüfung, welchen Namen das Prüfmerkmal trägt. Nur Längenmerkmale sind zulässig
            WHILE $count_c <= $nb_avail_control
                IF $name_control[$count_b] == $avail_control[$count_c]
                    SET check_sel_control 1
                    SET count_c $nb_avail_control
                ENDIF
                ++ count_c  
                IF $check_sel_control == 1
                    # Schreibe das Prüfmerkmal in die HTA Datei#
                    IF $add_nom == 1
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</tr>"")   
                        SET autorun_sel_control[${count_d}] ${count_b}                   
                    ELSEIF $add_nom == 2
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 10</option><option value=${_QUOTES}49${_QUOTES} >über 10 bis 50</option><option value=${_QUOTES}110${_QUOTES} >über 50 bis 120</option><option value=${_QUOTES}390${_QUOTES} >über 120 bis 400</option><option value=${_QUOTES}410${_QUOTES} >über 400</option></select></td></tr>"")   
                        SET autorun_sel_control[${count_d}] ${count_b}
                    ELSEIF $add_nom == 3
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 10</option><option value=${_QUOTES}25${_QUOTES} >über 10 bis 30</option><option value=${_QUOTES}35${_QUOTES} >über 30 bis 100</option><option value=${_QUOTES}120${_QUOTES} >über 100 bis 300</option><option value=${_QUOTES}400${_QUOTES} >über 300 bis 1000</option><option value=${_QUOTES}1200${_QUOTES} >über 1000 bis 3000</option></select></td></tr>"")   
                        SET autorun_sel_control[${count_d}] ${count_b}
                    ELSEIF $add_nom == 4
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 100</option><option value=${_QUOTES}190${_QUOTES} >über 100 bis 300</option><option value=${_QUOTES}350${_QUOTES} >über 300 bis 1000</option><option value=${_QUOTES}1900${_QUOTES} >über 1000 bis 3000</option></td></tr>"") 
                        SET autorun_sel_control[${count_d}] ${count_b}
                    ELSEIF $add_nom == 5
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}1${_QUOTES} >alles gut</option></td></tr>"")   
                    ELSEIF $add_nom == 6
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 400</option><option value=${_QUOTES}549${_QUOTES} >über 400 bis 1000</option><option value=${_QUOTES}1510${_QUOTES} >über 1000</option></select></td></tr>"")   
                    ELSEIF $add_nom == 7
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 30</option><option value=${_QUOTES}50${_QUOTES} >über 30 bis 120</option><option value=${_QUOTES}200${_QUOTES} >über 120 bis 400</option><option value=${_QUOTES}500${_QUOTES} >über 400 bis 1000</option><option value=${_QUOTES}1500${_QUOTES} >über 1000 bis 2000</option><option value=${_QUOTES}2500${_QUOTES} >über 2000 bis 4000</option><option value=${_QUOTES}5000${_QUOTES} >über 4000 bis 8000</option><option value=${_QUOTES}9500${_QUOTES} >über 8000 bis 12000</option><option value=${_QUOTES}15000${_QUOTES} >über 12000 bis 16000</option><option value=${_QUOTES}17000${_QUOTES} >über 16000 bis 20000</option><option value=${_QUOTES}21000${_QUOTES} >über 20000</option></select></td></tr>"")   
                    ELSEIF $add_nom == 8
                        ++ count_d    
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}4${_QUOTES} >bis 6</option><option value=${_QUOTES}8${_QUOTES} >über 6 bis 10</option><option value=${_QUOTES}13${_QUOTES} >über 10 bis 25</option><option value=${_QUOTES}39${_QUOTES} >über 25 bis 63</option><option value=${_QUOTES}71${_QUOTES} >über 63 bis 160</option><option value=${_QUOTES}200${_QUOTES} >über 160 bis 400</option><option value=${_QUOTES}410${_QUOTES} >über 400 bis 1000</option><option value=${_QUOTES}1140${_QUOTES} >über 1000 bis 2500</option></select></td></tr>"")   
                        SET autorun_sel_control[${count_d}] ${count_b}
                    ELSE
                    ENDIF                 
                    SET control_row[${count_b}] ${count_d}
                ENDIF
            ENDWHILE     
            SET count_c 1                
            SET check_sel_control 0                
            ++ count_b
        ENDWHILE
        # Schreibe die HTA Datei fertig
        DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES} class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Anwenden${_QUOTES} name=${_QUOTES}ok_button${_QUOTES} onclick=${_QUOTES}RunScript${_QUOTES} style=${_QUOTES}Background-Color: LimeGreen; width: 150px${_QUOTES}></td>"")       
        DATA_FILE APPEND LINES (""$form_path"", ""			<td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}right${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES}class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Abbrechen${_QUOTES} name=${_QUOTES}cancel_button${_QUOTES} onclick=${_QUOTES}CancelScript${_QUOTES} style=${_QUOTES}Background-Color: OrangeRed; width: 150px${_QUOTES}></td></tr>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""		</table>"")
        DATA_FILE APPEND LINES (""$form_path"", ""	</div>"")  
        DATA_FILE APPEND LINES (""$form_path"", ""</body>"")
        
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bearbeite die Toleranzen von $name_feature[${count_a}]"", ""Merkmal ${count_a} von $nb_object."" )
        
        # Ab V5, diese Abfragemaske wird überbrückt, wenn der $autorun gleich J ist
        IF $autorun == ""N""   
            # Und nun die HTA Datei ausführen
            SYSTEM COMMAND EXEC (""On"", ""${_QUOTES}${form_path}${_QUOTES}"")  
            # Das Ergebnis der HTA Auswahl auslesen
            DATA_FILE READ LINE_FIELDS ( $results_path,1,check_sel_control )
        ELSE
            SET check_sel_control $autorun_sel_control
        ENDIF
        
        SET nb_control SIZE (check_sel_control)
        SET count_b 1
        SET count_d 1
        
        # Sollte eine Winkelmaß oder GD&T Prüfung vorliegen, muss der Nennmaßbereich als Nominalwert festgelegt werden
        IF $add_nom == 2
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSEIF $add_nom == 3
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSEIF $add_nom == 4
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSEIF $add_nom == 5
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSEIF $add_nom == 6
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSEIF $add_nom == 7
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSEIF $add_nom == 8
            DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
        ELSE
        ENDIF
        
        # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
        IF $check_sel_control == ""Error""
            SET count_d 2
        ENDIF
        
        # Die erzeugen Dateien wieder löschen
        SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${results_path}${_QUOTES}"" )
        SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${form_path}${_QUOTES}"" )
        
        # gleiches gilt, wenn nicht's ausgewählt wird
        IF $check_sel_control == ""0""
            SET count_d 2
        ENDIF            
        
        # Bei dem Schritt über die HTA Datei geht bei Prüfnamen mit mehreren Worten die Arrayaufschlüsselung verloren. Über die vorherige Zählung wird diese wieder hergestellt
        WHILE $count_b <= $nb_control
            IF $add_nom == 1
                SET count_c $check_sel_control[${count_b}]
                Set name_sel_control[${count_b}] $name_control[${count_c}]
                ++ count_b
            ELSE
                SET count_c $check_sel_control[${count_b}] 
                SET name_sel_control[${count_b}] $name_control[${count_c}]
                SET count_c $control_row[${count_c}]
                SET check_add_nom_value[${count_b}] $add_nom_value[${count_c}]
                ++ count_b
                
            ENDIF           
        ENDWHILE
        SET count_b 1
        SET count_c 1
        
        # Und nun in die ausgewählten Prüfmerkmale die Toleranzen schreiben
        IF $count_d == 1
            WHILE $count_b <= $nb_control
                
                If $add_nom == 1
                    MEASURE CONTROL NOMINAL GET ( $name_sel_control[${count_b}],nom_control )
                    MACRO GET_ERROR_STATUS ( Error )
                    IF $Error == ""Error""
                        Set nom_control 0
                        SET Error ""No Error""
                    ENDIF
                    
                ELSE
                    SET nom_control $check_add_nom_value[${count_b}]
                ENDIF
                
                # Der Stufenabgleich geht nur mit positiven Nominalwerten. Wenn über die HTA Maske ein Nemmmaßbereich definiert wird, kommt dieser als String rein. Die ""EXPR * 1"" macht daraus einen Integer
                IF $nom_control < 0
                    SET nom_control EXPR ( $nom_control * -1 )
                ELSE
                    SET nom_control EXPR ( $nom_control * 1 )                
                ENDIF
                
                # Und jetzt der Resultat! Hier ist der Toleranzwert
                IF $nom_control <= 0
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], ""0"", , , ""0"", )
                ELSEIF $nom_control <= $a[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2], , , $a[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $b[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2], , , $b[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $c[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2], , , $c[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2], , , , )
                    ENDIF  
                ELSEIF $nom_control <= $d[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2], , , $d[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $e[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2], , , $e[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $f[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2], , , $f[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $g[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2], , , $g[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $h[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2], , , $h[3], )
                    ELSE   
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2], , , , )
                    ENDIF
                ELSEIF $nom_control <= $i[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2], , , $i[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2], , , , )                       
                    ENDIF
                ELSEIF $nom_control <= $j[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2], , , $j[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2], , , , )                      
                    ENDIF
                ELSEIF $nom_control <= $k[1]
                    IF $existGDT == 1
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2], , , $k[3], )
                    ELSE
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2], , , , )    
                    ENDIF                        
                ELSEIF $nom_control <= $l[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $l[2], , , $l[3], )
                ELSEIF $nom_control <= $m[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $m[2], , , $m[3], )
                ELSEIF $nom_control <= $n[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $n[2], , , $n[3], )
                ELSEIF $nom_control <= $o[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $o[2], , , $o[3], )
                ELSEIF $nom_control <= $p[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $p[2], , , $p[3], )
                ELSEIF $nom_control <= $q[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $q[2], , , $q[3], )
                ELSEIF $nom_control <= $r[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $r[2], , , $r[3], )
                ELSEIF $nom_control <= $s[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $s[2], , , $s[3], )
                ELSEIF $nom_control <= $t[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $t[2], , , $t[3], )
                ELSEIF $nom_control <= $u[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $u[2], , , $u[3], )
                ELSEIF $nom_control > $v[1]
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $v[2], , , $v[3], )
                ELSE
                ENDIF
                ++ count_b
            ENDWHILE
        ENDIF
        ++ count_a  
        SET count_b 1
        SET count_c 1  
        SET count_d 0                    
        SET check_sel_control 0   
        SET index_cs_object 0 
        SET autorun_sel_control 0
        TREEVIEW OBJECT VIEW HIDE ( )       
    ENDWHILE  
    MACRO GUIDING_INSTRUCTIONS ( ""On"",""Fertig"",""mit den Merkmalen"",,""Off"")
    MACRO SLEEP ( 2400 )
    MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
ENDIF

# Und jetzt geht es weiter mit den Schiebern. Schieber werden NUR beschrieben, wenn die Variable ""add_nom == 1"" ist, da hier nur Längenmaße vorhanden sind
IF $add_nom == 1
    
    SET count_a 1
    SET count_b 1
    SET count_c 1
    SET count_d 0
    
    # Wenn kein Merkmal ausgewählt ist hat die variable nb_objekt den Wert 1. Er muss dann auf 0 gesetzt werden
    SET nb_object SIZE( name_gauge )
    IF $nb_object == 1
        TREEVIEW GAUGE CALIPER INDEX GET ( $name_gauge,index_object )
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            SET nb_object 0
            SET Error ""No Error""
        ENDIF
    ENDIF
    TREEVIEW OBJECT SELECT NONE
    
    # Beginne mit den Schiebern
    # Ist überhaupt ein Schieber augewählt
    IF $count_a <= $nb_object
        # Nun jeden Schieber einzeln auswählen und beginnen die Toleranzen in den Prüfmerkmalen zu schreiben
        WHILE $count_a <= $nb_object
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW GAUGE CALIPER INDEX GET ( $name_gauge[${count_a}],index_object )
            TREEVIEW GAUGE CALIPER SELECT ($index_object,""On"")
            TREEVIEW OBJECT VIEW RESTORE (  )
            MEASURE CONTROL COUNT GET ( nb_control )
            MEASURE CONTROL NAME ALL GET ( name_control )
            
            # Beginne die HTA Datei zu schreiben und 
            DATA_FILE CREATE (""$form_path"", ""Unicode"", ""Yes"")
            DATA_FILE APPEND LINES (""$form_path"", ""<head>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<style type=${_QUOTES}text/css${_QUOTES}>"")
            DATA_FILE APPEND LINES (""$form_path"", ""		body{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		table tr td{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		th{font-family: Arial, Helvetica, sans-serif; text-align:left; font-weight:bold; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		th:hover{font-family: Arial, Helvetica, sans-serif; color:white; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		.special {font-family: Arial, Helvetica, sans-serif; color:black; background-color: white; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""	</style>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<title>Auswahl d. Prüfungen / ${MacroVer}</title>"")
            DATA_FILE APPEND LINES (""$form_path"", ""</head>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<script language=${_QUOTES}VBScript${_QUOTES}>"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""dim ResultsPath"")
            DATA_FILE APPEND LINES (""$form_path"", ""Sub Window_Onload"")
            DATA_FILE APPEND LINES (""$form_path"", ""On Error Resume Next"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""'Retrieve arguments."")
            DATA_FILE APPEND LINES (""$form_path"", ""passVariable = Split(appHTA.commandLine, chr(34))"")
            DATA_FILE APPEND LINES (""$form_path"", ""ResultsPath = ${_QUOTES}${results_path}${_QUOTES}"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""' Set window size and position"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set x = document.getElementById(${_QUOTES}FullInterface${_QUOTES})"")
            DATA_FILE APPEND LINES (""$form_path"", ""Height = x.offsetHeight + 95"")
            DATA_FILE APPEND LINES (""$form_path"", ""Width = x.offsetWidth + 75"")
            DATA_FILE APPEND LINES (""$form_path"", ""intHorizontal = Screen.Width"")
            DATA_FILE APPEND LINES (""$form_path"", ""intVertical = Screen.Height"")
            DATA_FILE APPEND LINES (""$form_path"", ""intLeft = (intHorizontal - Width) / 2"")
            DATA_FILE APPEND LINES (""$form_path"", ""intTop = (intVertical - Height) / 2"")
            DATA_FILE APPEND LINES (""$form_path"", ""window.resizeTo Width,Height"")
            DATA_FILE APPEND LINES (""$form_path"", ""window.moveTo intLeft, intTop"")
            DATA_FILE APPEND LINES (""$form_path"", ""On Error GoTo 0"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""'To manage the ${_QUOTES}X${_QUOTES} button"")
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ResultsPath"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName, True)"")
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"")
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
            DATA_FILE APPEND LINES (""$form_path"", """")    
            DATA_FILE APPEND LINES (""$form_path"", ""Sub RunScript"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = ${_QUOTES}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in checkbox"")  
            DATA_FILE APPEND LINES (""$form_path"", ""If objButton.Checked Then"")  
            DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input) > 0 then"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = Input & ${_QUOTES} ${_QUOTES} & objButton.Value"")  
            DATA_FILE APPEND LINES (""$form_path"", ""ELSE"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = objButton.Value"")  
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"")  
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Next"")  
            DATA_FILE APPEND LINES (""$form_path"", """") 
            DATA_FILE APPEND LINES (""$form_path"", """") 
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,true,-1)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input"") 
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input1"")         
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"") 
            DATA_FILE APPEND LINES (""$form_path"", ""'Close form"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Sub CancelScript"")  
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,True,-1)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"") 
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
            DATA_FILE APPEND LINES (""$form_path"", ""</script>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""<body scroll=${_QUOTES}auto${_QUOTES} scroll=${_QUOTES}auto${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""	<div id=${_QUOTES}FullInterface${_QUOTES} style=${_QUOTES}float: left;${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""		<table border= ${_QUOTES}0${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>Bitte die mit der ISO Toleranz</th></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>zu versehenden Prüfmerkmale auswählen</th></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr></tr>"") 
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Prüfung</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Soll-Wert</td></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
            
            # Nun jeden Control auslesen und die HTA Datei damit befüllen
            WHILE $count_b <= $nb_control
                SET nom_control 0
                MEASURE CONTROL NOMINAL GET ( $name_control[${count_b}],nom_control )
                Set nom_control STRING_DECIMAL ( $nom_control, 2 )
                # Prüfung, welchen Namen das Prüfmerkmal trägt. Nur Längenmerkmale sind zulässig
                WHILE $count_c <= $nb_avail_control
                    IF $name_control[$count_b] == $avail_control[$count_c]
                        SET check_sel_control 1                       
                        SET count_c $nb_avail_control
                    ENDIF
                    ++ count_c  
                    IF $check_sel_control == 1
                        # Schreibe das Prüfmerkmal in die HTA Datei#
                        ++ count_d
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</tr>"")   
                        SET autorun_sel_control[${count_d}] ${count_b}
                    ENDIF
                ENDWHILE     
                SET count_c 1                
                SET check_sel_control 0               
                ++ count_b
            ENDWHILE
            # Schreibe die HTA Datei fertig
            DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES} class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Anwenden${_QUOTES} name=${_QUOTES}ok_button${_QUOTES} onclick=${_QUOTES}RunScript${_QUOTES} style=${_QUOTES}Background-Color: LimeGreen; width: 150px${_QUOTES}></td>"")       
            DATA_FILE APPEND LINES (""$form_path"", ""			<td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}right${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES}class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Abbrechen${_QUOTES} name=${_QUOTES}cancel_button${_QUOTES} onclick=${_QUOTES}CancelScript${_QUOTES} style=${_QUOTES}Background-Color: OrangeRed; width: 150px${_QUOTES}></td></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""		</table>"")
            DATA_FILE APPEND LINES (""$form_path"", ""	</div>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""</body>"")
            
            MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bearbeite die Toleranzen von $name_gauge[${count_a}]"", ""Merkmal ${count_a} von $nb_object."" )
            
            # Ab V5, diese Abfragemaske wird überbrückt, wenn der $autorun gleich J ist
            IF $autorun == ""N""   
                # Und nun die HTA Datei ausführen
                SYSTEM COMMAND EXEC (""On"", ""${_QUOTES}${form_path}${_QUOTES}"")  
                # Das Ergebnis der HTA Auswahl auslesen
                DATA_FILE READ LINE_FIELDS ( $results_path,1,check_sel_control )
            ELSE
                SET check_sel_control $autorun_sel_control
            ENDIF
            
            SET nb_control SIZE (check_sel_control)
            SET count_b 1
            SET count_d 1
            
            # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
            IF $check_sel_control == ""Error""
                SET count_d 2
            ENDIF
            
            # Die erzeugen Dateien wieder löschen
            SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${results_path}${_QUOTES}"" )
            SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${form_path}${_QUOTES}"" )
            
            # gleiches gilt, wenn nicht's ausgewählt wird
            IF $check_sel_control == 0
                SET count_d 2
            ENDIF            
            
            # Bei dem Schritt über die HTA Datei geht bei Prüfnamen mit mehreren Worten die Arrayaufschlüsselung verloren. Über die vorherige Zählung wird diese wieder hergestellt
            WHILE $count_b <= $nb_control
                SET count_c $check_sel_control[${count_b}]
                Set name_sel_control[${count_b}] $name_control[${count_c}]
                ++ count_b
            ENDWHILE
            
            SET count_b 1
            SET count_c 1
            
            # Und nun in die ausgewählten Prüfmerkmale die Toleranzen schreiben
            
            WHILE $count_b <= $nb_control
                IF $count_d == 1
                    MEASURE CONTROL NOMINAL GET ( $name_sel_control[${count_b}],nom_control )
                    MACRO GET_ERROR_STATUS ( Error )
                    IF $Error == ""Error""
                        Set nom_control 0
                        SET Error ""No Error""
                    ENDIF
                    
                    # Der Stufenabgleich geht nur mit positiven Nominalwerten. 
                    IF $nom_control < 0
                        SET nom_control EXPR ( $nom_control * -1 )
                    ENDIF
                    
                    # Und jetzt der Resultat! Hier ist der Toleranzwert
                    IF $nom_control <= 0
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], 0,0 ,0 , 0, )
                    ELSEIF $nom_control <= $a[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2],$a[2] ,$a[3] , $a[3], )
                    ELSEIF $nom_control <= $b[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2],$b[2] ,$b[3] , $b[3], )
                    ELSEIF $nom_control <= $c[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2],$c[2] ,$c[3] , $c[3], )
                    ELSEIF $nom_control <= $d[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2],$d[2] ,$d[3] , $d[3], )
                    ELSEIF $nom_control <= $e[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2],$e[2] ,$e[3] , $e[3], )
                    ELSEIF $nom_control <= $f[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2],$f[2] ,$f[3] , $f[3], )
                    ELSEIF $nom_control <= $g[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2],$g[2] ,$g[3] , $g[3], )
                    ELSEIF $nom_control <= $h[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2],$h[2] ,$h[3] , $h[3], )
                    ELSEIF $nom_control <= $i[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2],$i[2] ,$i[3] , $i[3], )
                    ELSEIF $nom_control <= $j[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2],$j[2] ,$j[3] , $j[3], )
                    ELSEIF $nom_control <= $k[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2],$k[2] ,$k[3] , $k[3], )
                    ELSEIF $nom_control <= $l[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $l[2],$l[2] ,$l[3] , $l[3], )
                    ELSEIF $nom_control <= $m[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $m[2],$m[2] ,$m[3] , $m[3], )
                    ELSEIF $nom_control <= $n[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $n[2], $n[2], $n[3], $n[3], )
                    ELSEIF $nom_control <= $o[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $o[2],$o[2] ,$o[3] , $o[3], )
                    ELSEIF $nom_control <= $p[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $p[2],$p[2] ,$p[3] , $p[3], )
                    ELSEIF $nom_control <= $q[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $q[2],$q[2] ,$q[3] , $q[3], )
                    ELSEIF $nom_control <= $r[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $r[2],$r[2] ,$r[3] , $r[3], )
                    ELSEIF $nom_control <= $s[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $s[2],$s[2] ,$s[3] , $s[3], )
                    ELSEIF $nom_control <= $t[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $t[2],$t[2] , $t[3], $t[3], )
                    ELSEIF $nom_control <= $u[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $u[2],$u[2] , $u[3], $u[3], )
                    ELSEIF $nom_control > $v[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $v[2], , , $v[3], )
                    ELSE
                    ENDIF
                ENDIF
                ++ count_b
            ENDWHILE
            ++ count_a  
            SET count_b 1  
            SET count_c 1  
            SET count_d 0                        
            SET check_sel_control 0  
            SET index_cs_object 0   
            SET autorun_sel_control 0
            TREEVIEW OBJECT VIEW HIDE (  ) 
        ENDWHILE
        
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Fertig"",""mit den Schiebern"",,""Off"")
        MACRO SLEEP ( 2400 )
        MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
    ENDIF
    
ENDIF

# Und jetzt geht es weiter mit den Vergleichspunkten. vergleichspunkte werden NUR beschrieben, wenn die Variable ""add_nom == 1"" ist, da hier nur Längenmaße vorhanden sind
IF $add_nom == 1
    
    SET count_a 1
    SET count_b 1
    SET count_c 1
    SET count_d 0
    
    # Wenn kein Merkmal ausgewählt ist hat die variable nb_objekt den Wert 1. Er muss dann auf 0 gesetzt werden
    SET nb_object SIZE( name_cp )
    IF $nb_object == 1
        TREEVIEW COMPARISON_POINT INDEX GET ( $name_cp,index_object )
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            SET nb_object 0
            SET Error ""No Error""
        ENDIF
    ENDIF
    
    DECLARE count_b 1
    DECLARE count_c 1
    TREEVIEW OBJECT SELECT NONE
    
    # Beginne mit den Vergleichspunkten
    # Ist überhaupt ein Vergleichspunkt augewählt
    IF $count_a <= $nb_object
        # Nun jeden Vergleichspunkt einzeln auswählen und beginnen die Toleranzen in den Prüfmerkmalen zu schreiben
        WHILE $count_a <= $nb_object
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW COMPARISON_POINT INDEX GET ( $name_cp[${count_a}],index_object )
            TREEVIEW COMPARISON_POINT SELECT ($index_object,""On"")
            TREEVIEW OBJECT VIEW RESTORE (  )
            MEASURE CONTROL COUNT GET ( nb_control )
            MEASURE CONTROL NAME ALL GET ( name_control )
            
            # Beginne die HTA Datei zu schreiben und 
            DATA_FILE CREATE (""$form_path"", ""Unicode"", ""Yes"")
            DATA_FILE APPEND LINES (""$form_path"", ""<head>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<style type=${_QUOTES}text/css${_QUOTES}>"")
            DATA_FILE APPEND LINES (""$form_path"", ""		body{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		table tr td{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		th{font-family: Arial, Helvetica, sans-serif; text-align:left; font-weight:bold; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		th:hover{font-family: Arial, Helvetica, sans-serif; color:white; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		.special {font-family: Arial, Helvetica, sans-serif; color:black; background-color: white; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""	</style>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<title>Auswahl d. Prüfungen / ${MacroVer}</title>"")
            DATA_FILE APPEND LINES (""$form_path"", ""</head>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<script language=${_QUOTES}VBScript${_QUOTES}>"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""dim ResultsPath"")
            DATA_FILE APPEND LINES (""$form_path"", ""Sub Window_Onload"")
            DATA_FILE APPEND LINES (""$form_path"", ""On Error Resume Next"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""'Retrieve arguments."")
            DATA_FILE APPEND LINES (""$form_path"", ""passVariable = Split(appHTA.commandLine, chr(34))"")
            DATA_FILE APPEND LINES (""$form_path"", ""ResultsPath = ${_QUOTES}${results_path}${_QUOTES}"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""' Set window size and position"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set x = document.getElementById(${_QUOTES}FullInterface${_QUOTES})"")
            DATA_FILE APPEND LINES (""$form_path"", ""Height = x.offsetHeight + 95"")
            DATA_FILE APPEND LINES (""$form_path"", ""Width = x.offsetWidth + 75"")
            DATA_FILE APPEND LINES (""$form_path"", ""intHorizontal = Screen.Width"")
            DATA_FILE APPEND LINES (""$form_path"", ""intVertical = Screen.Height"")
            DATA_FILE APPEND LINES (""$form_path"", ""intLeft = (intHorizontal - Width) / 2"")
            DATA_FILE APPEND LINES (""$form_path"", ""intTop = (intVertical - Height) / 2"")
            DATA_FILE APPEND LINES (""$form_path"", ""window.resizeTo Width,Height"")
            DATA_FILE APPEND LINES (""$form_path"", ""window.moveTo intLeft, intTop"")
            DATA_FILE APPEND LINES (""$form_path"", ""On Error GoTo 0"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""'To manage the ${_QUOTES}X${_QUOTES} button"")
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ResultsPath"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName, True)"")
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"")
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
            DATA_FILE APPEND LINES (""$form_path"", """")    
            DATA_FILE APPEND LINES (""$form_path"", ""Sub RunScript"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = ${_QUOTES}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in checkbox"")  
            DATA_FILE APPEND LINES (""$form_path"", ""If objButton.Checked Then"")  
            DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input) > 0 then"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = Input & ${_QUOTES} ${_QUOTES} & objButton.Value"")  
            DATA_FILE APPEND LINES (""$form_path"", ""ELSE"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = objButton.Value"")  
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"")  
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Next"")  
            DATA_FILE APPEND LINES (""$form_path"", """") 
            DATA_FILE APPEND LINES (""$form_path"", """") 
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,true,-1)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input"") 
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input1"")         
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"") 
            DATA_FILE APPEND LINES (""$form_path"", ""'Close form"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Sub CancelScript"")  
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,True,-1)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"") 
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
            DATA_FILE APPEND LINES (""$form_path"", ""</script>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""<body scroll=${_QUOTES}auto${_QUOTES} scroll=${_QUOTES}auto${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""	<div id=${_QUOTES}FullInterface${_QUOTES} style=${_QUOTES}float: left;${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""		<table border= ${_QUOTES}0${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>Bitte die mit der ISO Toleranz</th></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>zu versehenden Prüfmerkmale auswählen</th></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr></tr>"") 
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Prüfung</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Soll-Wert</td></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
            
            # Nun jeden Control auslesen und die HTA Datei damit befüllen
            WHILE $count_b <= $nb_control
                SET nom_control 0
                MEASURE CONTROL NOMINAL GET ( $name_control[${count_b}],nom_control )
                Set nom_control STRING_DECIMAL ( $nom_control, 2 )
                # Prüfung, welchen Namen das Prüfmerkmal trägt. 
                WHILE $count_c <= $nb_avail_control
                    IF $name_control[$count_b] == $avail_control[$count_c]
                        SET check_sel_control 1
                        SET count_c $nb_avail_control
                    ENDIF
                    ++ count_c  
                    IF $check_sel_control == 1
                        # Schreibe das Prüfmerkmal in die HTA Datei#
                        ++ count_d
                        DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</tr>"")   
                        SET autorun_sel_control[${count_d}] ${count_b}
                    ENDIF
                ENDWHILE     
                SET count_c 1              
                SET check_sel_control 0              
                ++ count_b
            ENDWHILE
            # Schreibe die HTA Datei fertig
            DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES} class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Anwenden${_QUOTES} name=${_QUOTES}ok_button${_QUOTES} onclick=${_QUOTES}RunScript${_QUOTES} style=${_QUOTES}Background-Color: LimeGreen; width: 150px${_QUOTES}></td>"")       
            DATA_FILE APPEND LINES (""$form_path"", ""			<td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}right${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES}class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Abbrechen${_QUOTES} name=${_QUOTES}cancel_button${_QUOTES} onclick=${_QUOTES}CancelScript${_QUOTES} style=${_QUOTES}Background-Color: OrangeRed; width: 150px${_QUOTES}></td></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""		</table>"")
            DATA_FILE APPEND LINES (""$form_path"", ""	</div>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""</body>"")
            
            MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bearbeite die Toleranzen von $name_cp[${count_a}]"", ""Merkmal ${count_a} von $nb_object."" )
            
            # Ab V5, diese Abfragemaske wird überbrückt, wenn der $autorun gleich J ist
            IF $autorun == ""N""   
                # Und nun die HTA Datei ausführen
                SYSTEM COMMAND EXEC (""On"", ""${_QUOTES}${form_path}${_QUOTES}"")  
                # Das Ergebnis der HTA Auswahl auslesen
                DATA_FILE READ LINE_FIELDS ( $results_path,1,check_sel_control )
            ELSE
                SET check_sel_control $autorun_sel_control
            ENDIF
            
            SET nb_control SIZE (check_sel_control)
            SET count_b 1
            SET count_d 1
            
            
            # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
            IF $check_sel_control == ""Error""
                SET count_d 2
            ENDIF
            
            # Die erzeugen Dateien wieder löschen
            SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${results_path}${_QUOTES}"" )
            SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${form_path}${_QUOTES}"" )
            
            # gleiches gilt, wenn nicht's ausgewählt wird
            IF $check_sel_control == ""0""
                SET count_d 2
            ENDIF         
            
            # Bei dem Schritt über die HTA Datei geht bei Prüfnamen mit mehreren Worten die Arrayaufschlüsselung verloren. Über die vorherige Zählung wird diese wieder hergestellt
            WHILE $count_b <= $nb_control
                SET count_c $check_sel_control[${count_b}]
                Set name_sel_control[${count_b}] $name_control[${count_c}]
                ++ count_b
            ENDWHILE
            
            SET count_b 1
            SET count_c 1
            
            # Und nun in die ausgewählten Prüfmerkmale die Toleranzen schreiben
            IF $count_d == 1
                WHILE $count_b <= $nb_control
                    
                    MEASURE CONTROL NOMINAL GET ( $name_sel_control[${count_b}],nom_control )
                    MACRO GET_ERROR_STATUS ( Error )
                    IF $Error == ""Error""
                        Set nom_control 0
                        SET Error ""No Error""
                    ENDIF
                    
                    # Der Stufenabgleich geht nur mit positiven Nominalwerten. 
                    IF $nom_control < 0
                        SET nom_control EXPR ( $nom_control * -1 )
                    ENDIF
                    
                    # Und jetzt der Resultat! Hier ist der Toleranzwert
                    IF $nom_control <= 0
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], ""0"",""0"" ,""0"" , ""0"", )
                    ELSEIF $nom_control <= $a[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2],$a[2] ,$a[3] , $a[3], )
                    ELSEIF $nom_control <= $b[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2],$b[2] ,$b[3] , $b[3], )
                    ELSEIF $nom_control <= $c[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2],$c[2] ,$c[3] , $c[3], )
                    ELSEIF $nom_control <= $d[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2],$d[2] ,$d[3] , $d[3], )
                    ELSEIF $nom_control <= $e[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2],$e[2] ,$e[3] , $e[3], )
                    ELSEIF $nom_control <= $f[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2],$f[2] ,$f[3] , $f[3], )
                    ELSEIF $nom_control <= $g[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2],$g[2] ,$g[3] , $g[3], )
                    ELSEIF $nom_control <= $h[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2],$h[2] ,$h[3] , $h[3], )
                    ELSEIF $nom_control <= $i[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2],$i[2] ,$i[3] , $i[3], )
                    ELSEIF $nom_control <= $j[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2],$j[2] ,$j[3] , $j[3], )
                    ELSEIF $nom_control <= $k[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2],$k[2] ,$k[3] , $k[3], )
                    ELSEIF $nom_control <= $l[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $l[2],$l[2] ,$l[3] , $l[3], )
                    ELSEIF $nom_control <= $m[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $m[2],$m[2] ,$m[3] , $m[3], )
                    ELSEIF $nom_control <= $n[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $n[2], $n[2], $n[3], $n[3], )
                    ELSEIF $nom_control <= $o[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $o[2],$o[2] ,$o[3] , $o[3], )
                    ELSEIF $nom_control <= $p[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $p[2],$p[2] ,$p[3] , $p[3], )
                    ELSEIF $nom_control <= $q[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $q[2],$q[2] ,$q[3] , $q[3], )
                    ELSEIF $nom_control <= $r[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $r[2],$r[2] ,$r[3] , $r[3], )
                    ELSEIF $nom_control <= $s[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $s[2],$s[2] ,$s[3] , $s[3], )
                    ELSEIF $nom_control <= $t[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $t[2],$t[2] , $t[3], $t[3], )
                    ELSEIF $nom_control <= $u[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $u[2],$u[2] , $u[3], $u[3], )
                    ELSEIF $nom_control > $v[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $v[2], , , $v[3], )
                    ELSE
                    ENDIF
                    ++ count_b
                ENDWHILE
            ENDIF
            ++ count_a  
            SET count_b 1
            SET count_c 1 
            SET count_d 0            
            SET check_sel_control 0  
            SET index_cs_object 0
            SET autorun_sel_control 0
            TREEVIEW OBJECT VIEW HIDE (  )
        ENDWHILE
        
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Fertig"",""mit den Vergleichspunkten"",,""Off"")
        MACRO SLEEP ( 2400 )
        MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
    ENDIF
    
ENDIF

# Zum Schluss kommen die Benutzerdefinierten Messungen. BMs werden NUR beschrieben, wenn die Variable ""add_nom == 1"" ist, da hier nur Längenmaße vorhanden sind
IF $add_nom == 1
    
    SET count_a 1
    SET count_b 1
    SET count_c 1
    SET count_d 0
    
    # Wenn kein Merkmal ausgewählt ist hat die variable nb_objekt den Wert 1. Er muss dann auf 0 gesetzt werden
    SET nb_object SIZE( name_cm )
    IF $nb_object == 1
        TREEVIEW CUSTOM_MEASUREMENT INDEX GET ( $name_cm,index_object )
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            SET nb_object 0
            SET Error ""No Error""
        ENDIF
    ENDIF
    
    DECLARE count_b 1
    DECLARE count_c 1
    TREEVIEW OBJECT SELECT NONE
    
    # Beginne mit den BMs
    # Ist überhaupt eine BM augewählt
    IF $count_a <= $nb_object
        # Nun jedes Merkmal einzeln auswählen und beginnen die Toleranzen in den Prüfmerkmalen zu schreiben
        WHILE $count_a <= $nb_object
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW CUSTOM_MEASUREMENT INDEX GET ( $name_cm[${count_a}],index_object )
            TREEVIEW CUSTOM_MEASUREMENT SELECT ($index_object,""On"")
            TREEVIEW OBJECT VIEW RESTORE (  )
            MEASURE CONTROL COUNT GET ( nb_control )
            MEASURE CONTROL NAME ALL GET ( name_control )
            
            # Beginne die HTA Datei zu schreiben und 
            DATA_FILE CREATE (""$form_path"", ""Unicode"", ""Yes"")
            DATA_FILE APPEND LINES (""$form_path"", ""<head>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<style type=${_QUOTES}text/css${_QUOTES}>"")
            DATA_FILE APPEND LINES (""$form_path"", ""		body{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		table tr td{font-family: Arial, Helvetica, sans-serif; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		th{font-family: Arial, Helvetica, sans-serif; text-align:left; font-weight:bold; color:black; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		th:hover{font-family: Arial, Helvetica, sans-serif; color:white; background-color: #F0F0F0; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""		.special {font-family: Arial, Helvetica, sans-serif; color:black; background-color: white; font-size:x-small}"")
            DATA_FILE APPEND LINES (""$form_path"", ""	</style>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<title>Auswahl d. Prüfungen / ${MacroVer}</title>"")
            DATA_FILE APPEND LINES (""$form_path"", ""</head>"")
            DATA_FILE APPEND LINES (""$form_path"", ""<script language=${_QUOTES}VBScript${_QUOTES}>"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""dim ResultsPath"")
            DATA_FILE APPEND LINES (""$form_path"", ""Sub Window_Onload"")
            DATA_FILE APPEND LINES (""$form_path"", ""On Error Resume Next"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""'Retrieve arguments."")
            DATA_FILE APPEND LINES (""$form_path"", ""passVariable = Split(appHTA.commandLine, chr(34))"")
            DATA_FILE APPEND LINES (""$form_path"", ""ResultsPath = ${_QUOTES}${results_path}${_QUOTES}"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""' Set window size and position"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set x = document.getElementById(${_QUOTES}FullInterface${_QUOTES})"")
            DATA_FILE APPEND LINES (""$form_path"", ""Height = x.offsetHeight + 95"")
            DATA_FILE APPEND LINES (""$form_path"", ""Width = x.offsetWidth + 75"")
            DATA_FILE APPEND LINES (""$form_path"", ""intHorizontal = Screen.Width"")
            DATA_FILE APPEND LINES (""$form_path"", ""intVertical = Screen.Height"")
            DATA_FILE APPEND LINES (""$form_path"", ""intLeft = (intHorizontal - Width) / 2"")
            DATA_FILE APPEND LINES (""$form_path"", ""intTop = (intVertical - Height) / 2"")
            DATA_FILE APPEND LINES (""$form_path"", ""window.resizeTo Width,Height"")
            DATA_FILE APPEND LINES (""$form_path"", ""window.moveTo intLeft, intTop"")
            DATA_FILE APPEND LINES (""$form_path"", ""On Error GoTo 0"")
            DATA_FILE APPEND LINES (""$form_path"", """")
            DATA_FILE APPEND LINES (""$form_path"", ""'To manage the ${_QUOTES}X${_QUOTES} button"")
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ResultsPath"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName, True)"")
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2)"")
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"")
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")
            DATA_FILE APPEND LINES (""$form_path"", """")    
            DATA_FILE APPEND LINES (""$form_path"", ""Sub RunScript"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = ${_QUOTES}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in checkbox"")  
            DATA_FILE APPEND LINES (""$form_path"", ""If objButton.Checked Then"")  
            DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input) > 0 then"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = Input & ${_QUOTES} ${_QUOTES} & objButton.Value"")  
            DATA_FILE APPEND LINES (""$form_path"", ""ELSE"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Input = objButton.Value"")  
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"")  
            DATA_FILE APPEND LINES (""$form_path"", ""END IF"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Next"")  
            DATA_FILE APPEND LINES (""$form_path"", """") 
            IF $add_nom != 1
                DATA_FILE APPEND LINES (""$form_path"", ""Input1 = ${_QUOTES}${_QUOTES}"") 
                DATA_FILE APPEND LINES (""$form_path"", ""For Each objButton in SelectValue"") 
                DATA_FILE APPEND LINES (""$form_path"", ""IF len(Input1) > 0 then"") 
                DATA_FILE APPEND LINES (""$form_path"", ""Input1 = Input1 & ${_QUOTES} ${_QUOTES} & objButton.Value"") 
                DATA_FILE APPEND LINES (""$form_path"", ""ELSE"") 
                DATA_FILE APPEND LINES (""$form_path"", ""Input1  = objButton.Value"") 
                DATA_FILE APPEND LINES (""$form_path"", ""END IF"") 
                DATA_FILE APPEND LINES (""$form_path"", ""Next"")
            ENDIF            
            DATA_FILE APPEND LINES (""$form_path"", """") 
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,true,-1)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input"") 
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine Input1"")         
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"") 
            DATA_FILE APPEND LINES (""$form_path"", ""'Close form"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Sub CancelScript"")  
            DATA_FILE APPEND LINES (""$form_path"", ""strFileName = ${_QUOTES}${results_path}${_QUOTES}"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFSO = CreateObject(${_QUOTES}Scripting.FileSystemObject${_QUOTES})"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile3  = objFSO.CreateTextFile(strFileName , True,True)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile3.Close"")  
            DATA_FILE APPEND LINES (""$form_path"", ""Set objFile = objFSO.OpenTextFile(strFileName, 2,True,-1)"")  
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.WriteLine ${_QUOTES}Error${_QUOTES}"") 
            DATA_FILE APPEND LINES (""$form_path"", ""objFile.Close"")    
            DATA_FILE APPEND LINES (""$form_path"", ""Self.Close()"")  
            DATA_FILE APPEND LINES (""$form_path"", ""End Sub"")  
            DATA_FILE APPEND LINES (""$form_path"", ""</script>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""<body scroll=${_QUOTES}auto${_QUOTES} scroll=${_QUOTES}auto${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""	<div id=${_QUOTES}FullInterface${_QUOTES} style=${_QUOTES}float: left;${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""		<table border= ${_QUOTES}0${_QUOTES}>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>Bitte die mit der ISO Toleranz</th></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><th colspan=${_QUOTES}3${_QUOTES}>zu versehenden Prüfmerkmale auswählen</th></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr></tr>"") 
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/><select name=${_QUOTES}SelectValue${_QUOTES} style=${_QUOTES}display:none${_QUOTES}><input style=${_QUOTES}display:none${_QUOTES} type=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES}/></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Prüfung</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Soll-Wert</td></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
            
            
            # Nun jeden Control auslesen und die HTA Datei damit befüllen
            WHILE $count_b <= $nb_control
                SET nom_control 0
                MEASURE CONTROL NOMINAL GET ( $name_control[${count_b}],nom_control )
                Set nom_control STRING_DECIMAL ( $nom_control, 2 )
                IF $add_nom == 1
                    ++ count_d
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</tr>"")   
                    SET autorun_sel_control[${count_d}] ${count_b}
                ELSEIF $add_nom == 2
                    ++ count_d
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 10</option><option value=${_QUOTES}49${_QUOTES} >über 10 bis 50</option><option value=${_QUOTES}110${_QUOTES} >über 50 bis 120</option><option value=${_QUOTES}390${_QUOTES} >über 120 bis 400</option><option value=${_QUOTES}410${_QUOTES} >über 400</option></select></td></tr>"")  
                    SET autorun_sel_control[${count_d}] ${count_b}
                ELSEIF $add_nom == 3
                    ++ count_d
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 10</option><option value=${_QUOTES}25${_QUOTES} >über 10 bis 30</option><option value=${_QUOTES}35${_QUOTES} >über 30 bis 100</option><option value=${_QUOTES}120${_QUOTES} >über 100 bis 300</option><option value=${_QUOTES}400${_QUOTES} >über 300 bis 1000</option><option value=${_QUOTES}1200${_QUOTES} >über 1000 bis 3000</option></select></td></tr>"") 
                    SET autorun_sel_control[${count_d}] ${count_b}
                ELSEIF $add_nom == 4
                    ++ count_d
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 100</option><option value=${_QUOTES}190${_QUOTES} >über 100 bis 300</option><option value=${_QUOTES}350${_QUOTES} >über 300 bis 1000</option><option value=${_QUOTES}1900${_QUOTES} >über 1000 bis 3000</option></td></tr>"")   
                    SET autorun_sel_control[${count_d}] ${count_b}
                ELSEIF $add_nom == 5
                    ++ count_d    
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}1${_QUOTES} >alles gut</option></td></tr>"")   
                ELSEIF $add_nom == 6
                    ++ count_d    
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}$count_b${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>$name_control[${count_b}]</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>${nom_control}</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 400</option><option value=${_QUOTES}549${_QUOTES} >über 400 bis 1000</option><option value=${_QUOTES}1510${_QUOTES} >über 1000</option></select></td></tr>"")   
                ELSEIF $add_nom == 7
                    ++ count_d    
                    DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}><input type=${_QUOTES}checkbox${_QUOTES} checked name=${_QUOTES}checkbox${_QUOTES} name=${_QUOTES}checkbox${_QUOTES} value=${_QUOTES}1${_QUOTES} /></td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>Flatness 1</td><td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}left${_QUOTES}>0.00</td><td><select name=${_QUOTES}SelectValue${_QUOTES}><option value=${_QUOTES}9${_QUOTES} >bis 30</option><option value=${_QUOTES}50${_QUOTES} >über 30 bis 120</option><option value=${_QUOTES}200${_QUOTES} >über 120 bis 400</option><option value=${_QUOTES}500${_QUOTES} >über 400 bis 1000</option><option value=${_QUOTES}1500${_QUOTES} >über 1000 bis 2000</option><option value=${_QUOTES}2500${_QUOTES} >über 2000 bis 4000</option><option value=${_QUOTES}5000${_QUOTES} >über 4000 bis 8000</option><option value=${_QUOTES}9500${_QUOTES} >über 8000 bis 12000</option><option value=${_QUOTES}15000${_QUOTES} >über 12000 bis 16000</option><option value=${_QUOTES}17000${_QUOTES} >über 16000 bis 20000</option><option value=${_QUOTES}21000${_QUOTES} >über 20000</option></select></td></tr>"")   
                ELSE
                ENDIF                 
                ++ count_b
            ENDWHILE
            # Schreibe die HTA Datei fertig
            DATA_FILE APPEND LINES (""$form_path"", ""						<tr><td colspan=${_QUOTES}3${_QUOTES}><hr></td></tr>"")
            DATA_FILE APPEND LINES (""$form_path"", ""			<tr><td colspan=${_QUOTES}1${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES} class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Anwenden${_QUOTES} name=${_QUOTES}ok_button${_QUOTES} onclick=${_QUOTES}RunScript${_QUOTES} style=${_QUOTES}Background-Color: LimeGreen; width: 150px${_QUOTES}></td>"")       
            DATA_FILE APPEND LINES (""$form_path"", ""			<td colspan=${_QUOTES}1${_QUOTES} align=${_QUOTES}right${_QUOTES}><input id=${_QUOTES}runbutton${_QUOTES}class=${_QUOTES}button${_QUOTES} type=${_QUOTES}button${_QUOTES} value=${_QUOTES}Abbrechen${_QUOTES} name=${_QUOTES}cancel_button${_QUOTES} onclick=${_QUOTES}CancelScript${_QUOTES} style=${_QUOTES}Background-Color: OrangeRed; width: 150px${_QUOTES}></td></tr>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""		</table>"")
            DATA_FILE APPEND LINES (""$form_path"", ""	</div>"")  
            DATA_FILE APPEND LINES (""$form_path"", ""</body>"")
            
            MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bearbeite die Toleranzen von $name_cm[${count_a}]"", ""Merkmal ${count_a} von $nb_object."" )
            
            # Ab V5, diese Abfragemaske wird überbrückt, wenn der $autorun gleich J ist
            IF $autorun == ""N""   
                # Und nun die HTA Datei ausführen
                SYSTEM COMMAND EXEC (""On"", ""${_QUOTES}${form_path}${_QUOTES}"")  
                # Das Ergebnis der HTA Auswahl auslesen
                DATA_FILE READ LINE_FIELDS ( $results_path,1,check_sel_control )
            ELSE
                SET check_sel_control $autorun_sel_control
            ENDIF
            
            SET nb_control SIZE (check_sel_control)
            SET count_b 1
            SET count_d 1
            
            # Sollte eine Winkelmaß oder GD&T Prüfung vorliegen, muss der Nennmaßbereich als Nominalwert festgelegt werden
            IF $add_nom == 2
                DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
            ELSEIF $add_nom == 3
                DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
            ELSEIF $add_nom == 4
                DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
            ELSEIF $add_nom == 5
                DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
            ELSEIF $add_nom == 6
                DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )
            ELSEIF $add_nom == 7
                DATA_FILE READ LINE_FIELDS ( $results_path,2,add_nom_value )               
            ELSE
            ENDIF
            
            # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
            IF $check_sel_control == ""Error""
                SET count_d 2
            ENDIF
            
            # Die erzeugen Dateien wieder löschen
            SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${results_path}${_QUOTES}"" )
            SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${form_path}${_QUOTES}"" )
            
            # gleiches gilt, wenn nicht's ausgewählt wird
            IF $check_sel_control == ""0""
                SET count_d 2
            ENDIF            
            
            # Bei dem Schritt über die HTA Datei geht bei Prüfnamen mit mehreren Worten die Arrayaufschlüsselung verloren. Über die vorherige Zählung wird diese wieder hergestellt
            WHILE $count_b <= $nb_control
                IF $add_nom == 1
                    SET count_c $check_sel_control[${count_b}]
                    Set name_sel_control[${count_b}] $name_control[${count_c}]
                    ++ count_b
                ELSE
                    SET count_c $check_sel_control[${count_b}] 
                    SET name_sel_control[${count_b}] $name_control[${count_c}]
                    SET check_add_nom_value[${count_b}] $add_nom_value[${count_c}]
                    ++ count_b
                    
                ENDIF           
            ENDWHILE
            SET count_b 1
            SET count_c 1
            
            # Und nun in die ausgewählten Prüfmerkmale die Toleranzen schreiben
            IF $count_d == 1
                WHILE $count_b <= $nb_control
                    If $add_nom == 1
                        MEASURE CONTROL NOMINAL GET ( $name_sel_control[${count_b}],nom_control )
                        MACRO GET_ERROR_STATUS ( Error )
                        IF $Error == ""Error""
                            Set nom_control 0
                            SET Error ""No Error""
                        ENDIF
                        
                    ELSE
                        SET nom_control $add_nom_value[${count_b}]
                    ENDIF
                    
                    # Der Stufenabgleich geht nur mit positiven Nominalwerten. Wenn über die HTA Maske ein Nemmmaßbereich definiert wird, kommt dieser als String rein. Die ""EXPR * 1"" macht daraus einen Integer
                    IF $nom_control < 0
                        SET nom_control EXPR ( $nom_control * -1 )
                    ELSE
                        SET nom_control EXPR ( $nom_control * 1 )                
                    ENDIF
                    
                    # Und jetzt der Resultat! Hier ist der Toleranzwert
                    IF $nom_control <= 0
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], ""0"", , , ""0"", )
                    ELSEIF $nom_control <= $a[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2], , , $a[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2], , ,0 ,)
                        ENDIF
                    ELSEIF $nom_control <= $b[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2], , , $b[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2], , ,0 ,)
                        ENDIF
                    ELSEIF $nom_control <= $c[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2], , , $c[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2], , , 0,)
                        ENDIF  
                    ELSEIF $nom_control <= $d[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2], , , $d[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2], , 0 ,)
                        ENDIF
                    ELSEIF $nom_control <= $e[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2], , , $e[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2], , ,0 ,)
                        ENDIF
                    ELSEIF $nom_control <= $f[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2], , , $f[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2], , ,0 ,)
                        ENDIF
                    ELSEIF $nom_control <= $g[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2], , , $g[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2], , , , )
                        ENDIF
                    ELSEIF $nom_control <= $h[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2], , , $h[3], )
                        ELSE   
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2], , , , )
                        ENDIF
                    ELSEIF $nom_control <= $i[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2], , , $i[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2], , , , )                       
                        ENDIF
                    ELSEIF $nom_control <= $j[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2], , , $j[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2], , , , )                      
                        ENDIF
                    ELSEIF $nom_control <= $k[1]
                        IF $existGDT == 1
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2], , , $k[3], )
                        ELSE
                            MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2], , , , )    
                        ENDIF                        
                    ELSEIF $nom_control <= $l[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $l[2], , , $l[3], )
                    ELSEIF $nom_control <= $m[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $m[2], , , $m[3], )
                    ELSEIF $nom_control <= $n[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $n[2], , , $n[3], )
                    ELSEIF $nom_control <= $o[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $o[2], , , $o[3], )
                    ELSEIF $nom_control <= $p[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $p[2], , , $p[3], )
                    ELSEIF $nom_control <= $q[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $q[2], , , $q[3], )
                    ELSEIF $nom_control <= $r[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $r[2], , , $r[3], )
                    ELSEIF $nom_control <= $s[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $s[2], , , $s[3], )
                    ELSEIF $nom_control <= $t[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $t[2], , , $t[3], )
                    ELSEIF $nom_control <= $u[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $u[2], , , $u[3], )
                    ELSEIF $nom_control > $v[1]
                        MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $v[2], , , $v[3], )
                    ELSE
                    ENDIF
                    ++ count_b
                ENDWHILE
            ENDIF
            ++ count_a  
            SET count_b 1  
            SET count_c 1  
            SET count_d 0                      
            SET check_sel_control 0  
            SET index_cs_object 0 
            SET autorun_sel_control 0
            TREEVIEW OBJECT VIEW HIDE (  )
        ENDWHILE  
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Fertig"",""mit den benutzerdefinierten Messungen"",,""Off"")
        MACRO SLEEP ( 2400 )
        MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
    ENDIF
ENDIF
TREEVIEW OBJECT VIEW POP
MACRO END ( ""No Error"" )";
            //No update to the command source. Return the default output.
            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
