using SYBETRO.PW;

using IMPluginLib;

using MsclEngine;
using MsclEngine.COM;

using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdExportSGS_AC_VlineSelect : BuildtimeCommand
    {
        protected override bool ShowMenu => CPolyWorksBase.UseIxvivanFlushAndGap;

        private AutoUpdateState ProjectUpdate = new AutoUpdateState();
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
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Special flush and gap function. " },
                { CultureInfo.InvariantCulture, "paramDesc0", "Tool name" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Export path" }
            };

            CommandInfo = new CComCmdInfo("SYBETRO MCR FLUSH_GAP EXPORT SGS_AC_VLINE", Resources.Description);

            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.MCR_PARAM_DIRECTION_IN, EParameterType.MCR_PARAM_TYPE_STRING);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.MCR_PARAM_DIRECTION_IN, EParameterType.MCR_PARAM_TYPE_STRING);
        }
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            _macroContent = $@"
#=========================================================
# ---- Version       :    V17 IR 3
# ---- Datum         :    22.08.2017 - 16:30
# Revision RV05
# ---- NN
#
#Makro zum SGS Export der SP&B Typs IXVIVAN ACVline. Diese Makro wird durch das Makro Export IGES-SGS LayoutV12 aufgerufen.
#
#Übergabeparameter: 
#set EBN2  ${args[0].MsclVal.Name} Name des Sp&B Werkzeuges
#set SP ${args[1].MsclVal.Name} Speicherpfad

# <MsclCommandInfo>
#	<Name>FLUSH_GAP EXPORT SGS_AC_VLINE</Name>
#	<Description>Special flush and gap function. </Description>
#	<Arguments>
#		<Arg desc=""Tool name"" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Export path"" dir=""IN"" type=""STRING"" />
#	</Arguments>
# </MsclCommandInfo>

#Refresh Off=0
DECLARE RefTv3d 0
Declare Name
Declare NameAS
Declare NameS
Declare NameES
Declare NameA1
Declare NameA2
Declare NameBA
Declare NameVA
Declare WertY
Declare WertVAX
Declare EBN
Declare EBNN
Declare Angepasst
Declare i
Declare AnzahlM
Declare Anzahl
Declare AnzahlA
Declare AnzahlP
Declare AnzahlS
Declare AnzahlG
Declare ASP
Declare Auswahl
Declare SP
Declare NameVA1
Declare DC
DECLARE X
Declare Y
Declare Sampel 0.05
Declare AnzahlPol
Declare NamePol
DECLARE XP
DECLARE XS
DECLARE XA
DECLARE XE
Declare APP
Declare APS
Declare NameP
Declare NamePS
DECLARE YA
DECLARE YE
Declare AnzahlL
DECLARE AnzahlS2
Declare Typ
DECLARE AnzahlP2
DECLARE AnzahlPH
DECLARE AnzahlSH
DECLARE WertL
DECLARE j
DECLARE AnzahlPG
DECLARE AnzahlSG
DECLARE AbstanP
DECLARE counterX
DECLARE counterY
DECLARE AbstandP
DECLARE AbstandS
DECLARE AbstandDmin 
DECLARE AnzahlD 
DECLARE AbstanS
DECLARE Ausrichtung
Declare Alignment
DECLARE Index
DECLARE IndexN
DECLARE NameAL
DECLARE NameFP
DECLARE NameFS
DECLARE NameLI
# Variables
DECLARE State
DECLARE ReadColumn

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
    MACRO COMMAND ECHO ($OFF)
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

#Proejkt Aktualisierung aus
#PROJECT UPDATE AUTO_UPDATE ( ""Off"" )

#Variablen Übergabe
set EBN  ${args[0].MsclVal.Name}

#set EBNN ${args[1].MsclVal.Name}
set SP ${args[1].MsclVal.Name}

MACRO ECHO($EBN)
MACRO ECHO(""SP: $Sampel"")



TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET(1, NameAL)
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP INDEX GET($NameAL, Alignment)
TREEVIEW DATA_ALIGNMENT COUNT GET(1, Index)

#Schnitte +SP&B-Werkzeuges ermittel
TREEVIEW OBJECT SELECT NONE
TREEVIEW CROSS_SECTION SELECT ALL
TREEVIEW GAUGE FLUSH_AND_GAP SELECT ALL
EDIT OBJECT USE


