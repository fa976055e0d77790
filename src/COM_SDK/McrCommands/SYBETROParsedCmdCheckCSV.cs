using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SyvoZo.COM_SDK.McrCommands
{
   public class SYBETROParsedCmdCheckCSV : BuildtimeCommand
   {
      protected override bool ShowMenu => SYBETRO.PW.CPolyWorksBase.UseIxvivanFlushAndGap;

      protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
      {
         ProjectUpdate.GatherSwitch(true);
         return base.OnPreExecute(arg_enum);
      }

      protected override void OnPostExecute(ECommandReturnCodes ret)
      {
         base.OnPostExecute(ret);
         ProjectUpdate.RestoreSwitch();
      }

      protected override void InitInternal()
      {
         Resources = new CommandResources()
         {
            {CultureInfo.InvariantCulture, "desc", "Check of PolyLines from source CSV. "},
            {CultureInfo.InvariantCulture, "paramDesc0", "Trs3DDev"},
            {CultureInfo.InvariantCulture, "paramDesc1", "TrsMaxStdDev"},
            {CultureInfo.InvariantCulture, "paramDesc2", "TrsCsMax"},
            {CultureInfo.InvariantCulture, "paramDesc3", "TrsCsMin"},
            {CultureInfo.InvariantCulture, "paramDesc4", "fgpHeight"},
            {CultureInfo.InvariantCulture, "paramDesc5", "fgpWidth"},
            {CultureInfo.InvariantCulture, "paramDesc6", "strCheckAngle"},
            {CultureInfo.InvariantCulture, "paramDesc7", "FgAngle"},
            {CultureInfo.InvariantCulture, "paramDesc8", "plnName"},
            {CultureInfo.InvariantCulture, "paramDesc9", "plnGroupName"},
            {CultureInfo.InvariantCulture, "paramDesc10", "plnX"},
            {CultureInfo.InvariantCulture, "paramDesc11", "plnY"},
            {CultureInfo.InvariantCulture, "paramDesc12", "plnZ"},
            {CultureInfo.InvariantCulture, "paramDesc13", "plnI"},
            {CultureInfo.InvariantCulture, "paramDesc14", "plnJ"},
            {CultureInfo.InvariantCulture, "paramDesc15", "plnK"},
            {CultureInfo.InvariantCulture, "paramDesc16", "BestFitDist"}
         };

         CommandInfo =
           new CComCmdInfo("SYBETRO MCR SYBETRO CSV CHECK", Resources.Description);
         CommandInfo.CreateParam(Resources.GetParamDescription(0),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(1),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(2),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(3),
           EParameterDirection.PARAM_IN, EParameterType.DBL);

         CommandInfo.CreateParam(Resources.GetParamDescription(4),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(5),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(6),
           EParameterDirection.PARAM_IN, EParameterType.STRING).ValuesSet("Yes,No");
         CommandInfo.CreateParam(Resources.GetParamDescription(7),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(8),
           EParameterDirection.PARAM_IN, EParameterType.STRING);
         CommandInfo.CreateParam(Resources.GetParamDescription(9),
           EParameterDirection.PARAM_IN, EParameterType.STRING);
         CommandInfo.CreateParam(Resources.GetParamDescription(10),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(11),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(12),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(13),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(14),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(15),
           EParameterDirection.PARAM_IN, EParameterType.DBL);
         CommandInfo.CreateParam(Resources.GetParamDescription(16),
           EParameterDirection.PARAM_IN, EParameterType.DBL);


      }

      protected override Command PrepareMacroContent(IList<MsclArg> args)
      {
         _macroContent =
            @"
#=========================================================
# ---- Version       :    V17 IR 9
# ---- Datum         :    07.03.2018 - 13:30
# Revision RV10
# ---- XY
#Dieses Makro überprüft, bei einer neuen CSV Datei folgende Punkte:
#1)Ob die SP&B Werkzeuge neu hinzu gekommen sind (Gruppe ""New CSV"")
#2)Ob die neue Schnittebene nicht mehr als der vorgegene Schwellwert von alten Schnittebene abweicht (Gruppe ""unchanged distance CSV"").
#3) Wenn die neuen SP&B Werkzeuge den Schwellwert überschreiten, wird geprüft ob die Formabweichung geprüft. Werden die 3 Schwellwerte nicht überschritten wird der neue SP&B in die Gruppe ""unchanged CSV"" übernommen.
#4)Werden die 3 Schwellwerte überschritten wird der neue SP&B in die Gruppe ""changed CSV"" übernommen. 
#Zusätzlich wird noch 1 Gruppe für die alten nicht angepasten SP&B Werkzeuge und 1 Gruppe für die neu Erzeugten SP&B Werkzeuge angelegt.

#Schwellwert ab wann die Überprüfung stattfindet.
#Schwellwert $" + args[0].MsclVal.Name + @"  - Wird dieser nicht überschritten hat sich der Wert in der CSV Datei nicht verändert.

#Schwellwert nach Best-Fit für Vergleich Daten zu Referenz im Schnitt
#Maxstd $" + args[1].MsclVal.Name + @" - Schwellwert Standardabweichung
#MaxAbwS $" + args[2].MsclVal.Name + @" - Schwellwert MaxFehler 
#MaxMinAbw $" + args[3].MsclVal.Name + @"- Schwellwert Min Fehler
#Sind beim Vergleich aller Werte des Vergleichs innerhalb der Schwellwerte hat sich der Schnitt nicht verändert. Wenn nicht ist er verändert.

##Übergabeparameter aus den Optionen beim Import:  
#set Hoehe $" + args[4].MsclVal.Name + @" Höhe des Werkzeuges
#set Breite $" + args[5].MsclVal.Name + @" Breite des Werkzeuge
#set WinkelA $" + args[6].MsclVal.Name + @" WinkelPrüfung bei ""Yes""
#set Winkel $" + args[7].MsclVal.Name + @" Schwellwert bei Winkelprüfung

#Übergabeparameter aus der neuen CSV-Datei Standard: 
#set EBN $" + args[8].MsclVal.Name + @" -  IPE.Name aus CSV Datei
#set EBNN $" + args[9].MsclVal.Name + @" -  IPEGroup.Function.Bereich aus CSV Datei. AUS ""EBN EBNN"" setzt sich der Name des SP&B Werkzeuges zuammen.
#set EBX $" + args[10].MsclVal.Name + @" - X Koordinate CSV
#set EBY $" + args[11].MsclVal.Name + @" - Y Koordinate CSV
#set EBZ $" + args[12].MsclVal.Name + @" - Z Koordinate CSV
#set EBI $" + args[13].MsclVal.Name + @" - I Normale Ebene CSV
#set EBJ $" + args[14].MsclVal.Name + @" - J Normale Ebene CSV
#set EBK $" + args[15].MsclVal.Name + @" - K Normale Ebene CSV

#Gestartete Makros: Schnitt ErzeugungV12.mcr

#Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden. Die SP & B Werkzeuge müssen angelegt sein. Die Polylinien müssen für die Referenz im Soll angelegt sein.
#---------------------------------------------------------

# <MsclCommandInfo>
#    <Name>SYBETRO CSV CHECK</Name>
#    <Description>Check of PolyLines from source CSV. </Description>
#    <Arguments>
#        <Arg desc=""Trs3DDev"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""TrsMaxStdDev"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""TrsCsMax"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""TrsCsMin"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""fgpHeight"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""fgpWidth"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""strCheckAngle"" dir=""IN"" type=""STRING"" values=""Yes,No"" />
#        <Arg desc=""FgAngle"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""plnName"" dir=""IN"" type=""STRING"" />
#        <Arg desc=""plnGroupName"" dir=""IN"" type=""STRING"" />
#        <Arg desc=""plnX"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""plnY"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""plnZ"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""plnI"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""plnJ"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""plnK"" dir=""IN"" type=""DBL"" />
#        <Arg desc=""BestFitDist"" dir=""IN"" type=""DBL"" />
#	</Arguments>
#  <Override>true</Override>
# </MsclCommandInfo>

DECLARE RefTv3d 1
DECLARE Schwellwert
DECLARE name
#neuer punkt array xyz name
DECLARE Punkt
DECLARE EBN
DECLARE ANZD
DECLARE EBNN
DECLARE Angepasst
DECLARE ReportNBS
DECLARE featureNB
DECLARE featureNBA
DECLARE distance
DECLARE status
#Alter Punkte/Schnitt xyz array
DECLARE EB
DECLARE  NameS
DECLARE Vct
DECLARE Hoehe
DECLARE Breite
DECLARE reportNB
DECLARE SPBpoints
DECLARE Typ
DECLARE Anzahl
DECLARE Schwerpkt
DECLARE AnzahlSP
DECLARE Vektor
DECLARE NameSP
DECLARE ASP
DECLARE Flag
DECLARE i
DECLARE Auswahl
DECLARE SPBName
DECLARE WinkelA
DECLARE Winkel
DECLARE alignment_name
#Ergebnisse
DECLARE stdAbw
DECLARE MaxAbw
DECLARE MinAbw
#Schwellwert Abweichung
DECLARE Maxstd 0
DECLARE MaxAbwS 
DECLARE MaxMinAbw 0
#neuer Schnitt orient
DECLARE Exist
DECLARE AnzahlRI
DECLARE Trigger
DECLARE orient
DECLARE angle
# Variables
DECLARE State
DECLARE ReadColumn
DECLARE BestFit
DECLARE NameCol

# Constants
DECLARE DUMMY ""dummyPoint""
DECLARE TEMP_FILE ""$_TEMP_PATH\Extensions.txt""
DECLARE NOMINAL ""Nominal""
DECLARE MEASURED ""Measured""
DECLARE ON ""On""
DECLARE OFF ""Off""
DECLARE YES ""Yes""
DECLARE NO ""No""
DECLARE ASCII ""Ascii""
DECLARE SEPERATOR ""-""
DECLARE Anzcol

##REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH (""Off"")
    MACRO COMMAND ECHO ($OFF)
ENDIF

MACRO COMMAND ECHO (""On"")


set Schwellwert $" + args[0].MsclVal.Name + @"
SET Maxstd $" + args[1].MsclVal.Name + @"
SET MaxAbwS $" + args[2].MsclVal.Name + @"
SET MaxMinAbw $" + args[3].MsclVal.Name + @"
set Hoehe $" + args[4].MsclVal.Name + @"
set Breite $" + args[5].MsclVal.Name + @" 
set WinkelA $" + args[6].MsclVal.Name + @" 
set Winkel $" + args[7].MsclVal.Name + @"
set EBN $" + args[8].MsclVal.Name + @"
set EBNN $" + args[9].MsclVal.Name + @"
set punkt[1] $" + args[10].MsclVal.Name + @"
set punkt[2] $" + args[11].MsclVal.Name + @"
set punkt[3] $" + args[12].MsclVal.Name + @"
set orient[1] $" + args[13].MsclVal.Name + @"
set orient[2] $" + args[14].MsclVal.Name + @"
set orient[3] $" + args[15].MsclVal.Name + @"
set BestFit $" + args[16].MsclVal.Name + @"
SET Name ""${EBN} ${EBNN}""
SET punkt[4] ""${Name} Punkt Neu""

MACRO ECHO (""${_QUOTES}$0${_QUOTES} ($#): Schwellwert: $" + args[0].MsclVal.Name + @", Maxstd: $" + args[1].MsclVal.Name + @", MaxAbwS: $" + args[2].MsclVal.Name + @", MaxMinAbw: $" + args[3].MsclVal.Name + @", Höhe: $" + args[4].MsclVal.Name + @", Breite: $" + args[5].MsclVal.Name + @", Winkel?: ${_QUOTES}$" + args[6].MsclVal.Name + @"${_QUOTES}, Winkel: $" + args[7].MsclVal.Name + @", EBN: ${_QUOTES}$" + args[8].MsclVal.Name + @"${_QUOTES}, EBNN: ${_QUOTES}$" + args[9].MsclVal.Name + @"${_QUOTES}, X: $" + args[10].MsclVal.Name + @", Y: $" + args[11].MsclVal.Name + @", Z: $" + args[12].MsclVal.Name + @", I: $" + args[13].MsclVal.Name + @", J: $" + args[14].MsclVal.Name + @", K: $" + args[15].MsclVal.Name + @", Best-Fit: $" + args[16].MsclVal.Name + @""")

# store actual treeview selection
TREEVIEW OBJECT SELECT PUSH
# and delete dummypoint afterwards
TREEVIEW OBJECT SELECT NONE
FEATURE PRIMITIVE POINT CREATE (0,0,0,$NOMINAL, $DUMMY)
FEATURE PRIMITIVE POINT CREATE (0,0,0,$MEASURED, $DUMMY)
TREEVIEW OBJECT SELECT( $DUMMY )
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
TREEVIEW OBJECT PROPERTIES NAME GET ( State[1] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ( $DUMMY )
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW OBJECT  PROPERTIES NAME GET ( State[2] )
EDIT OBJECT DELETE ( $DUMMY )
DATA_FILE CREATE ( $TEMP_FILE, $ASCII, $YES)
DATA_FILE APPEND LINE ( $TEMP_FILE, $State[1])
DATA_FILE APPEND LINE ( $TEMP_FILE, $State[2])
DATA_FILE READ LINE_FIELDS ( $TEMP_FILE,1, ReadColumn, $SEPERATOR, $OFF)
SET State[1] ""-$ReadColumn[2]-""
DATA_FILE READ LINE_FIELDS ( $TEMP_FILE,2, ReadColumn, $SEPERATOR, $OFF)
SET State[2] ""-$ReadColumn[2]-""
SYSTEM COMMAND EXEC(""On"",""del"", $TEMP_FILE)
TREEVIEW OBJECT SELECT POP


MEASURE CROSS_SECTION OPTIONS DISPLAY COLOR_MAP GAUGE_CROSS_SECTIONS ( ""On"" )
MEASURE CROSS_SECTION OPTIONS DISPLAY TOLERANCE_CURVE ( ""Off"" )


TREEVIEW OBJECT SELECT NONE
TREEVIEW REFERENCE SELECT ALL
EDIT OBJECT USE
TREEVIEW OBJECT VIEW RESTORE

#Name des alten SP&B Ermitteln
TREEVIEW OBJECT SELECT NONE
TREEVIEW NAME EXIST(""${Name}"", Exist)
set NameSP[1] $Name



#Überprüfung ob Vorhanden
if $Exist == 0
    SET status ""New""
    SYBETRO MCR FLUSH_GAP CREATE CROSS SECTIONS ($Hoehe, $Breite, $WinkelA, $Winkel, $EBN, $EBNN, $punkt[1], $punkt[2], $punkt[3], $orient[1], $orient[2], $orient[3])
    
    #Name des Neuen SP&B Werkzeuges ermittel und Gruppieren
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name}*"")
    TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(Name)
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""New CSV"",$Name[1])
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""New CSV"",$Name[1])
    #WINDOW REFRESH ( ""On"", ""On"" )
    #WINDOW REFRESH NOW
    #TREEVIEW REFRESH ( ""On"" )
    MACRO END
ELSE
    set    Name $NameSP[1] 
ENDIF

#Anpassen SP&B 
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Name)
MEASURE EXTRACT NOMINAL
MACRO GET_ERROR_STATUS(Angepasst)

if $Angepasst == ""Error""
    #Abfrage ob Spalt Bündigkeit angepasst, wenn nicht wird SBstatus auf 1 gesetzt
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""unmeasured old CSV"",$Name)
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""unmeasured old CSV"",$Name)
    #WINDOW REFRESH ( ""On"", ""On"" )
    #WINDOW REFRESH NOW
    #TREEVIEW REFRESH ( ""On"" )
    MACRO END
