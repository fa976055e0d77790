using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// BM measure principle. 
    /// </summary>
    public class SYBETROParsedCmdBM : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", " BM measure principle. " },
                { CultureInfo.InvariantCulture, "paramDesc0", "TELRILIN_FORM_PT1" },
                { CultureInfo.InvariantCulture, "paramDesc1", "TELRILIN_FORM_PT2" },
                { CultureInfo.InvariantCulture, "paramDesc2", "TELRILIN_PRE_PROBING_PT1" },
                { CultureInfo.InvariantCulture, "paramDesc3", "TELRILIN_PRE_PROBING_PT2" },
                { CultureInfo.InvariantCulture, "paramDesc4", "TELRILIN_TNG_PT" }
            };
            CommandInfo = new CComCmdInfo(
                name: @"SYBETRO MCR PMP_BM",
                desc: Resources.Description
            );
            CommandInfo.CreateParam(
                description: Resources.GetParamDescription(0),
                argDir: EParameterDirection.IN,
                argType: EParameterType.STRING
            );
            CommandInfo.CreateParam(
                description: Resources.GetParamDescription(1),
                argDir: EParameterDirection.IN,
                argType: EParameterType.STRING
            );
            CommandInfo.CreateParam(
                description: Resources.GetParamDescription(2),
                argDir: EParameterDirection.IN,
                argType: EParameterType.STRING
            );
            CommandInfo.CreateParam(
                description: Resources.GetParamDescription(3),
                argDir: EParameterDirection.IN,
                argType: EParameterType.STRING
            );
            CommandInfo.CreateParam(
                description: Resources.GetParamDescription(4),
                argDir: EParameterDirection.IN,
                argType: EParameterType.STRING
            );
        }


        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
_macroContent = "\n" + @"
# <MsclCommandInfo>
#	<Name>PMP_BM</Name>
#	<Description> BM measure principle. </Description>
#	<Arguments>
#		<Arg desc=" + "\"" + @"TELRILIN_FORM_PT1" + "\"" + @" dir=" + "\"" + @"IN" + "\"" + @" type=" + "\"" + @"STRING" + "\"" + @" />
#		<Arg desc=" + "\"" + @"TELRILIN_FORM_PT2" + "\"" + @" dir=" + "\"" + @"IN" + "\"" + @" type=" + "\"" + @"STRING" + "\"" + @" />
#		<Arg desc=" + "\"" + @"TELRILIN_PRE_PROBING_PT1" + "\"" + @" dir=" + "\"" + @"IN" + "\"" + @" type=" + "\"" + @"STRING" + "\"" + @" />
#		<Arg desc=" + "\"" + @"TELRILIN_PRE_PROBING_PT2" + "\"" + @" dir=" + "\"" + @"IN" + "\"" + @" type=" + "\"" + @"STRING" + "\"" + @" />
#		<Arg desc=" + "\"" + @"TELRILIN_TNG_PT" + "\"" + @" dir=" + "\"" + @"IN" + "\"" + @" type=" + "\"" + @"STRING" + "\"" + @" />
#	</Arguments>
# </MsclCommandInfo>

### Messprinzip BM für PolyWorks
### upgeändert auf V17 IR10
### SYBETRO - AB, CD
### Änderung:   17.05.18
# Revison : 16


### Wird aufgerufen von: SYBETRO++
### Ruft auf: ./.
### Übergabe: $" + args[0].MsclVal.Name + " Formpunkt 1 - pnt, $" + args[1].MsclVal.Name + " Formpunkt 2 - pnt, $" + args[2].MsclVal.Name + " Vorantastpunkt 1 - pnt, $" + args[3].MsclVal.Name + " Vorantastpunkt 2 - pnt - $" + args[4].MsclVal.Name + @" Tangetenpunkt - pnt, $6 Ebene, $7 Surfacedata

#Refresh Off=0
DECLARE RefTv3d 0
DECLARE Debug 0

#Konstanten
DECLARE ON " +"\"" + @"On" + "\"" + @"
DECLARE OFF " +"\"" + @"Off" + "\"" + @"

