namespace SyvoZo.COM_SDK.McrCommands
{
    using IMPluginLib;
    using MsclEngine;
    using MsclEngine.COM;
    using System.Collections.Generic;
    using System.Globalization;

    public class SYBETROParsedCmdCreateCrossSections
        : BuildtimeCommand
    {
        AutoUpdateState ProjectUpdate = new AutoUpdateState();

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
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Special flush and gap function. " },
                { CultureInfo.InvariantCulture, "paramDesc0", "Height" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Width" },
                { CultureInfo.InvariantCulture, "paramDesc2", "Angle check" },
                { CultureInfo.InvariantCulture, "paramDesc3", "Angle" },
                { CultureInfo.InvariantCulture, "paramDesc4", "Plane name" },
                { CultureInfo.InvariantCulture, "paramDesc5", "Region name" },
                { CultureInfo.InvariantCulture, "paramDesc6", "Position X" },
                { CultureInfo.InvariantCulture, "paramDesc7", "Position Y" },
                { CultureInfo.InvariantCulture, "paramDesc8", "Position Z" },
                { CultureInfo.InvariantCulture, "paramDesc9", "Direction I" },
                { CultureInfo.InvariantCulture, "paramDesc10", "Direction J" },
                { CultureInfo.InvariantCulture, "paramDesc11", "Direction K" },
                { CultureInfo.InvariantCulture, "paramDesc12", "Flush and Gap type" },
                { CultureInfo.InvariantCulture, "paramDesc13", "Height direction I" },
                { CultureInfo.InvariantCulture, "paramDesc14", "Height direction J" },
                { CultureInfo.InvariantCulture, "paramDesc15", "Height direction K" },
                { CultureInfo.InvariantCulture, "paramDesc16", "Width direction I" },
                { CultureInfo.InvariantCulture, "paramDesc17", "Width direction J" },
                { CultureInfo.InvariantCulture, "paramDesc18", "Width direction K" },
                { CultureInfo.InvariantCulture, "paramDesc19", "Measure window height" },
                { CultureInfo.InvariantCulture, "paramDesc20", "Measure window width" },
                { CultureInfo.InvariantCulture, "paramDesc21", "Gap" },
                { CultureInfo.InvariantCulture, "paramDesc22", "Flush" }
            };

            CommandInfo = new CComCmdInfo(
                "SYBETRO MCR FLUSH_GAP CREATE CROSS SECTIONS",
                Resources.Description
            );

            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.eIN, EParameterType.eSTRING).ValuesSet("Yes,No");
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(4), EParameterDirection.eIN, EParameterType.eSTRING);
            CommandInfo.CreateParam(Resources.GetParamDescription(5), EParameterDirection.eIN, EParameterType.eSTRING);
            CommandInfo.CreateParam(Resources.GetParamDescription(6), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(7), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(8), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(9), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(10), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(11), EParameterDirection.eIN, EParameterType.eDBL);
            CommandInfo.CreateParam(Resources.GetParamDescription(12), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(13), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(14), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(15), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(16), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(17), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(18), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(19), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(20), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(21), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(22), EParameterDirection.eIN, EParameterType.eSTRING).StringDefaultValue = "";
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            _macroContent = @"
#=========================================================
# ---- Version       :    V17 IR 9
# ---- Datum         :    20.02.09.17 - 16:30
# Revision RV04
# ---- QX
#Für jeden aufruf wird ein SP&B Werkzeug erzeugt und angepast auf Soll. Dabei gibt es 2 verschieden Versionen. Original CSV ohne Zusatzeinträge, dann ist SollA 0 und wenn die Zusatzeintäge enthalten sind wird SollA mit 1 übergeben.
#Übergabeparameter aus den Optionen beim Import:  
#set Hoehe $" + args[0].MsclVal.Name + @" Höhe des Werkzeuges
#set Breite $" + args[1].MsclVal.Name + @" Breite des Werkzeuge
#set WinkelA $" + args[2].MsclVal.Name + @" WinkelPrüfung bei ""Yes""
#set Winkel $" + args[3].MsclVal.Name + @" Schwellwert bei Winkelprüfung

