/*
 * Registers a build-time macro command whose script builds one curve-based feature with a chamfer
 * or radius offset. InitInternal fills the English and German resources and the command info.
 * PrepareMacroContent ignores its arguments and returns that script. The script asks for a shape
 * and a measurement method, then has the user pick exactly two primitives of that shape on the
 * CAD. It gives the first primitive the size of the second and measures the line between their
 * centers. It then deletes the second primitive and the line, and uses the line length and the
 * size difference as offsets in the first feature's measurement settings.
 */
using System.Globalization;
using System.Collections.Generic;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Holds no state of its own. The script text is rebuilt into _macroContent on every
    /// PrepareMacroContent call.
    /// </summary>
    public class SYBETROParsedCmdFEATURE_CURVE_BASED_WITH_CHAMFER_PICK_ON_NURBS : BuildtimeCommand
    {
        /// <summary>
        /// Resources must be filled before CommandInfo is built, because the command info reads
        /// Resources.Description and Resources.MenuLocation. Swapping the two steps would read them
        /// before they are set.
        /// </summary>
        protected override void InitInternal()
        {
            // Each text has an invariant entry and a German ("de") entry under the same key:
            // "menuLoc" for the menu path and "desc" for the description.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Measure\Create a feature with a chamfer interactively..." },
                { CultureInfo.InvariantCulture, "desc", "Creates a curve-based feature with a chamfer or a radius interactively on the CAD" },
                { new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Messen\Merkmal mit Fase (z. B. Kragenloch) interaktiv erstellen..." },
                { new CultureInfo("de"), "desc", "Erstellt ein kurvenbasiertes Merkmal mit einer Fase oder einem Radius (z.B. Kragenloch) interaktiv am CAD" },
            };
            // The script header repeats this name without the leading "SYBETRO MCR" words, and
            // repeats the menu and description texts given in Resources. A rename or text change
            // therefore has to touch both places.
            CommandInfo = new CComCmdInfo("SYBETRO MCR FEATURE CURVE_BASED WITH_CHAMFER PICK_ON_NURBS", Resources.Description);
            // The menu path is the shared Mscl.CmdMenuPrefix followed by the localized path.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The script ends early in three places. If the host version is below the declared
        /// version, it pauses with a message and ends normally. If the dialog is cancelled
        /// (BOX_result "0"), it turns refresh back on and ends normally. If the user made a number
        /// of new features other than two, it deletes them and ends with "Error". The new features
        /// are found by selecting every feature name collected before the pick, inverting that
        /// selection and reading the selected names.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Inside the script, list is reused. After the pick it holds the two new names; then
            // list[5] gets the line's index, list[4] the first feature's index and list[3] the
            // second's. The loop over 3 and 4 runs the nominal/measured swap on any feature whose
            // content reads "Measured". temp_var_a[1] and [2] take the second feature's sizes, [3]
            // the first feature's length, radius or diameter, and [4] the line length.
            _macroContent = 
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>FEATURE CURVE_BASED WITH_CHAMFER PICK_ON_NURBS</Name>
#     <MenuLocation>Pelrebex-3d macros\Measure\Create a feature with a chamfer interactively...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messen\Merkmal mit Fase (z. B. Kragenloch) interaktiv erstellen...</MenuLocation_de>
#     <Description>Creates a curve-based feature with a chamfer or a radius interactively on the CAD</Description>
#     <Description_de>Erstellt ein kurvenbasiertes Merkmal mit einer Fase oder einem Radius (z.B. Kragenloch) interaktiv am CAD</Description_de>
# </MsclCommandInfo>
##############################################################################

DECLARE version ""20.09""
DECLARE name_cirle_a
DECLARE name_cirle_b
DECLARE name_line ""temp line""
DECLARE temp_var_a
DECLARE temp_var_b
DECLARE list

#Guide Instructions for check Version
DECLARE guide_instruc_a
DECLARE guide_instruc_aa

#Guide Instructions for the main function

DECLARE guide_instruc_bb
DECLARE guide_instruc_bbb
DECLARE guide_instruc_bbbb
DECLARE guide_instruc_bbbbb

DECLARE BOX_name
DECLARE BOX_label_geo
DECLARE BOX_label_method
DECLARE list_geo
DECLARE result_geo
DECLARE list_method
DECLARE result_method
DECLARE BOX_OK
DECLARE BOX_Cancel

# check Language and set meassages 
DECLARE language
CONFIG LANGUAGE GET ( language )
if $language == ""German""
    SET guide_instruc_a ""inkompatible Version""
    SET guide_instruc_aa ""PolyWorks ist mindestens in der Version 2020 IR9 zu verwenden. Bitte updaten!""
    SET list_geo {""Kreis"",""Langloch"",""Rechteck"",""Vieleck"",""Ellipse""}
    SET guide_instruc_bb "" mit Fase / Radius erzeugen.""
    SET guide_instruc_bbb "" auf der Ebene erzeugen""
    SET guide_instruc_bbbb "" mit der richtigen Größe erzeugen""
    SET guide_instruc_bbbbb "" rechts klick um zu beenden""
    SET BOX_name ""Bitte auswählen""
    SET BOX_label_geo ""Geometrie""
    SET BOX_label_method ""Messmethode""
    SET list_method {""Extrahieren"",""Tasten"",""CNC Tasten"",""Soll-Geometrie benutzen""}
    SET BOX_OK ""Weiter""
    SET BOX_Cancel ""Abbrechen""
ELSE
    SET guide_instruc_a ""incompatible version""
    SET guide_instruc_aa ""PolyWorks must be used in at least version 2020 IR9. Please update!""
    SET list_geo {""Circle"",""Slot"",""Rectangle"",""Polygon"",""Ellipse""}
    SET guide_instruc_bb "" create with chamfer / radius""
    SET guide_instruc_bbb "" on the plane""
    SET guide_instruc_bbbb "" with the exact size""
    SET guide_instruc_bbbbb "" right click to end""
    SET BOX_name ""Please select""
    SET BOX_label_geo ""Geometry""
    SET BOX_label_method ""Method""
    SET list_method {""Extract"",""Probe"",""CNC Probe"",""Use Nominal-Primitive""}
    SET BOX_OK ""Continue""
    SET BOX_Cancel ""Cancel""
ENDIF

#check version
DECLARE check_version
HELP SOFTWARE VERSION GET ( check_version )
IF $check_version < ""$version""
    MACRO PAUSE ( $guide_instruc_a,$guide_instruc_aa )
    MACRO END ( ""No Error"" )
ENDIF

#Dialogbox for geometry and measure method
DECLARE BOX_result
DECLARE BOX_ID
MACRO INPUT DIALOG_BOX DEFINE ( BOX_ID,$BOX_name )
MACRO INPUT DIALOG_BOX RADIO_GROUP ( $BOX_ID,$BOX_label_geo,$list_geo,$list_geo[1] )
MACRO INPUT DIALOG_BOX RADIO_GROUP ( $BOX_ID,$BOX_label_method,$list_method,$list_method[1] )
MACRO INPUT DIALOG_BOX SHOW ( $BOX_ID,$BOX_OK,$BOX_Cancel,BOX_result,result_geo,result_method)

# If User press Cancel
IF $BOX_result == ""0""
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"" )
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
    MACRO END ( ""No Error"" )
ENDIF

# interactive create 2 geometrys
TREEVIEW FEATURE NAME ALL GET ( list,""On"",""On"")
MACRO GUIDING_INSTRUCTIONS ( ""On"",""${result_geo}${guide_instruc_bb}"",""1.${result_geo}${guide_instruc_bbb}${_NEWLINE}   2.${result_geo}${guide_instruc_bbbb}${_NEWLINE}      3.${guide_instruc_bbbbb}"",,""Off"")
IF $result_geo == $list_geo[1]
    FEATURE PRIMITIVE CIRCLE PICK_ON_NURBS
ELSEIF $result_geo == $list_geo[2]
    FEATURE PRIMITIVE SLOT PICK_ON_NURBS
ELSEIF $result_geo == $list_geo[3]
    FEATURE PRIMITIVE RECTANGLE PICK_ON_NURBS
ELSEIF $result_geo == $list_geo[4]
    FEATURE PRIMITIVE POLYGON PICK_ON_NURBS
ELSEIF $result_geo == $list_geo[5]
    FEATURE PRIMITIVE ELLIPSE PICK_ON_NURBS
ENDIF


TREEVIEW REFRESH ( ""Off"" )
WINDOW REFRESH ( ""Off"" )
MACRO GUIDING_INSTRUCTIONS ( ""Off"" )

# Validation
TREEVIEW OBJECT SELECT NONE
IF $list
    TREEVIEW OBJECT SELECT ( $list,""On"")
ENDIF
TREEVIEW FEATURE SELECT INVERT ( ""On"",""On"")
TREEVIEW FEATURE NAME SELECTED GET ( list )
IF SIZE ( list ) != 2
    EDIT OBJECT DELETE ( )
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"" )
    SYBETRO MESSAGE ERROR ( ""Please create exactly two objects. The function is canceled."", ""Bitte erstellen Sie genau zwei Objekte. Die Fuktion wird abgebrochen."" )
    MACRO END ( ""Error"" )