#Variablen
DECLARE i 1 
DECLARE nb
DECLARE intRes
#DECLARE Surface
DECLARE nbRep
DECLARE nbCmp
DECLARE AnzahlCmp
DECLARE nbD
DECLARE NameAus
DECLARE MODE_TNG 0
DECLARE Pre_PT1i 
DECLARE Pre_PT1j 
DECLARE Pre_PT1k 
DECLARE Pre_PT2i 
DECLARE Pre_PT2j 
DECLARE dTng_PT
DECLARE Pre_PT2k 
DECLARE l 0
DECLARE n 1
DECLARE Surface
DECLARE SelStat 
DECLARE Pre_PT1
DECLARE Pre_PT2
DECLARE FORM_PT1
DECLARE FORM_PT1I
DECLARE FORM_PT1J
DECLARE FORM_PT1K
DECLARE FORM_PT1XI
DECLARE FORM_PT1YI
DECLARE FORM_PT1ZI
DECLARE FORM_PT2XS
DECLARE FORM_PT2YS
DECLARE FORM_PT2ZS
DECLARE FORM_PT2XI
DECLARE FORM_PT2YI
DECLARE FORM_PT2ZI
DECLARE FORM_PT2I
DECLARE FORM_PT2J
DECLARE dFORM_PT2
DECLARE FORM_PT2K

DECLARE FORM_PT2
DECLARE O_BA
DECLARE OHBA
DECLARE XBA
DECLARE VekPre_PT1
DECLARE VekPre_PT2
DECLARE FORM_PT1dX
DECLARE FORM_PT1dY
DECLARE FORM_PT1dZ
DECLARE FORM_PT2dX
DECLARE FORM_PT2dY
DECLARE FORM_PT2dZ
DECLARE PT1XS
DECLARE PT1YS
DECLARE PT1ZS
DECLARE PT1XI
DECLARE PT1YI
DECLARE PT1ZI
DECLARE PT2XS
DECLARE PT2YS
DECLARE PT2ZS
DECLARE PT2XI
DECLARE PT2YI
DECLARE PT2ZI
DECLARE Pre_PT1XS
DECLARE Pre_PT1YS
DECLARE Pre_PT1ZS
DECLARE Pre_PT1XI
DECLARE Pre_PT1YI
DECLARE Pre_PT1ZI
DECLARE Pre_PT1dX
DECLARE Pre_PT1dY
DECLARE Pre_PT1dZ
DECLARE Pre_PT2XS
DECLARE Pre_PT2YS
DECLARE AnzahlD
DECLARE Pre_PT2ZS
DECLARE Pre_PT2XI
DECLARE Pre_PT2YI
DECLARE Pre_PT2ZI
DECLARE Pre_PT2dX
DECLARE Pre_PT2dY
DECLARE Pre_PT2dZ
DECLARE FORM_PT1XS
DECLARE FORM_PT1YS
DECLARE FORM_PT1ZS
DECLARE ScanT
DECLARE ScanTA
DECLARE ScanTB
DECLARE dPre_PT1
DECLARE dPre_PT2
DECLARE dFORM_PT1
DECLARE AnzD
DECLARE Ausrichtung

### Tangentenpunkt
DECLARE TNG_PT
DECLARE orgTngPT
DECLARE vctTngPT
DECLARE Tng_PTI
DECLARE Tng_PTj
DECLARE Tng_PTk
DECLARE Tng_PTXI
DECLARE Tng_PTYI
DECLARE Tng_PTZI
DECLARE Tng_PTXS
DECLARE Tng_PTYS
DECLARE Tng_PTZS
DECLARE Layer
DECLARE NameL
DECLARE AnzL
DECLARE LayerN
DECLARE NameGR

### Merkmalspunkt 1
DECLARE orgPT1

### Merkmalspunkt 2
DECLARE orgPT2

###Hilfsgeometrien
DECLARE vct_PrePT1
DECLARE vct_PrePT2
DECLARE orgPln
DECLARE vctPln
DECLARE vctBdr

#REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( $OFF, $OFF )
    TREEVIEW REFRESH ( $OFF )
ENDIF


If $Debug == 0
    
    set FORM_PT1 $" + args[0].MsclVal.Name + @"
    set FORM_PT2 $" + args[1].MsclVal.Name + @"
    set Pre_PT1 $" + args[2].MsclVal.Name + @"
    set Pre_PT2 $" + args[3].MsclVal.Name + @"
    set TNG_PT $" + args[4].MsclVal.Name + @"
    