##Übergabeparameter aus CSV-Datei Standard: 
#set EBN $" + args[4].MsclVal.Name + @" -  IPE.Name aus CSV Datei
#set EBNN $" + args[5].MsclVal.Name + @" -  IPEGroup.Function.Bereich aus CSV Datei. AUS ""EBN EBNN"" setzt sich der Name des SP&B Werkzeuges zuammen.
#set EBX $" + args[6].MsclVal.Name + @" - X Koordinate CSV
#set EBY $" + args[7].MsclVal.Name + @" - Y Koordinate CSV
#set EBZ $" + args[8].MsclVal.Name + @" - Z Koordinate CSV
#set EBI $" + args[9].MsclVal.Name + @" - I Normale Ebene CSV
#set EBJ $" + args[10].MsclVal.Name + @" - J Normale Ebene CSV
#set EBK $" + args[11].MsclVal.Name + @" - K Normale Ebene CSV
#set Typ $" + args[12].MsclVal.Name + @" SP&B Typ aus CSV

#Übergabeparameter aus CSV-Datei Zusatsatzfelder die bei einen Export mit geschrieben wurden. Die Erzeugung der SP&B Werkzeuge erfolgt dann nach einer anderen Methode. 
#set HI  $" + args[13].MsclVal.Name + @" I Wert des Höhenvektor aus CSV 
#set HJ  $" + args[14].MsclVal.Name + @" J Wert des Höhenvektor aus CSV 
#set HK  $" + args[15].MsclVal.Name + @" K Wert des Höhenvektor aus CSV 
#set BI  $" + args[16].MsclVal.Name + @" I Wert des Breitenvektor aus CSV 
#set BJ  $" + args[17].MsclVal.Name + @" J Wert des Breitenvektor aus CSV
#set BK  $" + args[18].MsclVal.Name + @" K Wert des Breitenvektor aus CSV 
#set WH  $" + args[19].MsclVal.Name + @" Höhen des Messfensters aus CSV
#set WB  $" + args[20].MsclVal.Name + @" Breite des Messfensters aus CSV

#Voraussetzungen: CAD Modell muss geladen sein.
#---------------------------------------------------------

# <MsclCommandInfo>
#	<Name>FLUSH_GAP CREATE CROSS SECTIONS</Name>
#	<Description>Special flush and gap function. </Description>
#	<Arguments>
#		<Arg desc=""Height""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Width""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Angle check""  dir=""IN"" type=""STRING"" values=""Yes,No""/>
#		<Arg desc=""Angle""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Plane name""  dir=""IN"" type=""STRING"" />
#		<Arg desc=""Region name""  dir=""IN"" type=""STRING"" />
#		<Arg desc=""Position X""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Position Y""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Position Z""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Direction I""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Direction J""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Direction K""  dir=""IN"" type=""DBL"" />
#		<Arg desc=""Flush and Gap type""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Height direction I""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Height direction J""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Height direction K""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Width direction I""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Width direction J""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Width direction K""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Measure window height""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Measure window width""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Gap""  default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Flush""  default_value="""" dir=""IN"" type=""STRING"" />
#	</Arguments>
# </MsclCommandInfo>

#Refresh Off=1
DECLARE RefTv3d 0

#original plane name
Declare EPI ""-Ist-""
DECLARE EBN
DECLARE EBNN
DECLARE EBN1
#xyz, ijk
DECLARE EBX
DECLARE EBY
DECLARE EBZ
DECLARE EBI
DECLARE EBJ
DECLARE EBK
DECLARE XS
Declare YS
Declare ZS
DECLARE HI
Declare HJ
Declare HK
DECLARE BI
Declare BJ
Declare BK
Declare WH
Declare WB
Declare Typ


Declare ASP
Declare Angepasst
Declare AngepasstZwei

#textfile path
DECLARE DAPA
#lines all+count
DECLARE LIAL
DECLARE LICO 2

#default names
DECLARE CPN
DECLARE CVN
DECLARE CEN
DECLARE CSN

