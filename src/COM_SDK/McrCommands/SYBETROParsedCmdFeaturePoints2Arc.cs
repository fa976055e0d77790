/*
 * Registers a macro command that fits an arc through three feature points and records its nominal
 * and measured arc angle and arc length, and it also builds the script that does this work.
 * InitInternal sets up the command's text resources, its name, three string inputs and an older
 * alias. PrepareMacroContent splices the caller's argument variable names into a fixed script and
 * wraps the script with Command.Custom. At run time the script numbers the new arc after the
 * highest existing one and takes the three points from the arguments or asks the user to pick
 * them. It then builds helper geometry in local coordinate systems, computes the angles and
 * lengths, deletes the helpers and stores the results as custom properties on the arc.
 */
using SyvoZo.COM_SDK.McrCommands;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
  /// <summary>
  /// Build-time command whose behaviour lies entirely in the two overrides below. It declares no
  /// fields of its own and writes only into the inherited Resources, CommandInfo and _macroContent
  /// members.
  /// </summary>
  public class SYBETROParsedCmdFeaturePoints2Arc : BuildtimeCommand
  {
    /// <summary>
    /// Describes the command in a fixed order. Resources must come first, because CommandInfo takes
    /// its description from Resources.Description and each parameter takes its text from Resources.
    /// The three parameters follow, then the alias. If CommandInfo were built before Resources is
    /// assigned, it would read descriptions from whatever Resources held before. The parameters are
    /// created in positional order 0, 1, 2, and PrepareMacroContent relies on that order when it
    /// indexes args.
    /// </summary>
    protected override void InitInternal()
    {
      // Every entry uses the invariant culture, so each key has one text whatever the UI language
      // is. The keys paramDesc0 to paramDesc2 pair with the indices passed to GetParamDescription
      // below, so a new parameter needs a matching key here. The description and the three
      // argument texts are repeated in the MsclCommandInfo block at the top of the script, so both
      // places need to be changed together.
      this.Resources = new CommandResources()
      {
        {  CultureInfo.InvariantCulture, "desc", " This is description. "},
        {  CultureInfo.InvariantCulture, "paramDesc0", "First point"},
        {  CultureInfo.InvariantCulture, "paramDesc1", "Second point"},
        {  CultureInfo.InvariantCulture, "paramDesc2", "Third point"}
      };
      // The command is registered under this string. The following CreateParam calls add inputs 0,
      // 1 and 2, which the script reads as the start point, end point and middle point of the arc,
      // in that order. All three are string inputs that carry feature point names.
      CommandInfo = new CComCmdInfo("SYBETRO MCR FEATURE POINTS2ARC", Resources.Description);
      // Input params ...
      CommandInfo.CreateParam(Resources.GetParamDescription(0),
            IMPluginLib.EParameterDirection.epdIn, IMPluginLib.EParameterType.eptString).StringDefaultValue = "";
      // Second input, the arc end point. Like the other two, it defaults to an empty string. The
      // script switches to interactive picking as soon as any one of the three is empty, so
      // passing only one or two names has no effect: all three points are then picked by hand.
      CommandInfo.CreateParam(Resources.GetParamDescription(1),
            IMPluginLib.EParameterDirection.epdIn, IMPluginLib.EParameterType.eptString).StringDefaultValue = "";
      // Third input, the point between start and end. Together with the other two, it fits the
      // circle. The script also uses it to choose which way the arc runs, by comparing its angle
      // about the circle centre with the end point's angle.
      CommandInfo.CreateParam(Resources.GetParamDescription(2),
            IMPluginLib.EParameterDirection.epdIn, IMPluginLib.EParameterType.eptString).StringDefaultValue = "";
      // Adds an older name under which the same command is also registered. The script header
      // lists the same alias under OldNames.
      CommandInfo.DeprecatedNameAdd("FEATURE POINTS2ARC OLD");
    }
    /// <summary>
    /// Builds the script to run for one call and returns it. args must hold at least three entries
    /// in the declared order. Each entry contributes the name of its MsclVal, not its value, so the
    /// script reads the caller's variables through $name at run time. The finished text is stored
    /// in _macroContent before it is wrapped.
    /// </summary>
    protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
    {
      // Each splice yields text such as $Name, so the three IF tests and the ELSE branch read the
      // current values of the argument variables. Arc names are written to a temporary file and
      // read back after the prefix, and the loop keeps the largest number j. For example, existing
      // arcs numbered 1 and 3 give j = 3, so the new arc, cross-section and group get suffix 4;
      // with no arcs, the loop never runs and the suffix is 1. Next, a circle, its centre point
      // and its plane are fitted and a cross-section is cut. The nominal and measured passes then
      // each build a local coordinate system from plane, circle and start point.
      _macroContent =
            @"
#=========================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    IMInspect
# ---- Version       :    2016 IR3 (build 4204)
# ---- Datum         :    Montag, 11. Juli 2016 - 15:17:49
# ---- Autor         :    Beispielfirma GmbH - Muster, Max
# ---- Kunde         :    Messbüro Beispiel - Mustermann, Erika
#----------------------------------------------------------
# <MsclCommandInfo>
#	<Name>FEATURE POINTS2ARC</Name>
#	<Description> This is description. </Description>
#	<OldNames>
#		<Name>FEATURE POINTS2ARC OLD</Name>
#	</OldNames>
#	<Arguments>
#		<Arg desc=""First point"" default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Second point"" default_value="""" dir=""IN"" type=""STRING"" />
#		<Arg desc=""Third point"" default_value="""" dir=""IN"" type=""STRING"" />
#	</Arguments>
# </MsclCommandInfo>
# FeaturePoints2Arc.mcr
# Makro zur Bestimmung eines Bogens und dessen Länge aus 3 Merkmalspunkten.
############################################################################

#MACRO COMMAND ECHO ( ""On"" )
MACRO COMMAND ECHO ( ""Off"" )
#TREEVIEW REFRESH ( ""On"" )
TREEVIEW REFRESH ( ""Off"" )
WINDOW REFRESH ( ""Off"" )



#############################################################################
### Deklaration Variablen

## Anzahl bereits erzeugter Bögen
DECLARE TempFile ""${_TEMP_PATH}/Bogen.txt""

DECLARE NamesArcs
DECLARE NumArcs
DECLARE CountArcsSameName
DECLARE i 1
DECLARE j 0
DECLARE index
TREEVIEW FEATURE ARC SELECT ALL
TREEVIEW FEATURE ARC COUNT SELECTED GET ( NumArcs )
TREEVIEW FEATURE ARC NAME SELECTED GET ( NamesArcs )

DATA_FILE CREATE ( $TempFile )
DATA_FILE APPEND LINES ( $TempFile, $NamesArcs  )

DATA_FILE READ COLUMNS ( $TempFile, ""Bogen aus Merkmalspunkten "", ""Off"", $i, $NumArcs, CountArcsSameName )


WHILE $i <= $NumArcs
    
    IF $CountArcsSameName[$i] > $j
        
        SET j EXPR ( $CountArcsSameName[$i] )
        SET index EXPR ( $i )
        
    ENDIF
    
    ++ i
    
ENDWHILE

SET i EXPR ( $j + 1 )
DECLARE CSNom ""Schnitt (Bogen)""
DECLARE CSNom_all ""${CSNom} ${i}""

# Namen Bogen
DECLARE NameArc ""Bogen aus Merkmalspunkten""
DECLARE NameArc_all ""${NameArc} ${i}""

# Schnittmerkmalsgruppe
DECLARE IndCSFeatureGroup
DECLARE NameCSFeatureGroup ""Merkmale Schnitt (Bogen)""
DECLARE NameCSFeatureGroup_all ""${NameCSFeatureGroup} ${i}""
DECLARE IndCSFeature

# Aktives Koordinatensystem
DECLARE NameActiveSystem
ALIGN COORDINATE_SYSTEM ACTIVE GET ( NameActiveSystem )

# Merkmalspunkte
DECLARE NameArcPointStart
DECLARE NameArcPointStartNom
DECLARE NameArcPointStartMeas
DECLARE IndArcPointStart
DECLARE XYZArcPointStartNom
DECLARE XYZArcPointStartMeas
DECLARE NameArcPointEnd
DECLARE IndArcPointEnd
DECLARE XYZArcPointEndNom
DECLARE XYZArcPointEndMeas
DECLARE NameArcPointMid
DECLARE IndArcPointMid
DECLARE XYZArcPointMidNom
DECLARE XYZArcPointMidMeas

# Kreis
DECLARE NameFitCircle ""Fitting Circle""
DECLARE NameFitCircleNom
DECLARE NameFitCircleMeas
DECLARE IndFitCircle

# Schnitte und Schnittebenen
DECLARE NameCSPlane ""Schnittebene""
DECLARE NameCSPlaneNom
DECLARE NameCSPlaneMeas
DECLARE IndCSPlane


# Kreismittelpunkt
DECLARE NameMidPoint ""Mid Point""
DECLARE IndMidPoint

# Abstände
DECLARE NomDist
DECLARE MeasDist
DECLARE NameDist1 ""Distance 1""
DECLARE IndDist1
DECLARE NameDist2 ""Distance 2""
DECLARE IndDist2
DECLARE NameDist3 ""Distance 3""
DECLARE IndDist3

# Kreisradien
DECLARE NomDia
DECLARE MeasDia

# Koordinatensysteme
DECLARE NameSystemNomCS ""Koordinatensystem Soll-Schnitt""
DECLARE NameSystemMeasCS ""Koordinatensystem Ist-Schnitt""



##########################################################################
### Auswahl Merkmalspunkte
DECLARE Frage 0


IF $" + args[0].MsclVal.Name + @" != """"
    IF $" + args[1].MsclVal.Name + @" != """"
        IF $" + args[2].MsclVal.Name + @" != """"
            SET Frage 1
        ENDIF
    ENDIF
ENDIF

IF $Frage == 0
    
    ## Bogenanfang
    TREEVIEW OBJECT SELECT NONE
    WINDOW REFRESH ( ""On"" )
    MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bitte Merkmalspunkt für Bogenanfang auswählen"", ""Danach Play-Button klicken"", , ""On"" )
    WINDOW REFRESH ( ""Off"" )
    TREEVIEW FEATURE POINT NAME SELECTED GET ( NameArcPointStart )
    TREEVIEW FEATURE POINT INDEX GET ( $NameArcPointStart, IndArcPointStart )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $IndArcPointStart )
    TREEVIEW OBJECT PROPERTIES NAME GET ( NameArcPointStartNom )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE MEASURED SELECT ( $IndArcPointStart )
    TREEVIEW OBJECT PROPERTIES NAME GET ( NameArcPointStartMeas )
    
    ## Bogenende
    TREEVIEW OBJECT SELECT NONE
    WINDOW REFRESH ( ""On"" )
    MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bitte Merkmalspunkt für Bogenende auswählen"", ""Danach Play-Button klicken"", , ""On"" )
    WINDOW REFRESH ( ""Off"" )
    TREEVIEW FEATURE POINT NAME SELECTED GET ( NameArcPointEnd) 
    TREEVIEW FEATURE POINT INDEX GET ( $NameArcPointEnd, IndArcPointEnd )
    
    ## Mittlerer Bogenpunkt
    TREEVIEW OBJECT SELECT NONE
    WINDOW REFRESH ( ""On"" )
    MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Bitte Merkmalspunkt für mittleren Bogenpunkt auswählen"", ""Danach Play-Button klicken"", , ""On"" )
    WINDOW REFRESH ( ""Off"" )
    TREEVIEW FEATURE POINT NAME SELECTED GET ( NameArcPointMid )
    TREEVIEW OBJECT PROPERTIES NAME ( ""${NameArcPointMid}"", )
    TREEVIEW FEATURE POINT NAME SELECTED GET ( NameArcPointMid )
    TREEVIEW FEATURE POINT INDEX GET ( $NameArcPointMid, IndArcPointMid )
    
ELSE
    
    SET NameArcPointStart $" + args[0].MsclVal.Name + @"
    SET NameArcPointEnd $" + args[1].MsclVal.Name + @"
    SET NameArcPointMid $" + args[2].MsclVal.Name + @"
    TREEVIEW FEATURE POINT INDEX GET ( $NameArcPointStart, IndArcPointStart )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $IndArcPointStart )
    TREEVIEW OBJECT PROPERTIES NAME GET ( NameArcPointStartNom )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE MEASURED SELECT ( $IndArcPointStart )
    TREEVIEW OBJECT PROPERTIES NAME GET ( NameArcPointStartMeas )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE POINT INDEX GET ( $NameArcPointEnd, IndArcPointEnd )
    TREEVIEW FEATURE POINT INDEX GET ( $NameArcPointMid, IndArcPointMid )
    
ENDIF

#############################################################################
### Fitting Merkmalskreis
TREEVIEW FEATURE SELECT ( $IndArcPointStart, ""On"" )
TREEVIEW FEATURE SELECT ( $IndArcPointEnd, ""On"" )
TREEVIEW FEATURE SELECT ( $IndArcPointMid, ""On"" )

# Erzeugung Kreis
FEATURE PRIMITIVE CIRCLE FROM_CENTER_POINTS ( $NameFitCircle , )
EDIT OBJECT INVERT_ORIENTATION2 ( )
EDIT OBJECT INVERT_ORIENTATION2 AXIS ( ""On"" )
TREEVIEW FEATURE SELECT NONE
TREEVIEW FEATURE INDEX GET ( $NameFitCircle, IndFitCircle )
TREEVIEW FEATURE NOMINAL SELECT ( $IndFitCircle )
TREEVIEW OBJECT PROPERTIES NAME GET ( NameFitCircleNom )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE MEASURED SELECT ( $IndFitCircle )
TREEVIEW OBJECT PROPERTIES NAME GET ( NameFitCircleMeas )
TREEVIEW OBJECT SELECT NONE

# Erzeugung Mittelpunkt
TREEVIEW FEATURE SELECT ( $IndFitCircle )
FEATURE PRIMITIVE POINT FROM_CIRCLES ( $NameMidPoint )
TREEVIEW OBJECT SELECT NONE

# Kreisradius
TREEVIEW FEATURE SELECT ( $IndFitCircle, ""On"")
MEASURE CONTROL NOMINAL GET ( ""Diameter"", NomDia )
MEASURE CONTROL MEASURED GET ( ""Diameter"", MeasDia )
DECLARE NomRadius EXPR ( $NomDia / 2 )
DECLARE MeasRadius EXPR ( $MeasDia / 2 )

# Erzeugung Schnittebene
TREEVIEW FEATURE SELECT ( $IndFitCircle )
FEATURE PRIMITIVE PLANE FROM_CIRCLES ( $NameCSPlane )
TREEVIEW FEATURE INDEX GET ( $NameCSPlane, IndCSPlane )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE NOMINAL SELECT ( $IndCSPlane )
TREEVIEW OBJECT PROPERTIES NAME GET ( NameCSPlaneNom )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE MEASURED SELECT ( $IndCSPlane )
TREEVIEW OBJECT PROPERTIES NAME GET ( NameCSPlaneMeas )
TREEVIEW OBJECT SELECT NONE

# Erzeugung Schnitt
MEASURE CROSS_SECTION FROM_OBJECTS ( $NameCSPlaneNom, $CSNom_all )

#############################################################################
### Bogen aus Schnitt
TREEVIEW FEATURE SELECT NONE

## Koordinatensystem - Mittelpunkt
ALIGN COORDINATE_SYSTEM CARTESIAN CREATE FROM_PRIMITIVES ( $NameCSPlaneNom, $NameFitCircleNom, $NameArcPointStartNom, 0.0, 0.0, 0.0, ""ZYX"", $NameSystemNomCS )
ALIGN COORDINATE_SYSTEM ACTIVE ( $NameSystemNomCS )

# Koordinaten lokales Soll-System
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndArcPointStart )
MEASURE CONTROL NOMINAL GET ( ""X"", XYZArcPointStartNom[1] )
MEASURE CONTROL NOMINAL GET ( ""Y"", XYZArcPointStartNom[2] )
MEASURE CONTROL NOMINAL GET ( ""Z"", XYZArcPointStartNom[3] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndArcPointEnd )
MEASURE CONTROL NOMINAL GET ( ""X"", XYZArcPointEndNom[1] )
MEASURE CONTROL NOMINAL GET ( ""Y"", XYZArcPointEndNom[2] )
MEASURE CONTROL NOMINAL GET ( ""Z"", XYZArcPointEndNom[3] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndArcPointMid )
MEASURE CONTROL NOMINAL GET ( ""X"", XYZArcPointMidNom[1] )
MEASURE CONTROL NOMINAL GET ( ""Y"", XYZArcPointMidNom[2] )
MEASURE CONTROL NOMINAL GET ( ""Z"", XYZArcPointMidNom[3] )

## Richtungswinkel = Bogenwinkel
DECLARE DeltaXNom
DECLARE DeltaYNom
DECLARE phiNom
SET DeltaXNom[1] EXPR ( $XYZArcPointEndNom[1] - 0 )
SET DeltaYNom[1] EXPR ( $XYZArcPointEndNom[2] - 0 )
SET DeltaXNom[2] EXPR ( $XYZArcPointMidNom[1] - 0 )
SET DeltaYNom[2] EXPR ( $XYZArcPointMidNom[2] - 0 )

# Ursprung zu Endpunkt
IF $DeltaYNom[1] >= 0
    # 1. Quadrant - DeltaY >= 0 und DeltaX > 0
    IF $DeltaXNom[1] > 0
        SET phiNom[1] EXPR ( ATAN( $DeltaYNom[1] / $DeltaXNom[1] ) )
    ELSE
        # 2. Quadrant - DeltaY >= 0 und DeltaX < 0
        IF $DeltaXNom[1] < 0
            SET phiNom[1] EXPR ( ATAN( $DeltaYNom[1] / $DeltaXNom[1] ) + $_PI )
        ENDIF
    ENDIF
ELSE
    IF $DeltaYNom[1] < 0
        # 3. Quadrant - DeltaY < 0 und DeltaX < 0
        IF $DeltaXNom[1] < 0
            SET phiNom[1] EXPR ( ATAN( $DeltaYNom[1] / $DeltaXNom[1] ) + $_PI )
        ELSE
            # 4. Quadrant - DeltaY < 0 und DeltaX > 0
            IF $DeltaXNom[1] > 0
                SET phiNom[1] EXPR ( ATAN( $DeltaYNom[1] / $DeltaXNom[1] ) + 2 * $_PI )
            ENDIF
        ENDIF
    ELSE
        IF $DeltaXNom[1] == 0
            # Undefinierte Lösung positive y-Achse - DeltaY > 0 und DeltaX == 0
            IF $DeltaYNom[1] > 0
                SET phiNom[1] EXPR ( $_PI / 2 )
            ELSE
                # Undefinierte Lösung negative y-Achse - DeltaY < 0 und DeltaX == 0
                IF $DeltaYNom[1] < 0
                    SET phiNom[1] EXPR ( 3 * $_PI / 2 )
                ELSE
                    # Kein Richtungswinkel
                    IF $DeltaYNom[1] == 0
                        SET phiNom[1] 0
                    ENDIF
                ENDIF
            ENDIF
        ENDIF
    ENDIF
ENDIF

# Ursprung zu mittlerem Merkmalspunkt
IF $DeltaYNom[2] >= 0
    # 1. Quadrant - DeltaY >= 0 und DeltaX > 0
    IF $DeltaXNom[2] > 0
        SET phiNom[2] EXPR ( ATAN( $DeltaYNom[2] / $DeltaXNom[2] ) )
    ELSE
        # 2. Quadrant - DeltaY >= 0 und DeltaX < 0
        IF $DeltaXNom[2] < 0
            SET phiNom[2] EXPR ( ATAN( $DeltaYNom[2] / $DeltaXNom[2] ) + $_PI )
        ENDIF
    ENDIF
ELSE
    IF $DeltaYNom[2] < 0
        # 3. Quadrant - DeltaY < 0 und DeltaX < 0
        IF $DeltaXNom[2] < 0
            SET phiNom[2] EXPR ( ATAN( $DeltaYNom[2] / $DeltaXNom[2] ) + $_PI )
        ELSE
            # 4. Quadrant - DeltaY < 0 und DeltaX > 0
            IF $DeltaXNom[2] > 0
                SET phiNom[2] EXPR ( ATAN( $DeltaYNom[2] / $DeltaXNom[2] ) + 2 * $_PI )
            ENDIF
        ENDIF
    ELSE
        IF $DeltaXNom[2] == 0
            # Undefinierte Lösung positive y-Achse - DeltaY > 0 und DeltaX == 0
            IF $DeltaYNom[2] > 0
                SET phiNom[2] EXPR ( $_PI / 2 )
            ELSE
                # Undefinierte Lösung negative y-Achse - DeltaY < 0 und DeltaX == 0
                IF $DeltaYNom[2] < 0
                    SET phiNom[2] EXPR ( 3 * $_PI / 2 )
                ELSE
                    # Kein Richtungswinkel
                    IF $DeltaYNom[2] == 0
                        SET phiNom[2] 0
                    ENDIF
                ENDIF
            ENDIF
        ENDIF
    ENDIF
ENDIF

# Bogeninnenwinkel - Soll
DECLARE alphaNom

DECLARE bNom
SET alphaNom EXPR ( $phiNom[1] * 180 / $_PI )
IF $phiNom[1] > $phiNom[2]
    FEATURE PRIMITIVE ARC CREATE ON_CROSS_SECTION NUMERICALLY ( 0, 0, 0, 1, 0, 0, $NomRadius, 0, $alphaNom, $CSNom_all, ""Nominal"", $NameArc_all )
    # Bogenlänge    
    SET bNom EXPR ( $NomRadius * $phiNom[1] )
ELSE
    FEATURE PRIMITIVE ARC CREATE ON_CROSS_SECTION NUMERICALLY ( 0, 0, 0, 1, 0, 0, $NomRadius, $alphaNom, 0, $CSNom_all, ""Nominal"", $NameArc_all )
    # Bogenlänge    
    SET bNom EXPR ( $NomRadius * (2 * $_PI - $phiNom[1]) )
    SET alphaNom EXPR ( 360 - $alphaNom )
ENDIF

## Ist-Schnitt

# Koordinatensystem - Mittelpunkt
ALIGN COORDINATE_SYSTEM CARTESIAN CREATE FROM_PRIMITIVES ( $NameCSPlaneMeas, $NameFitCircleMeas, $NameArcPointStartMeas, 0.0, 0.0, 0.0, ""ZYX"", $NameSystemMeasCS )
ALIGN COORDINATE_SYSTEM ACTIVE ( $NameSystemMeasCS )

# Koordinaten lokales Soll-System
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndArcPointStart )
MEASURE CONTROL MEASURED GET ( ""X"", XYZArcPointStartMeas[1] )
MEASURE CONTROL MEASURED GET ( ""Y"", XYZArcPointStartMeas[2] )
MEASURE CONTROL MEASURED GET ( ""Z"", XYZArcPointStartMeas[3] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndArcPointEnd )
MEASURE CONTROL MEASURED GET ( ""X"", XYZArcPointEndMeas[1] )
MEASURE CONTROL MEASURED GET ( ""Y"", XYZArcPointEndMeas[2] )
MEASURE CONTROL MEASURED GET ( ""Z"", XYZArcPointEndMeas[3] )
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndArcPointMid )
MEASURE CONTROL MEASURED GET ( ""X"", XYZArcPointMidMeas[1] )
MEASURE CONTROL MEASURED GET ( ""Y"", XYZArcPointMidMeas[2] )
MEASURE CONTROL MEASURED GET ( ""Z"", XYZArcPointMidMeas[3] )

## Richtungswinkel = Bogenwinkel
DECLARE DeltaXMeas
DECLARE DeltaYMeas
DECLARE phiMeas
SET DeltaXMeas[1] EXPR ( $XYZArcPointEndMeas[1] - 0 )
SET DeltaYMeas[1] EXPR ( $XYZArcPointEndMeas[2] - 0 )
SET DeltaXMeas[2] EXPR ( $XYZArcPointMidMeas[1] - 0 )
SET DeltaYMeas[2] EXPR ( $XYZArcPointMidMeas[2] - 0 )

# Ursprung zu Endpunkt
IF $DeltaYMeas[1] >= 0
    # 1. Quadrant - DeltaY >= 0 und DeltaX > 0
    IF $DeltaXMeas[1] > 0
        SET phiMeas[1] EXPR ( ATAN( $DeltaYMeas[1] / $DeltaXMeas[1] ) )
    ELSE
        # 2. Quadrant - DeltaY >= 0 und DeltaX < 0
        IF $DeltaXMeas[1] < 0
            SET phiMeas[1] EXPR ( ATAN( $DeltaYMeas[1] / $DeltaXMeas[1] ) + $_PI )
        ENDIF
    ENDIF
ELSE
    IF $DeltaYMeas[1] < 0
        # 3. Quadrant - DeltaY < 0 und DeltaX < 0
        IF $DeltaXMeas[1] < 0
            SET phiMeas[1] EXPR ( ATAN( $DeltaYMeas[1] / $DeltaXMeas[1] ) + $_PI )
        ELSE
            # 4. Quadrant - DeltaY < 0 und DeltaX > 0
            IF $DeltaXMeas[1] > 0
                SET phiMeas[1] EXPR ( ATAN( $DeltaYMeas[1] / $DeltaXMeas[1] ) + 2 * $_PI )
            ENDIF
        ENDIF
    ELSE
        IF $DeltaXMeas[1] == 0
            # Undefinierte Lösung positive y-Achse - DeltaY > 0 und DeltaX == 0
            IF $DeltaYMeas[1] > 0
                SET phiMeas[1] EXPR ( $_PI / 2 )
            ELSE
                # Undefinierte Lösung negative y-Achse - DeltaY < 0 und DeltaX == 0
                IF $DeltaYMeas[1] < 0
                    SET phiMeas[1] EXPR ( 3 * $_PI / 2 )
                ELSE
                    # Kein Richtungswinkel
                    IF $DeltaYMeas[1] == 0
                        SET phiMeas[1] 0
                    ENDIF
                ENDIF
            ENDIF
        ENDIF
    ENDIF
ENDIF

# Ursprung zu mittlerem
IF $DeltaYMeas[2] >= 0
    # 1. Quadrant - DeltaY >= 0 und DeltaX > 0
    IF $DeltaXMeas[2] > 0
        SET phiMeas[2] EXPR ( ATAN( $DeltaYMeas[2] / $DeltaXMeas[2] ) )
    ELSE
        # 2. Quadrant - DeltaY >= 0 und DeltaX < 0
        IF $DeltaXMeas[2] < 0
            SET phiMeas[2] EXPR ( ATAN( $DeltaYMeas[2] / $DeltaXMeas[2] ) + $_PI )
        ENDIF
    ENDIF
ELSE
    IF $DeltaYMeas[2] < 0
        # 3. Quadrant - DeltaY < 0 und DeltaX < 0
        IF $DeltaXMeas[2] < 0
            SET phiMeas[2] EXPR ( ATAN( $DeltaYMeas[2] / $DeltaXMeas[2] ) + $_PI )
        ELSE
            # 4. Quadrant - DeltaY < 0 und DeltaX > 0
            IF $DeltaXMeas[2] > 0
                SET phiMeas[2] EXPR ( ATAN( $DeltaYMeas[2] / $DeltaXMeas[2] ) + 2 * $_PI )
            ENDIF
        ENDIF
    ELSE
        IF $DeltaXMeas[2] == 0
            # Undefinierte Lösung positive y-Achse - DeltaY > 0 und DeltaX == 0
            IF $DeltaYMeas[2] > 0
                SET phiMeas[2] EXPR ( $_PI / 2 )
            ELSE
                # Undefinierte Lösung negative y-Achse - DeltaY < 0 und DeltaX == 0
                IF $DeltaYMeas[2] < 0
                    SET phiMeas[2] EXPR ( 3 * $_PI / 2 )
                ELSE
                    # Kein Richtungswinkel
                    IF $DeltaYMeas[2] == 0
                        SET phiMeas[2] 0
                    ENDIF
                ENDIF
            ENDIF
        ENDIF
    ENDIF
ENDIF

# Bogeninnenwinkel - Ist
DECLARE alphaMeas
DECLARE bMeas
SET alphaMeas EXPR ( $phiMeas[1] * 180 / $_PI )
IF $phiMeas[1] > $phiMeas[2]
    FEATURE PRIMITIVE ARC CREATE ON_CROSS_SECTION NUMERICALLY ( 0, 0, 0, 1, 0, 0, $MeasRadius, 0, $alphaMeas, $CSNom_all, ""Measured"", $NameArc_all )
    # Bogenlänge    
    SET bMeas EXPR ( $MeasRadius * $phiMeas[1] )
ELSE
    FEATURE PRIMITIVE ARC CREATE ON_CROSS_SECTION NUMERICALLY ( 0, 0, 0, 1, 0, 0, $MeasRadius, $alphaMeas, 0, $CSNom_all, ""Measured"", $NameArc_all )
    # Bogenlänge    
    SET bMeas EXPR ( $MeasRadius * (2 * $_PI - $phiMeas[1]) )
    SET alphaMeas EXPR ( 360 - $alphaMeas )
ENDIF

## Differenzen
DECLARE bDiff EXPR ( $bMeas - $bNom )
DECLARE alphaDiff EXPR ( $alphaMeas - $alphaNom )


### Hilfsmerkmale löschen

# Koordinatensystem
SET NameActiveSystem ""Welt""
ALIGN COORDINATE_SYSTEM ACTIVE ( $NameActiveSystem )
EDIT OBJECT DELETE ( $NameSystemNomCS )
EDIT OBJECT DELETE ( $NameSystemMeasCS )

# Fitting Circle
EDIT OBJECT DELETE ( $NameFitCircle )

# Mittelpunkt
EDIT OBJECT DELETE ( $NameMidPoint )

# Schnittebene
EDIT OBJECT DELETE ( $NameCSPlane )

WINDOW REFRESH ( ""On"" )

### Bogenlängen zuweisen
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP INDEX GET ( $NameArc_all, IndCSFeatureGroup, IndCSFeature )
TREEVIEW FEATURE IN_CROSS_SECTION_FEATURE_GROUP SELECT ( $IndCSFeatureGroup, $IndCSFeature, )
EDIT OBJECT CUSTOM_PROPERTIES ADD ( ""Bogenwinkel -Soll-"" )
TREEVIEW OBJECT PROPERTIES CUSTOM ( ""Bogenwinkel -Soll-"", $alphaNom, )
EDIT OBJECT CUSTOM_PROPERTIES ADD ( ""Bogenwinkel -Ist-"" )
TREEVIEW OBJECT PROPERTIES CUSTOM ( ""Bogenwinkel -Ist-"", $alphaMeas, )
EDIT OBJECT CUSTOM_PROPERTIES ADD ( ""Bogenwinkel -Abw-"" )
TREEVIEW OBJECT PROPERTIES CUSTOM ( ""Bogenwinkel -Abw-"", $alphaDiff, )
EDIT OBJECT CUSTOM_PROPERTIES ADD ( ""Bogenlänge -Soll-"" )
TREEVIEW OBJECT PROPERTIES CUSTOM ( ""Bogenlänge -Soll-"", $bNom, )
EDIT OBJECT CUSTOM_PROPERTIES ADD ( ""Bogenlänge -Ist-"" )
TREEVIEW OBJECT PROPERTIES CUSTOM ( ""Bogenlänge -Ist-"", $bMeas, )
EDIT OBJECT CUSTOM_PROPERTIES ADD ( ""Bogenlänge -Abw-"" )
TREEVIEW OBJECT PROPERTIES CUSTOM ( ""Bogenlänge -Abw-"", $bDiff, )

TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE SELECT ( $IndCSFeatureGroup, ""On"" )
TREEVIEW OBJECT PROPERTIES NAME ( $NameCSFeatureGroup_all )




";
      // Angles come from the end and middle points' local X and Y coordinates. For example, an end
      // point at X = -1, Y = 1 takes the second-quadrant branch: phi = atan(-1) + pi = 3pi/4, so
      // alpha = 135. If the middle point's phi is smaller, the arc runs from 0 to 135 degrees and
      // its length is R*3pi/4. Otherwise it runs from 135 back to 0, its length is R*5pi/4, and
      // alpha becomes 360 - 135 = 225. Both passes create the arc on the cross-section named by
      // CSNom_all. The differences are measured minus nominal and are stored as six custom
      // properties after the system named Welt is activated and the helpers are deleted.
      return Command.Custom(_macroContent, false);
    }

  }
}