ENDIF

#Name des SP&B Schittes ermitteln
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name}*"")
TREEVIEW CROSS_SECTION NAME SELECTED GET(NameS[1])   
TREEVIEW FEATURE COUNT GET(featureNB[3])
TREEVIEW FEATURE COUNT GET(featureNBA)

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($nameS)
FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2 ( ""Nominal"", ""Crosssectionplane"", )
FEATURE REMOVE_DEPENDENCIES ( )
FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )


TREEVIEW FEATURE COUNT GET(featureNB)
FEATURE PRIMITIVE POINT CREATE ($Punkt[1],$Punkt[2],$Punkt[3],""Measured"",$Punkt[4])
TREEVIEW OBJECT SELECT NONE

FEATURE DISTANCE CREATE ( $Punkt[4], ""Crosssectionplane"", ""PointSectionDistance"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""PointSectionDistance"")
TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""3D Distance"",distance[4])
TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""X Distance"",distance[5])
TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""Y Distance"",distance[6])
TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""Z Distance"",distance[7])

set distance[4] expr($distance[4] - $Schwellwert)

if $distance[4] <= 0
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""unchanged distance CSV"",$Name)
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""unchanged distance CSV"",$Name)
    ++ featureNBA
    TREEVIEW FEATURE COUNT GET(featureNB[4])
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT RANGE ($featureNBA, $featureNB[4])
    EDIT OBJECT DELETE 
    MACRO END
