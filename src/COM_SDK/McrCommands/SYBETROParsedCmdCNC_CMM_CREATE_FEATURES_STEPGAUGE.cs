/*
 * Registers a menu command with English and German menu text and description, and hands a fixed
 * measuring macro to the script engine. InitInternal builds the localized resources first, then
 * derives the command info and menu path from them; PrepareMacroContent returns the script text as
 * a custom command. When run, the script asks for a line offset, a step distance and a gauge
 * length. It then creates the alignment features AF1, AF2 and AF3 with a helper point and plane.
 * After that, three times over, it creates CNC comparison points, fit points and distance features
 * for the front and back faces of each step.
 */
using System.Collections.Generic;


using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Declares no fields of its own; both overrides fill members it inherits from
    /// BuildtimeCommand, namely Resources, CommandInfo and _macroContent.
    /// </summary>
    public class SYBETROParsedCmdCNC_CMM_CREATE_FEATURES_STEPGAUGE : BuildtimeCommand
    {
        /// <summary>
        /// Resources must be assigned before CommandInfo, because both the description passed to
        /// CComCmdInfo and the menu location appended to Mscl.CmdMenuPrefix are read from it.
        /// </summary>
        protected override void InitInternal()
        {
            // Each entry pairs a culture with a key and a text. The invariant culture supplies the
            // English strings and "de" the German ones, under the same two keys "menuLoc" and
            // "desc". The same texts appear as MenuLocation and Description entries in the script
            // header, so a change here should be mirrored there.
            Resources = new MsclEngine.COM.CommandResources()
                {
                    //English
                    {System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\CNC CMM Setup\\Create Features Stepgauge..."},
                    {System.Globalization.CultureInfo.InvariantCulture, "desc", "Dialog: Creates features to measure a stepgauge"},
                    //German
                    {new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\CNC-KMG Einrichtung\\Merkmale erzeugen Stufenendmaß..."},
                    {new System.Globalization.CultureInfo("de"), "desc", "Dialog: Erstellt Merkmale für eine Stufenendmaßmessung"},
                };

            // The command name given here identifies the command. It differs from the Name inside
            // the script header, which lacks the SYBETRO MCR prefix.
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR CNC_CMM CREATE FEATURES STEPGAUGE", Resources.Description);
            //Set the menu location
            CommandInfo.MenuLocationSet(MsclEngine.Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The script collects its three inputs through its own MACRO INPUT dialog, which matches
        /// the empty Arguments block in its header, so args play no part in building the result.
        /// Object names embed the position, the iteration number and a counter that steps by two:
        /// 1, 3, 5 for the first point and 2, 4, 6 for the second. This keeps comparison point
        /// names unique even though first_point never changes within a loop. The front loop passes
        /// y components -1 and 1 for the first and second comparison point, and the back loop swaps
        /// them. Six dummy objects seed the groups the loops add to and are deleted at the end.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The macro stops early when the step distance is at most 1 or the length does not
            // exceed it. nb_steps = EXPR_I(abs(length/dist)/2); with dist 10 and length 100 this
            // gives 5. The front loop keeps first_point at 0 and moves second_point through 10,
            // 30, 50, 70, 90 in steps of 2*dist. After 90 it becomes 110 > 100, count_steps is
            // forced to 99999 and the loop ends, giving D_10 to D_90. The back loop starts at 10
            // and 20 and runs 20, 40, 60, 80, 100, again giving distances 10 to 90.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>CNC_CMM CREATE FEATURES STEPGAUGE</Name>
#     <MenuLocation>Pelrebex-3d macros\CNC CMM Setup\Create Features Stepgauge...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\CNC-KMG Einrichtung\Merkmale erzeugen Stufenendmaß...</MenuLocation_de>
#     <Description>Dialog: Creates features to measure a stepgauge</Description>
#     <Description_de>Dialog: Erstellt Merkmale für eine Stufenendmaßmessung</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

##Changes#####
#20190701 AB: Punkte erzeugung angepasst, der erste Punkt muß für jeden ABstand neu gemessen werden.
#             Helplane Orientierung invertiert damit Punkt richtig kompensiert wird.

#Anleitung:
#
#1.	Leeres Inspector Projekt öffnen
#2. Makro starten und Parameter angeben
#3. In der Baumansicht werden automatisch die Merkmale erstellt.

DECLARE nb_steps
DECLARE dist_steps
DECLARE count_steps
DECLARE length_stepgauge

DECLARE line_offset
DECLARE first_point
DECLARE second_point
DECLARE firstcount_point
DECLARE secondcount_point
DECLARE distanceName
DECLARE clearance 20
DECLARE count_iteration
DECLARE nb_iteration

DECLARE nb_feature

WINDOW REFRESH (""Off"")
TREEVIEW REFRESH ( ""Off"" )


MACRO INPUT MULTIPLE_PARAMETERS ( ,""Enter values for Stepgauge"",{""double"",""Line Offset (mid to right):"","""",""double"",""Step-Distance:"","""",""double"",""Stepgauge length:"",""""},line_offset,dist_steps,length_stepgauge)



IF $dist_steps <= 1
    MACRO END ( ""No Error"" )
ENDIF

IF $length_stepgauge <= $dist_steps
    MACRO END ( ""No Error"" )
ENDIF



FEATURE PRIMITIVE LINE CREATE FROM_ORIGIN_AND_ORIENTATION ($line_offset,0,0,0,1,0,$length_stepgauge,""Nominal"",""AF2"")

TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Probe"", )
TREEVIEW FEATURE LINE PROPERTIES PROBE MANUAL POINT_ACQUISITION STANDARD USE_FIXED_NB_POINTS ( ""On"", )
TREEVIEW FEATURE LINE PROPERTIES PROBE MANUAL POINT_ACQUISITION STANDARD FIXED_NB_POINTS ( 3, )
TREEVIEW FEATURE PROPERTIES USE_GUIDING_MESSAGE ( ""On"", )
TREEVIEW FEATURE PROPERTIES GUIDING_MESSAGE ( ""First point start, second point end"", )


FEATURE PRIMITIVE POINT FROM_LINES ( ""HelpPoint"", )
EDIT OBJECT DELETE (""HelpPoint (2)"")
TREEVIEW OBJECT SELECT (""AF2"",""On"")
FEATURE PRIMITIVE PLANE FROM_LINE_AND_POINTS ( ""HelpPlane"" )

FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( 0,0,0,0,0,1, ""Nominal"",""AF1"")

TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Probe"", )
TREEVIEW FEATURE PLANE PROPERTIES PROBE MANUAL METHOD ( ""Standard"", )
TREEVIEW FEATURE PLANE PROPERTIES PROBE MANUAL STANDARD POINT_ACQUISITION STANDARD FIXED_NB_POINTS ( 4, )
TREEVIEW FEATURE PLANE PROPERTIES PROBE MANUAL STANDARD POINT_ACQUISITION STANDARD USE_FIXED_NB_POINTS ( ""On"", )

TREEVIEW FEATURE LINE PROPERTIES PROBE STANDARD CONSTRAINING_PLANE METHOD ( ""Use Plane Feature"", ""AF2"" )
TREEVIEW FEATURE LINE PROPERTIES PROBE STANDARD CONSTRAINING_PLANE PLANE_FEATURE ( ""AF1"", ""AF2"")


FEATURE PRIMITIVE POINT CREATE (0,0,0,""Nominal"",""AF3"")

TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Probe"", )
TREEVIEW FEATURE POINT PROPERTIES PROBE MANUAL METHOD ( ""Standard"", )
TREEVIEW FEATURE POINT PROPERTIES PROBE STANDARD COMPENSATION PLANE_FEATURE ( ""HelpPlane"", )
EDIT OBJECT INVERT_ORIENTATION2 ( ""HelpPlane"" )
TREEVIEW FEATURE POINT PROPERTIES PROBE STANDARD COMPENSATION METHOD ( ""Use Plane Feature"", )


TREEVIEW FEATURE GROUP ( ""Alignment"",{""AF1"",""AF2"",""AF3"",""HelpPoint"",""HelpPlane""} )
MEASURE COMPARISON_POINT TRIM OPTIONS CREATE USE_LINKED_REFERENCE_OBJECT ( ""Off"" )


MEASURE COMPARISON_POINT TRIM CREATE NUMERICALLY ( 0.0, 0.0, 0.0, ""DummyCMPPoint"", 1.0, 0.0, 0.0, 0.0, 0.0, 1.0 )
TREEVIEW COMPARISON_POINT GROUP ( ""MeasureFront"", ""DummyCMPPoint"")

MEASURE COMPARISON_POINT TRIM CREATE NUMERICALLY ( 0.0, 0.0, 0.0, ""DummyCMPPoint2"", 1.0, 0.0, 0.0, 0.0, 0.0, 1.0 )
TREEVIEW COMPARISON_POINT GROUP ( ""MeasureBack"", ""DummyCMPPoint2"")

FEATURE PRIMITIVE POINT CREATE ( 0.0, 0.0, 0.0, ""Nominal"", ""DummyFPoint"", )
TREEVIEW FEATURE GROUP (""ExportFront"" ,""DummyFPoint"" )

FEATURE PRIMITIVE POINT CREATE ( 0.0, 0.0, 0.0, ""Nominal"", ""DummyFPoint3"", )
TREEVIEW FEATURE GROUP (""ExportBack"" ,""DummyFPoint3"" )

FEATURE PRIMITIVE POINT CREATE ( 0.0, 0.0, 0.0, ""Nominal"", ""DummyFPoint2"", )
TREEVIEW FEATURE GROUP (""DistFront"" ,""DummyFPoint2"" )

FEATURE PRIMITIVE POINT CREATE ( 0.0, 0.0, 0.0, ""Nominal"", ""DummyFPoint4"", )
TREEVIEW FEATURE GROUP (""DistBack"" ,""DummyFPoint4"" )




SET nb_steps EXPR_I (abs ($length_stepgauge/$dist_steps)/2 )

SET nb_iteration 3
SET count_iteration 1

WHILE $count_iteration <= $nb_iteration
    SET first_point 0
    SET second_point $dist_steps
    SET count_steps 0
    SET firstcount_point 1
    SET secondcount_point 2
    
    
    WHILE $count_steps <= $nb_steps
        ++ count_steps
        MEASURE COMPARISON_POINT TRIM CREATE NUMERICALLY ( 0.0,$first_point, 0.0, ""CMP_${first_point}_${count_iteration}_${firstcount_point}"", 0, -1, 0.0, 0.0, 0 ,1)
        MEASURE COMPARISON_POINT TRIM CREATE NUMERICALLY ( 0.0, $second_point, 0.0, ""CMP_${second_point}_${count_iteration}_${secondcount_point}"", 0,1 , 0.0, 0.0, 0.0, 1 )
        TREEVIEW OBJECT SELECT ({""CMP_${first_point}_${count_iteration}_${firstcount_point}"",""CMP_${second_point}_${count_iteration}_${secondcount_point}""})
        TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD ( ""CNC Probe"", )
        TREEVIEW COMPARISON_POINT TRIM PROPERTIES PROBE CNC DEPTH ( 0.0, )
        TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""MeasureFront"",  )    
        
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE BEFORE_OBJECT DISTANCE ($clearance )
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE BEFORE_OBJECT (""On"")
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE AFTER_OBJECT DISTANCE ($clearance )
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE AFTER_OBJECT (""On"")
        
        FEATURE PRIMITIVE POINT FROM_COMPARISON_POINTS5 ( ""Surface Point"", ""Edge Point"", ""Edge Point"", ""P_F_${count_iteration}_${firstcount_point}"", )
        TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""ExportFront"", )
        SET distanceName EXPR ( $second_point-$first_point )
        FEATURE DISTANCE CREATE ( ""P_F_${count_iteration}_${firstcount_point}"",""P_F_${count_iteration}_${secondcount_point}"",""D_${distanceName}_${count_iteration}_${count_steps}"")
        TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""DistFront"" )
        SET second_point EXPR ( $second_point + $dist_steps*2 )
        IF $second_point > $length_stepgauge
            SET count_steps 99999
        ENDIF
        
        
        SET firstcount_point EXPR ( $firstcount_point+2 )
        SET secondcount_point EXPR ( $secondcount_point+2 )
        
        
        
    ENDWHILE
    
    
    
    SET first_point $dist_steps
    SET second_point EXPR ( $dist_steps*2 )
    SET count_steps 0
    SET firstcount_point 1
    SET secondcount_point 2
    
    
    WHILE $count_steps < $nb_steps
        ++ count_steps
        MEASURE COMPARISON_POINT TRIM CREATE NUMERICALLY ( 0.0,$first_point, 0.0, ""CMP_${first_point}_${count_iteration}_${firstcount_point}"", 0, 1, 0.0, 0.0, 0 ,1)
        MEASURE COMPARISON_POINT TRIM CREATE NUMERICALLY ( 0.0, $second_point, 0.0, ""CMP_${second_point}_${count_iteration}_${secondcount_point}"", 0,-1 , 0.0, 0.0, 0.0, 1 )
        TREEVIEW OBJECT SELECT ({""CMP_${first_point}_${count_iteration}_${firstcount_point}"",""CMP_${second_point}_${count_iteration}_${secondcount_point}""})
        TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD ( ""CNC Probe"", )
        TREEVIEW COMPARISON_POINT TRIM PROPERTIES PROBE CNC DEPTH ( 0.0, )
        TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""MeasureBack"",  )    
        
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE BEFORE_OBJECT DISTANCE ($clearance )
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE BEFORE_OBJECT (""On"")
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE AFTER_OBJECT DISTANCE ($clearance )
        TREEVIEW OBJECT PROPERTIES PROBE CNC CLEARANCE AFTER_OBJECT (""On"")
        
        FEATURE PRIMITIVE POINT FROM_COMPARISON_POINTS5 ( ""Surface Point"", ""Edge Point"", ""Edge Point"", ""P_B_${count_iteration}_${firstcount_point}"", )
        TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""ExportBack"", )
        SET distanceName EXPR ( $second_point-$first_point )
        FEATURE DISTANCE CREATE ( ""P_B_${count_iteration}_${firstcount_point}"",""P_B_${count_iteration}_${secondcount_point}"",""D_${distanceName}_${count_iteration}_${count_steps}"")
        TREEVIEW OBJECT_GROUP ADD_OBJECT ( ""DistBack"" )
        SET second_point EXPR ( $second_point + $dist_steps*2 )
        
        IF $second_point > $length_stepgauge
            SET count_steps 99999
        ENDIF
        
        SET firstcount_point EXPR ( $firstcount_point+2 )
        SET secondcount_point EXPR ( $secondcount_point+2 )
        
        
    ENDWHILE
    ++ count_iteration
ENDWHILE


EDIT OBJECT DELETE (""DummyCMPPoint"" )
EDIT OBJECT DELETE (""DummyCMPPoint2"" )
EDIT OBJECT DELETE (""DummyFPoint"" )
EDIT OBJECT DELETE (""DummyFPoint2"" )
EDIT OBJECT DELETE (""DummyFPoint3"" )
EDIT OBJECT DELETE (""DummyFPoint4"" )
";
            // The script in _macroContent is passed unchanged to Command.Custom, so any change to
            // the measuring steps means editing the string above, including its header entries.
            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