#feature profilepoints+xyz
DECLARE FPA11
DECLARE FPA11X
DECLARE FPA11Y
DECLARE FPA11Z
DECLARE FPA12
DECLARE FPA21
DECLARE FPA21X
DECLARE FPA21Y
DECLARE FPA21Z
DECLARE FPA22
DECLARE FPAI
DECLARE FPAJ
DECLARE FPAK
Declare NA1
Declare NBA1
Declare NameV
Declare AnzahlV
Declare Hoehe
Declare Breite
DECLARE VPSI
DECLARE VPSJ
DECLARE VPSK
DECLARE SPI
DECLARE SPJ
DECLARE SPK
Declare Winkel
Declare WinkelA

#feature all+all2+count+name
DECLARE FA
DECLARE FA2
DECLARE FC
DECLARE FN
DECLARE FAV
DECLARE FAN
#original vector+name
DECLARE FCV
DECLARE FCVN
#original pointCV
DECLARE FCP
#orginal plane+name
DECLARE FCE
DECLARE FCEN
#back vector A1-A1'+name
DECLARE FCB
DECLARE FCBN
#back vector angle xy
DECLARE FBA
#alignment point+name/direction/num
DECLARE FAP
DECLARE FAPN
DECLARE FAD
DECLARE FADN
DECLARE VCT

#distances
DECLARE D1
DECLARE D2

#angle
DECLARE angleA
DECLARE angleB

#data count
DECLARE DC
DECLARE SH
DECLARE SB

#crosssection point+xyz
DECLARE CSP
DECLARE CSPX
DECLARE CSPY
DECLARE CSPZ
#crosssection all+count
DECLARE CSA
DECLARE CSC
DECLARE CSCN
DECLARE SBA
DECLARE SBE
DECLARE SollA

#polylines all+count+name
DECLARE PLA
DECLARE PLC
DECLARE PLN

#flush&gap values
DECLARE FLS
DECLARE GAP

#caliber point1+2xyz
DECLARE CP1X
DECLARE CP1Y
DECLARE CP1Z
DECLARE CP2X
DECLARE CP2Y
DECLARE CP2Z
DECLARE CP1
DECLARE CP2
declare vec
DECLARE CS
DECLARE CSX
DECLARE CSY
DECLARE CSZ
DECLARE CX
DECLARE CY
DECLARE CZ
Declare AnzahlFV
Declare AnzahlFN
Declare FAVP
Declare FAVPP
Declare FAVPPN
Declare FAVPN
Declare WiV
Declare WiVN
Declare WiW
Declare CPNA
Declare CPNE
Declare AnzahlFVA
# Variables
DECLARE State
DECLARE ReadColumn
DECLARE NrRef

DECLARE nbFGP
DECLARE fgpName
DECLARE nbCRS
DECLARE crsName
DECLARE fgpNameStd
DECLARE SearchResizeHeight 10
DECLARE SearchResizeWidth 10
DECLARE Exists 0
DECLARE GapNeu
DECLARE Error
DECLARE Flag
DECLARE gapd
DECLARE AnzCr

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

#REFRESH OFF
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
#Prejkt Aktualisierung aus
PROJECT UPDATE AUTO_UPDATE ( ""Off"" )

#Read Coordinates
set Hoehe $" + args[0].MsclVal.Name + @" 
set Breite $" + args[1].MsclVal.Name + @" 
set WinkelA $" + args[2].MsclVal.Name + @" 
set Winkel $" + args[3].MsclVal.Name + @" 
set EBN $" + args[4].MsclVal.Name + @" 
set EBNN $" + args[5].MsclVal.Name + @"
set EBX $" + args[6].MsclVal.Name + @" 
set EBY $" + args[7].MsclVal.Name + @"
set EBZ $" + args[8].MsclVal.Name + @"
set EBI $" + args[9].MsclVal.Name + @"
set EBJ $" + args[10].MsclVal.Name + @" 
set EBK $" + args[11].MsclVal.Name + @" 
set Typ $" + args[12].MsclVal.Name + @" 
set HI  $" + args[13].MsclVal.Name + @" 
set HJ  $" + args[14].MsclVal.Name + @" 
set HK  $" + args[15].MsclVal.Name + @" 
set BI  $" + args[16].MsclVal.Name + @" 
set BJ  $" + args[17].MsclVal.Name + @" 
set BK  $" + args[18].MsclVal.Name + @" 
set WH  $" + args[19].MsclVal.Name + @" 
set WB  $" + args[20].MsclVal.Name + @"
set GAP $" + args[21].MsclVal.Name + @"
set FLS $" + args[22].MsclVal.Name + @"  