ENDIF 

#Ausrichte Höhe, Breite und Typ ableiten
TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE HEIGHT GET( Hoehe, $name )
TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE WIDTH GET(Breite, $name)
TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET( Typ, $name )

TREEVIEW CROSS_SECTION PROPERTIES MEASUREMENT_ZONE HEIGHT_VECTOR GET(Vct[1], Vct[2], Vct[3], $NameS[1] )
TREEVIEW CROSS_SECTION PROPERTIES MEASUREMENT_ZONE CENTER_POINT GET(Schwerpkt[1], Schwerpkt[2],Schwerpkt[3],$NameS[1])


TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""PointSectionDistance"")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($punkt[4])
EDIT OBJECT DELETE 
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Crosssectionplane"")
FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( ""Crosssectionplane"")
TREEVIEW OBJECT SELECT NONE
FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( $Punkt[1],$Punkt[2],$Punkt[3], $orient[1],$orient[2],$orient[3], ""Measured"",""Crosssectionplane"", , 20.0, 4 )
TREEVIEW FEATURE COUNT GET(SPBpoints[3])
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Crosssectionplane"")
TREEVIEW OBJECT PROPERTIES DIMENSION DEVIATION GET(""3D Angle"",angle[1])

if $angle[1] < 0
    set  angle[1] EXPR($angle[1] * -1)