CONFIG MODIFY DEFAULT_NAME LINE( ""${{EBN}} Vektor"" )
CONFIG MODIFY DEFAULT_NAME POINT ( ""${{EBN}} Punkt"" )

#Name des SP&B-Werkzeuges ermittel
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{EBN}}*"",)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{EBN}} *"",)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{EBN}}_*"",)



set i 1
TREEVIEW CROSS_SECTION COUNT GET(Anzahl)

while $i <= $Anzahl
    TREEVIEW CROSS_SECTION SELECT GET($i,Auswahl)
    if $Auswahl == ""On""
        TREEVIEW CROSS_SECTION NAME GET($i,NameS)        
    Endif
    ++i
EndWhile



set i 1
TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(Anzahl)

while $i <= $Anzahl
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT GET($i,Auswahl)
    if $Auswahl == ""On""
        TREEVIEW GAUGE FLUSH_AND_GAP NAME GET($i,Name)  
        set EBNN $Name
        set ASP $i       
    Endif
    ++i
EndWhile

#Name + Anzahl S und P
SET Name $EBN
set EBNN $Name
set NameLI $Name
#SYBETRO STRING LEFT(NameLI,$Name, 7)

#

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{NameLI}} P"" )
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{NameLI}} P *"" )
TREEVIEW FEATURE NAME SELECTED GET(NameFP)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{NameFP[1]}} *"")
TREEVIEW FEATURE NAME SELECTED GET(NameP) 
TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP)
TREEVIEW FEATURE COUNT SELECTED GET(AnzahlP2)

set AnzahlM 0
set i 1
set APP 0
TREEVIEW FEATURE COUNT GET(AnzahlM)

while $i <= $AnzahlM
    TREEVIEW FEATURE SELECT GET($i,Auswahl)
    if $Auswahl == ""On""
        ++ APP
        TREEVIEW FEATURE NAME GET($i,NameP[$APP])  
    Endif
    ++i
EndWhile

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{NameLI}} S"" )
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{NameLI}} S*"" )
TREEVIEW FEATURE NAME SELECTED GET(NameFS)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{NameFS[1]}} *"")
TREEVIEW FEATURE NAME SELECTED GET(NamePS) 
TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS2)
TREEVIEW FEATURE COUNT SELECTED GET(AnzahlS)



set i 1
set APS 1
set AnzahlM 0
TREEVIEW FEATURE COUNT GET(AnzahlM)

while $i <= $AnzahlM
    TREEVIEW FEATURE SELECT GET($i,Auswahl)
    if $Auswahl == ""On""
        TREEVIEW FEATURE NAME GET($i,NamePS[$APS])  
        ++ APS
    Endif
    ++i
EndWhile

TREEVIEW OBJECT SELECT NONE
TREEVIEW REFERENCE SELECT ALL
VIEW VISIBILITY OBJECT_ELEMENTS RESTORE ( )
TREEVIEW OBJECT PROPERTIES HIDE( ""Off"", )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(""${{Name}}"",)
TREEVIEW OBJECT PROPERTIES HIDE( ""Off"", $Name )
TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE GET (Typ)
MEASURE EXTRACT NOMINAL


