/*
 * Defines a build-time macro command that generates one long script and returns it; with an old
 * and a new CAD model loaded, the script checks flush-and-gap gauges, comparison points, features,
 * profiles, cross-sections and calipers against the new CAD. It sorts these objects into alt, Neu,
 * changed, unchanged and nicht mehr groups. InitInternal registers the command name, its
 * description and seven double input parameters. PrepareMacroContent splices the caller's
 * arguments into the script text. The pre- and post-execute overrides bracket each run with the
 * ProjectUpdate field's GatherSwitch and RestoreSwitch calls, and the C# side performs no
 * measurement itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO;
using SYBETRO.PW;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Globalization;
using SyvoZo.COM_SDK.McrCommands;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The checking logic lives entirely in the script returned by PrepareMacroContent. The C# side
    /// only registers the command, brackets its execution and builds that text; everything
    /// measured, grouped or deleted in the project is done by the script.
    /// </summary>
    public class SYBETROParsedCmdCheckCAD : BuildtimeCommand
    {
        /// <summary>
        /// OnPreExecute calls GatherSwitch(true) on this instance and OnPostExecute calls
        /// RestoreSwitch on it, so it carries whatever was gathered from the start of a run to its
        /// end. Separately, the script reads the project's auto-update setting into Autoup when it
        /// starts. At its end it switches auto-update back on only when that value was On.
        /// </summary>
        private AutoUpdateState ProjectUpdate = new AutoUpdateState();
        /// <summary>
        /// An expression-bodied property is evaluated on every read, so the menu entry follows the
        /// current value of the static UseIxvivanFlushAndGap flag rather than a value fixed at
        /// construction.
        /// </summary>
        protected override bool ShowMenu => CPolyWorksBase.UseIxvivanFlushAndGap;
        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            // GatherSwitch(true) runs before the base pre-execute, so it has already happened even
            // if the base then returns false. The base result is passed back unchanged.
            ProjectUpdate.GatherSwitch(true);
            return base.OnPreExecute(arg_enum);
        }

        protected override void OnPostExecute(ECommandReturnCodes ret)
        {
            // The base post-execute runs before the restore below, the reverse of the order used
            // in OnPreExecute.
            base.OnPostExecute(ret);
            // Called whatever return code ret carries, so a failed run still reaches RestoreSwitch
            // whenever OnPostExecute is invoked.
            ProjectUpdate.RestoreSwitch();
        }

        /// <summary>
        /// Resources is filled first and CommandInfo is built second, because both the command
        /// description and each parameter description are read from Resources while CommandInfo is
        /// created.
        /// </summary>
        protected override void InitInternal()
        {
            // All entries use the invariant culture. The seven paramDesc keys, numbered 0 to 6,
            // line up with the GetParamDescription indices below and with the Arg list in the
            // script's MsclCommandInfo header. These texts only label the parameters; the script
            // assigns each value its role purely by its position in args.
            this.Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Check of PolyLines from source CAD. " },
                { CultureInfo.InvariantCulture, "paramDesc0", "TrsMaxLat" },
                { CultureInfo.InvariantCulture, "paramDesc1", "TrsMaxNor" },
                { CultureInfo.InvariantCulture, "paramDesc2", "TrsMaxStdDev" },
                { CultureInfo.InvariantCulture, "paramDesc3", "TrsCsMax" },
                { CultureInfo.InvariantCulture, "paramDesc4", "TrsCsMin" },
                { CultureInfo.InvariantCulture, "paramDesc5", "BestFitDist" },
                { CultureInfo.InvariantCulture, "paramDesc6", "MaxDist" }
            };

            // Parameters are added to this CommandInfo in call order. The script reads args by
            // positions 0 to 6 in the same sequence, so reordering the calls below changes which
            // threshold each value feeds.
            CommandInfo = new CComCmdInfo("SYBETRO MCR SYBETRO CAD CHECK", Resources.Description);

            // args[0] becomes MaxLat. For each measured gauge, the script compares the absolute A
            // and B lateral distances with MaxLat. If either is larger, Trigger leaves its
            // per-gauge start value 5 and becomes 11 or 12, which starts the cross-section
            // comparison. Example with MaxLat 0.1: A Lat Dist -0.05 and B Lat Dist 0.2 give 0.05
            // and 0.2, so only B exceeds and Trigger becomes 12. If neither exceeds, the gauge
            // goes straight to unchanged CAD. A gauge that is still unmeasured goes to not
            // adjusted before any comparison.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIn, EParameterType.eptDouble);
            // args[1] is assigned to MaxNor and printed in the script's MACRO ECHO line together
            // with the other six values.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdIn, EParameterType.eptDouble);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.epdIn, EParameterType.eptDouble);
            // args[3] becomes MaxAbwS, compared with the absolute maximum deviation from the
            // report; a larger value sets Trigger to 15. A Trigger of 14, 15 or 16 files the gauge
            // under changed CAD, and any other value files it under unchanged CAD. Both paths
            // decrement ReportNB once more and name that report item Picture plus the gauge name.
            // Later checks overwrite Trigger, so its final value only shows that some threshold
            // fired, not which.
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.epdIn, EParameterType.eptDouble);
            // args[4] becomes MaxMinAbw. Both this value and the minimum deviation are made
            // absolute before comparing, so the caller's sign does not matter. With -2 and a
            // minimum deviation of -2.5, 2.5 > 2 sets Trigger to 16, while -1.5 gives 1.5 and does
            // not. The abs is written back into MaxMinAbw inside the loop, so later gauges compare
            // against the already positive value.
            CommandInfo.CreateParam(Resources.GetParamDescription(4), EParameterDirection.epdIn, EParameterType.eptDouble);
            // args[5] becomes BestFit, set as the cross-section best-fit maximum distance just
            // before a best-fit data alignment is created from the gauge's linked cross-section.
            // Before the best-fit, the script stores the active alignment of the last alignment
            // group in NameAusri; afterwards it stores the new active one in NameAusriBest. At the
            // end of the branch it reactivates NameAusri and deletes NameAusriBest. Each gauge
            // therefore starts from the original alignment, and best-fit alignments do not
            // accumulate.
            CommandInfo.CreateParam(Resources.GetParamDescription(5), EParameterDirection.epdIn, EParameterType.eptDouble);
            // args[6] becomes MaxAbw, the tolerance for the re-check stage. It is passed to
            // SYBETRO COMPARE_NOM_MEAS, whose returned names are grouped as Merkmale changed or
            // CMP changed; a first entry of "0" means none. It is also the upper limit of the
            // tolerance zones on new cross-sections (min, max and mean deviation), on seventeen
            // caliper controls and on five profile controls. With 0.5, a section whose max
            // deviation exceeds 0.5 tests Fail. Failing sections are temporarily ignored only so
            // they can be selected as Schnitte changed, then used again.
            CommandInfo.CreateParam(Resources.GetParamDescription(6), EParameterDirection.epdIn, EParameterType.eptDouble);
        }

        /// <summary>
        /// Fewer than seven entries in args makes the indexing below throw. The script first
        /// ignores the CAD alt group, uses CAD neu and creates polylines. It then walks the
        /// selected flush-and-gap gauges, or all gauges when the selected-name query's first entry
        /// is "0", and files each one as not adjusted, changed CAD or unchanged CAD. Next it
        /// duplicates comparison points, features, profiles with their sections, cross-sections and
        /// calipers as Neu copies and re-extracts them. Finally it groups old, new,
        /// no-longer-measurable and changed objects.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // In this verbatim interpolated string, a doubled quote yields one quote in the
            // script. Doubled braces yield literal braces, so ${{EBN[$j]}} reaches the script as
            // ${EBN[$j]}. Each ${args[n].MsclVal.Name} becomes a dollar sign followed by that
            // argument's name, a script variable reference rather than a number. Because RefTv3d
            // is declared 0, the script switches window and tree refresh off at the start and back
            // on at the end. Formatted report updating is likewise off for the run and on
            // afterwards.
            _macroContent = $@"
#=========================================================
# ---- Version       :    V17 IR 12
# ---- Datum         :    26.06.18 - 15:00
# Revision RV10
# ---- AB + CD
# Für allen Ausgewählten / allen SP&B Werkzeugen wird, ob sich das CAD Modell an der Stelle geändert hat. Das neue CAD Modell muss dafür als Ist Daten geladen sein. Nach dem durchlauf werden die SP&B Werkzeuge in 3 Gruppen sortiert unmesured, changed CAD, unchanged CAD. Zusätzlich wird für die geänderten SP&B Werkzeuge eine Reporttebelle mit den Werten des Soll Ist Vergleichs und ein Bild mit der Abweichung der Daten zur Referenz.
#
#Übergabeparameter: 
#Schwellwert aus Anpassung Sp&B Messung
#MaxLat ${args[0].MsclVal.Name} Schwellwert bei der Prüfung des Lateralen Fehlers
#MaxNor ${args[1].MsclVal.Name}  Schwellwert bei der Prüfung des Normalen Fehlers
#Wird einer keiner dieser Werte überschritten, ist das CAD Modell unverändert und wird nicht weiter geprüft.

#Schwellwert nach Best-Fit für Vergleich Daten zu Referenz im Schnitt
#Maxstd ${args[2].MsclVal.Name} - Schwellwert Standardabweichung
#MaxAbwS ${args[3].MsclVal.Name} - Schwellwert MaxFehler 
#MaxMinAbw ${args[4].MsclVal.Name} - Schwellwert Min Fehler
#Sind beim Vergleich aller Werte des Vergleichs innerhalb der Schwellwerte hat sich der Schnitt nicht verändert. Wenn nicht ist er verändert.

#Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden. Die SP & B Werkzeuge müssen angelegt sein. Die Polylinien müssen für die Referenz im Soll angelegt sein.
#---------------------------------------------------------

# <MsclCommandInfo>
#	<Name>SYBETRO CAD CHECK</Name>
#	<Description>Check of PolyLines from source CAD. </Description>
#	<Arguments>
#		<Arg desc=""TrsMaxLat"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""TrsMaxNor"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""TrsMaxStdDev"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""TrsCsMax"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""TrsCsMin"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""BestFitDist"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""MaxDist"" dir=""IN"" type=""DBL"" />
#	</Arguments>
# </MsclCommandInfo>
#Refresh Off=0
DECLARE RefTv3d 0
DECLARE Ausgabe
DECLARE EBN
DECLARE EBNN
DECLARE Anzahl
DECLARE AnzahlRI
DECLARE Auswahl
DECLARE Name
DECLARE Index
DECLARE AnzahlR
DECLARE i
DECLARE count
DECLARE j 1
DECLARE linkedsection
DECLARE NameRef
DECLARE AnzahlAusr
DECLARE NameAusrichG
DECLARE NameAusri
DECLARE NameAusriBest
DECLARE IndexBes
#---------------------
#Schwellwerte ab wann geändert wird.
DECLARE MaxLat 0.1
DECLARE MaxNor 0.1
DECLARE Maxstd 0.5
DECLARE MaxAbwS 0.8
DECLARE MaxAbw 0.0
DECLARE MaxMinAbw -2
#---------------------- 
DECLARE Trigger 5
DECLARE LatA
DECLARE LatB
DECLARE ReportNBS
DECLARE NorA
DECLARE NorB
DECLARE SBName
DECLARE ReportNB
DECLARE stdAbw
DECLARE SchnMaxAbw
DECLARE MinAbw
DECLARE SBstatus
DECLARE BestFit
DECLARE Autoup
DECLARE NameCad
DECLARE AnzRef
DECLARE Anz
DECLARE Namecmp
DECLARE Anzcmp
DECLARE Anzcmp2
DECLARE NameMer
DECLARE AnzMer
DECLARE AnzMer2
DECLARE AnzSchn
DECLARE AnzSchn2
DECLARE NameSchn
DECLARE AnzPro
DECLARE NamePro
DECLARE AnzPro2
DECLARE AnzCal
DECLARE NameCal
DECLARE AnzMerge
DECLARE AnzCal2
DECLARE Mintol
DECLARE Error
DECLARE Test
DECLARE Flag

set MaxLat ${args[0].MsclVal.Name}
set MaxNor ${args[1].MsclVal.Name}
set Maxstd ${args[2].MsclVal.Name}
set MaxAbwS ${args[3].MsclVal.Name}
set MaxMinAbw ${args[4].MsclVal.Name}
set BestFit ${args[5].MsclVal.Name}
set MaxAbw ${args[6].MsclVal.Name}

IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH ( ""Off"" )
    #MACRO COMMAND ECHO (""Off"")
ENDIF
#
#Autoup
PROJECT UPDATE AUTO_UPDATE GET ( Autoup )

MACRO ECHO (""${{_QUOTES}}$0${{_QUOTES}} ($#): MaxLat: ${args[0].MsclVal.Name}, MaxNor: ${args[1].MsclVal.Name}, Maxstd: ${args[2].MsclVal.Name}, MaxAbwS: ${args[3].MsclVal.Name}, MaxMinAbw: ${args[4].MsclVal.Name}, Best-Fit: ${args[5].MsclVal.Name}, MaxAbw: ${args[6].MsclVal.Name}"")

#CAD verwenden
TREEVIEW OBJECT SELECT NONE 
TREEVIEW OBJECT_GROUP SELECT ( ""CAD alt"" )
EDIT OBJECT IGNORE (  )
TREEVIEW OBJECT SELECT NONE 
TREEVIEW OBJECT_GROUP SELECT ( ""CAD neu"" )
EDIT OBJECT USE (  )

#Polylinien erzeugen
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE COUNT GET ( Anzahl[1] )
++ Anzahl[1]
SYBETRO MCR CREATE POLYLINES STANDARD
TREEVIEW FEATURE COUNT GET ( Anzahl[2] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ALL ( ""On"", ""On"" )
TREEVIEW FEATURE GROUP ( ""Merkmale alt"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ( $Anzahl[1],$Anzahl[2] )
TREEVIEW FEATURE GROUP ( ""Linien SPB"" )

FORMATTED_REPORT OPTIONS UPDATABLE ( ""Off"" )
MEASURE CROSS_SECTION OPTIONS DISPLAY COLOR_MAP GAUGE_CROSS_SECTIONS ( ""On"" )
MEASURE CROSS_SECTION OPTIONS DISPLAY TOLERANCE_CURVE ( ""Off"" )
#Abfrage Namen der ausgewählten SP&B
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(EBN)
SET count SIZE(EBN)

#Wenn keine Profillheren angewählt wurden vor Makrostart werden alle selektiert und ausgewertet 
if $EBN[1] == ""0""
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ALL
    TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(EBN)
    SET count SIZE(EBN)
ENDIF

WHILE $j <= $count
    SET Trigger 5
    #Anpassen SP &B
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($EBN[$j])
    MEASURE EXTRACT MEASURED
    MEASURE EXTRACT NOMINAL
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT UNMEASURED()
    TREEVIEW OBJECT SELECT GET ($EBN[$j],Auswahl)
    
    #Abfrage ob Spalt Bündigkeit angepasst, wenn nicht wird SBstatus auf 1 gesetzt
    IF $Auswahl == ""On""
        set SBstatus 1
        #################################################
        ####
        
        TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""not adjusted"",$EBN[$j])
        TREEVIEW OBJECT_GROUP ADD_OBJECT(""not adjusted"",$EBN[$j])
        
    ELSE
        
        
        #alte Reportdatei löschen
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Table ${{EBN[$j]}}*"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Picture ${{EBN[$j]}}*"")
        TREEVIEW REPORT_ITEM COUNT SELECTED GET(AnzahlRI)
        if $AnzahlRI >= 1
            EDIT OBJECT DELETE
        ENDIF
        #Abrufen der SpaltBündigkeitsFehler
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($EBN[$j])
        MEASURE CONTROL ADD ( ""Dimensional"", ""A Lat Dist"",,)
        MEASURE CONTROL MEASURED GET (""A Lat Dist"",Ausgabe[1] ,)
        MEASURE CONTROL ADD ( ""Dimensional"", ""B Lat Dist"",,)
        MEASURE CONTROL MEASURED GET (""B Lat Dist"",Ausgabe[2] ,)
        
        #Umwandeln der Abweichungen in einen Betrag
        SET LatA expr (abs($Ausgabe[1]))
        SET LatB expr (abs($Ausgabe[2]))
        
        
        #Abfrage ob eine der Abweichungen Außerhalb MaxAbweichung
        IF $LatA > $MaxLat 
            SET Trigger 11
        ENDIF 
        
        IF $LatB > $MaxLat 
            SET Trigger 12
        ENDIF 
        
        #Wenn einer der Abweichungen Außerhalb Tolernaz wird nachfolgende If Schleife gestartet
        IF $Trigger > 10
            
            #Original Ausrichtung abfragen      
            TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET (AnzahlAusr)
            TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET($AnzahlAusr, NameAusrichG)
            ALIGN DATA_ALIGNMENT ACTIVE GET($NameAusrichG, NameAusri)
            TREEVIEW OBJECT PROPERTIES LINKED_CROSS_SECTION GET(linkedsection,$EBN[$j])
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($linkedsection)
            #Schnittvergleich
            TREEVIEW CROSS_SECTION PROPERTIES BEST_FIT ( ""Off"", )
            MEASURE CROSS_SECTION OPTIONS BEST_FIT MAX_DISTANCE( $BestFit )
            ALIGN BEST_FIT DATA_USING_CROSS_SECTION CREATE (  )
            TREEVIEW CROSS_SECTION PROPERTIES BEST_FIT
            
            ALIGN DATA_ALIGNMENT ACTIVE GET($NameAusrichG, NameAusriBest)
            
            
            VIEW POSE 2D_VIEW 
            VIEW POSE CENTER_ON_OBJECTS
            TREEVIEW OBJECT VIEW KEEP ( )
            TREEVIEW REPORT_ITEM COUNT GET(ReportNBS)
            REPORT_ITEM SNAPSHOT CAPTURE ( )
            REPORT_ITEM TABLE FROM_SELECTED_OBJECTS USING_TEMPLATE ( ""Measurements"", ""Standard"", )
            TREEVIEW REPORT_ITEM COUNT GET(ReportNB)
            -- ReportNB
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW REPORT_ITEM SELECT($ReportNBS)
            TREEVIEW REPORT_ITEM SNAPSHOT PROPERTIES UPDATABLE ( ""Off"", )            
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW REPORT_ITEM SELECT($ReportNB)
            TREEVIEW REPORT_ITEM TABLE PROPERTIES UPDATABLE ( ""Off"", )
            TREEVIEW OBJECT PROPERTIES NAME(""Table ${{EBN[$j]}}"")
            
            #neu 
            DATA_FILE CREATE (""$_TEMP_PATH\Section.txt"",,""Yes"")
            
            FILE EXPORT_REPORT TEXT_FILE SHOW_TABLE_BORDERS ( ""On"" )
            FILE EXPORT_REPORT TEXT_FILE (""$_TEMP_PATH\Section.txt"")
            #Einlesen der Vergleichsergebnisse aus der Reporttextdatei
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\Section.txt"",9,7,stdAbw,""|"",""On"")
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\Section.txt"",9,5,SchnMaxAbw,""|"",""On"")
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\Section.txt"",9,4,MinAbw,""|"",""On"")
            
            
            #Umwandeln der Abweichungen in einen Betrag
            SET stdAbw expr (abs($stdAbw))
            SET SchnMaxAbw expr (abs($SchnMaxAbw))
            SET MinAbw expr (abs($MinAbw))
            SET MaxMinAbw expr (abs($MaxMinAbw)) 
            
            
            #Abfrage ob eine der Abweichungen Außerhalb MaxAbweichung
            IF $stdAbw > $Maxstd 
                SET Trigger 14
            ENDIF 
            
            IF $SchnMaxAbw > $MaxAbwS 
                SET Trigger 15
            ENDIF             
            
            IF $MinAbw > $MaxMinAbw 
                SET Trigger 16
            ENDIF 
            
            if $Trigger > ""13""
                -- ReportNB
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW REPORT_ITEM SELECT($ReportNB)
                TREEVIEW OBJECT PROPERTIES NAME(""Picture ${{EBN[$j]}}"")
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""changed CAD"",$EBN[$j])
                TREEVIEW OBJECT_GROUP ADD_OBJECT(""changed CAD"",$EBN[$j])
            ELSE
                -- ReportNB
                TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""unchanged CAD"",$EBN[$j])
                TREEVIEW OBJECT_GROUP ADD_OBJECT(""unchanged CAD"",$EBN[$j])
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW REPORT_ITEM SELECT($ReportNB)
                TREEVIEW OBJECT PROPERTIES NAME(""Picture ${{EBN[$j]}}"")      
                
            ENDIF
            
            #Ausrichtung Löschen
            ALIGN DATA_ALIGNMENT ACTIVE ($NameAusrichG,$NameAusri, ""On"" )
            EDIT OBJECT DELETE DATA_ALIGNMENT ($NameAusrichG, $NameAusriBest)     
        else
            
            TREEVIEW GAUGE FLUSH_AND_GAP GROUP (""unchanged CAD"",$EBN[$j])
            TREEVIEW OBJECT_GROUP ADD_OBJECT(""unchanged CAD"",$EBN[$j])
            
        ENDIF 
    ENDIF
    ++ j
    
ENDWHILE

#Vergleichspunkte Prüfen
TREEVIEW OBJECT_GROUP VIEW RESTORE ( ""CAD neu"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ALL
TREEVIEW COMPARISON_POINT NAME ALL GET ( Namecmp)
TREEVIEW COMPARISON_POINT COUNT GET ( Anzcmp )
TREEVIEW COMPARISON_POINT COUNT GET ( Anzcmp2[1] )
TREEVIEW COMPARISON_POINT GROUP (""CMP alt"" , )
++ Anzcmp2[1]
IF $Anzcmp > 0
    set i 1
    WHILE  $i <= $Anzcmp
        EDIT OBJECT DUPLICATE ( $Namecmp[$i] )
        TREEVIEW COMPARISON_POINT COUNT GET ( Anz )
        TREEVIEW COMPARISON_POINT NAME ( $Anz, ""${{Namecmp[$i]}} Neu"" )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT_GROUP SELECT ( ""CAD neu"", ""On"" )
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${{Namecmp[$i]}} Neu""  )
        MEASURE COMPARISON_POINT PROJECT_ONTO_REFERENCE ( ""Onto Closest Point"", ""Off"", )
        MEASURE EXTRACT MEASURED ( ""${{Namecmp[$i]}} Neu""  )
        EDIT OBJECT UPDATE (  ""${{Namecmp[$i]}} Neu"" )
        ++ i
    ENDWHILE
ENDIF
TREEVIEW COMPARISON_POINT COUNT GET ( Anzcmp2[2] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT RANGE ( $Anzcmp2[1], $Anzcmp2[2])
TREEVIEW COMPARISON_POINT GROUP (""CMP neu"" , )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT (""CMP alt"" , )
TREEVIEW OBJECT SELECT DEPENDENT_FROM_SELECTED_OBJECTS ( ""Features"", )
TREEVIEW OBJECT_GROUP SELECT (""CMP alt"" ,""Off"" )
EDIT OBJECT IGNORE (  )
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT UNMEASURED
TREEVIEW OBJECT_GROUP SELECT ( ""CMP alt"", ""Off"" )
TREEVIEW COMPARISON_POINT GROUP (""CMP nicht mehr"" )


#Merkmal PRüfen Abhängige nicht Prüfen!! NG fehlt
TREEVIEW FEATURE SELECT IGNORED ( ""On"", ""On"" )
TREEVIEW FEATURE SELECT INVERT ( )
TREEVIEW FEATURE POINT SELECT NONE ( ""On"", ""On"" )
TREEVIEW FEATURE LINE SELECT NONE ( ""On"", ""On"" )
TREEVIEW FEATURE ARC SELECT NONE
TREEVIEW FEATURE POLYLINE SELECT NONE
TREEVIEW FEATURE COUNT SELECTED GET ( AnzMer )
TREEVIEW FEATURE COUNT GET ( AnzMer2[1] )
TREEVIEW FEATURE NAME SELECTED GET ( NameMer )
++ AnzMer2[1]
if $AnzMer > 0
    set i 1
    while $i <= $AnzMer    
        EDIT OBJECT DUPLICATE ( $NameMer[$i] )
        TREEVIEW FEATURE COUNT GET ( Anz )
        TREEVIEW FEATURE NAME ( $Anz, ""${{NameMer[$i]}} Neu"" )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW FEATURE SELECT ( $Anz )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
        EDIT OBJECT DELETE (  )
        FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES (""${{NameMer[$i]}} Neu""  ) 
        MEASURE EXTRACT NOMINAL (""${{NameMer[$i]}} Neu"" )
        ++ i    
    ENDWHILE        
ENDIF    
TREEVIEW FEATURE COUNT GET ( AnzMer2[2] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT RANGE ( $AnzMer2[1],$AnzMer2[2] )
TREEVIEW FEATURE GROUP ( ""Merkmale Neu"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT WITH_MEASURED_ONLY ( ""On"", ""On"" )
TREEVIEW FEATURE POINT SELECT NONE ( ""On"", ""On"" )
TREEVIEW FEATURE LINE SELECT NONE ( ""On"", ""On"" )
TREEVIEW FEATURE ARC SELECT NONE
TREEVIEW FEATURE POLYLINE SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Merkmale alt"", ""Off"" )
TREEVIEW FEATURE GROUP (""Merkmale nicht mehr"" )



#Profileren Prüfen, 
TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE PROFILE SELECT ALL
TREEVIEW GAUGE PROFILE GROUP ( ""Profile alt"" )
TREEVIEW GAUGE PROFILE COUNT SELECTED GET ( AnzPro )
TREEVIEW GAUGE PROFILE NAME SELECTED GET ( NamePro )
TREEVIEW GAUGE PROFILE COUNT GET ( AnzPro2[1] )
TREEVIEW CROSS_SECTION COUNT GET ( AnzSchn2[1] )
++ AnzSchn2[1]
++ AnzPro2[1]
IF $AnzPro > 0
    set i 1
    WHILE $i <= $AnzPro
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($NamePro[$i] )
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$NamePro[$i] *"" )
        EDIT OBJECT DUPLICATE ( )
        TREEVIEW CROSS_SECTION COUNT GET ( Anz )
        TREEVIEW CROSS_SECTION NAME ( $Anz, ""${{NamePro[$i]}} Neu Schnitt"" )
        TREEVIEW GAUGE PROFILE  COUNT GET ( Anz )
        TREEVIEW GAUGE PROFILE NAME ( $Anz, ""${{NamePro[$i]}} Neu"" )
        MEASURE EXTRACT NOMINAL ( ""${{NamePro[$i]}} Neu"" )
        MEASURE EXTRACT MEASURED ( ""${{NamePro[$i]}} Neu"" )
        EDIT OBJECT UPDATE ( ""${{NamePro[$i]}} Neu""  )
        if $i == 1
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${{NamePro[$i]}} Schnitt"")
            TREEVIEW CROSS_SECTION GROUP (""Schnitte Profile alt"" ,  )
        ELSE
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${{NamePro[$i]}} Schnitt"")
            TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""Schnitte Profile alt"",  )
        ENDIF
        ++ i
    ENDWHILE
ENDIF
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION COUNT GET ( AnzSchn2[2] )
TREEVIEW GAUGE PROFILE COUNT GET ( AnzPro2[2] ) 
TREEVIEW GAUGE PROFILE SELECT RANGE ( $AnzPro2[1],$AnzPro2[2] )
TREEVIEW GAUGE PROFILE GROUP ( ""Profile Neu"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION COUNT GET ( AnzSchn2[2] ) 
TREEVIEW CROSS_SECTION SELECT RANGE ( $AnzSchn2[1],$AnzSchn2[2] )
TREEVIEW CROSS_SECTION GROUP (  ""Schnitte Profile Neu"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE PROFILE SELECT UNMEASURED_AND_OUT_OF_TOLERANCE3 ( ""On"", , )
TREEVIEW OBJECT_GROUP SELECT ( ""Profile alt"", ""Off"" )
TREEVIEW GAUGE PROFILE GROUP ( ""Profile nicht mehr"" )



#Schnitte Prüfen,
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION SELECT ALL
TREEVIEW OBJECT_GROUP SELECT ( ""Schnitte Profile Neu"", ""Off"" )
TREEVIEW OBJECT_GROUP SELECT ( ""Schnitte Profile alt"", ""Off"" )
TREEVIEW CROSS_SECTION GROUP ( ""Schnitte alt"" )
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( ""*_CRS"",""Off"")
TREEVIEW CROSS_SECTION COUNT SELECTED GET ( AnzSchn )
TREEVIEW CROSS_SECTION NAME SELECTED GET ( NameSchn )
TREEVIEW CROSS_SECTION COUNT GET ( AnzSchn2[1] )
++ AnzSchn2[1]
IF $AnzSchn > 0
    set i 1
    WHILE $i <= $AnzSchn
        EDIT OBJECT DUPLICATE ( $NameSchn[$i] )
        TREEVIEW CROSS_SECTION COUNT GET ( Anz )
        TREEVIEW CROSS_SECTION NAME ( $Anz, ""${{NameSchn[$i]}} Neu"" )
        MEASURE EXTRACT NOMINAL (""${{NameSchn[$i]}} Neu"")
        MEASURE EXTRACT MEASURED ( ""${{NameSchn[$i]}} Neu"" )
        EDIT OBJECT UPDATE ( ""${{NameSchn[$i]}} Neu""  )
        MACRO GET_ERROR_STATUS ( Error )
        if $Error == ""Error""
            EDIT OBJECT IGNORE ( ""${{NameSchn[$i]}} Neu"" )
        ENDIF
        ++ i
    ENDWHILE
ENDIF
TREEVIEW CROSS_SECTION COUNT GET ( AnzSchn2[2] ) 
TREEVIEW CROSS_SECTION SELECT RANGE ( $AnzSchn2[1],$AnzSchn2[2] )
TREEVIEW CROSS_SECTION GROUP ( ""Schnitte Neu"" )
#nicht gess
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Schnitte Neu"", ""On"" )
TREEVIEW CROSS_SECTION COUNT SELECTED GET ( AnzSchn )
TREEVIEW CROSS_SECTION NAME SELECTED GET ( NameSchn )
IF $AnzSchn > 0
    set i 1
    WHILE $i <= $AnzSchn
        MEASURE CONTROL ADD ( ""Dimensional"", ""Length"", , $NameSchn[$i] )
        set Error ""Error""
        MEASURE CONTROL NOMINAL GET ( ""Length"",Error, $NameSchn[$i])
        if $Error == ""Error""
            EDIT OBJECT IGNORE( ""${{NameSchn[$i]}}"" )
        ENDIF
        ++ i
    ENDWHILE
ENDIF
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION SELECT IGNORED
TREEVIEW CROSS_SECTION GROUP ( ""Schnitte nicht mehr"" )


##Schieber Prüfen
set mintol EXPR ( $MaxAbw * -1)
TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE CALIPER SELECT ALL
TREEVIEW GAUGE CALIPER GROUP ( ""Schieber alt"" )
TREEVIEW GAUGE CALIPER COUNT SELECTED GET ( AnzCal )
TREEVIEW GAUGE CALIPER NAME SELECTED GET ( NameCal )
TREEVIEW GAUGE CALIPER COUNT GET ( AnzCal2[1] )
++ AnzCal2[1]
IF $AnzCal2 > 0
    set i 1
    WHILE  $i <= $AnzCal
        EDIT OBJECT DUPLICATE ( $NameCal[$i] )
        TREEVIEW GAUGE CALIPER COUNT GET ( Anz )
        TREEVIEW GAUGE CALIPER NAME ( $Anz, ""${{NameCal[$i]}} Neu"" )
        MEASURE EXTRACT NOMINAL ( ""${{NameCal[$i]}} Neu"" )
        MEASURE EXTRACT MEASURED ( ""${{NameCal[$i]}} Neu"" )
        EDIT OBJECT UPDATE (""${{NameCal[$i]}} Neu"" )
        ++ i
    ENDWHILE
ENDIF
TREEVIEW GAUGE CALIPER COUNT GET ( AnzCal2[2] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE CALIPER SELECT RANGE ( $AnzCal2[1], $AnzCal2[2])
TREEVIEW GAUGE CALIPER GROUP (""Schieber neu"" , )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT (""Schieber alt"" , )
TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE CALIPER SELECT UNMEASURED
TREEVIEW OBJECT_GROUP SELECT ( ""Schieber alt"", ""Off"" )
TREEVIEW GAUGE CALIPER GROUP (""Schieber nicht mehr"" )

# Merkmale und Vergleichspunkte Soll Ist Vergleich
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ALL
EDIT OBJECT USE (  )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Merkmale Neu"", ""On"" )
TREEVIEW FEATURE NAME SELECTED GET ( NameMer )
SYBETRO COMPARE_NOM_MEAS ( Ausgabe,Anzcmp,$MaxAbw )
IF $RefTv3d != 0
    WINDOW REFRESH ( ""On"", ""On"" )
    TREEVIEW REFRESH ( ""On"")
    #MACRO COMMAND ECHO (""Off"")
ENDIF
IF $Ausgabe[1] != ""0""
    set AnzMerge SIZE ( Ausgabe )
    SET i 1 
    TREEVIEW OBJECT SELECT NONE
    WHILE $i <= $AnzMerge
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( $Ausgabe[$i])
        ++ i
    ENDWHILE
    TREEVIEW OBJECT_GROUP SELECT ( ""Merkmale alt"", ""Off"" )
    TREEVIEW OBJECT_GROUP SELECT ( ""CMP alt"", ""Off"" )
    
    #Merkmal Prüfen 
    TREEVIEW FEATURE COUNT SELECTED GET ( AnzMer )
    if $AnzMer > 0
        TREEVIEW FEATURE GROUP ( ""Merkmale changed"" )
    ENDIF
    
    #Vergleispunkte Prüfen 
    TREEVIEW COMPARISON_POINT COUNT SELECTED GET ( AnzMer )
    if $AnzMer > 0
        TREEVIEW COMPARISON_POINT GROUP ( ""CMP changed"" )
    ENDIF
    
ENDIF

#Schnitte prüfen  
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION SELECT ALL
EDIT OBJECT USE (  )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Schnitte Neu"", ""On"" )
MEASURE CONTROL ADD ( ""Dimensional"", ""Min Deviation"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""Max Deviation"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""Mean Deviation"", , )
MEASURE CONTROL TOLERANCE_ZONE LIMITS ( {{ ""Min Deviation"", ""Max Deviation"", ""Mean Deviation"" }}, $MaxAbw, $MaxAbw, $Mintol, $Mintol, )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Schnitte Neu"", ""On"" )
TREEVIEW CROSS_SECTION COUNT SELECTED GET ( AnzSchn )
TREEVIEW CROSS_SECTION NAME SELECTED GET ( NameSchn )
IF $AnzSchn > 0
    set i 1
    WHILE $i <= $AnzSchn
        set Flag """"
        MEASURE CONTROL TEST GET ( ""Min Deviation"", Test[1], $NameSchn[$i])
        MEASURE CONTROL TEST GET ( ""Max Deviation"", Test[2], $NameSchn[$i])
        MEASURE CONTROL TEST GET ( ""Mean Deviation"", Test[3], $NameSchn[$i])
        if $Test[1] == ""Fail""
            set Flag ""Fail""
        ELSEIF $Test[2] == ""Fail""
            set Flag ""Fail""
        ELSEIF $Test[3] == ""Fail""
            set Flag ""Fail""
        ENDIF
        If $Flag == ""Fail""
            edit OBJECT IGNORE ( $NameSchn[$i] )
        ENDIF
        ++ i
    ENDWHILE
ENDIF
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION SELECT IGNORED
TREEVIEW CROSS_SECTION GROUP ( ""Schnitte changed"" )
EDIT OBJECT USE (  )

#Schieber Prüfen
set mintol EXPR ( $MaxAbw * -1)
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Schieber neu"", ""On"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Schieber neu"", ""On"" )
MEASURE CONTROL ADD ( ""Dimensional"", ""Length"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Endpoint 3D Distance"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Endpoint X"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Endpoint Y"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Endpoint Z"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Endpoint 3D Distance"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Endpoint X"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Endpoint Y"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Endpoint Z"",, )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Contact Point 3D Distance"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Contact Point X"",, )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Contact Point Y"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""1st Tip Contact Point Z"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Contact Point 3D Distance"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Contact Point X"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Contact Point Y"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""2nd Tip Contact Point Z"",, )

MEASURE CONTROL TOLERANCE_ZONE LIMITS ( {{ ""Length"", ""1st Tip Endpoint 3D Distance"", ""1st Tip Endpoint X"", ""1st Tip Endpoint Y"", ""1st Tip Endpoint Z"", ""2nd Tip Endpoint 3D Distance"", ""2nd Tip Endpoint X"", ""2nd Tip Endpoint Y"", ""2nd Tip Endpoint Z"", ""1st Tip Contact Point 3D Distance"", ""1st Tip Contact Point X"", ""1st Tip Contact Point Y"", ""1st Tip Contact Point Z"", ""2nd Tip Contact Point 3D Distance"", ""2nd Tip Contact Point X"", ""2nd Tip Contact Point Y"", ""2nd Tip Contact Point Z"" }}, $MaxAbw, $MaxAbw, $Mintol, $Mintol, )

#out of Toleranze Gruppe zuweisen
TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE CALIPER SELECT UNMEASURED_AND_OUT_OF_TOLERANCE2 ( ""Off"", ""Tolerance Test"", ""On"" )
TREEVIEW OBJECT_GROUP SELECT ( ""Schieber alt"", ""Off"" )
TREEVIEW OBJECT_GROUP SELECT ( ""Schieber nicht mehr"", ""Off"" )
TREEVIEW GAUGE CALIPER GROUP ( ""Schieber changed"", )

#profile prüfen
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT_GROUP SELECT ( ""Profile Neu"", ""On"" )
MEASURE CONTROL ADD ( ""Dimensional"", ""A Rad"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""AE Dist"",, )
MEASURE CONTROL ADD ( ""Dimensional"", ""A1 Normal Dist"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""A2 Normal Dist"", , )
MEASURE CONTROL ADD ( ""Dimensional"", ""A Highest Pt Dist"", , )
MEASURE CONTROL TOLERANCE_ZONE LIMITS ( {{ ""A Rad"", ""AE Dist"", ""A1 Normal Dist"", ""A2 Normal Dist"", ""A Highest Pt Dist"" }}, $MaxAbw, $MaxAbw, $Mintol, $Mintol, )

TREEVIEW GAUGE PROFILE SELECT UNMEASURED_AND_OUT_OF_TOLERANCE3 ( ""Off"", ""Tolerance Test"", {{ ""A Highest Pt Dist"", ""A Rad"", ""A1 Normal Dist"", ""A2 Normal Dist"", ""AE Dist"" }} )
TREEVIEW OBJECT_GROUP SELECT ( ""Profile alt"", ""Off"" )
TREEVIEW GAUGE PROFILE GROUP ( ""Profile changed"", )

IF $Autoup == ""On""
    PROJECT UPDATE AUTO_UPDATE ( ""On"" )
ENDIF

FORMATTED_REPORT OPTIONS UPDATABLE ( ""On"" )
WINDOW REFRESH ( ""On"", ""On"" )
WINDOW REFRESH NOW
TREEVIEW REFRESH ( ""On"" )

";
            // Inside the script, new objects are located by index range. The count is read before
            // creating them and incremented to the first new index, then read again afterwards.
            // Example: 20 features before polyline creation give Anzahl[1] = 21; if 26 exist
            // afterwards, range 21 to 26 is regrouped as Linien SPB after every feature was first
            // put in Merkmale alt. Duplicated cross-sections are ignored and later grouped as
            // Schnitte nicht mehr in two cases. One is when their update reports an error. The
            // other is when their Length nominal leaves Error at its preset value "Error".
            return Command.Custom(_macroContent, false);
        }
    }
}