ENDIF

if $angle[1] > 90
    
    EDIT OBJECT INVERT_ORIENTATION2 ( ""Crosssectionplane $State[2]"" )
    
    set  orient[1] EXPR($orient[1] * -1)
    set  orient[2] EXPR($orient[2] * -1)
    set  orient[3] EXPR($orient[3] * -1)
endif

#Erstellen des Vektors zur Ausrichtung aus der alten SP&B Messung A1 und B1
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE COUNT GET(SPBpoints[1])

TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${Name}*"")
TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET (Typ, $name)
if $Typ == ""IXVIVAN AC-VLine""
    FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""Off"", ""Off"", ""Off"", ""Off"", { ""AC2"", ""BC2"" } )
ELSE
    FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""Off"", ""On"", ""Off"", )
ENDIF
FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( ""Ausrichtevektor"", )
FEATURE REMOVE_DEPENDENCIES
TREEVIEW FEATURE COUNT GET(SPBpoints[2])
++ SPBpoints[1]
-- SPBpoints[2]
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ($SPBpoints[1],$SPBpoints[2])
EDIT OBJECT DELETE 

#Abstand des Schwerpunktes zum Ausrichtevektor ableiten
FEATURE PRIMITIVE POINT CREATE($Schwerpkt[1], $Schwerpkt[2],$Schwerpkt[3],""Nominal"",""Schwerpunkt"")
TREEVIEW FEATURE COUNT GET(SPBpoints[1])
FEATURE DISTANCE CREATE ( ""Schwerpunkt"", ""Ausrichtevektor"", ""Abstandsmessung Schwerpunkt"" )
TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET(""X Signed Distance"", Schwerpkt[1], ""Abstandsmessung Schwerpunkt""  )
TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET(""Y Signed Distance"", Schwerpkt[2], ""Abstandsmessung Schwerpunkt""  )
TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET( ""Z Signed Distance"", Schwerpkt[3], ""Abstandsmessung Schwerpunkt""  )