TREEVIEW OBJECT SELECT NONE
TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
MEASURE CONTROL NOMINAL GET(""Gap"",Angepasst)
if $Angepasst != ""0""
    
    TREEVIEW FEATURE COUNT GET(AnzahlM)
    TREEVIEW FEATURE COUNT GET(AnzahlA)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Name)
    
    
    FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""On"", ""Off"", ""Off"", {{ ""A Back Pt"", ""BC""}} )  
    
    #SP&B Punkte ableiten
    ++AnzahlM
    TREEVIEW FEATURE NAME GET($AnzahlM,NameA1)
    ++AnzahlM
    TREEVIEW FEATURE NAME GET($AnzahlM,NameA2)
    ++AnzahlM
    TREEVIEW FEATURE NAME GET($AnzahlM,NameBA)
    ++AnzahlM
    TREEVIEW FEATURE NAME GET($AnzahlM,NameVA)
    FEATURE REMOVE_DEPENDENCIES ( )    
    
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
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN({{$NameS}})
    FEATURE PRIMITIVE PLANE FROM_CROSS_SECTIONS2 ( ""Nominal"", , )
    FEATURE REMOVE_DEPENDENCIES ( )
    
    ++AnzahlM
    TREEVIEW FEATURE NAME GET($AnzahlM,NameES)
    
    #Polylinien als PKT. exportieren
    FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )
    TREEVIEW OBJECT SELECT NONE
    set i 1
    while $i <= $AnzahlPOL
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(NamePol[$AnzahlPOL])
        ++i
    EndWhile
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
    FEATURE PRIMITIVE POLYLINE RESAMPLE ( $Sampel, )
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( )
    DATA_FILE CREATE ( ""$_TEMP_PATH\Linienzug"",,""Yes"")
    FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\Linienzug"",, )
    FILE IMPORT_DATA 3D_DIGITIZED_DATASET UNORGANIZED TEXT_FILE ( ""$_TEMP_PATH\Linienzug"", ""points_only"", ""Off"" )
    TREEVIEW DATA COUNT GET(DC)
    SYSTEM COMMAND EXEC( ""On"",""del"", ""$_TEMP_PATH\Linienzug"" )
    MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"", ,,""Linienzug"")  
    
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
    
    
    
    #Ausrichten gegebenenfalls mit Herrn Muster Rücksprache
    ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""-XY"", 0.0 )
    ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""+X"", 0.0, )
    ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
    ALIGN PLANE_AXIS_CENTER_POINT ( ""${{NameES}} $State[2]"", ,""${{NameVA1}} $State[2]"", , ""${{NameA1}} $State[2]"", , 3 )
    
    
    #Richtung bestimmen
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameVA,)
    TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""X"",WertVAX,)
    
    If $WertVAX >=   0
        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""+XY"", 0.0 )
        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""-X"", 0.0, )
        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
        ALIGN PLANE_AXIS_CENTER_POINT ( ""${{NameES}} $State[2]"", ,""${{NameVA1}} $State[2]"", , ""${{NameA1}} $State[2]"", , 3 )  
    EndIF
    
    #A1Y < A2Y
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameA2,)
    TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET(""Y"",WertY,)
    
    If $WertY >=   0
        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_PLANE ( ""-XY"", 0.0 )
        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_AXIS ( ""-X"", 0.0, )
        ALIGN PLANE_AXIS_CENTER_POINT DESTINATION_POINT ( 0.0, 0.0, 0.0 )
        ALIGN PLANE_AXIS_CENTER_POINT ( ""${{NameES}} $State[2]"", ,""${{NameVA1}} $State[2]"", , ""${{NameA1}} $State[2]"", , 3 )  
    EndIF
    
    
    
    #Export Linienzug als Text 
    DATA_FILE CREATE (""$_TEMP_PATH\LinienzugP"",,""Yes"")
    FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""On"" )
    
    #Export der einzelnen Linienstücke in TXT-Dateien
    set i 1
    while $i <= $AnzahlP2
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NameP[$i])
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
        DATA_FILE CREATE (""$_TEMP_PATH\LinienzugP${{i}}-H"",,""Yes"")
        FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\LinienzugP${{i}}-H"",, )
        DATA_FILE PROPERTIES NB_LINES GET(""$_TEMP_PATH\LinienzugP${{i}}-H"", AnzahlPH[$i])
        ++ i
    endwhile
    
    
    
    set i 1
    while $i <= $AnzahlPH[1]
        DATA_FILE READ LINE (""$_TEMP_PATH\LinienzugP1-H"",$i,WertL)
        DATA_FILE APPEND LINE (""$_TEMP_PATH\LinienzugP"", $WertL)
        ++ i
    endwhile
    
    
    set j 2
    while $j <= $AnzahlP2
        
        
        DATA_FILE PROPERTIES NB_LINES GET(""$_TEMP_PATH\LinienzugP"", AnzahlPG)
        #Werte lesen XP,YP 
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP"",$AnzahlPG,1,AbstanP[1],"","")
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP"",$AnzahlPG,2,AbstanP[2],"","")
        
        set i 2
        while $i <= $AnzahlP2
            set counterX expr ($i*2-1)
            set counterY expr ($i*2)
            
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP${{i}}-H"",2,1,AbstanP[$counterX],"","")
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP${{i}}-H"",2,2,AbstanP[$counterY],"","")
            
            set AbstandP[$i] expr(sqrt(($AbstanP[1]- $AbstanP[$counterX])*($AbstanP[1]- $AbstanP[$counterX])+ ($AbstanP[2]- $AbstanP[$counterY])*($AbstanP[2]- $AbstanP[$counterY])))
            ++ i
        Endwhile
        set AbstandDmin $AbstandP[2]
        set AnzahlD 2
        
        set i 3
        while $i <= $AnzahlP2
            if $AbstandDmin > $AbstandP[$i]
                set AnzahlD $i
                set AbstandDmin $AbstandP[$i]
            endif
            ++ i
        Endwhile  
        
        
        set i 1
        while $i <= $AnzahlPH[$AnzahlD]
            DATA_FILE READ LINE (""$_TEMP_PATH\LinienzugP${{AnzahlD}}-H"",$i,WertL)
            DATA_FILE APPEND LINE (""$_TEMP_PATH\LinienzugP"", $WertL)
            ++ i
        endwhile
        ++ j
    endwhile
    
    
    
    DATA_FILE CREATE (""$_TEMP_PATH\LinienzugS"",,""Yes"")
    #Export der einzelnen S-Linienstücke in TXT-Dateien
    set i 1
    while $i <= $AnzahlS2
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($NamePS[$i])
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
        DATA_FILE CREATE (""$_TEMP_PATH\LinienzugP${{i}}-H"",,""Yes"")
        FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\LinienzugS${{i}}-H"",, )
        DATA_FILE PROPERTIES NB_LINES GET(""$_TEMP_PATH\LinienzugS${{i}}-H"", AnzahlSH[$i])
        ++ i
    endwhile
    
    
    DATA_FILE PROPERTIES NB_LINES GET(""$_TEMP_PATH\LinienzugP"", AnzahlPG)
    #Werte lesen XP,YP 
    DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP"",$AnzahlPG,1,AbstanP[1],"","")
    DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP"",$AnzahlPG,2,AbstanP[2],"","")
    set i 1
    while $i <= $AnzahlS2
        set counterX expr ($i*2-1)
        set counterY expr ($i*2)               
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS${{i}}-H"",2,1,AbstanS[$counterX],"","",)
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS${{i}}-H"",2,2,AbstanS[$counterY],"","")
        
        
        
        set AbstandS[$i] expr(sqrt(($AbstanP[1]- $AbstanS[$counterX])*($AbstanP[1]- $AbstanS[$counterX])+ ($AbstanP[2]- $AbstanS[$counterY])*($AbstanP[2]- $AbstanS[$counterY])))
        ++ i
    Endwhile
    
    set AbstandDmin $AbstandS[1]
    set AnzahlD 1
    set i 2
    while $i <= $AnzahlS2
        if $AbstandDmin > $AbstandS[$i]
            set AnzahlD $i
            set AbstandDmin $AbstandS[$i]
        endif
        ++ i
    Endwhile  
    
    
    set i 1
    while $i <= $AnzahlSH[$AnzahlD]
        DATA_FILE READ LINE (""$_TEMP_PATH\LinienzugS${{AnzahlD}}-H"",$i,WertL)
        DATA_FILE APPEND LINE (""$_TEMP_PATH\LinienzugS"", $WertL)
        ++ i
    endwhile
    
    
    set j 2
    while $j <= $AnzahlS2
        #Werte lesen XP,YP 
        DATA_FILE PROPERTIES NB_LINES GET(""$_TEMP_PATH\LinienzugS"", AnzahlSG)
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS"",$AnzahlSG,1,AbstanS[1],"","")
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS"",$AnzahlSG,2,AbstanS[2],"","")
        
        set i 1
        while $i <= $AnzahlS2
            set counterX expr ($i*2+1)
            set counterY expr ($i*2+2)
            
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS${{i}}-H"",2,1,AbstanS[$counterX],"","")
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS${{i}}-H"",2,2,AbstanS[$counterY],"","")
            
            set AbstandS[$i] expr(sqrt(($AbstanS[1]- $AbstanS[$counterX])*($AbstanS[1]- $AbstanS[$counterX]) + ($AbstanS[2]- $AbstanS[$counterY])*($AbstanS[2]- $AbstanS[$counterY])))
            ++ i
        Endwhile
        set AbstandDmin $AbstandS[1]
        set AnzahlD 1
        
        set i 1
        while $i <= $AnzahlS2
            if $AbstandDmin > $AbstandS[$i]
                set AnzahlD $i
                set AbstandDmin $AbstandS[$i]
            endif
            ++ i
        Endwhile  
        
        
        set i 1
        while $i <= $AnzahlSH[$AnzahlD]
            DATA_FILE READ LINE (""$_TEMP_PATH\LinienzugS${{AnzahlD}}-H"",$i,WertL)
            DATA_FILE APPEND LINE (""$_TEMP_PATH\LinienzugS"", $WertL)
            ++ i
        endwhile
        ++ j
    endwhile
    
    
    #Export SGS
    DATA_FILE PROPERTIES NB_LINES GET (""$_TEMP_PATH\LinienzugP"", AnzahlP)
    DATA_FILE PROPERTIES NB_LINES GET (""$_TEMP_PATH\LinienzugS"", AnzahlS)
    Set AnzahlG expr($AnzahlP + $AnzahlS)
    DATA_FILE CREATE (""${{SP}}\${{EBNN}}.sgs"",,""Yes"")
    DATA_FILE APPEND LINE (""${{SP}}\${{EBNN}}.sgs"",$AnzahlG)
    
    
    # Richtung Typ2 Kante prüfen
    
    #        if $XP < $XS
    set i 2
    
    while $i <= $AnzahlP
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP"",$i,1,X,"","")  
        if $X != ""#""
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugP"",$i,2,Y,"","")
            DATA_FILE APPEND LINE (""${{SP}}\${{EBNN}}.sgs"",""${{X}} ${{Y}} 4"")  
        endif
        ++i
    EndWhile
    
    set i 2
    
    while $i <= $AnzahlS
        
        DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS"",$i,1,X,"","")      
        if $X != ""#""
            DATA_FILE READ LINE_FIELD (""$_TEMP_PATH\LinienzugS"",$i,2,Y,"","")    
            DATA_FILE APPEND LINE (""${{SP}}\${{EBNN}}.sgs"",""${{X}} ${{Y}} 6"")  
        endif
        ++i
    EndWhile
    
