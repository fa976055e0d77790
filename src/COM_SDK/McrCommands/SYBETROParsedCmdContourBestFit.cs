/*
 * Declares a build-time macro command that best-fits each flush-and-gap gauge's contour lines and
 * then re-measures the gauge against them. The C# side declares one double input and shows the
 * menu entry only when the UseIxvivanFlushAndGap flag is true. It also brackets each run with a
 * gather and a restore of the ProjectUpdate switch, and builds the script with the caller's
 * argument spliced in. The script exports the measured primary (P) and secondary (S) polylines and
 * imports them as point clouds. It fits each cloud to the reference, moves the nominal polylines
 * by that fit and re-extracts the cross-section and gauge from them.
 */
using System;
using System.Collections.Generic;

using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
  /// <summary>
  /// Its only field is ProjectUpdate, which is used only by the pre- and post-execute hooks. All
  /// geometric work happens in the script that PrepareMacroContent returns, so changes to the
  /// measurement steps go into that string, not into C#.
  /// </summary>
  public class SYBETROParsedCmdContourBestFit : BuildtimeCommand
  {
    /// <summary>
    /// Shared by the two hooks: GatherSwitch(true) is called before the base pre-execute, and
    /// RestoreSwitch is called after the base post-execute. One instance exists per command object
    /// and is created with it.
    /// </summary>
    private AutoUpdateState ProjectUpdate = new AutoUpdateState();

    /// <summary>
    /// Overrides the base menu switch. The static flag is read on every access, so changing it
    /// later takes effect on the next query without re-creating the command.
    /// </summary>
    protected override bool ShowMenu 
    {
      get {
        return SYBETRO.PW.CPolyWorksBase.UseIxvivanFlushAndGap == true;
      }
    }

    /// <summary>
    /// Gathers the switch before the base pre-execute runs, whatever arg_enum holds. The base
    /// result is passed through unchanged, so even if the base returns false the switch has already
    /// been gathered here.
    /// </summary>
    protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
    {
        ProjectUpdate.GatherSwitch(true);
        return base.OnPreExecute(arg_enum);
    }

    /// <summary>
    /// Undoes OnPreExecute in reverse order, and does so for every value of ret, so the restore
    /// happens whatever return code the run produced.
    /// </summary>
    protected override void OnPostExecute(ECommandReturnCodes ret)
    {
        base.OnPostExecute(ret);
        // Comes after base.OnPostExecute, so anything the base does at the end of a run still
        // happens while the gathered switch is in place.
        ProjectUpdate.RestoreSwitch();
    }

    /// <summary>
    /// Fills in the command's text and signature. The resource table holds only invariant-culture
    /// entries, under the keys "desc" and "paramDesc0". It is assigned before CommandInfo because
    /// the description and parameter text passed there are read back through Resources.
    /// </summary>
    protected override void InitInternal()
    {
      // The description text, trailing space included, is the same as the Description in the
      // script's MsclCommandInfo header, and "paramDesc0" is the same as that header's argument
      // desc.
      this.Resources = new CommandResources
      {
        { System.Globalization.CultureInfo.InvariantCulture, "desc", "Best-Fit of Contour Lines. " },
        { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Best-Fit distance" }
      };

      // The registered name carries the extra "SYBETRO MCR" words in front of the name listed in
      // the script's MsclCommandInfo header. The description comes from the "desc" entry above.
      this.CommandInfo = new CComCmdInfo("SYBETRO MCR SYBETRO CONTOUR BEST_FIT", Resources.Description);
      // Declares the single parameter, a double passed in. Position 0 pairs with "paramDesc0",
      // with args[0] in PrepareMacroContent and with the one DBL IN entry in the script header, so
      // adding or reordering parameters means updating all four.
      this.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.PARM_IN, EParameterType.PARM_DOUBLE);
    }

    /// <summary>
    /// Returns the whole script as one custom command. The argument is spliced in by variable name,
    /// not by value: args[0].MsclVal.Name follows a dollar sign. For an argument variable named d,
    /// the script gets Set BestFit $d plus an echo of $d, and the engine reads the value at run
    /// time. BestFit is used only as the maximum distance of the primary-side best-fit. args must
    /// hold at least one entry, since args[0] is read without a check. Doubled quotes in the
    /// verbatim string reach the script as single quotes.
    /// </summary>
    protected override Command PrepareMacroContent(IList<MsclArg> args)
    {
      // Refresh and echo are switched off because RefTv3d is declared 0 and never changed. The
      // dummyPoint block learns how nominal and measured primitives are named. It creates one
      // point of each kind, reads both primitive names and writes them to Extensions.txt. It then
      // splits each line on "-" and keeps field 2 between dashes, so a name A-B-C yields "-B-" in
      // State. Later names such as "Ausrichtehilfsebene $State[2]" depend on this. The gauges
      // processed are the selected ones, or all of them if none is selected; if there are none at
      // all, the script restores refresh and ends.
      _macroContent = @" 
 #=========================================================
 # ---- Version       :    V17 IR 3
 # ---- Datum         :    27.10.2017 - 09:30
 # Revision RV07
 # ---- AB
 #
 #Ist und Soll Polylinien müssen vorher Erzeugt sein! Danach werden für die Primäre und Sekundäre Seite getrennt die Ist Polylinie in die Soll Polylinie ausgerichtet. Aus der so ausgerichtete Soll- Linie wird jeweils 1 Punkte für Primär und 1 für die Sekundäre Seite erzeugt. Auf diese Punktewolke wird dann das SP&B Werkzeug angepast. 
 #
 #Übergabeparameter: Keine
 #
 #Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden. Die SP & B Werkzeuge müssen angelegt sein. Die Polylinien müssen für die Referenz im Soll angelegt sein.
 #---------------------------------------------------------
 # <MsclCommandInfo>
 #	<Name>SYBETRO CONTOUR BEST_FIT</Name>
 #	<Description>Best-Fit of Contour Lines. </Description>
 #	<Arguments>
 #		<Arg desc=""Best-Fit distance"" dir=""IN"" type=""DBL"" />
 #	</Arguments>
 # </MsclCommandInfo>
 
 Declare RefTv3d 0
 
 DECLARE GruppenN ""unmeasured"" 
 DECLARE Ausgabe
 DECLARE EBN
 DECLARE EBNN
 DECLARE Anzahl
 DECLARE Auswahl
 DECLARE AnzahlP
 DECLARE i
 DECLARE j
 #---------------------- 
 DECLARE Trigger 0
 DECLARE SBName
 DECLARE ReportNB
 DECLARE stdAbw
 DECLARE MaxAbw
 DECLARE MinAbw
 DECLARE SBstatus 
 DECLARE FeatureNB
 DECLARE point
 DECLARE DataNB
 DECLARE NameAusrichtung
 DECLARE NameAusrichG
 DECLARE NameAusri
 
 DECLARE Typ
 DECLARE Name
 DECLARE NameS
 DECLARE Index
 DECLARE Angepasst
 DECLARE Flag
 DECLARE IndexF
 DECLARE NameA1
 DECLARE NameA2
 DECLARE NameB1
 DECLARE NameB2
 DECLARE AnzahlR
 DECLARE IndexS
 DECLARE AnzahlDB
 DECLARE NameA
 DECLARE NameG
 DECLARE NameSPA
 DECLARE AnzahlDat
 DECLARE NameAEb
 DECLARE AnzahlAusr
 DECLARE NameAusr
 # Variables
 DECLARE State
 DECLARE ReadColumn
 DECLARE BestFit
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
 
 IF $RefTv3d == 0
     WINDOW REFRESH ( ""Off"", ""Off"" )
     TREEVIEW REFRESH ( ""Off"" )
     MACRO COMMAND ECHO ( ""Off"")
 ENDIF
 
 Set BestFit $" + args[0].MsclVal.Name + @"
 
 MACRO ECHO (""${_QUOTES}$0${_QUOTES} ($#): Best-Fit: $" + args[0].MsclVal.Name + @""")
 
 #PROJECT UPDATE AUTO_UPDATE ( ""Off"" )
 # store actual treeview selection
 TREEVIEW OBJECT SELECT PUSH
 # Spracheinstelluungen Abfrage---------------------------------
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
 #-----------------------------------------------------------
 
 
 #Projekt Aktualisierung aus
 FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS COMMA ( ""On"" )
 TREEVIEW DATA COUNT GET(AnzahlDat[1])
 #Abfrage Ausrichtungsname
 TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET(1,NameAusr)
 
 
 FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )
 FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""On"" )
 
 #Name des SP&B-Werkzeuges ermittel
 TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(Anzahl)
 FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""On"" )
 FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )
 if $Anzahl  == 0
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW GAUGE FLUSH_AND_GAP SELECT ALL
     TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(Anzahl)
 Endif
 TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(NameG)
 EDIT OBJECT USE
 
 #Überprüfung ob 1 SP&B Werkzeug vorhanden
 if $NameG[1] == """"
     WINDOW REFRESH ( ""On"", ""On"" )
     WINDOW REFRESH NOW
     TREEVIEW REFRESH ( ""On"" )
     Macro END
 endif 
 
 #Gruppen Erzeugen
 TREEVIEW OBJECT SELECT NONE
 TREEVIEW OBJECT_GROUP SELECT(""Data original"" , )
 TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
 TREEVIEW OBJECT SELECT NONE
 TREEVIEW DATA SELECT ALL
 TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""*sekund.txt"", ""Off"")
 TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""*prim.txt"", ""Off"")
 TREEVIEW DATA GROUP (""Data original"" , )
 
 
 #Anpassen SP&B
 TREEVIEW OBJECT SELECT NONE
 TREEVIEW DATA SELECT ALL
 TREEVIEW CROSS_SECTION SELECT All
 TREEVIEW REFERENCE SELECT ALL
 TREEVIEW OBJECT VIEW RESTORE
 EDIT OBJECT USE
 
 set j 1
 SET AnzahlP SIZE (NameG)
 WHILE $j <= $AnzahlP  
     
     #Name des Schnittes ermittlen und umbennen
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameG[$j]}_CRS"")
     TREEVIEW CROSS_SECTION NAME SELECTED GET(NameA)
     TREEVIEW CROSS_SECTION INDEX GET($NameA ,IndexS)
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NameA[1]"")
     TREEVIEW OBJECT PROPERTIES NAME( ""SVS ${NameA[1]}"", )
     TREEVIEW CROSS_SECTION NAME SELECTED GET(NameS)
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED USE_GAP_FILLING(""Off"")
     #TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED GAP_FILLING MAX_DISTANCE(1.0)
     
     
     #Name des SP&B-Werkzeuges ermittel
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""$NameG[$j]"")
     TREEVIEW GAUGE FLUSH_AND_GAP INDEX GET($NameG[$j], Index)
     TREEVIEW GAUGE FLUSH_AND_GAP NAME GET($Index, NameSPA)
     TREEVIEW OBJECT PROPERTIES NAME( ""SVS ${NameG[$j]}"",)
     TREEVIEW GAUGE FLUSH_AND_GAP NAME GET($Index,Name)  
     
     
     #Typ des SP&B-Werkzeuges ermittel
     TREEVIEW OBJECT SELECT NONE
     EDIT OBJECT DELETE (""${NameG[$j]}_prim.txt"")
     MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""${NameG[$j]}_prim.txt"")
     EDIT OBJECT DELETE (""${NameG[$j]}_sekund.txt"")
     MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""${NameG[$j]}_sekund.txt"")
     TREEVIEW DATA COUNT GET(AnzahlDat[1])
     
     ##Auf Original Typ anpassen
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name"")
     TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET ( Typ )
     
     #Überprüfen ob angepasst
     TREEVIEW OBJECT SELECT NONE
     MEASURE CONTROL ADD ( ""Dimensional"",""Gap"",,$Name )
     MEASURE CONTROL MEASURED GET(""Gap"",Angepasst, $Name)
     
     if $Angepasst == ""0""
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name"")
         TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ( ""AlongOrgDirections HLine, HLine"", )
         MEASURE EXTRACT MEASURED
         MEASURE EXTRACT NOMINAL
         
     endif 
     
     
     #Überprüfen ob angepasst
     TREEVIEW OBJECT SELECT NONE
     MEASURE CONTROL MEASURED GET(""Gap"",Angepasst, $Name)
     
     if $Angepasst != ""0""
         set Flag 0
     else
         set Flag 1
     endif 
     
     
     
     if $Flag == 1
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name}"")
         TREEVIEW GAUGE FLUSH_AND_GAP GROUP ( $GruppenN, $Name )
         TREEVIEW OBJECT_GROUP ADD_OBJECT( $GruppenN, $Name )
         TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ($Typ)
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($Index)
         TREEVIEW OBJECT PROPERTIES NAME ( $NameSPA, )
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW CROSS_SECTION SELECT ($IndexS)  
         TREEVIEW OBJECT PROPERTIES NAME ($NameA, )
         WINDOW REFRESH ( ""On"", ""On"" )
         WINDOW REFRESH NOW
         TREEVIEW REFRESH ( ""On"" )
     ELSE
         
         #Ableiten der Schnittebene für Best-Fit Nebenbedingung
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($NameS)
         FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2 ( ""Measured"", ""Ausrichtehilfsebene"", )
         FEATURE REMOVE_DEPENDENCIES ( )
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($NameS)
         FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2( ""Nominal"", ""Ausrichtehilfsebene"", )
         FEATURE REMOVE_DEPENDENCIES ( )
         TREEVIEW FEATURE COUNT GET(FeatureNB[1])      
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW FEATURE SELECT($FeatureNB[1])
         TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
         TREEVIEW PRIMITIVE NAME SELECTED GET(NameAEb)
         FEATURE PRIMITIVE TRANSFER ($NameAEb, ""Ausrichtehilfsebene"" )        
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW FEATURE SELECT($FeatureNB[1])
         Edit OBJECT DELETE
         
         
         #Erstellen der Lineienzüge und Aufteilen in Rechts/Links für den Export nach txt
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($Name)
         TREEVIEW FEATURE COUNT GET(FeatureNB[1])
         ++ FeatureNB
         
         FILE IMPORT_DATA OPTIONS ALIGNMENT_GROUP(""Existing"")
         
         IF $RefTv3d == 0
             WINDOW REFRESH ( ""Off"", ""Off"" )
             TREEVIEW REFRESH ( ""Off"" )
             MACRO COMMAND ECHO ( ""Off"")
         ENDIF
         TREEVIEW FEATURE COUNT GET(FeatureNB[2])
         
         TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET(AnzahlAusr)
         ++AnzahlAusr
         
         #Hilfsgeometrien 3-2-1 Ausrichtung Erzeugen
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name}"")
         TREEVIEW FEATURE COUNT GET(IndexF)
         
         
         if $Typ == ""IXVIVAN AC-VLine""
             TREEVIEW OBJECT SELECT NONE
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name}"")
             FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""On"", ""Off"", ""Off"")                   
             ++IndexF
             TREEVIEW FEATURE NAME GET($IndexF,NameA1[1])
             ++IndexF
             TREEVIEW FEATURE NAME GET($IndexF,NameA2[1])            
             TREEVIEW OBJECT SELECT NONE
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameA1[1]}"")
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameA2[1]}"")
             FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )
             TREEVIEW FEATURE COUNT GET(IndexF)
             TREEVIEW FEATURE NAME GET($IndexF,NameA1[3])
         else
             TREEVIEW OBJECT SELECT NONE
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name}"")
             FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2( ""On"", ""On"", ""On"", ""Off"",{ ""A Back Pt""} )
             
             #SP&B Punkte ableiten
             ++IndexF
             TREEVIEW FEATURE NAME GET($IndexF,NameA1)
             ++IndexF
             TREEVIEW FEATURE NAME GET($IndexF,NameA2)
             ++IndexF
             TREEVIEW FEATURE NAME GET($IndexF,NameB1)
             ++IndexF
             TREEVIEW FEATURE NAME GET($IndexF,NameB2)
             
             
             TREEVIEW OBJECT SELECT NONE
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameA1[1]}"")
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameA2[1]}"")
             FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )
             TREEVIEW FEATURE COUNT GET(IndexF)
             TREEVIEW FEATURE NAME GET($IndexF,NameA1[3])
             TREEVIEW OBJECT SELECT NONE
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameB1[1]}"")
             TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameB2[1]}"")
             FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )
             TREEVIEW FEATURE COUNT GET(IndexF)
             TREEVIEW FEATURE NAME GET($IndexF,NameB1[3])
         endif
         
         
         #Export der Ist Schnittlineien in 2 Dateien (Primär und Sekundär)
         DATA_FILE CREATE ( ""${_TEMP_PATH}\${NameG[$j]}_prim.txt"",,""Yes"" )
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} P*"")
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} P *"")
         FEATURE PRIMITIVE POLYLINE RESAMPLE ( 0.1, )
         FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""On"" )
         FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""Off"" )
         TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
         FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""${_TEMP_PATH}\${NameG[$j]}_prim.txt"",  , )
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} S *"")
         TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} S*"")
         TREEVIEW FEATURE SELECT NONE
         TREEVIEW CROSS_SECTION SELECT NONE
         TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
         FEATURE PRIMITIVE POLYLINE RESAMPLE ( 0.1, )
         
         DATA_FILE CREATE (""${_TEMP_PATH}\${NameG[$j]}_sekund.txt"",,""Yes"")
         FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""${_TEMP_PATH}\${NameG[$j]}_sekund.txt"", , )
         
         #Einlesen der Ist Schnittpunktewolke um sie per Best-Fit auf die Referenz anzupassen Prim Seite
         TREEVIEW OBJECT SELECT NONE
         TREEVIEW DATA SELECT ALL
         EDIT OBJECT IGNORE
         TREEVIEW DATA COUNT GET(DataNB)
         ++ DataNB
         
         FILE IMPORT_DATA OPTIONS ALIGNMENT_GROUP(""New"")
         FILE IMPORT_DATA OPTIONS ALIGNMENT_GROUP EXISTING APPLY_ACTIVE_ALIGNMENT (""Off"")
         
         TREEVIEW OBJECT SELECT NONE         
     FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""${_TEMP_PATH}\${NameG[$j]}_prim.txt"", \
         ""points_only"", ""Off"" )
     TREEVIEW OBJECT PROPERTIES NAME ( ""${NameG[$j]}_prim.txt"" )
     
     #Export der Ist Schnittlineien in 2 Dateien (Primär und Sekundär)
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""Ausrichtehilfsebene"")
     TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
     TREEVIEW DATA SELECT($DataNB)
     ALIGN TRANSFORMATION_GROUP BIND_OBJECTS_TO_DATA_REFERENCE ( )
     TREEVIEW OBJECT SELECT NONE
     
     
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name} P *"")
     if $Typ == ""IXVIVAN AC-VLine""
         ALIGN PLANE_AXIS_CENTER_POINT  ( ""Ausrichtehilfsebene $State[2]"", ""Ausrichtehilfsebene $State[1]"", \
             ""${NameA1[3]} $State[2]"", \
             ""${NameA1[3]} $State[1]"", \
             ""${NameA1[1]} $State[2]"", \
             ""${NameA1[1]} $State[1]"", \
             3 )
     else
         #3-2-1 Ausrichtung 
         ALIGN PLANE_AXIS_CENTER_POINT  ( ""Ausrichtehilfsebene $State[2]"", ""Ausrichtehilfsebene $State[1]"", \
             ""${NameA1[3]} $State[2]"", \
             ""${NameA1[3]} $State[1]"", \
             ""${NameA1[1]} $State[2]"", \
             ""${NameA1[1]} $State[1]"", \
             3 )
     endif
     
     #Ausrichtung Best-Fit
     TREEVIEW OBJECT SELECT NONE
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE DATA_OBJECTS ( ""Specific"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE DATA_OBJECTS SPECIFIC (""${NameG[$j]}_prim.txt"")       
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE REFERENCE_OBJECTS ( ""All"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_DISTANCE( $BestFit )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES USE_MAX_ANGLE( ""Off"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_NB_ITERATIONS(20)
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS( ""On"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS TYPE( ""Plane"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS PLANE DEGREES_OF_FREEDOM( ""Translation & Rotation"" )
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""Ausrichtehilfsebene $State[2]"")
     ALIGN BEST_FIT DATA_TO_REFERENCE CREATE FIT_TO_REFERENCE_OBJECT_SURFACES
     MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""${NameG[$j]}_prim.txt"")
     SYSTEM COMMAND EXEC(""On"",""del"", ""$_TEMP_PATH\${NameG[$j]}_prim.txt"")     
     
     DATA_FILE CREATE ( ""${_TEMP_PATH}\${NameG[$j]}_prim.txt"",,""Yes"")
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} P*"")
     TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
     TREEVIEW CROSS_SECTION SELECT NONE
     ALIGN TRANSFORM_USING_MATRIX FROM_OBJECT ( ""${NameG[$j]}_prim.txt"", ""Global"", ""On"", )
     FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )
     FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""Off"" )
     FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""${_TEMP_PATH}\${NameG[$j]}_prim.txt"",, )
     
     
     #Ausrichte Matrix exportieren
     TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET($AnzahlAusr, NameAusrichG)
     ALIGN DATA_ALIGNMENT ACTIVE GET($NameAusrichG, NameAusri) 
     ALIGN DATA_ALIGNMENT EXPORT_4X4 ( ""${_TEMP_PATH}\APrim.txt"", $NameAusrichG  ,$NameAusri )
     EDIT OBJECT DELETE (""${NameG[$j]}_prim.txt"")
     
     
     
     #Einlesen der Ist Schnittpunktewolke um sie per Best-Fit auf die Referenz anzupassen Sekund Seite
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW DATA SELECT ALL
     EDIT OBJECT IGNORE
     TREEVIEW DATA COUNT GET(DataNB)
     ++ DataNB
     TREEVIEW OBJECT SELECT NONE   
     FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""${_TEMP_PATH}\${NameG[$j]}_sekund.txt"", \
         ""points_only"", ""Off"")
     TREEVIEW OBJECT PROPERTIES NAME (  ""${NameG[$j]}_sekund.txt"")
     
     #3-2-1 Ausrichtung sekundär
     if $Typ == ""IXVIVAN AC-VLine""
     ELSE
         ALIGN PLANE_AXIS_CENTER_POINT ( ""Ausrichtehilfsebene $State[2]"", ""Ausrichtehilfsebene $State[1]"", \
             ""${NameB1[3]} $State[2]"", \
             ""${NameB1[3]} $State[1]"", \
             ""${NameB1[1]} $State[2]"", \
             ""${NameB1[1]} $State[1]"", \
             3 )
     ENDIF 
     
     TREEVIEW OBJECT SELECT NONE
     
     TREEVIEW OBJECT SELECT NONE
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE DATA_OBJECTS ( ""Specific"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE DATA_OBJECTS SPECIFIC (""${NameG[$j]}_sekund.txt"")
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE REFERENCE_OBJECTS ( ""All"" )         
     
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_DISTANCE( 5.0 )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES USE_MAX_ANGLE( ""Off"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS( ""On"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS TYPE( ""Plane"" )
     ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE CONSTRAINTS PLANE DEGREES_OF_FREEDOM( ""Translation & Rotation"" )
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""Ausrichtehilfsebene $State[2]"")
     if $Typ == ""IXVIVAN AC-VLine""
         ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_DISTANCE(3.0 )
         ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_NB_ITERATIONS(5)
         ALIGN BEST_FIT DATA_TO_REFERENCE CREATE FIT_TO_REFERENCE_OBJECT_SURFACES
     else
         ALIGN BEST_FIT DATA_TO_REFERENCE OPTIONS CREATE FIT_TO_REFERENCE_OBJECT_SURFACES MAX_NB_ITERATIONS(20)
         ALIGN BEST_FIT DATA_TO_REFERENCE CREATE FIT_TO_REFERENCE_OBJECT_SURFACES
     endif
     
     
     #Ausrichte Matrix exportieren
     TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET($AnzahlAusr, NameAusrichG)
     ALIGN DATA_ALIGNMENT ACTIVE GET($NameAusrichG, NameAusri) 
     ALIGN DATA_ALIGNMENT EXPORT_4X4 ( ""${_TEMP_PATH}\AS.txt"", $NameAusrichG  ,$NameAusri )
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} S*"")
     TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
     TREEVIEW CROSS_SECTION SELECT NONE
     ALIGN TRANSFORM_USING_MATRIX FROM_OBJECT ( ""${NameG[$j]}_sekund.txt"", ""Global"", ""On"", )
     EDIT OBJECT DELETE (""${NameG[$j]}_sekund.txt"")
     MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""${NameG[$j]}_sekund.txt"")
     SYSTEM COMMAND EXEC  (""On"",""del"", ""$_TEMP_PATH\${NameG[$j]}_sekund.txt"")
     DATA_FILE CREATE ( ""${_TEMP_PATH}\${NameG[$j]}_sekund.txt"",,""Yes"" )
     
     FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )
     FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""Off"" )
     FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""${_TEMP_PATH}\${NameG[$j]}_sekund.txt"", , )
     TREEVIEW OBJECT SELECT NONE
     FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""${_TEMP_PATH}\${NameG[$j]}_sekund.txt"", \
         ""points_only"", ""Off"" )
     TREEVIEW OBJECT PROPERTIES NAME ( ""${NameG[$j]}_sekund.txt"")
     TREEVIEW OBJECT SELECT NONE   
     FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""${_TEMP_PATH}\${NameG[$j]}_prim.txt"", \
         ""points_only"", ""Off"" )
     TREEVIEW OBJECT PROPERTIES NAME ( ""${NameG[$j]}_prim.txt"")
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]}_prim.txt"")
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]}_sekund.txt"")
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameS}"")
     TREEVIEW CROSS_SECTION NAME SELECTED GET(NameS)
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED USE_GAP_FILLING(""On"")
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED GAP_FILLING MAX_DISTANCE(1.0)
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED STANDARD POINT_CLOUD SAMPLING_STEP(0.1, )
     MEASURE EXTRACT MEASURED
     MEASURE EXTRACT NOMINAL
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name}"")
     TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ($Typ)
     MEASURE EXTRACT MEASURED
     MEASURE EXTRACT NOMINAL
     
     
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW FEATURE SELECT RANGE ($FeatureNB[1],$IndexF)
     EDIT OBJECT DELETE 
     EDIT OBJECT DELETE (""Ausrichtehilfsebene"")
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW DATA SELECT ALL
     EDIT OBJECT USE
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW DATA SELECT RANGE(1, $AnzahlDat)
     EDIT OBJECT IGNORE
     MEASURE EXTRACT NOMINAL ($NameS)
     MEASURE EXTRACT NOMINAL ($NameS)
     
     
     #Umbennen
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($Index)
     TREEVIEW OBJECT PROPERTIES NAME ( $NameSPA, )
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW CROSS_SECTION SELECT ($IndexS)  
     TREEVIEW OBJECT PROPERTIES NAME ($NameA, )
     
     #Soll Polylinie zurück transformieren        
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} P*"")
     TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
     TREEVIEW CROSS_SECTION SELECT NONE
     ALIGN TRANSFORM_USING_MATRIX FROM_FILE ( ""${_TEMP_PATH}\APrim.txt"", ""Off"", )
     #Soll Polylinie zurück transformieren        
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameG[$j]} S*"")
     TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
     TREEVIEW CROSS_SECTION SELECT NONE
     ALIGN TRANSFORM_USING_MATRIX FROM_FILE ( ""${_TEMP_PATH}\AS.txt"", ""Off"", )
     
     #Ausrichtegruppe vereinen
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW DATA SELECT ALL
     TREEVIEW DATA PROPERTIES ALIGNMENT_GROUP ( $NameAusr, ""Off"", )
     TREEVIEW OBJECT SELECT NONE
     TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP SELECT ALL
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED METHOD ( ""Standard"", $NameA )
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( ""Specific"", $NameA)
     TREEVIEW CROSS_SECTION PROPERTIES EXTRACT MEASURED DATA_OBJECTS SPECIFIC ( {""${NameG[$j]}_prim.txt"", ""${NameG[$j]}_sekund.txt"" }, $NameA)
     
     endif 
     
     ++ j
 ENDWHILE
 
 #Gruppen Erzeugen
 TREEVIEW OBJECT SELECT NONE
 TREEVIEW OBJECT_GROUP SELECT ( ""Data Best_fit"", ""On"" )
 TREEVIEW DATA COUNT SELECTED GET(AnzahlDB)
 IF $AnzahlDB > 0
     TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
 ENDIF    
 TREEVIEW OBJECT SELECT NONE
 TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""*sekund.txt"", ""On"")
 TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""*prim.txt"", ""On"")
 TREEVIEW DATA GROUP(""Data Best_fit"" , )
 TREEVIEW OBJECT SELECT NONE
 TREEVIEW OBJECT_GROUP SELECT(""Data Best_fit"" , )
 TREEVIEW OBJECT_GROUP SELECT(""Data original"" , )
 EDIT OBJECT USE
 
 WINDOW REFRESH ( ""On"", ""On"" )
 WINDOW REFRESH NOW
 TREEVIEW REFRESH ( ""On"" )
 #PROJECT UPDATE AUTO_UPDATE ( ""On"" )
 
 ";
      // Inside the loop, each gauge and its _CRS cross-section get an "SVS " name prefix while
      // being worked on and their saved names back afterwards. A gauge whose Gap still reads "0"
      // after switching to type "AlongOrgDirections HLine, HLine" is restored, grouped into
      // "unmeasured" and skipped. Otherwise the primary fit uses $BestFit and 20 iterations. The
      // secondary fit uses 5.0, or 3.0 with 5 iterations and no 3-2-1 pre-alignment for type
      // "IXVIVAN AC-VLine". The fit matrices in APrim.txt and AS.txt are overwritten for each
      // gauge. Finally, all *prim.txt and *sekund.txt data objects form "Data Best_fit".
      return Command.Custom(_macroContent, false);
    }
  }
}