set Punkt[1] EXPR($Punkt[1] + $Schwerpkt[1])
set Punkt[2] EXPR($Punkt[2] + $Schwerpkt[2])
set Punkt[3] EXPR($Punkt[3] + $Schwerpkt[3])
TREEVIEW FEATURE COUNT GET(SPBpoints[2])
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ($SPBpoints[1],$SPBpoints[2])
EDIT OBJECT DELETE 

#Vektorerstellung aus ""neuer"" SPB
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE COUNT GET(SPBpoints[1])
#Kreuzproduekt
SET Vct[4] EXPR($Vct[2]*$orient[3]-$Vct[3]*$orient[2])
SET Vct[5] EXPR($Vct[3]*$orient[1]-$Vct[1]*$orient[3])
SET Vct[6] EXPR($Vct[1]*$orient[2]-$Vct[2]*$orient[1])


MEASURE GAUGE FLUSH_AND_GAP CREATE FROM_PLANE(""Crosssectionplane $State[2]"",""VergleichsSPB"",$Punkt[1],$Punkt[2],$Punkt[3],$Vct[1],$Vct[2],$Vct[3],$Vct[4],$Vct[5],$Vct[6],$Hoehe,$Breite)

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""VergleichsSPB"")
TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ( $Typ )
TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(ASP)
TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
MEASURE EXTRACT NOMINAL
MACRO GET_ERROR_STATUS (Angepasst)