ENDIF

# Select the new featurs and create a line
SET name_line ""$name_line $list[1]-$list[2]""
FEATURE PRIMITIVE LINE FROM_CENTER_POINTS ( $name_line )
TREEVIEW FEATURE INDEX GET ( $name_line,list[5])
TREEVIEW FEATURE INDEX GET ( $list[1],list[4])
TREEVIEW FEATURE INDEX GET ( $list[2],list[3])
TREEVIEW OBJECT SELECT NONE

MACRO INTERACTIVITY ( ""On"" )

# check the content
DECLARE i ""3""
WHILE ""$i"" <= ""4""
    TREEVIEW FEATURE SELECT ( $list[$i],""On"")
    TREEVIEW FEATURE PROPERTIES CONTENTS GET ( list[6], )
    IF $list[6] == ""Measured""
        FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
    ENDIF
    TREEVIEW OBJECT SELECT NONE
    ++i
ENDWHILE



# get the properites from the features
IF $result_geo == $list_geo[1]
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( ""$list[3]"",""On"")
    TREEVIEW PRIMITIVE CIRCLE PROPERTIES RADIUS GET ( temp_var_a[1],)
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( ""$list[4]"",""On"")
    TREEVIEW PRIMITIVE CIRCLE PROPERTIES RADIUS GET ( temp_var_a[3])
