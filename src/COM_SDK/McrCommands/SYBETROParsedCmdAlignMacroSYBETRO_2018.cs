/*
 * Registers a build-time macro command that takes three inputs and emits a host macro script which
 * iterates a reference-target alignment. InitInternal must run first: it fills the localized text
 * table and the command descriptor, whose parameter order fixes which argument index
 * PrepareMacroContent reads. PrepareMacroContent splices the names of the second and third
 * arguments into a fixed script and returns it as a custom command. The script gathers layers
 * whose names contain "RPS-Syste" and prepares bound features for each of them. It then aligns
 * and, where a new alignment appears, renames it and assigns it to objects tagged with the
 * matching local-align-group property.
 */
using MsclEngine.COM;
using MsclEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// <MsclCommandInfo>
    ///	<Name>ALIGN_PROCESS2018</Name>
    ///	<Description>It iterates align process.</Description>
    ///	<Arguments>
    ///		<Arg desc="WARNING! Not used anymore - Iterations count" dir="IN" type="INT" />
    ///		<Arg desc="Safety factor" dir="IN" type="DBL" />
    ///		<Arg desc="Updatable" dir="IN" type="INT" />
    ///	</Arguments>
    ///  <Override>true</Override>
    /// </MsclCommandInfo>
    /// </summary>
    public class SYBETROParsedCmdAlignMacroSYBETRO_2018 : BuildtimeCommand
    {
        /// <summary>
        /// Builds the command's metadata before any macro content is produced. Resources has to be
        /// set before CommandInfo, because the descriptor and every parameter pull their text from
        /// it.
        /// </summary>
        protected override void InitInternal()
        {
            // The invariant culture is used for every entry, so these strings act as the fallback
            // text. The numeric suffix of each "paramDesc" key matches the index passed to
            // GetParamDescription below. The third entry mirrors the XML summary: that argument is
            // still declared but no longer drives the iteration count.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "It iterates align process." },
                { CultureInfo.InvariantCulture, "paramDesc0", "WARNING! Not used anymore - Iterations count" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Safety factor" },
                { CultureInfo.InvariantCulture, "paramDesc2", "Updatable" }
            };

            // The descriptor takes the command's public name plus the description resolved from
            // the table above. The same name, minus its prefix, appears in the summary block and
            // in the header of the generated script.
            CommandInfo = new CComCmdInfo("SYBETRO MCR ALIGN_PROCESS2018", Resources.Description);
            // Parameters are created in order, so this becomes slot 0. PrepareMacroContent never
            // reads args[0]; the script fixes nbIter at 2 instead. Reordering these calls would
            // shift which caller values end up in Safety and Updatable.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.ParameterIn, IMPluginLib.EParameterType.Int);
            // Slot 1 is the safety factor, read as args[1] in PrepareMacroContent. The script
            // scales each target's tolerance by (1 - Safety), so a tolerance of 0.5 with Safety
            // 0.25 gives 0.375.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.ParameterIn, IMPluginLib.EParameterType.Double);
            // Slot 2 is the Updatable flag, read as args[2]. Any non-zero value makes the script
            // switch the updatable property off on newly created alignments.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.ParameterIn, IMPluginLib.EParameterType.Int);
        }

        /// <summary>
        /// Requires at least three arguments, because args[1] and args[2] are indexed directly; a
        /// shorter list throws. The value itself is never inlined. Instead each argument's variable
        /// name is written after a "$", so the script dereferences the caller's macro variable when
        /// it runs.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The script first turns off window and tree refresh, then collects matching layer
            // names into NameRPS. For a bound point feature it reads the surface normal and picks
            // the dominant axis with the opposite sign: for example, (0.2, -0.9, 0.1) is dominated
            // by Y, which is negative, so it sets "+Y". A trailing "_PT" is stripped, and names
            // are deduplicated before extraction. If creating an alignment leaves the count
            // unchanged, MACRO END aborts the whole script. Afterwards every unmeasured feature
            // gets its extraction alignment from its local-align-group property, or "RPS-System"
            // when that is empty, and refresh is restored.
            _macroContent = @"
#=============================================================
# ---- InnovMetric Software Inc.
# ---- Schnittstelle :    PolyWorks|Inspector
# ---- PolyWorks Version: 2018 IR 3.1
# ---- Datum: 27.08.18 15:03
#      Makro Version: RV8
#-------------------------------------------------------------
# <MsclCommandInfo>
#	<Name>ALIGN_PROCESS2018</Name>
#	<Description>It iterates align process.</Description>
#	<Arguments>
#		<Arg desc=""WARNING! Not used anymore - Iterations count"" dir=""IN"" type=""INT"" />
#		<Arg desc=""Safety factor"" dir=""IN"" type=""DBL"" />
#		<Arg desc=""Updatable"" dir=""IN"" type=""INT"" />
#	</Arguments>
#  <Override>true</Override>
# </MsclCommandInfo>

# von SYBETRO++ übertragen
DECLARE nbIter 2
DECLARE Safety $" + args[1].MsclVal.Name + @"
DECLARE Updatable $" + args[2].MsclVal.Name + @"
DECLARE RefTv3d 0
DECLARE nb 3
DECLARE nbRPS
DECLARE cntRPS 1
DECLARE cntIter 0
DECLARE cntBound
DECLARE cntField
DECLARE nbAlg
DECLARE RPSPoint
DECLARE Weight
DECLARE BoundObjects
DECLARE BoundObj
DECLARE BoundObjType
DECLARE BoundSrf
DECLARE Align
DECLARE strEnd
DECLARE strLength
DECLARE DEV
DECLARE VCT
DECLARE MaxDst
DECLARE RAD
DECLARE DIRAlign
DECLARE RPSIndex 2
DECLARE TOL
DECLARE TOLLow
DECLARE TOLHigh
DECLARE TolState ""Pass""
DECLARE Axis {""X"",""Y"",""Z""}
DECLARE ON ""On""
DECLARE OFF ""Off""
DECLARE idxFound
DECLARE BndToPoint 0
DECLARE strIgnoreCase $ON
DECLARE intRes
DECLARE dummy ""dummy""
DECLARE idx
DECLARE i
DECLARE AnzRPS
DECLARE NamRPS
DECLARE NameRPS
DECLARE Ausrigr
DECLARE AnzahlRPS
DECLARE AnzAusrb
DECLARE AnzKr
DECLARE AlleKR
DECLARE Anzvor
DECLARE Anzvac
DECLARE Status

#
#MACRO PAUSE ( $Safety )
#MACRO PAUSE ( $nbIter )
#MACRO PAUSE ( $Updatable )

#set Safety 0.25
#set nbIter 10
#set Updatable 1


#REFRESH OFF
IF $RefTv3d == 0
    WINDOW REFRESH ( ""Off"", ""Off"" )
    TREEVIEW REFRESH ( ""Off"" )
    MACRO COMMAND ECHO ( ""Off"" )
ENDIF


TREEVIEW OBJECT SELECT ALL
MEASURE CONTROL DATA_ALIGNMENT (, ""Active"",  )

DECLARE layerNames
LAYER NAME ALL GET ( layerNames )
SET i 1
DECLARE iRps 1
WHILE $i <= SIZE ( layerNames )
    DECLARE found
    MACRO STRING FIND_FIRST ( $layerNames[$i], ""RPS-Syste"", 1, found)
    
    IF $found == 1
        SET NameRPS[$iRps] $layerNames[$i]
        ++iRps
    ENDIF    
    
    ++i
ENDWHILE

IF $Safety != 0
    #SET Safety expr($Safety*100)
ENDIF

SET AnzRPS SIZE ( NameRps )

SET i 1
WHILE $i <= $AnzRPS
    set cntIter 1
    set AnzahlRPS 1
    TREEVIEW OBJECT SELECT NONE
    IF SIZE ( NameRps ) > 1
        LAYER OBJECT SELECT ALL ( $NameRPS[$i] )
    ELSE
        TREEVIEW REFERENCE_TARGET SELECT ALL
    ENDIF
    
    TREEVIEW REFERENCE_TARGET COUNT SELECTED GET (nbRPS )
    TREEVIEW REFERENCE_TARGET NAME SELECTED GET (NamRPS )    
    
    set cntRPS 1
    WHILE $cntRPS <= $nbRPS
        TREEVIEW REFERENCE_TARGET POINT FEATURE PROPERTIES BOUND_FEATURE GET( BoundObj, $NamRPS[$cntRPS])
        IF $BoundObj != ""Closest Data""
            IF $BoundObj != """"
                ++cntBound
                TREEVIEW FEATURE PROPERTIES TYPE GET(BoundObjType,$BoundObj)
                IF $BoundObjType != ""Point""
                    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Extract"", $BoundObj)
                ELSE
                    MACRO STRING LENGTH GET ( $BoundObj, idx )
                    SET idx expr($idx-1)
                    MACRO STRING SUBSTRING ( $BoundObj, $idx, 2, intRes )
                    TREEVIEW FEATURE PROPERTIES DEPENDENCY SOURCE_OBJECTS GET(BoundSrf, $BoundObj)
                    IF $intRes == ""VC""
                        #SET nbIter 5
                        MACRO ECHO (""Symmetry-RPS: Maximum number of iterations set to $nbIter"")
                        TREEVIEW OBJECT SELECT NONE
                        TREEVIEW OBJECT SELECT ( $BoundObj )
                        TREEVIEW OBJECT SELECT SOURCE_FROM_SELECTED_OBJECTS ( ""Features"", $BoundObj)
                        TREEVIEW OBJECT SELECT SOURCE_FROM_SELECTED_OBJECTS ( ""Features"", )
                        MEASURE EXTRACT MEASURED
                    ELSE
                        TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET(VCT[1], VCT[2], VCT[3], $BoundSrf)
                        
                        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED MAX_DISTANCE GET ( MaxDst, $BoundSrf )
                        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES RADIUS GET ( RAD, $BoundSrf )
                        IF expr(ABS($VCT[1])) > expr(ABS($VCT[2]))
                            IF expr(ABS($VCT[1])) > expr(ABS($VCT[3]))
                                IF $VCT[1] >= 0
                                    SET DIRAlign ""-X""
                                ELSE
                                    SET DIRAlign ""+X""
                                ENDIF
                            ENDIF
                        ENDIF
                        IF expr(ABS($VCT[2])) > expr(ABS($VCT[1]))
                            IF expr(ABS($VCT[2])) > expr(ABS($VCT[3]))
                                IF $VCT[2] >= 0
                                    SET DIRAlign ""-Y""
                                ELSE
                                    SET DIRAlign ""+Y""
                                ENDIF
                            ENDIF
                        ENDIF
                        IF expr(ABS($VCT[3])) > expr(ABS($VCT[2]))
                            IF expr(ABS($VCT[3])) > expr(ABS($VCT[1]))
                                IF $VCT[3] >= 0
                                    SET DIRAlign ""-Z""
                                ELSE
                                    SET DIRAlign ""+Z""
                                ENDIF
                            ENDIF
                        ENDIF
                        TREEVIEW REFERENCE_TARGET POINT FEATURE PROPERTIES BOUND_FEATURE ($NamRPS[$cntRPS])
                        TREEVIEW REFERENCE_TARGET POINT SURFACE PROPERTIES ALIGNMENT_DIRECTION( $DIRAlign,$NamRPS[$cntRPS])
                        TREEVIEW REFERENCE_TARGET POINT SURFACE PROPERTIES EXTRACT MEASURED POINT_CLOUD RADIUS( $RAD, $NamRPS[$cntRPS])
                        TREEVIEW REFERENCE_TARGET POINT SURFACE PROPERTIES EXTRACT MEASURED POINT_CLOUD DEPTH( $MaxDst, $NamRPS[$cntRPS])
                    ENDIF
                ENDIF
                DECLARE len
                MACRO STRING LENGTH GET ( $BoundObj, len )
                MACRO STRING SUBSTRING ( $BoundObj, EXPR_I($len-2), , strEnd )
                IF $strEnd == ""_PT""
                    SET BndToPoint 1
                    SET strLength EXPR($len - 3)
                    MACRO STRING SUBSTRING ($BoundObj, , $strLength, BoundObj)
                ENDIF
                SYBETRO STRING FIND IN_ARRAY (idxFound, $BoundObjects, $BoundObj, $strIgnoreCase)
                IF $idxFound == -1
                    ++cntField
                    SET BoundObjects[$cntField] $BoundObj
                ENDIF
            ENDIF
        ENDIF
        ++cntRPS
    ENDWHILE
    MEASURE EXTRACT MEASURED ( $BoundObjects )
    
    
    #Felermeldung #############´prüfen
    
    
    
    
    IF $nbRPS > 0
        SET cntBound 0
        SET cntField 0
        SET BoundObjects """"
        SET cntBound 0
        SET cntRPS 1
        WHILE $cntIter < $nbIter
            TREEVIEW OBJECT SELECT NONE
            SET cntRPS 1
            SET cntBound 0
            WHILE $cntRPS <= $nbRPS
                TREEVIEW REFERENCE_TARGET PROPERTIES WEIGHT GET(Weight, $NamRPS[$cntRPS])
                IF $Weight > 0
                    TREEVIEW OBJECT SELECT NONE
                    TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( $NamRPS[$cntRPS],  )
                    
                    TREEVIEW REFERENCE_TARGET PROPERTIES TOLERANCE GET (Tol , )
                    
                    TREEVIEW REFERENCE_TARGET PROPERTIES DISTANCE_ALONG_XYZ GET(Dev, $NamRPS[$cntRPS])
                    SET TOL expr($TOL * (1-$Safety))
                    set Dev EXPR(ABS($Dev))
                    IF $Dev >= $TOL
                        SET TolState ""Fail""
                        BREAK
                    ELSE
                        #IF $Dev != 0
                        #SET TolState ""Pass""
                        #ELSE
                        SET TolState ""Fail""
                        #BREAK
                        #ENDIF
                    ENDIF
                ENDIF
                ++cntRPS
            ENDWHILE
            IF $AnzahlRPS == 1
                SET TolState ""Fail""
            ENDIF
            IF $TolState == ""Fail""
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP SELECT ( ""1"", ""On"" )
                TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( ""1"", Ausrigr )
                TREEVIEW DATA_ALIGNMENT COUNT GET ( ""1"", Anzvor )
                ALIGN REFERENCE_TARGETS OPTIONS CREATE MAX_NB_ITERATIONS(100)
                ALIGN REFERENCE_TARGETS CREATE ($NamRPS,  $NameRPS[$cntIter])
                TREEVIEW DATA_ALIGNMENT COUNT GET ( ""1"", Anzvac )                
                
                if $Anzvor == $Anzvac
                    
                    #MACRO PAUSE ( ,""Die RPS Ausrichtung konnte nicht durchgeführt werden, da nicht alle Merkmale exrtrahiet werden konnten."" )
                    MACRO END (  )
                    
                ENDIF    
                
                ++ AnzahlRPS
                IF $BndToPoint == 0
                    ++cntIter
                    BREAK
                ENDIF
            ELSE
                BREAK
            ENDIF
            
            ++ cntRPS
            ++cntIter
            
        ENDWHILE
        
    ELSE
    ENDIF
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP SELECT ( ""1"", ""On"" )
    TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( ""1"", Ausrigr )
    TREEVIEW DATA_ALIGNMENT COUNT GET(""1"" , nb[$i] )
    set AnzAusrb EXPR ( $i - 1 )
    if $nb[$i] > $nb[$AnzAusrb]
        IF $Updatable != 0
            TREEVIEW DATA_ALIGNMENT SELECT NONE
            TREEVIEW DATA_ALIGNMENT COUNT GET(, $nb[$i])
            TREEVIEW DATA_ALIGNMENT SELECT ( 1,  $nb[$i] )
            TREEVIEW DATA_ALIGNMENT PROPERTIES UPDATABLE ( ""Off"",  )
        ENDIF
        
        TREEVIEW DATA_ALIGNMENT SELECT NONE
        TREEVIEW DATA_ALIGNMENT SELECT( ""1"", $nb[$i])
        TREEVIEW DATA_ALIGNMENT PROPERTIES NAME ( $NameRPS[$i], )
        if $NameRPS[$i] == ""RPS-System""
            IF $AnzRPS > 1
                TREEVIEW OBJECT SELECT NONE
                TREEVIEW OBJECT SELECT FROM_CUSTOM_PROPERTY ( ""SYBETRO.LOCAL_ALIGN_GROUP"", """")
                MEASURE CONTROL DATA_ALIGNMENT SPECIFIC ( , $Ausrigr, $NameRPS[$i],  )
            ENDIF
        ELSE    
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT FROM_CUSTOM_PROPERTY ( ""SYBETRO.LOCAL_ALIGN_GROUP"", $NameRPS[$i],)
            MEASURE CONTROL DATA_ALIGNMENT SPECIFIC ( , $Ausrigr, $NameRPS[$i],  )
            TREEVIEW OBJECT SELECT POP
            
            
            
        ENDIF
    ENDIF    
    ++i
ENDWHILE

ALIGN DATA_ALIGNMENT ACTIVE ( $Ausrigr,""RPS-System"" , ""Off"" )

set i 1
TREEVIEW FEATURE COUNT GET ( AnzKr )
TREEVIEW FEATURE NAME ALL GET ( NamRPS )
WHILE $i <= $AnzKr
    set Status 0
    TREEVIEW OBJECT PROPERTIES CUSTOM GET ( ""SYBETRO.LOCAL_ALIGN_GROUP"",  Align, $NamRPS[$i]  )
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT UNMEASURED ( ""On"", ""On"" )    
    TREEVIEW FEATURE SELECT GET ( $i, Status )
    
    if $Status == ""On""
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW FEATURE SELECT ( $i )
        if $Align == """"
            TREEVIEW FEATURE PROPERTIES EXTRACT MEASURED DATA_ALIGNMENT ( $Ausrigr, ""RPS-System"", )
        ELSE
            
            TREEVIEW FEATURE PROPERTIES EXTRACT MEASURED DATA_ALIGNMENT  ( $Ausrigr, $Align ,  )
        ENDIF    
    ENDIF
    ++ i
ENDWHILE

#Refresh ON
IF $RefTv3d == 0
    WINDOW REFRESH ( ""On"", ""On"" )
    WINDOW REFRESH NOW
    TREEVIEW REFRESH ( ""On"" ) 
ENDIF
";

            // Returns the assembled script text wrapped as a custom command. Because _macroContent
            // is rebuilt on each call, it always reflects the argument names of the latest
            // invocation.
            return Command.Custom(_macroContent, false);

        }
    }
}