#Überprüfung ob angepasst.
if $Angepasst == ""Error""
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""unmeasured New CSV"",""VergleichsSPB"" )
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""unmeasured New CSV"" ,""VergleichsSPB"" )
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""unmeasured New CSV"",$name)
    TREEVIEW FEATURE COUNT GET(SPBpoints[2])
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT RANGE ($SPBpoints[3],$SPBpoints[2])
    EDIT OBJECT DELETE 
    TREEVIEW OBJECT PROPERTIES NAME ( ""${Name} New"",""VergleichsSPB"" )
    TREEVIEW CROSS_SECTION COUNT GET(SPBpoints[4])
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW CROSS_SECTION SELECT($SPBpoints[4])
    TREEVIEW OBJECT PROPERTIES NAME ( ""${Name}_CRS New"",)
    set stdAbw ""unmeasured""
    MACRO OUTPUT_ARGUMENT ( 18, $stdAbw )
    
    MACRO END
ENDIF


#Ist AusrichteVektor ableiten
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""VergleichsSPB"")
if $Typ == ""IXVIVAN AC-VLine""
    FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""Off"", ""Off"", ""Off"", ""Off"", { ""AC2"", ""BC2"" } )
ELSE
    FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""Off"", ""On"", ""Off"", )
ENDIF
FEATURE PRIMITIVE LINE FROM_CENTER_POINTS(""IstAusrichtevektor"")
FEATURE REMOVE_DEPENDENCIES
FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES (""IstAusrichtevektor"" )
TREEVIEW FEATURE COUNT GET(SPBpoints[4])
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT($SPBpoints[4])

TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW PRIMITIVE NAME SELECTED GET(Vektor)
FEATURE PRIMITIVE TRANSFER ($Vektor,""Ausrichtevektor"")
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Ausrichtevektor"")
TREEVIEW OBJECT PROPERTIES DIMENSION DEVIATION GET(""3D Angle"",angle[1])

if $angle[1] < 0
    set  angle[1] EXPR($angle[1] * -1)
ENDIF

if $angle[1] > 90
    
    EDIT OBJECT INVERT_ORIENTATION2 ( ""Ausrichtevektor $State[2]"" )
endif

++ SPBpoints[1]
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ($SPBpoints[1],$SPBpoints[4])
EDIT OBJECT DELETE 

TREEVIEW FEATURE COUNT GET(featureNB[1])
++featureNB[1]
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""VergleichsSPB Schnitt"")
FEATURE PRIMITIVE POLYLINE FROM_CROSS_SECTIONS ( ""Nominal"" )
TREEVIEW FEATURE COUNT GET(featureNB[2])
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ($featureNB[1],$featureNB[2])
FEATURE PRIMITIVE POLYLINE RESAMPLE (0.2)
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""VergleichsSPB Schnitt"")
#EDIT OBJECT DELETE

TREEVIEW DATA COUNT GET(ANZD)
IF $Anzd > 0
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW DATA SELECT all
    EDIT OBJECT LOCK
    EDIT OBJECT IGNORE
endif
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ($featureNB[1],$featureNB[2])