IF $# >= 17
    MACRO ECHO (""${_QUOTES}$0${_QUOTES} ($#): Höhe: $" + args[0].MsclVal.Name + @", Breite: $" + args[1].MsclVal.Name + @", Winkel?: ${_QUOTES}$" + args[2].MsclVal.Name + @"${_QUOTES}, Winkel: $" + args[3].MsclVal.Name + @", Name: ${_QUOTES}$" + args[4].MsclVal.Name + @"${_QUOTES}, Gruppe: ${_QUOTES}$" + args[5].MsclVal.Name + @"${_QUOTES}, X: $" + args[6].MsclVal.Name + @", Y: $" + args[7].MsclVal.Name + @", Z: $" + args[8].MsclVal.Name + @", I: $" + args[9].MsclVal.Name + @", J: $" + args[10].MsclVal.Name + @", K: $" + args[11].MsclVal.Name + @", Typ: ${_QUOTES}$" + args[12].MsclVal.Name + @"${_QUOTES}, I2: $" + args[13].MsclVal.Name + @", J2: $" + args[14].MsclVal.Name + @", K2: $" + args[15].MsclVal.Name + @", I3: $" + args[16].MsclVal.Name + @", J3: $" + args[17].MsclVal.Name + @" , K3: $" + args[18].MsclVal.Name + @" , Messfenter (Breite): $" + args[19].MsclVal.Name + @", Messfenster (Höhe) $" + args[20].MsclVal.Name + @", Spalt: $" + args[21].MsclVal.Name + @", Bündigkeit: $" + args[22].MsclVal.Name + @""") 
ELSE
	MACRO ECHO (""${_QUOTES}$0${_QUOTES} ($#): $" + args[0].MsclVal.Name + @", $" + args[1].MsclVal.Name + @", ${_QUOTES}$" + args[2].MsclVal.Name + @"${_QUOTES}, $" + args[3].MsclVal.Name + @", ${_QUOTES}$" + args[4].MsclVal.Name + @"${_QUOTES}, ${_QUOTES}$" + args[5].MsclVal.Name + @"${_QUOTES}, $" + args[6].MsclVal.Name + @", $" + args[7].MsclVal.Name + @", $" + args[8].MsclVal.Name + @", $" + args[9].MsclVal.Name + @", $" + args[10].MsclVal.Name + @", $" + args[11].MsclVal.Name + @", ${_QUOTES}$" + args[12].MsclVal.Name + @"${_QUOTES}"")
ENDIF


TREEVIEW REFERENCE COUNT GET ( NrRef )
if $NrRef == 0
    MACRO PAUSE ( ,""Im Projkt muss mindestens 1 Referenzobjekt vorhanden sein damit Spalt- & Versatzobjekt erzeugt werden können."")
    WINDOW REFRESH ( ""On"", ""On"" )
    WINDOW REFRESH NOW
    TREEVIEW REFRESH ( ""On"" )
    MACRO END (  )
ENDIF

# Delete existing flush & gap gauges and corresp. cross-section
TREEVIEW NAME EXIST(""${EBN} ${EBNN}"", Exists)
IF $Exists == 1
    MACRO ECHO (""Existing ${EBN} ${EBNN} deleted"")
    EDIT OBJECT DELETE (""${EBN} ${EBNN}"")
ENDIF
TREEVIEW NAME EXIST(""${EBN} ${EBNN}_CRS"", Exists)
IF $Exists == 1
    EDIT OBJECT DELETE (""${EBN} ${EBNN}_CRS"")
    MACRO ECHO (""Existing ${EBN} ${EBNN}_CRS deleted"")    
ENDIF 

TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(nbFGP[1])
TREEVIEW CROSS_SECTION COUNT GET(nbCRS[1])

IF $# >= 17
    SET SollA 1 
ELSE 
    SET SollA 0 
ENDIF

SET EBN ""${EBN} ${EBNN}""
set XS  $EBX
set YS  $EBY
set ZS  $EBZ

MACRO ECHO (""  Create Flush&Gap: $EBN"");
MACRO ECHO (""$#"" )


#Input Path and Config Save
TREEVIEW OBJECT SELECT NONE
TREEVIEW REFERENCE SELECT ALL
TREEVIEW OBJECT VIEW KEEP
CONFIG MODIFY DEFAULT_NAME LINE GET( CVN )
CONFIG MODIFY DEFAULT_NAME POINT GET ( CPN )
CONFIG MODIFY DEFAULT_NAME PLANE GET ( CEN )
CONFIG MODIFY DEFAULT_NAME CROSS_SECTION GET ( CSN )
CONFIG MODIFY DEFAULT_NAME FLUSH_AND_GAP GET ( fgpNameStd )
TREEVIEW FEATURE COUNT GET( AnzahlFVA)
TREEVIEW FEATURE COUNT GET( FA )
TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(SBA)
TREEVIEW COMPARISON_POINT COUNT GET(CPNA)
++CPNA
TREEVIEW FEATURE COUNT GET( AnzahlFV)
++ AnzahlFV
++ AnzahlFVA
TREEVIEW CROSS_SECTION COUNT GET( CSA )
SET CSC $CSA

MEASURE GAUGE FLUSH_AND_GAP OPTIONS TYPE (""AutoDirections Universal"")

CONFIG MODIFY DEFAULT_NAME LINE( ""${EBN} Vektor"" )
CONFIG MODIFY DEFAULT_NAME POINT ( ""${EBN} Punkt"" )
CONFIG MODIFY DEFAULT_NAME PLANE ( ""${EBN} Ebene"" )
CONFIG MODIFY DEFAULT_NAME CROSS_SECTION ( ""${EBN} Schnitt"" )
CONFIG MODIFY DEFAULT_NAME FLUSH_AND_GAP ( ""${EBN}"" )


IF $SollA == ""1""
    set Vct[1] $HI
    set Vct[2] $HJ
    set Vct[3] $HK
    set Vct[4] $BI
    set Vct[5] $BJ
    set Vct[6] $BK
    
    SET Vct[7] EXPR($Vct[2]*$Vct[6]-$Vct[3]*$Vct[5])
    SET Vct[8] EXPR($Vct[3]*$Vct[4]-$Vct[1]*$Vct[6])
    SET Vct[9] EXPR($Vct[1]*$Vct[5]-$Vct[2]*$Vct[4])
    
    
    FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( $XS, $YS, $ZS, $Vct[7], $Vct[8], $Vct[9])
    TREEVIEW FEATURE COUNT GET(FAVP)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NAME GET($FAVP,FAVPN)
    MACRO ECHO(""${FAVPN} ${EPI}"")
    MEASURE GAUGE FLUSH_AND_GAP CREATE FROM_PLANE( ""${FAVPN} ${EPI}"", , $XS, $YS, $ZS, $HI, $HJ, $HK, $BI , $BJ, $BK, $WH, $WB )
    TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(ASP)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ( $Typ, )
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE HEIGHT ( $WH,  )
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE WIDTH ( $WB, )
    MEASURE EXTRACT NOMINAL
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES FLUSH INVERT_SIGN ( ""On"", )   
    
    #Neu
    set Flag 0
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
    MEASURE CONTROL ADD ( ""Dimensional"", ""Gap"",, )
    MEASURE EXTRACT NOMINAL ( )
    MACRO GET_ERROR_STATUS ( Error )
    if $Error == ""Error""
        set Flag 1
    ELSE
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)      
        MEASURE CONTROL NOMINAL GET (""Gap"",gapd, )
        set gapd EXPR ( $GapNeu - $GAP )
        if $gapd < 0
            set gapd EXPR ( $gapd * -1)
        ENDIF
        MACRO ECHO ( ""Spalt : ${gapd}"" )
        if $gapd > 0.05
            #SET Flag 1
        ENDIF
    ENDIF
    
    if $Flag == 1
        TREEVIEW CROSS_SECTION COUNT GET ( AnzCr )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
        TREEVIEW CROSS_SECTION SELECT ( $AnzCr )
        Edit OBJECT DELETE ()
        
        set BI EXPR ( -1 * $BI )
        set BJ EXPR ( -1 * $BJ )
        set BK EXPR ( -1 * $BK )
        
        MEASURE GAUGE FLUSH_AND_GAP CREATE FROM_PLANE( ""${FAVPN} ${EPI}"", , $XS, $YS, $ZS, $HI, $HJ, $HK, $BI , $BJ, $BK, $WH, $WB )
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(ASP)
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ( $Typ, )
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE HEIGHT ( $WH,  )
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE WIDTH ( $WB, )
        MEASURE EXTRACT NOMINAL
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES FLUSH INVERT_SIGN ( ""On"", )   
    ENDIF    
    #Neu End
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT($FAVP)
    Edit OBJECT DELETE ()
else
    
    
    #Vergleichspunkt auf Ref projizieren
    TREEVIEW OBJECT SELECT NONE
    MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY($EBX, $EBY, $EBZ, )
    TREEVIEW COMPARISON_POINT COUNT GET(AnzahlV)
    TREEVIEW COMPARISON_POINT NAME GET($AnzahlV,NameV)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW REFERENCE SELECT ALL
    TREEVIEW OBJECT PROPERTIES HIDE (""Off"",)
    TREEVIEW COMPARISON_POINT SELECT ($AnzahlV)
    MEASURE COMPARISON_POINT PROJECT_ONto_REFERENCE ( ""Onto Closest Point"", ""Off"", )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET(VPSI, VPSJ, VPSK,$NameV)
    FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION($EBX, $EBY, $EBZ, $VPSI, $VPSJ, $VPSK,1,,,)
    TREEVIEW FEATURE COUNT GET(FAV)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NAME GET($FAV,FAN)
    
    #Vektor auf Ebene projizieren 
    TREEVIEW OBJECT SELECT NONE
    FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( $EBX, $EBY, $EBZ, $EBI, $EBJ, $EBK, )
    TREEVIEW FEATURE COUNT GET(FAVP)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NAME GET($FAVP,FAVPN)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT ($FAV)
    TREEVIEW FEATURE SELECT ($FAVP)
    FEATURE PRIMITIVE LINE FROM_PROJECTION_ONTO_PLANE( , )
    TREEVIEW FEATURE COUNT GET(FAVPP)
    TREEVIEW FEATURE NAME GET($FAVPP,FAVPPN)
    FEATURE REMOVE_DEPENDENCIES ( $FAVPPN )
    
    
    
    IF $WinkelA == ""Yes"" 
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW FEATURE SELECT ($FAV)
        TREEVIEW FEATURE SELECT ($FAVPP)    
        FEATURE ANGLE CREATE ( $FAN, $FAVPPN, )
        TREEVIEW FEATURE COUNT GET(WiV)
        TREEVIEW FEATURE NAME GET($WiV,WiVN)
        MEASURE CONTROL ADD  ( ""Dimensional"",""3D Acute Angle"", , $WiVN  )
        TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET( ""3D Acute Angle"", WiW, $WiVN ) 
        
        IF $WiW >= $Winkel
            TREEVIEW PRIMITIVE LINE PROPERTIES ORIENTATION GET(VPSI,VPSJ,VPSK,""${FAN} ${EPI}"")   
            MACRO ECHO ($VPSI)
            MACRO ECHO($VPSJ)
            MACRO ECHO ($VPSK)
        ELSE 
            TREEVIEW PRIMITIVE LINE PROPERTIES ORIENTATION GET(VPSI,VPSJ,VPSK,""${FAVPPN} ${EPI}"")
            MACRO ECHO ($VPSI)
            MACRO ECHO($VPSJ)
            MACRO ECHO ($VPSK)
        EnDif
        MACRO ECHO ($VPSI)
        MACRO ECHO ($VPSJ)
        MACRO ECHO ($VPSK)
        
    Else
        # PKT alles in TXT
        TREEVIEW PRIMITIVE LINE PROPERTIES ORIENTATION GET(VPSI,VPSJ,VPSK,""${FAVPPN} ${EPI}"")
        MACRO ECHO($VPSI)
        MACRO ECHO ($VPSJ)
        MACRO ECHO ($VPSK)
        
    EndIf
    
    FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION($EBX, $EBY, $EBZ, $EBI, $EBJ, $EBK,1,,, ""VektorDre"")
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT ($FAV)
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
    ALIGN MANUAL LINE( ""VektorDre"", , 90, )
    
    
    # Spaltvektor aus A1 A2 Messung holen
    TREEVIEW PRIMITIVE LINE PROPERTIES ORIENTATION GET(SPI, SPJ, SPK,""$FAN $State[2]"")
    DATA_FILE CREATE ( ""$_TEMP_PATH\SPB_TEMP"",,""Yes"")
    DATA_FILE APPEND LINE ( ""$_TEMP_PATH\SPB_TEMP"", ""${EBX} ${EBY} ${EBZ} ${VPSI} ${VPSJ} ${VPSK} ${SPI} ${SPJ} ${SPK}"" )
    
    
    # Als SP&B importieren
    FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS COMMA ( ""Off"" )
    FILE OPTIONS IMPORT TEXT_FILE DECIMAL_SYMBOL ( ""Point"" )
    FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS SPACE ( ""On"" )
    MEASURE GAUGE FLUSH_AND_GAP CREATE FROM_TEXT_FILE( ""$_TEMP_PATH\SPB_TEMP"", ""points_vectors_gap_vectors"" )
    TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(ASP)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE HEIGHT (expr($Hoehe + $SearchResizeHeight),  )
    TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE WIDTH (expr($Breite + $SearchResizeWidth), )
    MEASURE EXTRACT NOMINAL
    
    
    #Angepast?
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
    MEASURE CONTROL ADD ( ""Dimensional"", ""Gap"", , )
    MEASURE CONTROL NOMINAL GET(""Gap"",Angepasst)
    TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(CSCN)
    if $Angepasst != ""0""
        
        #SP&B Typ ändern
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(ASP)
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT TYPE ( ""AutoDirections Universal"", )
        TREEVIEW OBJECT PROPERTIES HIDE (""OFF"")
        MEASURE EXTRACT NOMINAL
        FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"", ""On"", ""On"", ""On"", { ""A Back Pt"", ""A Fwd Pt"", ""B Back Pt"", ""B Fwd Pt"" })
        
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""A1 *"",""ON"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""A Back Pt *"",""ON"")
        FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( ""VektorA1"" )
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""A2*"",""ON"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""A Fwd Pt *"",""ON"")
        FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( ""VektorA2"" )
        
        TREEVIEW OBJECT SELECT NONE
        FEATURE ANGLE CREATE ( ""VektorA1"", ""VektorA2"", ""AngleA"" )
        TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET(""3D Angle 2"",angleA,)
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""B1*"",""ON"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""B Back Pt *"",""ON"")
        FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( ""VektorB1"" )
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""B2*"",""ON"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""B Fwd Pt*"",""ON"")
        FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( ""VektorB2"" )
        
        TREEVIEW OBJECT SELECT NONE
        FEATURE ANGLE CREATE ( ""VektorB2"", ""VektorB1"", ""AngleB"" )
        TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET(""3D Angle 2"",angleB,)
        
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
        
        IF $angleA > $angleB 
            TREEVIEW OBJECT PROPERTIES LINKED_CROSS_SECTION GET(CS)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ($CS)
            TREEVIEW CROSS_SECTION PROPERTIES MEASUREMENT_ZONE HEIGHT_VECTOR GET(CSX,CSY,CSZ)
            TREEVIEW CROSS_SECTION PROPERTIES MEASUREMENT_ZONE CENTER_POINT GET(CX,CY,CZ)
            TREEVIEW OBJECT SELECT NONE 
            FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION($CX,$CY,$CZ,$CSX,$CSY,$CSZ,1,,""Drehvektor"",)
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW GAUGE FLUSH_AND_GAP SELECT ($ASP)
            ALIGN MANUAL LINE( ""Drehvektor $State[2]"", , 180.0, )
            
        EndIf
        
        #Verschieben
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW FEATURE COUNT GET(AnzahlFN)
        TREEVIEW OBJECT SELECT NONE
        ++FA
        TREEVIEW FEATURE SELECT RANGE ($Fa,$AnzahlFN)
        EDIT OBJECT DELETE ()
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
        MEASURE EXTRACT NOMINAL
        FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""Off"",""Off"",""Off"",""Off"", { ""A Back Pt"" })
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
        FEATURE PRIMITIVE POINT FROM_FLUSH_AND_GAP_GAUGES2 ( ""On"",  )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""A1*"",""ON"")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN (""A Back Pt*"",""ON"")
        FEATURE PRIMITIVE LINE FROM_CENTER_POINTS( ""VektorA1"" )
        
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
        # ALIGN MANUAL VECTOR (""VektorA1 ${EPI}"",5)
        ALIGN MANUAL LINE(""VektorA1 $State[1]"",5)        
        
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW GAUGE FLUSH_AND_GAP SELECT ( $ASP, )
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE HEIGHT ( $Hoehe,  )
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES MEASUREMENT ZONE WIDTH ( $Breite, )
        TREEVIEW GAUGE FLUSH_AND_GAP PROPERTIES FLUSH INVERT_SIGN ( ""On"", )
        
        MEASURE EXTRACT NOMINAL
    EndIf
    
    
    
    #Aufäumen
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE COUNT GET(AnzahlFN)
    TREEVIEW COMPARISON_POINT COUNT GET(CPNE)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN( $NameV )
    TREEVIEW FEATURE SELECT RANGE ($AnzahlFVA,$AnzahlFN)
    TREEVIEW COMPARISON_POINT SELECT RANGE ($CPNA,$CPNE)
    EDIT OBJECT DELETE ()
endif

# Rename created flush & gap gauges to ""$IPE.Name $IPEGroup.Function.Bereich""
TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET(nbFGP[2])
IF $nbFGP[2] > $nbFGP[1]
    CONFIG MODIFY DEFAULT_NAME FLUSH_AND_GAP ( ""F&G"" )
    TREEVIEW GAUGE FLUSH_AND_GAP NAME GET ($nbFGP[2], fgpName)
    TREEVIEW GAUGE FLUSH_AND_GAP NAME ($nbFGP[2], ""${EBN}"")
ENDIF

# Rename created flush & gap cross-sections to ""$IPE.Name $IPEGroup.Function.Bereich_CRS""
TREEVIEW CROSS_SECTION COUNT GET(nbCRS[2])
IF $nbCRS[2] > $nbCRS[1]
    TREEVIEW CROSS_SECTION NAME GET ($nbCRS[2], crsName)
    TREEVIEW CROSS_SECTION NAME ($nbCRS[2], ""${EBN}_CRS"")
ENDIF

#Reset
CONFIG MODIFY DEFAULT_NAME LINE( $CVN )
CONFIG MODIFY DEFAULT_NAME POINT ( $CPN )
CONFIG MODIFY DEFAULT_NAME PLANE ( $CEN )
CONFIG MODIFY DEFAULT_NAME CROSS_SECTION  ( $CSN )
CONFIG MODIFY DEFAULT_NAME FLUSH_AND_GAP ( $fgpNameStd )

#WINDOW REFRESH ( ""On"", ""On"" )
#WINDOW REFRESH NOW
#TREEVIEW REFRESH ( ""On"" )


";
            return Command.Custom(_macroContent, false);
        }
    }
}