else
    TREEVIEW FEATURE COUNT GET(AnzahlA)
    
endif


#Ausrichtung Rückgängig machen
TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA_ALIGNMENT SELECT ( 1, 1, ""On"" )
ALIGN DATA_ALIGNMENT ACTIVE ( , )
TREEVIEW DATA_ALIGNMENT COUNT GET(1, IndexN)
++Index
TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA_ALIGNMENT SELECT RANGE ( 1, $Index, $IndexN, ""On"" )
EDIT OBJECT DELETE DATA_ALIGNMENT ( , )

# Hilfsgeometrien löschen
TREEVIEW OBJECT SELECT NONE
set i 1
while $i <= $AnzahlPOL
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(NamePol[$AnzahlPOL])
    ++i
EndWhile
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
FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
SYSTEM COMMAND EXEC(""On"", ""del"", ""$_TEMP_PATH\LinienzugP"" )
SYSTEM COMMAND EXEC(""On"", ""del"", ""$_TEMP_PATH\LinienzugS"" )

TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA SELECT ($DC)
TREEVIEW FEATURE COUNT GET(AnzahlM)
++AnzahlA
if $AnzahlA <= $AnzahlM
    TREEVIEW FEATURE SELECT RANGE ($AnzahlA, $AnzahlM)
endif
Edit OBJECT DELETE 
MACRO EXEC REMOTE_COMMAND (""EDIT OBJECT DELETE"", ,,""Linienzug"")  



WINDOW REFRESH ( ""On"", ""On"" )
WINDOW REFRESH NOW
TREEVIEW REFRESH ( ""On"" )
TREEVIEW REFRESH 

"; return Command.Custom(_macroContent, false);
        }
    }
}