# Export Points
DATA_FILE CREATE ( ""$_TEMP_PATH\CrosPoints.txt"",, ""Yes"")
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\CrosPoints.txt"",, )
# Re-import Points
FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS COMMA ( ""On"" )
TREEVIEW OBJECT SELECT NONE   
FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""$_TEMP_PATH\CrosPoints.txt"", ""points_only"", ""Off"" )
TREEVIEW OBJECT PROPERTIES NAME ( ""CrosPoints.txt"" )

ALIGN PLANE_AXIS_CENTER_POINT ( ""Crosssectionplane $State[2]"", ""Crosssectionplane $State[1]"",""Ausrichtevektor $State[2]"",""Ausrichtevektor $State[1]"", , ,)

#Best Fit Ausrichtung
TREEVIEW OBJECT SELECT NONE
TREEVIEW REFERENCE SELECT ALL
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Crosssectionplane $State[1]"")
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_DISTANCE( $BestFit )
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES SUBSAMPLING(""1/1"")
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE REFERENCE_OBJECTS ( ""All"" )
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE DATA_OBJECTS ( ""All"" )
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS( ""On"" )
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS TYPE( ""Plane"" )
ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS PLANE DEGREES_OF_FREEDOM( ""Translation & Rotation"" )
ALIGN BEST_FIT DATA_TO_REFERENCE CREATE FIT_TO_REFERENCE_OBJECT_SURFACES

TREEVIEW REPORT_ITEM COUNT GET(reportNB)
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS MAX_DISTANCE(2.0)
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS REFERENCE_OBJECTS ( ""All"" )
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS DATA_OBJECTS ( ""Surface"" )
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS DATA_OBJECTS ( ""Specific"" )
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS DATA_OBJECTS SPECIFIC ( ""CrosPoints.txt"" )
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE CREATE ( ""crosdev"" )
REPORT_ITEM TABLE FROM_SELECTED_OBJECTS USING_TEMPLATE ( ""datacsv"",""User"" ,""crosdev"" )

#################### neu MAxabw
TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA_COLOR_MAP count GET ( Anzcol )
TREEVIEW DATA_COLOR_MAP SELECT ( $Anzcol )
FEATURE PRIMITIVE POINT FROM_DATA_COLOR_MAP_MIN_MAX_VALUES2
TREEVIEW FEATURE NAME SELECTED GET ( NameCol )
MEASURE CONTROL ADD ( ""Dimensional"", ""3D Distance"", , )
MEASURE CONTROL MEASURED GET (""3D Distance"",MinAbw,$NameCol[1])
MEASURE CONTROL MEASURED GET (""3D Distance"",MaxAbw,$NameCol[2])
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( ""$NameCol[1]"" )
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( ""$NameCol[2]"" )
EDIT OBJECT DELETE ( )
########################


TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${name}*"")
TREEVIEW CROSS_SECTION NAME SELECTED GET(NameS)
MEASURE EXTRACT MEASURED ($NameS[1])

VIEW POSE 2D_VIEW 
TREEVIEW REPORT_ITEM COUNT GET(reportNBS)
VIEW POSE CENTER_ON_OBJECTS ($NameS[1])
TREEVIEW OBJECT VIEW KEEP ( $NameS[1])
REPORT_ITEM SNAPSHOT CAPTURE ( )

TREEVIEW OBJECT SELECT NONE
TREEVIEW REPORT_ITEM SELECT($ReportNBS)
TREEVIEW REPORT_ITEM SNAPSHOT PROPERTIES UPDATABLE ( ""Off"", )            
TREEVIEW OBJECT SELECT NONE
TREEVIEW REPORT_ITEM SELECT($ReportNB)
TREEVIEW REPORT_ITEM TABLE PROPERTIES UPDATABLE ( ""Off"", )

#Reporttabelle exportieren und löschen
TREEVIEW OBJECT SELECT NONE
TREEVIEW REPORT_ITEM SELECT ($reportNB)

FILE EXPORT_REPORT TEXT_FILE SHOW_TABLE_BORDERS ( ""On"" )
DATA_FILE CREATE ( ""$_TEMP_PATH\Section.txt"",, ""Yes"")
FILE EXPORT_REPORT TEXT_FILE (""$_TEMP_PATH\Section.txt"")

