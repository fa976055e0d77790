/*
 * Registers a macro command that builds polylines from the cross sections of flush and gap gauges
 * and names each one after its gauge with a P or S suffix. If no gauge is selected, it processes
 * every gauge. InitInternal fills the command's text resources and then registers the command
 * name, menu path and a deprecated name from them. PrepareMacroContent returns all the actual work
 * as one fixed script wrapped in a custom Command. OnPreExecute and OnPostExecute bracket a run
 * with calls on the shared ProjectUpdate field: the gather step runs before the base pre-step, and
 * the restore step runs after the base post-step.
 */
using IMPluginLib;
using SYBETRO;
using SYBETRO.PW;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Overrides four hooks and the ShowMenu property of BuildtimeCommand, and declares only one
    /// field of its own, ProjectUpdate. The geometry work lives entirely in the script text. Gauges
    /// of measurement type IXVIVAN AC-VLine take their reference points from A Back Pt,
    /// ForwardPointB and BC; every other type uses A Back Pt and B Back Pt. Naming and menu
    /// placement are set in InitInternal, and those values match the MsclCommandInfo block repeated
    /// at the head of the script, so a change in one place needs the same change in the other.
    /// </summary>
    public class SYBETROParsedCmdCreatePolylines : BuildtimeCommand
    {
        /// <summary>
        /// Reports whether the command's menu entry is offered. It mirrors a static flag on
        /// CPolyWorksBase rather than any per-command setting, so every instance of this command
        /// gives the same answer at the same moment.
        /// </summary>
        protected override bool ShowMenu
        {
            // The flag is read on each access and not cached here, so if it changes while the
            // program runs, the next read of ShowMenu reflects the new value.
            get
            {
                // A true value from UseIxvivanFlushAndGap makes this property true, and a false
                // value makes it false; no other condition takes part.
                return CPolyWorksBase.UseIxvivanFlushAndGap;
            }
        }
        /// <summary>
        /// Runs before the command executes. The order matters: ProjectUpdate.GatherSwitch(true) is
        /// called first, so whatever it records is in place before the base class does its own
        /// pre-execution work. OnPostExecute then undoes the two steps in mirrored order.
        /// </summary>
        protected override bool OnPreExecute(IIMCommandArgumentEnum arg_enum)
        {
            // Called with true on every run. The matching RestoreSwitch call in OnPostExecute
            // relies on the state captured here in the same ProjectUpdate instance, so these two
            // calls have to stay paired.
            ProjectUpdate.GatherSwitch(true);
            // The base result is returned unchanged. This override never decides by itself whether
            // execution goes on; it only adds the gather step in front of the base logic.
            return base.OnPreExecute(arg_enum);
        }

        /// <summary>
        /// Runs after the command has executed and receives its return code. It unwinds
        /// OnPreExecute in reverse order so the two hooks nest: gather, base pre, run, base post,
        /// restore.
        /// </summary>
        protected override void OnPostExecute(ECommandReturnCodes ret)
        {
            // Base post-processing runs first, while the gathered state is still active, mirroring
            // OnPreExecute where the gather came before the base call. The return code ret is
            // passed on untouched.
            base.OnPostExecute(ret);
            // Restores from the same ProjectUpdate instance that OnPreExecute gathered into.
            // Moving this above the base call would break the mirrored nesting of the two hooks.
            ProjectUpdate.RestoreSwitch();
        }

        /// <summary>
        /// Sets up the command's identity. Resources must be assigned before CommandInfo is
        /// created, because the CComCmdInfo constructor and MenuLocationSet below both read values
        /// from Resources.
        /// </summary>
        protected override void InitInternal()
        {
            // Both entries are keyed to CultureInfo.InvariantCulture. The menu path is built by
            // concatenation: "Spalt Bündigkeit\Konturen" plus a backslash plus "Create" gives
            // Spalt Bündigkeit\Konturen\Create. This is the same path given in the MenuLocation
            // element of the script header, and the desc text likewise equals the script's
            // Description element.
            Resources = new CommandResources
                {
                    {
                        CultureInfo.InvariantCulture, "desc",
                        "Creates polylines of selected/all adjusted flush and gap gauges. "
                    },
                    { CultureInfo.InvariantCulture, "menuLoc", "Spalt Bündigkeit\\Konturen" + "\\" + "Create" }
                };

            // The registered name carries the MCR part, while the MsclCommandInfo header inside
            // the script names the command CREATE POLYLINES STANDARD. The description passed here
            // is the text read from Resources.Description.
            CommandInfo = new CComCmdInfo("SYBETRO MCR CREATE POLYLINES STANDARD", Resources.Description);
            // Mscl.CmdMenuPrefix is prepended to the relative path read from
            // Resources.MenuLocation, giving the prefix followed by Spalt
            // Bündigkeit\Konturen\Create. The relative part uses backslash separators as built
            // above.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            // Adds SYBETRO CREATE POLYLINES STANDARD as a deprecated name. This is the same name
            // listed under OldNames in the script header, so the registration and the header
            // agree.
            CommandInfo.DeprecatedNameAdd("SYBETRO CREATE POLYLINES STANDARD");
        }

        /// <summary>
        /// Returns the script from a fixed verbatim string, so every call yields the same text. The
        /// script finds what it created by counting features: AnzahlP is the feature count after
        /// polylines are made minus the count before, so 40 before and 43 after gives 3 polylines
        /// at tree positions 41 to 43. It later aligns on the section plane, reads the plane's k
        /// value, and inverts the P and S polylines when that value is 0 or less. Finally it
        /// deletes the temporary points, lines, planes, data and alignments it added.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
        // When RefTv3d is 0, the script first turns refresh and echo off. It learns the nominal
        // and measured primitive name parts from a temporary dummy point, taking field 2 split on
        // '-' and wrapping it as -x-. Per gauge, it deletes earlier features matching the gauge
        // name plus " S*" or " P*", and skips gauges whose Gap nominal reads "0.0". Each new
        // polyline is resampled at 0.01 and averaged to one point, then named P when distance D2
        // exceeds D1, otherwise S; for example, D1 2.0 and D2 5.0 give P, and equal distances give
        // S.
        _macroContent = 
            @"
#=========================================================
# ---- Version       :    V17 IR 3
# ---- Datum         :    26.10.2017 - 16:30
# Revision RV06
# ---- KL
#
# Aus allen Ausgewählten / allen SP&B Werkzeugen werden Polylinien erzeugt. Mit der Endung P für Primär uns für Sekundär. Dabei können für jedes SP&B Werkzeug mehrere P und S Merkmale erzeugt werden.
#
#Übergabeparameter: Keine
#
#Voraussetzungen: SP&B Werkzeuge müssen vorhanden und angepast sein und einer der Typen: IXVIVAN, IXVIVAN2, IXVIVAN3, IXVIVAN4, IXVIVAN ACV-Line, IXVIVAN Kante oder Universal verwenden.
#---------------------------------------------------------
# <MsclCommandInfo>
#	<Name>CREATE POLYLINES STANDARD</Name>
#	<OldNames>
#		<Name>SYBETRO CREATE POLYLINES STANDARD</Name>
#	</OldNames>
#	<Description>Creates polylines of selected/all adjusted flush and gap gauges. </Description>
#	<MenuLocation>Spalt Bündigkeit\Konturen\Create</MenuLocation>
# </MsclCommandInfo>

#Refresh Off=0
DECLARE RefTv3d 0



Declare Name
Declare NameS
Declare NameA1
DECLARE NameES
DECLARE NameBC
Declare NameA2
Declare NameB1
Declare NameB2
Declare NameBA
Declare NameBB
Declare NameD1
Declare NameD2
Declare NameFA
Declare NameFB
Declare NameVA1
Declare NameVA2
Declare NameVB1
Declare NameVB2
Declare NameSP
Declare NameWA
Declare NameP
Declare NameWB
DECLARE WertVAX
DECLARE flagFWD
Declare WertWA
Declare WertWB
Declare PositionD1
Declare PositionD2
DECLARE IndexF
Declare WertD1
Declare WertD2
Declare AnzahlAnfang
Declare AnzahlEnde
Declare EBN
Declare EBNN
Declare EBN2
Declare i
DECLARE AnzahlForward
DECLARE IndexN
Declare Anzahl
Declare AnzahlM
Declare AnzahlFV
Declare AnzahlNV
Declare AnzahlP
Declare AnzahlD
Declare Aufr
Declare Aufr2
Declare Auswahl
Declare  AnzahlData
Declare   AnzahlAuswahl
DECLARE NameVA
DECLARE NameFwd
Declare j
DECLARE DC
Declare Typ
Declare ReportA
DECLARE Angepasst
DECLARE NameLI
DECLARE AnzahlP2
DECLARE NameFP
DECLARE NameFS
DECLARE AnzahlS
DECLARE AnzahlS2
DECLARE NamePS
DECLARE WertX
DECLARE Ausrichtung
DECLARE WertY
DECLARE Index
DECLARE NameDistanceB
DECLARE AnzahlPL
DECLARE NamenMPL
DECLARE WertZ
DECLARE AnzahlAligment
# Variables
DECLARE State
DECLARE ReadColumn
DECLARE WertD1G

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


##REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH (""Off"")
    MACRO COMMAND ECHO (""Off"")
ENDIF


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

#Prejkt Aktualisierung aus
#PROJECT UPDATE AUTO_UPDATE ( ""Off"" )
FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS COMMA ( ""On"" )
FILE IMPORT_DATA OPTIONS ALIGNMENT_GROUP(""Existing"")

#TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(AnzahlAuswahl)
TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlAuswahl)
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""On"" )
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )

if $AnzahlAuswahl  == 0
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ALL
    TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET(AnzahlAuswahl)
Endif



set i 1
TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(Anzahl)
TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET(Name)
EDIT OBJECT USE ()


set j 1
WHILE $j <= $AnzahlAuswahl
    set i 1
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW CROSS_SECTION COUNT GET(Anzahl)
    while $i <= $Anzahl
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${Name[$j]}*"")
        TREEVIEW CROSS_SECTION SELECT GET($i,Auswahl)
        if $Auswahl == ""On""
            TREEVIEW CROSS_SECTION NAME GET($i,NameS[$j])   
            EDIT OBJECT USE ($NameS[$j])                
        Endif
        ++i
    EndWhile
    ++j 
ENDWHILE



set j 1
while $j <= $AnzahlAuswahl
    set EBN $Name[$j]    
    
    #alte Polylinien löschen
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${EBN} S*"")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${EBN} P*"")
    TREEVIEW FEATURE COUNT SELECTED GET(AnzahlPL)
    If $AnzahlPL >= 0
        TREEVIEW FEATURE NAME SELECTED GET(NamenMPL)
        set i 1
        while $i <= $AnzahlPL 
            EDIT OBJECT DELETE ($NamenMPL[$i])
            ++ i
        ENDWHILE
        
    ENDIF
    
    TREEVIEW FEATURE COUNT GET(AnzahlAnfang)
    TREEVIEW FEATURE COUNT GET(AnzahlM)
    
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name[$j]"",)
    TREEVIEW OBJECT PROPERTIES HIDE( ""Off"", ""$Name[$j]"")
    
    
    ++AnzahlM
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($Name[$j])
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET (Typ)
    MEASURE CONTROL ADD ( ""Dimensional"", ""Gap"", , )
    MEASURE CONTROL NOMINAL GET(""Gap"",Angepasst)
    if $Angepasst == ""0.0""  
        
    else
        
        set flagFWD 0
        if $Typ == ""IXVIVAN AC-VLine""
            set flagFWD ""1""       
        ENDIF
        
        
        
        
        #AC-VLine Typ
        if $flagFWD == ""1""
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name[$j]"")
            FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""On"", ""Off"", ""Off"", {""A Back Pt"", ""ForwardPointB"", ""BC"" })  
            
            
            #SP&B Punkte ableiten
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameA1)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameA2)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameBA)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameVB1)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameBC)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameVB1[1]}"")
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""${NameBC[1]}"")
            FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )
            TREEVIEW FEATURE COUNT GET(IndexF)
            TREEVIEW FEATURE NAME GET($IndexF, NameDistanceB)
            TREEVIEW FEATURE COUNT GET(Aufr) 
            
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW OBJECT SELECT None
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($NameS[$j],)
            FEATURE PRIMITIVE POLYLINE FROM_CROSS_SECTIONS ( ""Automatic"" )
            TREEVIEW FEATURE COUNT GET(AnzahlP)
            TREEVIEW FEATURE COUNT GET(Aufr2[1] ) 
            
            
            ++ Aufr2[1]
            Set AnzahlP expr($AnzahlP-$AnzahlM)
            
            set i 1
            while $i <= $AnzahlP
                ++ AnzahlM
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlM,NameP)
                TREEVIEW FEATURE SELECT ($AnzahlM)
                #TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( )
                #TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
                FEATURE PRIMITIVE POLYLINE RESAMPLE ( 0.01, ) 
                DATA_FILE CREATE ( ""${_TEMP_PATH}\Test.txt"",,""Yes"")
                FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2( ""${_TEMP_PATH}\Test.txt"", ,)
                FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE (""$_TEMP_PATH\Test.txt"",""points_only"")
                TREEVIEW OBJECT PROPERTIES NAME ( ""Test.txt"" )
                
                TREEVIEW DATA COUNT GET(AnzahlData)
                
                TREEVIEW OBJECT SELECT NONE
                SELECT ELEMENTS MODE MARK
                TREEVIEW OBJECT_ELEMENTS SELECT ALL ( ""Test.txt"" )
                FEATURE PRIMITIVE POINT FROM_SELECTED_ELEMENTS_AVERAGE ( ""Nominal"", , )
                TREEVIEW FEATURE COUNT GET(AnzahlD) 
                MACRO ECHO($AnzahlD)
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlD,NameSP)
                FEATURE DISTANCE CREATE ( $NameSP, $NameBA, ""Abstandsmessung 1"" )
                ++AnzahlD
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlD,NameD1)
                
                TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET( ""3D Distance"", WertD1, $NameD1 )
                
                
                FEATURE DISTANCE CREATE ( $NameSP, $NameDistanceB, ""Abstandsmessung 2"" )
                ++AnzahlD
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlD,NameD2)
                TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET( ""3D Distance"", WertD2, $NameD2 )
                
                
                
                If $WertD2 > $WertD1
                    TREEVIEW OBJECT SELECT None
                    TREEVIEW FEATURE SELECT ($AnzahlM)
                    TREEVIEW OBJECT PROPERTIES NAME (""${EBN} P"")
                    
                Else
                    TREEVIEW OBJECT SELECT None
                    TREEVIEW FEATURE SELECT ($AnzahlM)
                    TREEVIEW OBJECT PROPERTIES NAME (""${EBN} S"")
                ENDIF 
                
                ++i
                
                TREEVIEW OBJECT SELECT None
                TREEVIEW FEATURE COUNT GET(Aufr2[2])
                TREEVIEW FEATURE SELECT RANGE ($Aufr2[1], $Aufr2[2])
                TREEVIEW DATA SELECT ($AnzahlData)
                Edit Object DELETE ()
                MACRO EXEC REMOTE_COMMAND ( ""EDIT OBJECT DELETE"", ""Off"", , ""Test.txt"", )
                
            endwhile
            
            #Aufräumen
            ++AnzahlAnfang
            TREEVIEW OBJECT SELECT None
            TREEVIEW FEATURE SELECT RANGE ($AnzahlAnfang,$Aufr )
            Edit Object DELETE ()
            
            ##  Ausrichtung Anfang
            ####################################  Ausrichtung zum Inverieren der Orientierung############
            
            MACRO STRING SUBSTRING ( $Name[$j], , 7, NameLI )
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameLI}* P"" )
            TREEVIEW FEATURE NAME SELECTED GET(NameFP)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameFP[1]} *"")
            TREEVIEW FEATURE NAME SELECTED GET(NameP) 
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP)
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP2)
            
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameLI}* S"" )
            TREEVIEW FEATURE NAME SELECTED GET(NameFS)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameFS[1]} *"")
            TREEVIEW FEATURE NAME SELECTED GET(NamePS) 
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS2)
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS)            
            
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW FEATURE COUNT GET(Aufr2)
            ++Aufr2
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name[$j]"")
            #TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Name)
            FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""On"", ""Off"", ""Off"", {  ""A Back Pt"", ""ForwardPointA""} )  
            FEATURE REMOVE_DEPENDENCIES ( )
            
            #SP&B Punkte ableiten
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameA1)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameA2)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameBA)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameVA)
            
            
            #Einlauf + Auslauf Vektor erzeugen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)
            FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameVA1)
            FEATURE REMOVE_DEPENDENCIES ( )
            
            #Schnittebene Ableiten
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN({$NameS[$j]})
            FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2 ( ""Nominal"", , )
            FEATURE REMOVE_DEPENDENCIES ( )
            
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameES)            
            #Auswahl P und S
            set i 1
            while $i <= $AnzahlP2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
                ++ i
            endwhile
            
            set i 1
            while $i <= $AnzahlS2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
                ++ i
            endwhile
            
            #TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( )
            #TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
            DATA_FILE CREATE ( ""$_TEMP_PATH\Linienzug"",,""Yes"")
            FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2( ""$_TEMP_PATH\Linienzug"",, )
            
            
            FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""$_TEMP_PATH\Linienzug"", ""points_only"", ""Off"" )
            TREEVIEW DATA COUNT GET(DC)
            SYSTEM COMMAND EXEC(""On"", ""del"", ""$_TEMP_PATH\Linienzug"" )
            MACRO EXEC REMOTE_COMMAND ( ""EDIT OBJECT DELETE"", ""Off"", , ""Linienzug"", )
            
            
            ##Aus SOll-Geometrie in IST umwandeln
            TREEVIEW OBJECT SELECT NONE
            set i 1
            while $i <= $AnzahlP2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
                ++ i
            endwhile
            
            set i 1
            while $i <= $AnzahlS2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
                ++ i
            endwhile
            
            
            TREEVIEW DATA SELECT($DC)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameVA,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameES,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameVA1)
            FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
            TREEVIEW DATA SELECT ($DC)
            ALIGN TRANSFORMATION_GROUP BIND_OBJECTS_TO_DATA_REFERENCE ( )
            
            
            
            #Ausrichten gegebenenfalls mit Herrn Berger Rücksprache
            ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""-XY"", 0.0 )
            ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""+X"", 0.0, )
            ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
            ALIGN PLANE_AXIS_CENTER_POINT ( ""${NameES} $State[2]"", ,""${NameVA1} $State[2]"", , ""${NameA1} $State[2]"", , 3 )
            
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""k"",WertZ,$NameES)
            #Richtung bestimmen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""X"",WertVAX,)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""X"",WertX,)
            
            If $WertVAX <=   $WertX
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""+XY"", 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""-X"", 0.0, )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT ( ""${NameES} $State[2]"", ,""${NameVA1} $State[2]"", , ""${NameA1} $State[2]"", , 3 )  
            EndIF
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""k"",WertZ,$NameES)
            
            #A1Y < A2Y
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""Y"",WertY,)
            
            If $WertY >=   0
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""-XY"", 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""-X"", 0.0, )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT ( ""${NameES} $State[2]"", ,""${NameVA1} $State[2]"", , ""${NameA1} $State[2]"", , 3 )  
            EndIF
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""k"",WertZ,$NameES)
            #Ausrichtung Rückgängig machen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET(AnzahlAligment)
            TREEVIEW DATA_ALIGNMENT SELECT ( $AnzahlAligment, 1, ""On"" )
            ALIGN DATA_ALIGNMENT ACTIVE ( , )
            TREEVIEW DATA_ALIGNMENT COUNT GET($AnzahlAligment, IndexN)
            ++Index
            ++Index
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW DATA SELECT ($DC)            
            EDIT OBJECT DELETE ()
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW DATA_ALIGNMENT SELECT RANGE ( $AnzahlAligment, ""2"", $IndexN, ""On"" )
            EDIT OBJECT DELETE DATA_ALIGNMENT ( , )
            
            
            
            ##Aus SOll-Geometrie in IST umwandeln
            TREEVIEW OBJECT SELECT NONE
            set i 1
            while $i <= $AnzahlP2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
                ++ i
            endwhile
            
            set i 1
            while $i <= $AnzahlS2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
                ++ i
            endwhile
            if $WertZ <= 0 
                FEATURE PRIMITIVE POLYLINE INVERT_DIRECTION ( )  
                FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
            ELSE
                FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )                
            ENDIF
            
            
            #Löschen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW FEATURE SELECT RANGE ($Aufr2,$AnzahlM)
            Edit OBJECT DELETE
            MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"", ,,""Linienzug"")  
            ##Ausrichtung Ende
        else
            
            
            #Punkte ableiten
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW FEATURE COUNT GET(AnzahlForward[1])
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name[$j]"")
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""Off"", ""Off"", ""Off"", ""Off"", { ""A Back Pt"", ""B Back Pt"" } )   
            
            #SP&B Punkte ableiten
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameBA)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameBB)
            
            
            #Polylines Export
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW FEATURE COUNT GET(AnzahlD)
            TREEVIEW FEATURE COUNT GET(Aufr2)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($NameS[$j],)
            FEATURE PRIMITIVE POLYLINE FROM_CROSS_SECTIONS ( ""Automatic"" )
            TREEVIEW FEATURE COUNT GET(AnzahlP)
            TREEVIEW FEATURE COUNT GET(Aufr)
            TREEVIEW FEATURE COUNT GET(AnzahlD)
            #TREEVIEW FEATURE GET_NB (AnzahlM)
            Set AnzahlP expr($AnzahlP-$AnzahlM)
            
            set i 1
            while $i <= $AnzahlP
                #while $i <= 1
                ++AnzahlM
                ++AnzahlD
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlM,NameP)
                TREEVIEW FEATURE SELECT ($AnzahlM)
                FEATURE PRIMITIVE POLYLINE RESAMPLE ( 0.01, ) 
                DATA_FILE CREATE (  ""$_TEMP_PATH\Test.txt"", ,""Yes"")
                FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\Test.txt"", ,)
                
                FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE (""$_TEMP_PATH\Test.txt"",""points_only"")
                TREEVIEW OBJECT PROPERTIES NAME ( ""Test.txt"" )
                TREEVIEW DATA COUNT GET(AnzahlData)
                
                TREEVIEW OBJECT SELECT NONE
                SELECT ELEMENTS MODE MARK
                TREEVIEW OBJECT_ELEMENTS SELECT ALL ( ""Test.txt"" )
                FEATURE PRIMITIVE POINT FROM_SELECTED_ELEMENTS_AVERAGE ( ""Nominal"", , )
                
                #++AnzahlD
                MACRO ECHO($AnzahlD)
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlD,NameSP)
                FEATURE DISTANCE CREATE ( $NameSP, $NameBA, ""Abstandsmessung 1"" )
                ++AnzahlD
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlD,NameD1)
                TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET( ""3D Distance"", WertD1, $NameD1 )
                
                FEATURE DISTANCE CREATE ( $NameSP, $NameBB, ""Abstandsmessung 1"" )
                ++AnzahlD
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW FEATURE NAME GET($AnzahlD,NameD2)
                TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET( ""3D Distance"", WertD2, $NameD2 )
                
                
                
                If $WertD2 > $WertD1
                    TREEVIEW OBJECT SELECT None
                    TREEVIEW FEATURE SELECT ($AnzahlM)
                    TREEVIEW OBJECT PROPERTIES NAME (""${EBN} P"")
                    
                Else
                    TREEVIEW OBJECT SELECT None
                    TREEVIEW FEATURE SELECT ($AnzahlM)
                    TREEVIEW OBJECT PROPERTIES NAME (""${EBN} S"")
                ENDIF 
                
                
                
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW DATA SELECT ($AnzahlData)
                Edit OBJECT DELETE 
                SYSTEM COMMAND EXEC(""On"" ,""del $_TEMP_PATH\Test.txt"" )
                # TODO - Ersetze den obenstehenden Befehl mit
                # SYSTEM COMMAND EXEC
                MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""Test.txt"")
                ++i
            EndWhile 
            
            
            #Aufräumen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            set AnzahlEnde Expr($AnzahlM-$AnzahlP )
            ++Aufr
            TREEVIEW FEATURE SELECT RANGE ($Aufr,$AnzahlM)
            Edit OBJECT DELETE
            ++AnzahlAnfang 
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW FEATURE SELECT RANGE ($AnzahlAnfang ,$Aufr2)
            Edit OBJECT DELETE
            MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",,,""Test.txt"")
            
            ####################################  Ausrichtung zum Inverieren der Orientierung############
            
            MACRO STRING SUBSTRING ( $Name[$j], , 7, NameLI )
            
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameLI}* P"" )
            TREEVIEW FEATURE NAME SELECTED GET(NameFP)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameFP[1]} *"")
            TREEVIEW FEATURE NAME SELECTED GET(NameP) 
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP)
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP2)
            
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameLI}* S"" )
            TREEVIEW FEATURE NAME SELECTED GET(NameFS)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${NameFS[1]} *"")
            TREEVIEW FEATURE NAME SELECTED GET(NamePS) 
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS2)
            TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS)            
            
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW FEATURE COUNT GET(Aufr2)
            ++Aufr2
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""$Name[$j]"")
            FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2( ""On"", ""On"", ""On"", ""Off"",{  ""A Back Pt"" })
            FEATURE REMOVE_DEPENDENCIES ( )
            
            
            #SP&B Punkte ableiten
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameA1)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameA2)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameB1)
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameBA)
            
            
            #Einlauf + Auslauf Vektor erzeugen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)
            FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( , )
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameVA1)
            FEATURE REMOVE_DEPENDENCIES ( )
            
            #Schnittebene Ableiten
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN({$NameS[$j]})
            FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2( ""Nominal"", , )
            ++AnzahlM
            TREEVIEW FEATURE NAME GET($AnzahlM,NameES)
            FEATURE REMOVE_DEPENDENCIES ( )
            
            
            #Auswahl P und S
            set i 1
            while $i <= $AnzahlP2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
                ++ i
            endwhile
            
            set i 1
            while $i <= $AnzahlS2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
                ++ i
            endwhile
            
            DATA_FILE CREATE ( ""$_TEMP_PATH\Linienzug"",,""Yes"")
            FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\Linienzug"",, )
            FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""$_TEMP_PATH\Linienzug"", ""points_only"", ""Off"" )
            TREEVIEW DATA COUNT GET(DC)
            SYSTEM COMMAND EXEC( ""On"",""del $_TEMP_PATH\Linienzug"" )
            
            MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"",, ,""Linienzug"")  
            
            ##Aus SOll-Geometrie in IST umwandeln
            TREEVIEW OBJECT SELECT NONE
            set i 1
            while $i <= $AnzahlP2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
                ++ i
            endwhile
            
            set i 1
            while $i <= $AnzahlS2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
                ++ i
            endwhile
            
            
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameB1,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameES,)
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameVA1,)  
            FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
            TREEVIEW DATA_ALIGNMENT COUNT GET(1, Index)
            TREEVIEW DATA SELECT ($DC)
            ALIGN TRANSFORMATION_GROUP BIND_OBJECTS_TO_DATA_REFERENCE ( )
            
            
            
            #Ausrichten gegebenenfalls mit Herrn Berger Rücksprache
            ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""-XY"", 0.0 )
            ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""+X"", 0.0, )
            ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
            ALIGN PLANE_AXIS_CENTER_POINT( ""${NameES} $State[2]"", ,""${NameVA1} $State[2]"", , ""${NameA1} $State[2]"", , 3 )
            set Ausrichtung 1
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""k"",WertZ,$NameES)
            
            
            
            #Richtung bestimmen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA1,)
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""X"",WertVAX,)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameBA,)
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""X"",WertX,)
            
            If $WertVAX <=   $WertX
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""+XY"", 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""-X"", 0.0, )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT ( ""${NameES} $State[2]"", ,""${NameVA1} $State[2]"", , ""${NameA1} $State[2]"", , 3 )  
                set Ausrichtung 2
                TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""k"",WertZ,$NameES)
            EndIF
            
            #A1Y < A2Y
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)
            TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""Y"",WertY,)
            
            If $WertY >=   0
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""-XY"", 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""-X"", 0.0, )
                ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
                ALIGN PLANE_AXIS_CENTER_POINT ( ""${NameES} $State[2]"", ,""${NameVA1} $State[2]"", , ""${NameA1} $State[2]"", , 3 )   
                set Ausrichtung 3   
                TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""k"",WertZ,$NameES)
            EndIF
            
            
            
            
            #############################################################################################
            
            #Ausrichtung Rückgängig machen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET(AnzahlAligment)
            TREEVIEW DATA_ALIGNMENT SELECT ( $AnzahlAligment, 1, ""On"" )
            ALIGN DATA_ALIGNMENT ACTIVE ( , )
            TREEVIEW DATA_ALIGNMENT COUNT GET($AnzahlAligment, IndexN)
            ++Index
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW DATA_ALIGNMENT SELECT RANGE ( $AnzahlAligment, $Index, $IndexN, ""On"" )
            EDIT OBJECT DELETE DATA_ALIGNMENT ( , )
            
            
            
            ##Aus SOll-Geometrie in IST umwandeln
            TREEVIEW OBJECT SELECT NONE
            set i 1
            while $i <= $AnzahlP2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
                ++ i
            endwhile
            
            set i 1
            while $i <= $AnzahlS2
                TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
                ++ i
            endwhile
            if $WertZ <= 0 
                FEATURE PRIMITIVE POLYLINE INVERT_DIRECTION ( )  
                FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
            ELSE
                FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )                
            ENDIF
            
            
            #Löschen
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW FEATURE COUNT GET(AnzahlM)
            TREEVIEW FEATURE SELECT RANGE ($Aufr2,$AnzahlM)
            TREEVIEW DATA SELECT ($DC)
            Edit OBJECT DELETE
            MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"", ,,""Linienzug"")  
        endif
    ENDIF  
    ++ j
    
    
Endwhile


IF $RefTv3d == 0
    WINDOW REFRESH ( ""On"", ""On"" )
    WINDOW REFRESH NOW
    TREEVIEW REFRESH ( ""On"" )
    MACRO COMMAND ECHO ($On)
ENDIF
"; 
         // Wraps the finished text in a custom Command. The text is stored in _macroContent first,
         // and that field is what gets passed, so it holds the most recently prepared script. The
         // second argument is false as written. Extensions.txt and Linienzug under the host temp
         // path are removed by del commands inside the script itself.
         return Command.Custom(_macroContent, false);
        }

    /// <summary>
    /// One AutoUpdateState per command instance, created by the field initialiser when the object
    /// is constructed, so it exists before any hook runs even though it is declared after them.
    /// OnPreExecute gathers into it and OnPostExecute restores from it, so both hooks of one run
    /// must see this same instance.
    /// </summary>
    private AutoUpdateState ProjectUpdate = new AutoUpdateState();
    }
}