ELSEIF $result_geo == $list_geo[2]
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[3],""On"")
    TREEVIEW PRIMITIVE SLOT PROPERTIES LENGTH GET ( temp_var_a[1] )
    TREEVIEW PRIMITIVE SLOT PROPERTIES WIDTH GET ( temp_var_a[2] )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[4],""On"")
    TREEVIEW PRIMITIVE SLOT PROPERTIES LENGTH GET ( temp_var_a[3] )
ELSEIF $result_geo == $list_geo[3]
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[3],""On"")
    TREEVIEW PRIMITIVE RECTANGLE PROPERTIES LENGTH GET ( temp_var_a[1] )
    TREEVIEW PRIMITIVE RECTANGLE PROPERTIES WIDTH GET ( temp_var_a[2] )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[4],""On"")
    TREEVIEW PRIMITIVE RECTANGLE PROPERTIES LENGTH GET ( temp_var_a[3] )
ELSEIF $result_geo == $list_geo[4]
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[3],""On"")
    TREEVIEW PRIMITIVE POLYGON PROPERTIES DIAMETER GET ( temp_var_a[1] )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[4],""On"")
    TREEVIEW PRIMITIVE POLYGON PROPERTIES DIAMETER GET ( temp_var_a[3] )
ELSEIF $result_geo == $list_geo[5]
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[3],""On"")
    TREEVIEW PRIMITIVE ELLIPSE PROPERTIES MAJOR_DIAMETER GET ( temp_var_a[1] )
    TREEVIEW PRIMITIVE ELLIPSE PROPERTIES MINOR_DIAMETER GET ( temp_var_a[2] )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE NOMINAL SELECT ( $list[4],""On"")
    TREEVIEW PRIMITIVE ELLIPSE PROPERTIES MAJOR_DIAMETER GET ( temp_var_a[3] )
ENDIF

# select the first nominal feature
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE INDEX GET ( $list[1],list[3])
TREEVIEW FEATURE NOMINAL SELECT ( $list[3],""On"")

# edit the nominal feature
IF $result_geo == $list_geo[1]
    TREEVIEW PRIMITIVE CIRCLE PROPERTIES RADIUS ( $temp_var_a[1])
ELSEIF $result_geo == $list_geo[2]
    TREEVIEW PRIMITIVE SLOT PROPERTIES LENGTH ( $temp_var_a[1] )
    TREEVIEW PRIMITIVE SLOT PROPERTIES WIDTH ( $temp_var_a[2] )