#Einlesen der Vergleichsergebnisse aus der Reporttextdatei
DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\Section.txt"",20,3,stdAbw,""|"",""On"")

#Löschen der Reporttextdatei
#SYSTEM COMMAND( ""del $_QUOTES${_TEMP_PATH}\Section.txt$_QUOTES"" )
SYSTEM COMMAND EXEC(""On"",""del"", ""$_QUOTES${_TEMP_PATH}\Section.txt$_QUOTES"")

#Überschwellwerte Gruppen 
#Umwandeln der Abweichungen in einen Betrag
SET stdAbw expr (abs($stdAbw))
SET MaxAbw expr (abs($MaxAbw))
SET MinAbw expr (abs($MinAbw))
SET MaxMinAbw expr (abs($MaxMinAbw)) 


#Abfrage ob eine der Abweichungen Außerhalb MaxAbweichung
IF $stdAbw > $Maxstd 
    SET Trigger 14
ENDIF 

IF $MaxAbw > $MaxAbwS 
    SET Trigger 15
ENDIF             

IF $MinAbw > $MaxMinAbw 
    SET Trigger 16
ENDIF 

TREEVIEW REPORT_ITEM COUNT GET(reportNB)
if $Trigger > ""13""
    -- ReportNB
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""changed CSV"",""VergleichsSPB"")
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""changed CSV"",""VergleichsSPB"")
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""changed CSV"",$name)
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""Vergleich - crosdev ${EBN} ${EBNN}"", )
    TREEVIEW OBJECT SELECT NONE 
    TREEVIEW REPORT_ITEM SELECT($ReportNB)
    TREEVIEW OBJECT PROPERTIES NAME(""Bild ${EBN} ${EBNN}"")        
    TREEVIEW OBJECT PROPERTIES NAME ( ""${name} New"", ""VergleichsSPB"")
    TREEVIEW CROSS_SECTION COUNT GET(SPBpoints[4])
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW CROSS_SECTION SELECT($SPBpoints[4])
    TREEVIEW OBJECT PROPERTIES NAME ( ""${name}_CRS New"")
ELSE
    -- ReportNB
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""unchanged CSV"",""VergleichsSPB"")
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""unchanged CSV"",""VergleichsSPB"")
    TREEVIEW OBJECT_GROUP ADD_OBJECT(""unchanged CSV"",$name)
    TREEVIEW OBJECT PROPERTIES NAME ( ""Vergleich - crosdev ${EBN} ${EBNN}"", )
    TREEVIEW OBJECT SELECT NONE 
    TREEVIEW REPORT_ITEM SELECT($ReportNB)
    TREEVIEW OBJECT PROPERTIES NAME(""Bild ${EBN} ${EBNN}"")        
    TREEVIEW OBJECT PROPERTIES NAME ( ""${name} New"", ""VergleichsSPB"")
    TREEVIEW CROSS_SECTION COUNT GET(SPBpoints[4])
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW CROSS_SECTION SELECT($SPBpoints[4])
    TREEVIEW OBJECT PROPERTIES NAME ( ""${name}_CRS New"")
    
ENDIF


#Schnitt wieder auf Soll Extrahieren
++featureNBA
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ($featureNBA,$featureNB[2])
EDIT OBJECT DELETE 
TREEVIEW DATA PROPERTIES ALIGNMENT_GROUP GET(alignment_name,""CrosPoints.txt"")
EDIT OBJECT DELETE (""CrosPoints.txt"")
EDIT OBJECT DELETE ($alignment_name)
MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""CrosPoints.txt"")
SYSTEM COMMAND EXEC(""On"",""del"", ""$_QUOTES${_TEMP_PATH}\CrosPoints.txt$_QUOTES"")


TREEVIEW DATA COUNT GET(ANZD)
IF $Anzd > 0
    TREEVIEW DATA SELECT ALL
    EDIT OBJECT USE
    EDIT OBJECT RELEASE
    MEASURE EXTRACT MEASURED ($NameS)
ENDIF

TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA_COLOR_MAP SELECT ( 1, ""On"" )
EDIT OBJECT DELETE ( )
";
         return Command.Custom(_macroContent, false);
      }

      private AutoUpdateState ProjectUpdate = new AutoUpdateState();
   }
}