Else
    set Form_PT1 " + "\"" + @"NLXXX0003_O_BM" + "\"" + @"
    set Form_PT2 " + "\"" + @"NLXXX0004_H_BM" + "\"" + @"
    set Pre_PT1 " + "\"" + @"NLXXX0003_O_BM_01" + "\"" + @"
    set Pre_PT2 " + "\"" + @"NLXXX0003_O_BM_02" + "\"" + @"
    set Tng_PT " + "\"" + @"NLXXX0005_O_BM" + "\"" + @"
    
    
    
    
    MACRO ECHO(" + "\"" + @"################################## Makro $0 gestartet ##################################" + "\"" + @")
    
EndIf 

MACRO ECHO(" + "\"" + @"BH: ${_NEWLINE}Form-PT1: $FORM_PT1${_NEWLINE}Form-PT2: $FORM_PT2${_NEWLINE}Pre-PT1: $Pre_PT1${_NEWLINE}Pre-PT2: $Pre_PT2${_NEWLINE}Tng-PT: $TNG_PT${_NEWLINE}" + "\"" + @")

#PROJECT UPDATE AUTO_UPDATE ( " +"\"" + @"On" + "\"" + @" )

#Ausrichung setzen
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( 1, NameGR )
TREEVIEW OBJECT PROPERTIES CUSTOM GET ( " + "\"" + @"SYBETRO.LOCAL_ALIGN_GROUP" + "\"" + @", Ausrichtung, $FORM_PT1)
IF $Ausrichtung == " + "\"\"" + @"
    ALIGN DATA_ALIGNMENT ACTIVE ( $NameGR ," + "\"" + @"RPS-System" + "\"" + @", " + "\"" + @"On" + "\"" + @" )       
ELSE
    ALIGN DATA_ALIGNMENT ACTIVE ( $NameGR ,$Ausrichtung, " + "\"" + @"On" + "\"" + @" )
ENDIF


#alte Ist Werte löschen
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${TNG_PT}" + "\"" + @")
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( )
EDIT OBJECT DELETE (  )


#Alte CMP Löschen
TREEVIEW OBJECT SELECT NONE
TREEVIEW NAME EXIST ( " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @", intRes )
IF $intRes == 1
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
ENDIF
TREEVIEW NAME EXIST ( " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @", intRes )
IF $intRes == 1
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
ENDIF
TREEVIEW NAME EXIST ( " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @", intRes )
IF $intRes == 1
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
ENDIF
TREEVIEW NAME EXIST ( " + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @", intRes )
IF $intRes == 1
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
ENDIF
TREEVIEW NAME EXIST ( " + "\"" + @"${TNG_PT}_SRFM" + "\"" + @", intRes )
IF $intRes == 1
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${TNG_PT}_SRFM" + "\"" + @")
ENDIF
TREEVIEW COMPARISON_POINT COUNT SELECTED GET( nb )
IF $nb != 0
    EDIT OBJECT DELETE ()
ENDIF


#Merkmale + Vergleichspunkte verwenden
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Tng_PT}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Pre_PT1)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Pre_PT2)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($FORM_PT1)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($FORM_PT2)
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN($Tng_PT)
EDIT OBJECT USE ()

#Einstellungen Vergleich setzen
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS USE_DEVIATION_SIGN ( " + "\"" + @"Off" + "\"" + @" )
MEASURE DATA_COLOR_MAP REFERENCE_SURFACE OPTIONS USE_TOLERANCE_LIMITS ( " + "\"" + @"Off" + "\"" + @" )

#Schritt 0 - 4
EDIT OBJECT DUPLICATE (" + "\"" + @"${Pre_PT1}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT COUNT GET(AnzahlCmp)
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ($AnzahlCmp)
TREEVIEW OBJECT PROPERTIES NAME(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
EDIT OBJECT DUPLICATE (" + "\"" + @"${Pre_PT2}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT COUNT GET(AnzahlCmp)
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ($AnzahlCmp)
TREEVIEW OBJECT PROPERTIES NAME(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
EDIT OBJECT DUPLICATE (" + "\"" + @"${FORM_PT1}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT COUNT GET(AnzahlCmp)
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ($AnzahlCmp)
TREEVIEW OBJECT PROPERTIES NAME(" + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
EDIT OBJECT DUPLICATE (" + "\"" + @"${FORM_PT2}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT COUNT GET(AnzahlCmp)
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ($AnzahlCmp)
TREEVIEW OBJECT PROPERTIES NAME(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
EDIT OBJECT DUPLICATE (" + "\"" + @"${Tng_PT}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT COUNT GET(AnzahlCmp)
TREEVIEW OBJECT SELECT NONE
TREEVIEW COMPARISON_POINT SELECT ($AnzahlCmp)
TREEVIEW OBJECT PROPERTIES NAME(" + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")


#### Vorantastungen durchführen
set i 1
while $i <= 3
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
    MEASURE EXTRACT MEASURED
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzD, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @" )
    If $AnzD == 0
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @")
        EDIT OBJECT DELETE ()
        IF $RefTv3d == 1
            WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
            WINDOW REFRESH NOW
            TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
        ENDIF
        MACRO END
        
    endif 
    
    MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , )
    MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @", dPre_PT1 , " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @" )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET (Pre_PT1i,Pre_PT1j,Pre_PT1k, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
    FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( 0.0, 0.0, 0.0,$Pre_PT1i, $Pre_PT1j, $Pre_PT1k, 1.0, " + "\"" + @"Nominal" + "\"" + @", " + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @", )
    set dPre_PT1 expr(1*$dPre_PT1)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @")
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
    TREEVIEW OBJECT PROPERTIES NAME GET(VekPre_PT1)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
    ALIGN MANUAL LINE($VekPre_PT1,$dPre_PT1)
    
    
    #Schritt 5-6
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
    MEASURE EXTRACT MEASURED
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzahlD, " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @" )
    If $AnzahlD == 0
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @")
        TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @")
        EDIT OBJECT DELETE ()
        IF $RefTv3d == 1
            WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
            WINDOW REFRESH NOW
            TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
        ENDIF
        MACRO END
        
    endif 
    MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , )
    MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @", dPre_PT2 , " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @" )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET (Pre_PT2i,Pre_PT2j,Pre_PT2k, " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
    FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( 0.0, 0.0, 0.0,$Pre_PT2i, $Pre_PT2j, $Pre_PT2k, 1.0, " + "\"" + @"Nominal" + "\"" + @", " + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @", )
    set dPre_PT2 expr(1*$dPre_PT2)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @")
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL
    TREEVIEW OBJECT PROPERTIES NAME GET(VekPre_PT2)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
    ALIGN MANUAL LINE($VekPre_PT2,$dPre_PT2)
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @")
    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @")
    Edit OBJECT DELETE ()
    
    ++i
Endwhile

### Vorantastungen durchführen Ende !!


#Formpunkt1 erzeugen
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
MEASURE EXTRACT MEASURED
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzahlD, " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @" )
If $AnzahlD == 0
    IF $RefTv3d == 1
        WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
        WINDOW REFRESH NOW
        TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
    ENDIF
    MACRO END
    
endif 
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @",dFORM_PT1 , " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @" )
TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET (FORM_PT1I,FORM_PT1J,FORM_PT1K, " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point X" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Y" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Z" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point X" + "\"" + @",FORM_PT1XI, " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Y" + "\"" + @",FORM_PT1YI, " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Z" + "\"" + @",FORM_PT1ZI, " + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET(FORM_PT1XS,FORM_PT1YS,FORM_PT1ZS," + "\"" + @"${FORM_PT1}_SRF" + "\"" + @")
FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( $FORM_PT1XS, $FORM_PT1YS, $FORM_PT1ZS,$FORM_PT1I, $FORM_PT1J, $FORM_PT1K, 4.0, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"Vektor ${FORM_PT1}" + "\"" + @", )
FEATURE PRIMITIVE POINT CREATE ($FORM_PT1XI,$FORM_PT1YI,$FORM_PT1ZI," + "\"" + @"Measured" + "\"" + @"," + "\"" + @"Punkt ${FORM_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${FORM_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${FORM_PT1}" + "\"" + @")
FEATURE PRIMITIVE POINT FROM_PROJECTION_ONTO_LINE( " + "\"" + @"PunktP ${FORM_PT1}" + "\"" + @" , )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${FORM_PT1}" + "\"" + @")
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW PRIMITIVE POINT PROPERTIES POINT Get(PT1XI,PT1YI,PT1ZI)
FEATURE PRIMITIVE POINT CREATE( $PT1XI,$PT1YI, $PT1ZI, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"${FORM_PT1}" + "\"" + @", )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${FORM_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${FORM_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${FORM_PT1}" + "\"" + @")
EDIT OBJECT DELETE ()


##Formpunkt2 erzeugen
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
MEASURE EXTRACT MEASURED
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzahlD, " + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @" )
If $AnzahlD == 0
    IF $RefTv3d == 1
        WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
        WINDOW REFRESH NOW
        TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
    ENDIF
    MACRO END
    
endif 
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @",dFORM_PT2 , " + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GEt(FORM_PT2I,FORM_PT2J,FORM_PT2K," + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @" )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point X" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Y" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Z" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point X" + "\"" + @",FORM_PT2XI, " + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Y" + "\"" + @",FORM_PT2YI, " + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Z" + "\"" + @",FORM_PT2ZI, " + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET(FORM_PT2XS,FORM_PT2YS,FORM_PT2ZS)
FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( $FORM_PT2XS, $FORM_PT2YS, $FORM_PT2ZS,$FORM_PT2I, $FORM_PT2J, $FORM_PT2K, 4.0, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"Vektor ${FORM_PT2}" + "\"" + @", )
FEATURE PRIMITIVE POINT CREATE ($FORM_PT2XI,$FORM_PT2YI,$FORM_PT2ZI," + "\"" + @"Measured" + "\"" + @"," + "\"" + @"Punkt ${FORM_PT2}" + "\"" + @")

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${FORM_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${FORM_PT2}" + "\"" + @")
FEATURE PRIMITIVE POINT FROM_PROJECTION_ONTO_LINE( " + "\"" + @"PunktP ${FORM_PT2}" + "\"" + @" , )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${FORM_PT2}" + "\"" + @")
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW PRIMITIVE POINT PROPERTIES POINT Get(PT2XI,PT2YI,PT2ZI)
FEATURE PRIMITIVE POINT CREATE( $PT2XI,$PT2YI, $PT2ZI, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"${FORM_PT2}" + "\"" + @", )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${FORM_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${FORM_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${FORM_PT2}" + "\"" + @")
EDIT OBJECT DELETE ()


#Tangentenpunkt Erzeugen -------------------------------
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
MEASURE EXTRACT MEASURED
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzahlD, " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @" )
If $AnzahlD == 0
    IF $RefTv3d == 1
        WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
        WINDOW REFRESH NOW
        TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
    ENDIF
    MACRO END
endif 
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @",dTng_PT , " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @" )
TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET (Tng_PTI,Tng_PTJ,Tng_PTK, " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point X" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Y" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Z" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point X" + "\"" + @",Tng_PTXI, " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Y" + "\"" + @",Tng_PTYI, " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Z" + "\"" + @",Tng_PTZI, " + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET(Tng_PTXS,Tng_PTYS,Tng_PTZS," + "\"" + @"${Tng_PT}_SRF" + "\"" + @")
FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( $Tng_PTXS, $Tng_PTYS, $Tng_PTZS,$Tng_PTI, $Tng_PTJ, $Tng_PTK, 4.0, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"Vektor ${Tng_PT}" + "\"" + @", )
FEATURE PRIMITIVE POINT CREATE ($Tng_PTXI,$Tng_PTYI,$Tng_PTZI," + "\"" + @"Measured" + "\"" + @"," + "\"" + @"Punkt ${Tng_PT}" + "\"" + @")
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${Tng_PT}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Tng_PT}" + "\"" + @")
FEATURE PRIMITIVE POINT FROM_PROJECTION_ONTO_LINE( " + "\"" + @"PunktP ${Tng_PT}" + "\"" + @" , )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${Tng_PT}" + "\"" + @")
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW PRIMITIVE POINT PROPERTIES POINT Get(PT1XI,PT1YI,PT1ZI)
FEATURE PRIMITIVE POINT CREATE( $PT1XI,$PT1YI, $PT1ZI, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"${Tng_PT}" + "\"" + @", )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${Tng_PT}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${Tng_PT}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Tng_PT}" + "\"" + @")
EDIT OBJECT DELETE ()
##Tangentenpunkt Erzeugen  Ende -------------------------------


##Pre_Probing Punkt1 erzeugen
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
MEASURE EXTRACT MEASURED
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzahlD, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @" )
If $AnzahlD == 0
    IF $RefTv3d == 1
        WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
        WINDOW REFRESH NOW
        TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
    ENDIF
    MACRO END
    
endif 
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @",dPre_PT1 , " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET(Pre_PT1I,Pre_PT1J,Pre_PT1K, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point X" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Y" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Z" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point X" + "\"" + @",Pre_PT1XI, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Y" + "\"" + @",Pre_PT1YI, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Z" + "\"" + @",Pre_PT1ZI, " + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET(Pre_PT1XS,Pre_PT1YS,Pre_PT1ZS)
FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( $Pre_PT1XS, $Pre_PT1YS, $Pre_PT1ZS,$Pre_PT1I, $Pre_PT1J, $Pre_PT1K, 4.0, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @", )
FEATURE PRIMITIVE POINT CREATE ($Pre_PT1XI,$Pre_PT1YI,$Pre_PT1ZI," + "\"" + @"Measured" + "\"" + @"," + "\"" + @"Punkt ${Pre_PT1}" + "\"" + @")

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${Pre_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @")
FEATURE PRIMITIVE POINT FROM_PROJECTION_ONTO_LINE( " + "\"" + @"PunktP ${Pre_PT1}" + "\"" + @" , )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${Pre_PT1}" + "\"" + @")
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW PRIMITIVE POINT PROPERTIES POINT Get(Pre_PT1XI,Pre_PT1YI,Pre_PT1ZI)
FEATURE PRIMITIVE POINT CREATE( $Pre_PT1XI,$Pre_PT1YI, $Pre_PT1ZI, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"${Pre_PT1}" + "\"" + @", )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${Pre_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${Pre_PT1}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT1}" + "\"" + @")
EDIT OBJECT DELETE ()


##Pre_Probing Punkt2 erzeugen
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE(" + "\"" + @"Comparison Point Disc" + "\"" + @",)
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS ( " + "\"" + @"Surface" + "\"" + @", )
MEASURE EXTRACT MEASURED
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET(AnzahlD, " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @" )
If $AnzahlD == 0
    IF $RefTv3d == 1
        WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @")
        WINDOW REFRESH NOW
        TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
    ENDIF
    MACRO END
    
endif 
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Distance" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Distance" + "\"" + @",dPre_PT2 , " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET (Pre_PT2I,Pre_PT2J,Pre_PT2K," + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @" )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point X" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Y" + "\"" + @", , )
MEASURE CONTROL ADD ( " + "\"" + @"Dimensional" + "\"" + @", " + "\"" + @"Surface Point Z" + "\"" + @", , )
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point X" + "\"" + @",Pre_PT2XI, " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Y" + "\"" + @",Pre_PT2YI, " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
MEASURE CONTROL MEASURED GET ( " + "\"" + @"Surface Point Z" + "\"" + @",Pre_PT2ZI, " + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRF" + "\"" + @")
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET(Pre_PT2XS,Pre_PT2YS,Pre_PT2ZS)
FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION( $Pre_PT2XS, $Pre_PT2YS, $Pre_PT2ZS,$Pre_PT2I, $Pre_PT2J, $Pre_PT2K, 4.0, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @", )
FEATURE PRIMITIVE POINT CREATE ($Pre_PT2XI,$Pre_PT2YI,$Pre_PT2ZI," + "\"" + @"Measured" + "\"" + @"," + "\"" + @"Punkt ${Pre_PT2}" + "\"" + @")

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${Pre_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @")
FEATURE PRIMITIVE POINT FROM_PROJECTION_ONTO_LINE( " + "\"" + @"PunktP ${Pre_PT2}" + "\"" + @" , )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${Pre_PT2}" + "\"" + @")
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED
TREEVIEW PRIMITIVE POINT PROPERTIES POINT Get(Pre_PT2XI,Pre_PT2YI,Pre_PT2ZI)
FEATURE PRIMITIVE POINT CREATE( $Pre_PT2XI,$Pre_PT2YI, $Pre_PT2ZI, " + "\"" + @"Measured" + "\"" + @", " + "\"" + @"${Pre_PT2}" + "\"" + @", )

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Punkt ${Pre_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"PunktP ${Pre_PT2}" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"Vektor ${Pre_PT2}" + "\"" + @")
EDIT OBJECT DELETE ()


#Hilfspunkte ausblenden
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Tng_PT}_SRFM" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT1}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Pre_PT2}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT1}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${FORM_PT2}_SRF" + "\"" + @")
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN(" + "\"" + @"${Tng_PT}_SRF" + "\"" + @")
TREEVIEW OBJECT PROPERTIES HIDE( " + "\"" + @"On" + "\"" + @", )





##Refresh ON
##IF $RefTv3d == 0
##    WINDOW REFRESH ( " + "\"" + @"On" + "\"" + @", " + "\"" + @"On" + "\"" + @" )
##    WINDOW REFRESH NOW
##    TREEVIEW REFRESH ( " + "\"" + @"On" + "\"" + @" )
##ENDIF
";
            return Command.Custom(_macroContent, false);
        }
    }
}