ELSEIF $result_geo == $list_geo[3]
    TREEVIEW PRIMITIVE RECTANGLE PROPERTIES LENGTH ( $temp_var_a[1] )
    TREEVIEW PRIMITIVE RECTANGLE PROPERTIES WIDTH ( $temp_var_a[2] )
ELSEIF $result_geo == $list_geo[4]
    TREEVIEW PRIMITIVE POLYGON PROPERTIES DIAMETER ( $temp_var_a[1] )
ELSEIF $result_geo == $list_geo[5]
    TREEVIEW PRIMITIVE ELLIPSE PROPERTIES MAJOR_DIAMETER ( $temp_var_a[1] )
    TREEVIEW PRIMITIVE ELLIPSE PROPERTIES MINOR_DIAMETER ( $temp_var_a[2] )
ENDIF

# get the lenght of the line
MACRO INTERACTIVITY ( ""Off"" )
DECLARE errState
TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE NOMINAL SELECT ( $list[5] )
MACRO GET_ERROR_STATUS ( errState )
TREEVIEW PRIMITIVE LINE PROPERTIES LENGTH GET ( temp_var_a[4] )

# delete the second feature and the line
EDIT OBJECT DELETE ( $list[2] )
EDIT OBJECT DELETE ($name_line)

IF $errState == ""Error""
    EDIT OBJECT DELETE ( $list[1] )
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"" )
    WINDOW REFRESH NOW
    SYBETRO MESSAGE ERROR ( ""The object could not be created as desired. You may have created too many objects or objects in the same position."", ""Das Objekt konnte nicht wie gewünscht erstellt werden. Evtl. haben Sie zu viele Objekte oder Objkete an der gleichen Postition erstellt."" )
    MACRO END ( ""Error"" )
ENDIF

MACRO INTERACTIVITY ( ""On"" )

# calc the Offset to plane -> if features is a circle use radius else use the diameter
IF $result_geo == $list_geo[1]
    SET temp_var_b EXPR ( ($temp_var_a[3]-$temp_var_a[1])+1 )
ELSE
    SET temp_var_b EXPR ( (($temp_var_a[3]-$temp_var_a[1])/2)+1 )
ENDIF

# set the measure method for the feature and edit the properties for measuring
IF $result_method == $list_method[1]
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Extract"",$list[1] )
    TREEVIEW FEATURE CURVE_BASED PROPERTIES EXTRACT MEASURED METHOD ( ""Standard"",$list[1] )
    TREEVIEW FEATURE CURVE_BASED PROPERTIES EXTRACT MEASURED STANDARD FIT_ZONE TYPE ( ""Offset"",$list[1] )
    TREEVIEW FEATURE CURVE_BASED PROPERTIES EXTRACT MEASURED STANDARD FIT_ZONE OFFSET OFFSET_TO_PLANE ( $temp_var_a[4],$list[1]) 
    TREEVIEW FEATURE CURVE_BASED PROPERTIES EXTRACT MEASURED STANDARD FIT_ZONE OFFSET CONSTRAINING_PLANE TANGENT_OFFSET ( $temp_var_b,$list[1] )
ELSEIF $result_method == $list_method[2]
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Probe"",$list[1] )
ELSEIF $result_method == $list_method[3]
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""CNC Probe"",$list[1] )
    TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT POINTS_NOT_ON_REFERENCE_SURFACE ( ""Acquire"",$list[1] )
    TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT FROM_NOMINAL OFFSET_TO_PLANE ( $temp_var_a[4],$list[1] )
    TREEVIEW FEATURE PROPERTIES PROBE MEASUREMENT_POINT FROM_NOMINAL LOCAL_CONSTRAINING_PLANE TANGENT_OFFSET ( $temp_var_b,$list[1] )
ELSEIF $result_method == $list_method[4]
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD ( ""Use Nominal Primitive"",$list[1] )
ENDIF


TREEVIEW REFRESH ( ""On"" )
WINDOW REFRESH ( ""On"" )
WINDOW REFRESH NOW";
            // Before setting the method, the script copies the second feature's sizes onto the
            // first one's nominal. It computes temp_var_b as the radius difference plus 1 for a
            // circle, otherwise half the difference plus 1. For example, radii 6 and 5 give 2, and
            // slot lengths 24 and 20 give (24 - 20) / 2 + 1 = 3. If selecting the line's nominal
            // reported an error, the first feature is deleted as well. Extract and CNC Probe use
            // the line length as offset to plane and temp_var_b as tangent offset.
            return Command.Custom(_macroContent, false);
        }
    }
}
