/*
 * Registers a build-time command that, when run, hands the engine a generated macro script, and
 * that script writes symmetric tolerance limits into the measurement controls of objects selected
 * in the tree view. InitInternal sets up the localized menu path and description, and declares
 * three string parameters. PrepareMacroContent splices the engine variable names of the call's
 * three arguments into the script text and wraps the text in a custom command. The script reads a
 * table of nominal upper bounds paired with tolerances and finds the first bound that each
 * control's nominal does not exceed. It then writes that row's plus and minus values as the
 * control's limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.ComponentModel;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;
using System.Windows.Threading;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Keeps no state of its own except _macroContent, which PrepareMacroContent overwrites on
    /// every call, so each returned command carries a script for that call's arguments only.
    /// Between runs the script keeps its own state in the project custom property
    /// "SYBETRO_ISO-Tolerance". There it stores the selection GUI's chosen path as one comma-joined
    /// string of up to five entries. On the next run it splits that string on commas so the GUI can
    /// reopen on the same table.
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES_V2 : BuildtimeCommand
    {
        /// <summary>
        /// Order matters here. Resources must exist first, because the command description and each
        /// parameter description are read from it. The three CreateParam calls then fix parameter
        /// positions 0, 1 and 2, which PrepareMacroContent reads back as args[0], args[1] and
        /// args[2]. The menu location is set last, prefixed with Mscl.CmdMenuPrefix.
        /// </summary>
        protected override void InitInternal()
        {
            // Only menuLoc and desc have German entries; the three paramDesc keys exist under the
            // invariant culture alone. The same menu paths, description and argument texts also
            // appear in the MsclCommandInfo header inside the script, so a change to one should be
            // mirrored in the other to keep them in step.
            Resources = new CommandResources
            {
                {CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Set ISO Tolerances"},
                {CultureInfo.InvariantCulture, "desc", "This function can be used to set ISO tolerances of active controls in previously selected objects in the tree view. Supported objects can be: Feature, Comparison Points, Calipers and Custom Measurements."},
                {CultureInfo.InvariantCulture, "paramDesc0", "Enable Regressiontest (On/Off)"},
                {CultureInfo.InvariantCulture, "paramDesc1", "Values Regessiontest"},
                {CultureInfo.InvariantCulture, "paramDesc2", "Controls Regessiontest"},
                {new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Setze ISO Toleranzen"},
                {new CultureInfo("de"), "desc", "Mit der Funktion Setze ISO Toleranzen können ISO-Toleranzen in aktiven Prüfmerkmalen der zuvor in der Baumansicht selektierten Objekte definiert werden. Objekte: Merkmale, Vergleichspunkte, Schieber und Benutzerdefinierte Messungen."},
            };

            // The command name given here matches the script header's Name element apart from the
            // leading word. The description is taken from Resources.Description rather than a
            // literal, so it follows the entries defined just above.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES V2", Resources.Description);

            // Parameter 0 selects the mode, and the script tests it by exact string match. With
            // "Off" the script reads the stored selection, opens the selection GUI and uses its
            // answer, and a "Cancel" there ends the macro without writing anything. Any other
            // value skips the GUI: the table and control list come from parameters 1 and 2, and
            // autorun becomes "Y", so no dialogs are shown. Only "On" also forces autorun back to
            // "Y" for table types 2 and 3, swaps the dropdown labels for plain numbers, and
            // suppresses the closing "Done" guidance.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.E_GET_ARG,
                EParameterType.E_STRING_PARAM).StringDefaultValue = "Off";
            // Parameter 1 is the tolerance table, split on spaces. Token 1 is the table type; the
            // following tokens form pairs of nominal bound and plus tolerance, and the minus
            // tolerance is the plus value times -1. The script holds at most 21 pairs: 43 tokens
            // in total. More than 43 tokens shows an error and ends with "Error". Fewer than 43
            // refills row u from the last pair. With type 1, nominals are read from the controls
            // themselves. Any other type takes the nominal from a dropdown choice. A second token
            // of "0" under such a type offers only 1; choosing it sets a's bound to 2, so that
            // nominal lands in row a.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.E_GET_ARG,
                EParameterType.E_STRING_ARR_PARAM).StringDefaultValue = "";
            // Parameter 2 lists the eligible control names joined by "." and is split on that
            // character. Only controls whose names equal one of these entries get a checkbox,
            // labelled with the nominal rounded to two decimals. Only those controls can receive
            // limits. The dialog SHOW branches cover one to seven matching controls per object.
            // Gauges and comparison points are processed only when the table type is "1". Custom
            // measurements are handled only when the object has exactly one control.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.E_GET_ARG,
                EParameterType.E_STRING_ARR_PARAM).StringDefaultValue = "";

            // Set the menu location
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Expects the caller's arguments in parameter order: mode, table, control list. Each one
        /// contributes its MsclVal.Name, the engine variable that holds the value. In the DECLARE
        /// lines that name is preceded by "$", so the script reads the value when it runs instead
        /// of embedding it in the text. The script refers to args[0], args[1] and args[2], so
        /// exactly these three positions must be present.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Inside this verbatim string a doubled quote yields one quote, and the three
            // "+args[n].MsclVal.Name+" splices are the only C# parts. Rows a to u hold the nominal
            // bound in [1], the plus tolerance in [2] and the minus tolerance in [3]; row v covers
            // nominals beyond the last bound. Trace with the sample table "2 10 3 50 2 120 1 400
            // 0.5 400 0.16666". This gives a=(10,3,-3) and b=(50,2,-2). Because the last two
            // bounds are both 400, u and v become (400,0.16666,-0.16666). A dropdown choice "> 10
            // < 50" becomes nominal 49, which falls in row b and gets ±2.
            _macroContent = @"
#==============================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- Version       :    2018 IR5 (build 4910)
# ---- Datum         :    Dienstag, 23. Oktober 2018 - 19:41:54
# ---- Author        :    PELREBEX-3d AG | ABC
#--------------------------------------------------------------
############################# DISCLAIMER ################################
#
# This macro script is provided ""AS IS"", and may contain bugs, errors, and 
# other problems that could cause system or other failures and data loss. 
# Pelrebex-3d AG disclaims any warranty or liability obligations 
# of any kind to the user of this macro.
# 
# Für dieses Makroskript gilt keine Gewährleistung. Es kann Programmierfehler,
# Abweichungen und andere Fehler enthalten. Diese können zu Systemausfällen
# und Datenverlust führen. Die Pelrebex-3d AG übernimmt keinerlei Gewähr jeglicher
# Art für den Anwender dieses Makroskripts.
#
# Dieses Makro schreibt basierend auf einer Toleranzklassenauswahl aus einer HTA Datei heraus 
# innerhalb zuvor in der Baumansicht ausgewählter Objekte bei (festgelegten Prüfmerkmalen) neue Toleranzwerte
# 
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 28.01.2018 - Bugfix in der Toleranzzuweisung, Überschriften im HTA verkürzt, ISO 8062 hinzugefügt (KL/PELREBEX-3d AG), HTA Quellcode reduziert
# V3 / 28.02.2019 - Toleranztabelle hinzugefügt: DIN 16742 - Tabelle 2 - Kunststoff-Formtoleranzen als symmetrische Grenzabmaße für Größentoleranzen (ABC für MN/PELREBEX-3d AG), 
# Bugfix bei Toleranzzuordnung mit Toleranztabellen, die mehr als 8 Spalten haben, Limit für Toleranztabellen hinzugefügt. Sollwerte die größer sind als die Toleranztabellen vorgeben bekommen jetzt die Toleranz +-0.0
# V4 / 12.04.2019 - Bugfix in der Zuordung von Prüfmerkmalen für die Toleranzklasse ISO 13920, Versionsinformation in die Kopfzeifen der HTA Maske eingefügt
# V5 / 29.04.2019 - Bugfix in den Toleranztabellen der DIN ISO 8062 - Es wurden die doppelten Toleranzwerte geschriben, Es wurde ein Dauerlauf Modus für Längenbezogenen Toleranzen hinzugefügt. Dieser überspring die Abfragen der gewählten Einzelobjekte, Das Prüfmerkmal ""Kantenlänge"" wurde bei den Längen- und Dimensionsmerkmalen hinzugefügt, Das Prüfmerkmal ""Durchmesser"" wurde bei den Radien- und Kantenmerkmalen hinzugefügt
# V7 / 23.08.2019 - Erweiterung ISO 13920 um Tabelle 2 und 3 (Winkel, Geradheit, Ebenheit und Rechtwinkligkeit) - fehlender Objektnamen in der Guiding Instruction -Fehler behoben wenn bei Schiebern die Einzelauswahl abgebrochen wird - Benennung der Button in den HTA Dateien angepasst - Umbau das die PW Sprache auf das Makro keinen Einfluss haben, getestet in Deutsch und Englisch
# V8 / 08.12.2019 - Erweiterung um EN ISO 6960 und EN ISO 9013 - Anpassung der Benutzeroberfläche sowie Auslagerung der neuen Toleranztabellen 
# V9 / 28.09.2020 - Migration des Auswahlmenühs auf SYBETRO GUI - Fehler behoben bei dem schreiben von Toleranzen am Verbund, Mittelebene und Verbundmerkmalen - Fehler behoben bei der Ermittlung der Tolernazgrenzwerte in EN ISO 6960 und EN ISO 9013
###################### END DISCLAIMER / HISTROY ##########################

############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#   <Name>MEASURE CONTROL ISO TOLERANCE_ZONES V2</Name>
#   <MenuLocation>Pelrebex-3d macros\Measure\Set ISO Tolerances</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Messen\Setze ISO Toleranzen</MenuLocation_de>
#   <Description>This function can be used to set ISO tolerances of active controls in previously selected objects in the tree view. Supported objects can be: Feature, Comparison Points, Calipers and Custom Measurements.</Description>
#   <Description_de>Mit der Funktion Setze ISO Toleranzen können ISO-Toleranzen in aktiven Prüfmerkmalen der zuvor in der Baumansicht selektierten Objekte definiert werden. Objekte: Merkmale, Vergleichspunkte, Schieber und Benutzerdefinierte Messungen.</Description_de>
#   <Arguments>
#           <Arg desc=""Enable Regressiontest (On/Off)"" dir=""IN"" type=""STRING"" default_value=""Off""/>
#           <Arg desc=""Values Regessiontest"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#           <Arg desc=""Controls Regessiontest"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#   </Arguments>
# </MsclCommandInfo>
##############################################################################
# Modifier für Regessiontest. Hidden Feature
DECLARE RegressionstestPath $"+args[0].MsclVal.Name+@"
DECLARE RegressionstestValue $"+args[1].MsclVal.Name+@"
DECLARE RegressionstestControls $"+args[2].MsclVal.Name+@"
DECLARE VarRegressNom

#SET RegressionstestPath ""Off""
#SET RegressionstestValue ""2 10 3 50 2 120 1 400 0.5 400 0.16666""
#SET RegressionstestControls ""X Angle.Y Angle.Z Angle.X Acute Angle.Y Acute Angle.Z Acute Angle.X/Y Angle.Y/Z Angle.Z/X Angle.3D Acute Angle.3D Angle 1.3D Angle 2.3D Angle 3.3D Angle 4.3D Angle""

# Parameter
DECLARE Error ""No Error""
DECLARE language
DECLARE german {""Bearbeite die Toleranzen von"",""Merkmal"",""von"",""Auswahl für"",""Toleranz für"",""schreiben"",""Nominaler Sollwert"",""Fertig"",""mit den Merkmalen"",""Schieber"",""mit den Schiebern"",""Vergleichspunkt"",""mit den Vergleichspunkten"",""Benutzerdefinierte Messung"",""mit den Benutzerdefinierten Messungen""}
DECLARE english {""Edit the tolerances of"", ""Feature"", ""from"", ""Selection for"", ""Tolerance for"",""define"", ""Nominal value"", ""Done"", ""with the Features"",""Gauge"",""with the Gauges"",""Comparison Point"",""with the Comparison Points"",""Custom Measurements"",""with the Custom Measurements""}
DECLARE count_a 1
DECLARE count_b 1
DECLARE count_c 1
DECLARE count_d 0

TREEVIEW OBJECT VIEW PUSH
CONFIG LANGUAGE GET ( language )
IF $language == ""German""
    SET language $german
ELSE
    SET language $english
ENDIF

# Variablen aus dem SYBETRO Auswahlmenü
DECLARE toleranzklasse
DECLARE nb_tolklas
DECLARE avail_control
DECLARE nb_avail_control
DECLARE autorun
# Zusätzliche Variablen sollte der Sollwert nicht im Corntrol stehen: Winkel und GDT
DECLARE AddNom
DECLARE AddNom2
DECLARE AddNomAnalyze
DECLARE ADDNomRange

# Auslesen des SYBETRO GUI Wiederherstellungspunktes wenn Makro bereits verwendet
DECLARE ExistIsoTolerance
DECLARE SelectedTolerancePath

# Abfrage der gespeicherten Toleranzklasse und Aufrufen des Auswahlmenüs
IF $RegressionstestPath == ""Off""
    PROJECT PROPERTIES CUSTOM GET ( ""SYBETRO_ISO-Tolerance"", ExistIsoTolerance)
    MACRO GET_ERROR_STATUS ( Error )
    IF $Error == ""Error""
        SET ExistIsoTolerance 0
        PROJECT PROPERTIES CUSTOM ADD( ""SYBETRO_ISO-Tolerance"", 0 )
        SET Error ""No Error""
    ELSE
        # Der gespeicherte Rückgabewert SelectedPath der SYBETRO GUI muss ein Array sein, aber als String gespeichert
        MACRO STRING SPLIT ( $ExistIsoTolerance,"","",ExistIsoTolerance )
    ENDIF
    
    SYBETRO INPUT TOLERANCE ( $ExistIsoTolerance, toleranzklasse, SelectedTolerancePath, avail_control , autorun )
    IF $autorun == ""Cancel""
        SET SelectedTolerancePath $ExistIsoTolerance
    ENDIF
    
    # Der Rückgabewert SelectedPath der SYBETRO GUI ist ein Array, kann aber nur als String gespeichert werden
    SET count_a SIZE ( SelectedTolerancePath )
    IF $count_a == 1
        SET count_b $SelectedTolerancePath
    ELSEIF $count_a == 2
        SET count_b ""$SelectedTolerancePath[1],$SelectedTolerancePath[2]""
    ELSEIF $count_a == 3
        SET count_b ""$SelectedTolerancePath[1],$SelectedTolerancePath[2],$SelectedTolerancePath[3]""
    ELSEIF $count_a == 4
        SET count_b ""$SelectedTolerancePath[1],$SelectedTolerancePath[2],$SelectedTolerancePath[3],$SelectedTolerancePath[4]""
    ELSEIF $count_a == 5  
        SET count_b ""$SelectedTolerancePath[1],$SelectedTolerancePath[2],$SelectedTolerancePath[3],$SelectedTolerancePath[4],$SelectedTolerancePath[5]""
    ENDIF
    PROJECT PROPERTIES CUSTOM ( ""SYBETRO_ISO-Tolerance"", $count_b )
    SET count_a 1
    SET count_b 1
ELSE
    SET toleranzklasse $RegressionstestValue
    SET avail_control $RegressionstestControls
    SET autorun ""ApplyAuto""
ENDIF

# Analysiere Auswahl SYBETRO GUI
IF $autorun == ""Cancel""
    PROJECT PROPERTIES CUSTOM ( ""SYBETRO_ISO-Toleranzklasse"", $ExistIsoTolerance )
    MACRO END ( ""No Error"" )
ELSEIF $autorun == ""Apply""
    SET autorun ""N""
ELSEIF $autorun == ""ApplyAuto""
    SET autorun ""Y""
ENDIF

# Zerlege die Toleranzklasse aus SYBETRO
MACRO STRING SPLIT ( $avail_control,""."",avail_control )
MACRO STRING SPLIT ( $toleranzklasse,"" "",toleranzklasse )
SET nb_avail_control SIZE ( avail_control )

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
ELSEIF $nb_tolklas > 43
    SYBETRO MESSAGE ERROR ( ""The number of existing Tolerances is too high. Please contact Pelrebex-3d Support."",""Die Anzahl an hinterlegten Toleranzklassen ist zu hoch. Bitte kontaktieren Sie den Pelrebex-3d Support."" )
    MACRO END ( ""Error"" )
ENDIF
# Limit der Toleranztabellen definieren. Sollwerte, die größer sind als die Toleranztabellen vorgeben, erhalten die Toleranz +-0.0
# Wenn die letzten beiden Sollwerte gleichgroß sind, wird eine offene oberste Toleranz definiert
-- nb_tolklas
SET nb_tolklas[2] EXPR_I ( $nb_tolklas-2 )
IF $toleranzklasse[${nb_tolklas[1]}] != $toleranzklasse[${nb_tolklas[2]}] 
    SET v $toleranzklasse[${nb_tolklas[1]}]
    SET v[2] 0
    SET v[3] 0
ELSE
    SET v $toleranzklasse[${nb_tolklas[1]}]
    ++ nb_tolklas   
    SET v[2] $toleranzklasse[${nb_tolklas[1]}]
    SET v[3] EXPR ( $v[2] * -1 )
ENDIF

# Definiere die Laufbedingung; Bei Winkeln und GDT ist der Autorun nicht möglich
DECLARE existGDT 1
IF $toleranzklasse[1] == ""2""
    SET autorun ""N""
ELSEIF  $toleranzklasse[1] == ""3""
    SET autorun ""N""
    SET existGDT 2
ENDIF

# Korrektur für Regressiontests
IF $RegressionstestPath == ""On""
    SET autorun ""Y""
ENDIF

# Zusätzlich müssen die Nominalwerte der DropdownListen geschrieben werden. Diese werden aus der übermittelten Toleranztabelle extrahiert
IF $toleranzklasse[1] != ""1"" AND $toleranzklasse[2] != ""0""
    SET count_b SIZE ( toleranzklasse )
    -- count_b
    ++ count_a
    SET AddNom[$count_c] ""< ${toleranzklasse[$count_a]}""
    # Zusätzlicher Wert zur Automation Regression
    SET VarRegressNom[$count_c] EXPR_I ( $toleranzklasse[$count_a] -1 )
    SET count_d $count_a
    SET count_a EXPR ( $count_a+2 )
    ++ count_c
    WHILE $count_a < $count_b
        SET AddNom[$count_c] ""> ${toleranzklasse[$count_d]} < ${toleranzklasse[$count_a]}""
        SET VarRegressNom[$count_c] EXPR_I ( $toleranzklasse[$count_a] -1 )
        SET count_d $count_a
        SET count_a EXPR ( $count_a+2 )
        ++ count_c
    ENDWHILE
    # Wenn die letzen beiden Nominalwerte gleich groß sind, dann gibt es kein Limit der Dropdownliste. Andernfalls wird Limitiert. Die Analyse ist über die Variable v
    IF $v[2] != ""0""
        SET AddNom[$count_c] ""> ${toleranzklasse[$count_d]}""
        SET VarRegressNom[$count_c] EXPR_I ( $toleranzklasse[$count_a] +1 )
    ELSE
        SET AddNom[$count_c] ""> ${toleranzklasse[$count_d]} < ${toleranzklasse[$count_a]}""
        SET VarRegressNom[$count_c] EXPR_I ( $toleranzklasse[$count_a] -1 )
    ENDIF
    # Den Inhalt der Dropdown zwischenspeichern
    IF $RegressionstestPath == ""On""
        SET AddNom $VarRegressNom
    ELSE
        SET AddNom2 $AddNom
    ENDIF
ENDIF

SET count_a 1
SET count_b 1
SET count_c 1
SET count_d 0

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
# Variablen für Dialog Input Box
DECLARE id
DECLARE Button
DECLARE ResultCheckbox
DECLARE ResultDropdown
DECLARE NbValidControl 0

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
        TREEVIEW FEATURE INDEX GET ( $name_feature[${count_a}],index_object)
        TREEVIEW FEATURE SELECT ($index_object,""On"")
        
        # Falls das Merkmal in einer Schnittmerkmalsgruppe oder einem Verbund liegt ....
        TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP INDEX GET ( $name_feature[${count_a}], index_cs_object, index_object )
        TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP SELECT ( $index_cs_object,$index_object,""On"")
        TREEVIEW FEATURE IN_PATTERN INDEX GET ( $name_feature[${count_a}], index_cs_object, index_object )
        TREEVIEW FEATURE IN_PATTERN SELECT ( $index_cs_object,$index_object, ""On"" )
        
        TREEVIEW OBJECT VIEW RESTORE (  )
        MEASURE CONTROL COUNT GET ( nb_control )
        MEASURE CONTROL NAME ALL GET ( name_control )
        SET NbValidControl 0
        MACRO INPUT DIALOG_BOX DEFINE ( id,""$language[4] $name_feature[${count_a}]"" )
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
                    # hier wird die Dialogbox gefüllt
                    MACRO INPUT DIALOG_BOX SECTION ( $id,""$language[5] $name_control[$count_b] $language[6]?"", )
                    MACRO INPUT DIALOG_BOX CHECKBOX ( $id, $nom_control,""On"")
                    IF $toleranzklasse[1] != ""1"" AND $toleranzklasse[2] != ""0""
                        MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id,$language[7],""Off"",$AddNom2,)
                    ELSEIF $toleranzklasse[1] != ""1"" AND $toleranzklasse[2] == ""0""
                        MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id,$language[7],""Off"",1,)
                    ENDIF
                    ++ NbValidControl
                    SET name_sel_control[$NbValidControl] $name_control[$count_b]
                ENDIF                 
            ENDWHILE     
            SET count_c 1                
            SET check_sel_control 0                
            ++ count_b
        ENDWHILE
        
        # Analyse valid Control done, start Dialog selection Menue
        IF $autorun == ""N""
            MACRO GUIDING_INSTRUCTIONS ( ""On"", ""$language[1] $name_feature[${count_a}]"", ""$language[2] ${count_a} $language[3] $nb_object."" )
            IF $NbValidControl == 1
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1] )
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1] )
                ENDIF
            ELSEIF $NbValidControl == 2
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2] )
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1],ResultCheckbox[2],ResultDropdown[2] )
                ENDIF
            ELSEIF $NbValidControl == 3
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3] )
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1],ResultCheckbox[2],ResultDropdown[2],ResultCheckbox[3],ResultDropdown[3] )
                ENDIF
            ELSEIF $NbValidControl == 4
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4])
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1],ResultCheckbox[2],ResultDropdown[2],ResultCheckbox[3],ResultDropdown[3],ResultCheckbox[4],ResultDropdown[4] )
                ENDIF
            ELSEIF $NbValidControl == 5
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5])
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1],ResultCheckbox[2],ResultDropdown[2],ResultCheckbox[3],ResultDropdown[3],ResultCheckbox[4],ResultDropdown[4],ResultCheckbox[5],ResultDropdown[5] )
                ENDIF
            ELSEIF $NbValidControl == 6
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5],ResultCheckbox[6])
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1],ResultCheckbox[2],ResultDropdown[2],ResultCheckbox[3],ResultDropdown[3],ResultCheckbox[4],ResultDropdown[4],ResultCheckbox[5],ResultDropdown[5],ResultCheckbox[6],ResultDropdown[6] )
                ENDIF
            ELSEIF $NbValidControl == 7
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5],ResultCheckbox[6],ResultCheckbox[7])
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1],ResultCheckbox[2],ResultDropdown[2],ResultCheckbox[3],ResultDropdown[3],ResultCheckbox[4],ResultDropdown[4],ResultCheckbox[5],ResultDropdown[5],ResultCheckbox[6],ResultDropdown[6],ResultCheckbox[7],ResultDropdown[7] )
                ENDIF
            ENDIF  
            # Die Auswahl der Dialogbox auswerten, die zulässigen Controls müssen nicht der Auswahl Checkbox entsprechen
            SET count_b 1
            SET count_c 1
            SET count_d 0
            SET name_control $name_sel_control
            SET name_sel_control ""0""
            SET AddNom 0
            
            #Checkbox ist ON. Dieser Controlsname wird zum schreiben abgelegt
            WHILE $count_b <= $NbValidControl
                IF $ResultCheckbox[$count_b] == ""On""
                    SET name_sel_control[$count_c] $name_control[$count_b]
                    IF $toleranzklasse[1] != ""1""
                        SET AddNomAnalyze $ResultDropdown[$count_b]
                        MACRO STRING SPLIT ( $AddNomAnalyze,"" "",AddNomAnalyze )
                        SET ADDNomRange SIZE ( AddNomAnalyze )
                        IF $ADDNomRange == 2 AND $AddNomAnalyze[1] == ""<""
                            SET AddNom[$count_c] EXPR_I ($AddNomAnalyze[2] - 1)
                        ELSEIF $ADDNomRange == 2 AND $AddNomAnalyze[1] == "">""
                            SET AddNom[$count_c] EXPR_I ($AddNomAnalyze[2] + 1)
                        ELSEIF $ADDNomRange == 4
                            SET AddNom[$count_c] EXPR_I ($AddNomAnalyze[4] - 1)
                        ELSEIF $ADDNomRange == 1
                            SET AddNom[$count_c] $AddNomAnalyze
                            SET a[1] 2
                        ENDIF
                    ENDIF
                    ++ count_c
                    ++ count_d
                ENDIF
                ++ count_b
            ENDWHILE
            SET NbValidControl $count_d
        ENDIF
        
        SET count_b 1
        SET count_c 1
        SET count_d 1
        
        # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
        IF $Button == ""0"" AND $autorun == ""N""
            SET count_b 50
        ENDIF
        WHILE $count_b <= $NbValidControl
            
            #Jetzt vom Control den Sollwert auslesen, falls dieser nicht existiert, Toleranzschreiben überspringen
            IF $toleranzklasse[1] == ""1""
                MEASURE CONTROL NOMINAL GET ( $name_sel_control[${count_b}],nom_control )
                MACRO GET_ERROR_STATUS ( Error )
                IF $Error == ""Error""
                    Set nom_control 0
                    SET Error ""No Error""
                ENDIF
            ELSE
                #######################
                SET nom_control $AddNom[${count_b}]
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
        ++ count_a  
        SET count_b 1
        SET count_c 1  
        SET count_d 0                    
        SET check_sel_control 0   
        SET index_cs_object 0 
        TREEVIEW OBJECT VIEW HIDE ( )       
    ENDWHILE  
    IF $RegressionstestPath == ""Off""
        MACRO GUIDING_INSTRUCTIONS ( ""On"",$language[8],$language[9],,""Off"")
        MACRO SLEEP ( 1000 )
        MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
    ENDIF
ENDIF

# Und jetzt geht es weiter mit den Schiebern. Schieber sind nur mit Controls der Kategorie $toleranzklasse[1] == 1 schreibbar
IF $toleranzklasse[1] == 1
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
            
            # Nun jeden Control auslesen und die HTA Datei damit befüllen
            SET NbValidControl 0
            MACRO INPUT DIALOG_BOX DEFINE ( id,""$language[4] $name_gauge[${count_a}]"" )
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
                        # hier wird die Dialogbox gefüllt
                        MACRO INPUT DIALOG_BOX SECTION ( $id,""$language[5] $name_control[$count_b] $language[6]?"", )
                        MACRO INPUT DIALOG_BOX CHECKBOX ( $id, $nom_control,""On"")
                        ++ NbValidControl
                        SET name_sel_control[$NbValidControl] $name_control[$count_b]
                    ENDIF                 
                ENDWHILE     
                SET count_c 1                
                SET check_sel_control 0                
                ++ count_b
            ENDWHILE
            IF $autorun == ""N""   
                MACRO GUIDING_INSTRUCTIONS ( ""On"", ""$language[1] $name_gauge[${count_a}]"", ""$language[10] ${count_a} $language[3] $nb_object."" )
                IF $NbValidControl == 0
                    SET Button ""0""
                    MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""Off"")
                ELSEIF $NbValidControl == 1
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1] )
                ELSEIF $NbValidControl == 2
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2] )
                ELSEIF $NbValidControl == 3
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3] )
                ELSEIF $NbValidControl == 4
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4])
                ELSEIF $NbValidControl == 5
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5])
                ELSEIF $NbValidControl == 6
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5],ResultCheckbox[6])
                ELSEIF $NbValidControl == 7
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button ,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5],ResultCheckbox[6],ResultCheckbox[7])
                ENDIF  
                # Die Auswahl der Dialogbox auswerten, die zulässigen Controls müssen nicht der Auswahl Checkbox entsprechen
                SET count_b 1
                SET count_c 1
                SET count_d 0
                SET name_control $name_sel_control
                SET name_sel_control ""0""
                SET AddNom 0
                
                #Checkbox ist ON. Dieser Controlsname wird zum schreiben abgelegt
                WHILE $count_b <= $NbValidControl
                    IF $ResultCheckbox[$count_b] == ""On""
                        SET name_sel_control[$count_c] $name_control[$count_b]
                        ++ count_c
                        ++ count_d
                    ENDIF
                    ++ count_b
                ENDWHILE
                SET NbValidControl $count_d
                ++ count_d
            ELSE
                IF $NbValidControl == 0
                    SET Button ""0""
                ELSE
                    SET Button ""1""
                ENDIF
            ENDIF
            
            SET count_b 1
            SET count_b 1
            SET count_d 1
            
            # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
            IF $Button == ""0""
                SET count_b 50
            ENDIF
            
            # Und nun in die ausgewählten Prüfmerkmale die Toleranzen schreiben
            WHILE  $count_b <= $NbValidControl
                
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
                ++ count_b
            ENDWHILE
            ++ count_a  
            SET count_b 1  
            SET count_c 1  
            SET count_d 0                        
            SET check_sel_control 0  
            TREEVIEW OBJECT VIEW HIDE (  ) 
        ENDWHILE
        IF $RegressionstestPath == ""Off""
            MACRO GUIDING_INSTRUCTIONS ( ""On"",$language[8],$language[11],,""Off"")
            MACRO SLEEP ( 1000 )
            MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
        ENDIF
    ENDIF
ENDIF

# Und jetzt geht es weiter mit den Vergleichspunkten. vergleichspunkte werden NUR beschrieben, wenn die Variable ""add_nom == 1"" ist, da hier nur Längenmaße vorhanden sind
IF $toleranzklasse[1] == 1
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
            
            # Nun jeden Control auslesen und die HTA Datei damit befüllen
            SET NbValidControl 0
            MACRO INPUT DIALOG_BOX DEFINE ( id,""$language[4] $name_cp[${count_a}]"" )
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
                        # hier wird die Dialogbox gefüllt
                        MACRO INPUT DIALOG_BOX SECTION ( $id,""$language[5] $name_control[$count_b] $language[6]?"", )
                        MACRO INPUT DIALOG_BOX CHECKBOX ( $id, $nom_control,""On"")
                        ++ NbValidControl
                        SET name_sel_control[$NbValidControl] $name_control[$count_b]
                    ENDIF                 
                ENDWHILE     
                SET count_c 1                
                SET check_sel_control 0                
                ++ count_b
            ENDWHILE
            IF $autorun == ""N""   
                MACRO GUIDING_INSTRUCTIONS ( ""On"", ""$language[1] $name_cp[${count_a}]"", ""$language[12] ${count_a} $language[3] $nb_object."" )
                IF $NbValidControl == 0
                    SET Button ""0""
                    MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""Off"")
                ELSEIF $NbValidControl == 1
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1] )
                ELSEIF $NbValidControl == 2
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2] )
                ELSEIF $NbValidControl == 3
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3] )
                ELSEIF $NbValidControl == 4
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4])
                ELSEIF $NbValidControl == 5
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5])
                ELSEIF $NbValidControl == 6
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5],ResultCheckbox[6])
                ELSEIF $NbValidControl == 7
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button ,ResultCheckbox[1],ResultCheckbox[2],ResultCheckbox[3],ResultCheckbox[4],ResultCheckbox[5],ResultCheckbox[6],ResultCheckbox[7])
                ENDIF  
                # Die Auswahl der Dialogbox auswerten, die zulässigen Controls müssen nicht der Auswahl Checkbox entsprechen
                SET count_b 1
                SET count_c 1
                SET count_d 0
                SET name_control $name_sel_control
                SET name_sel_control ""0""
                SET AddNom 0
                
                #Checkbox ist ON. Dieser Controlsname wird zum schreiben abgelegt
                WHILE $count_b <= $NbValidControl
                    IF $ResultCheckbox[$count_b] == ""On""
                        SET name_sel_control[$count_c] $name_control[$count_b]
                        ++ count_c
                        ++ count_d
                    ENDIF
                    ++ count_b
                ENDWHILE
                SET NbValidControl $count_d
                ++ count_d
            ELSE
                IF $NbValidControl == 0
                    SET Button ""0""
                ELSE
                    SET Button ""1""
                ENDIF
            ENDIF
            
            SET count_b 1
            SET count_b 1
            SET count_d 1
            
            # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
            IF $Button == ""0""
                SET count_b 50
            ENDIF
            
            # Und nun in die ausgewählten Prüfmerkmale die Toleranzen schreiben
            WHILE  $count_b <= $NbValidControl
                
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
                ++ count_b
            ENDWHILE
            ++ count_a  
            SET count_b 1  
            SET count_c 1  
            SET count_d 0                        
            SET check_sel_control 0  
            TREEVIEW OBJECT VIEW HIDE (  ) 
        ENDWHILE
        IF $RegressionstestPath == ""Off""
            MACRO GUIDING_INSTRUCTIONS ( ""On"",$language[8],$language[13],,""Off"")
            MACRO SLEEP ( 1000 )
            MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
        ENDIF
    ENDIF
ENDIF

# Zum Schluss kommen die Benutzerdefinierten Messungen. BMs werden NUR beschrieben, wenn die Variable ""add_nom == 1"" ist, da hier nur Längenmaße vorhanden sind
SET count_a 1
SET count_b 1
SET count_c 1
SET count_d 0

# Wenn kein Objekt ausgewählt ist hat die variable nb_objekt den Wert 1. Er muss dann auf 0 gesetzt werden
SET nb_object SIZE( name_cm )
IF $nb_object == 1
    TREEVIEW CUSTOM_MEASUREMENT INDEX GET ( $name_cm,index_object )
    MACRO GET_ERROR_STATUS ( Error )
    IF $Error == ""Error""
        SET nb_object 0
        SET Error ""No Error""
    ENDIF
ENDIF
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
        
        SET NbValidControl 0
        # Nun jeden Control auslesen und die HTA Datei damit befüllen
        MACRO INPUT DIALOG_BOX DEFINE ( id,""$language[4] $name_cm[${count_a}]"" )
        # Nun jeden Control auslesen und die HTA Datei damit befüllen
        IF $nb_control == 1
            SET nom_control 0
            MEASURE CONTROL NOMINAL GET ( $name_control,nom_control )
            Set nom_control STRING_DECIMAL ( $nom_control, 2 )
            # Prüfung, welchen Namen das Prüfmerkmal trägt. Nur Längenmerkmale sind zulässig
            # hier wird die Dialogbox gefüllt
            MACRO INPUT DIALOG_BOX SECTION ( $id,""$language[5] $name_control[$count_b] $language[6]?"", )
            MACRO INPUT DIALOG_BOX CHECKBOX ( $id, $nom_control,""On"")
            IF $toleranzklasse[1] != ""1"" AND $toleranzklasse[2] != ""0""
                MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id,""Nominaler Sollwert"",""Off"",$AddNom2,)
            ELSEIF $toleranzklasse[1] != ""1"" AND $toleranzklasse[2] == ""0""
                MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id,""Nominaler Sollwert"",""Off"",1,)
            ENDIF
            ++ NbValidControl
            SET name_sel_control $name_control
        ENDIF    
        SET count_c 1                
        SET check_sel_control 0                
        ++ count_b
        
        
        # Analyse valid Control done, start Dialog selection Menue
        IF $autorun == ""N""
            MACRO GUIDING_INSTRUCTIONS ( ""On"", ""$language[1] $name_cm[${count_a}]"", ""$language[14] ${count_a} $language[3] $nb_object."" )
            IF $NbValidControl == 1
                IF $toleranzklasse[1] == ""1""
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1] )
                ELSE
                    MACRO INPUT DIALOG_BOX SHOW ( $id,""Ok"",,Button,ResultCheckbox[1],ResultDropdown[1] )
                ENDIF
            ENDIF  
            
            # Die Auswahl der Dialogbox auswerten, die zulässigen Controls müssen nicht der Auswahl Checkbox entsprechen
            SET count_b 1
            SET count_c 1
            SET count_d 0
            SET AddNom 0
            
            #Checkbox ist ON. Dieser Controlsname wird zum schreiben abgelegt
            IF $ResultCheckbox[$count_b] == ""On"" AND $NbValidControl == 1
                IF $toleranzklasse[1] != ""1""
                    SET AddNomAnalyze $ResultDropdown[$count_c]
                    MACRO STRING SPLIT ( $AddNomAnalyze,"" "",AddNomAnalyze )
                    SET ADDNomRange SIZE ( AddNomAnalyze )
                    IF $ADDNomRange == 2 AND $AddNomAnalyze[1] == ""<""
                        SET AddNom[$count_c] EXPR_I ($AddNomAnalyze[2] - 1)
                    ELSEIF $ADDNomRange == 2 AND $AddNomAnalyze[1] == "">""
                        SET AddNom[$count_c] EXPR_I ($AddNomAnalyze[2] + 1)
                    ELSEIF $ADDNomRange == 4
                        SET AddNom[$count_c] EXPR_I ($AddNomAnalyze[4] - 1)
                    ELSEIF $ADDNomRange == 1
                        SET AddNom[$count_c] $AddNomAnalyze
                        SET a[1] 2
                    ENDIF
                ENDIF
                ++ count_c
                ++ count_d
            ENDIF
            ++ count_b
            SET NbValidControl $count_d
        ENDIF
        
        SET count_b 1
        SET count_c 1
        SET count_d 1
        
        # Abbruchedingung wenn Abbrechen oder X gedrückt wird muss das schreiben der Toleranzen übersprungen werden 
        IF $Button == ""0"" AND $autorun == ""N""
            SET count_b 50
        ENDIF
        WHILE $count_b <= $NbValidControl
            
            #Jetzt vom Control den Sollwert auslesen, falls dieser nicht existiert, Toleranzschreiben überspringen
            IF $toleranzklasse[1] == ""1""
                MEASURE CONTROL NOMINAL GET ( $name_sel_control[${count_b}],nom_control )
                MACRO GET_ERROR_STATUS ( Error )
                IF $Error == ""Error""
                    Set nom_control 0
                    SET Error ""No Error""
                ENDIF
            ELSE
                SET nom_control $AddNom[${count_b}]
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
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $a[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $b[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2], , , $b[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $b[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $c[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2], , , $c[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $c[2], , ,0 , )
                ENDIF  
            ELSEIF $nom_control <= $d[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2], , , $d[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $d[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $e[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2], , , $e[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS ( $name_sel_control[${count_b}], $e[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $f[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2], , , $f[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $f[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $g[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2], , , $g[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $g[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $h[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2], , , $h[3], )
                ELSE   
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $h[2], , ,0 , )
                ENDIF
            ELSEIF $nom_control <= $i[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2], , , $i[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $i[2], , ,0 , )                       
                ENDIF
            ELSEIF $nom_control <= $j[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2], , , $j[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $j[2], , ,0 , )                      
                ENDIF
            ELSEIF $nom_control <= $k[1]
                IF $existGDT == 1
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2], , , $k[3], )
                ELSE
                    MEASURE CONTROL TOLERANCE_ZONE LIMITS  ( $name_sel_control[${count_b}], $k[2], , ,0 , )    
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
        ++ count_a  
        SET count_b 1
        SET count_c 1  
        SET count_d 0                    
        SET check_sel_control 0   
        SET index_cs_object 0 
        TREEVIEW OBJECT VIEW HIDE ( )       
    ENDWHILE  
    IF $RegressionstestPath == ""Off""
        MACRO GUIDING_INSTRUCTIONS ( ""On"",$language[8],$language[15],,""Off"")
        MACRO SLEEP ( 1000 )
        MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""On"")
    ENDIF
ENDIF
TREEVIEW OBJECT VIEW POP
MACRO END ( ""No Error"" )";


            // Wraps the finished script in a custom command, passing false as the second argument.
            // Inside the script, negative nominals are turned positive before the row search, and
            // a nominal of zero or less writes limits of 0. Type "3" tables write only the upper
            // limit for rows a to k on features and skip the per-object dialogs. The script
            // restores the tree view state it pushed at its start and then ends with "No Error". A
            // GUI cancel ends earlier, after the previous selection has been written to a project
            // property.
            return Command.Custom(_macroContent, false);
        }
    }
}
