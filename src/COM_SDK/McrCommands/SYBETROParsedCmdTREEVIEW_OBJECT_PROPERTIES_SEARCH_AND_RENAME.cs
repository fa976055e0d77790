/*
 * Registers a build-time macro command that, when run, asks which tree-view branches to process
 * and what text to search for and replace. It then rewrites the names of the objects in the chosen
 * branches with that substitution and reports how many names changed. InitInternal builds the
 * localized menu path and description and creates the command info from them. PrepareMacroContent
 * supplies the macro script as one string and wraps it in a custom command. The C# side only holds
 * and hands over the script; the dialog, the loops and the renaming all happen in the macro
 * language when the engine runs it.
 */
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Overrides two hooks of BuildtimeCommand: InitInternal sets up registration data and
    /// PrepareMacroContent produces the script that actually runs.
    /// </summary>
    public class SYBETROParsedCmdTREEVIEW_OBJECT_PROPERTIES_SEARCH_AND_RENAME : BuildtimeCommand
    {
        /// <summary>
        /// Fills the resource table first and then derives CommandInfo from it. The English and
        /// German texts here repeat the MenuLocation and Description entries in the script header
        /// further down, so a change to the menu path or wording has to be made in both places to
        /// keep them matching.
        /// </summary>
        protected override void InitInternal()
        {
            // Entries are keyed by culture and by the two keys menuLoc and desc. The
            // invariant-culture entries carry the English text and the de entries the German text,
            // each supplying both keys.
            var resources = new CommandResources();
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Edit\\Search and Rename Text in Objectnames");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Searches and replaces text segments in objects");
            resources.Add(new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Bearbeiten\\Suche und Ersetze Text in Objektnamen");
            resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Sucht und Ersetzt Textbereiche in Objektnamen");
            // Resources must be assigned before the next two lines run, because both read
            // Description or MenuLocation from this object.
            Resources = resources;
            // The first argument is a fixed command identifier string; the description comes from
            // the resource set just built rather than from a literal.
            CommandInfo = new CComCmdInfo("SYBETRO MCR TREEVIEW OBJECT PROPERTIES SEARCH_AND_RENAME", Resources.Description);
            // The final menu path is the shared prefix from Mscl.CmdMenuPrefix followed directly
            // by the localized location string.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Returns the runnable body of the command. The whole macro is a C# verbatim string, so
        /// every double quote inside it is written doubled. Sequences such as ${counter} are not C#
        /// interpolation and reach the macro engine unchanged, which expands them when the script
        /// runs.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The script reads the configured language to choose German or English dialog text. It
            // binds the seventeen checkboxes to DialogBoxValue[1..17] and the two edit boxes to
            // search and replace, so checkbox order must match the branch numbers. It ends early
            // if the dialog is closed or either text is empty. Checked indexes are copied in
            // ascending order into results. Each branch block compares results[counter1] with its
            // own number and advances counter1 on a match. For example, boxes 3, 5 and 6 give
            // results 3, 5, 6, blocks 3, 5 and 6 run in turn, and so the blocks must stay in
            // ascending order.
            _macroContent = @"
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 31.03.2020 - Makro um Sprache erweitert
# V3 / 26.08.2020 - Makro umbau von HTA auf DialogBox
#
############################ END HISTORY #################################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>TREEVIEW OBJECT PROPERTIES SEARCH_AND_RENAME</Name>
#     <MenuLocation>Pelrebex-3d macros\Edit\Search and Rename Text in Objectnames</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Suche und Ersetze Text in Objektnamen</MenuLocation_de>
#     <Description>Searches and replaces text segments in objects</Description>
#     <Description_de>Sucht und Ersetzt Textbereiche in Objektnamen</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################
#Localisation
DECLARE language
CONFIG LANGUAGE GET ( language )

# Set parameter for HTA
DECLARE objects
DECLARE results
DECLARE counter1 1
DECLARE counter2 1

#Declare variables for search and replace
DECLARE search
DECLARE replace

#Declare the variables for the old name and new name and counter in the loop
DECLARE name
DECLARE i 1
DECLARE j 1
DECLARE groups
DECLARE nameneu
DECLARE error

DECLARE counter 0

#Run DialogBox
DECLARE DialogBox
DECLARE DialogBoxResult
DECLARE DialogBoxValue
IF $language == ""German""
    MACRO INPUT DIALOG_BOX DEFINE ( DialogBox,""Auswahlmenü"" )
    MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,""In welchen Objektzweigen soll der Namensaustausch stattfinden?"",""Off"",""On"")
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Referenzobjekte"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Datenobjekte"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Ausrichtungen"", ""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Farbansichten"", ""On"")
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Merkmale"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Schnitte"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Vergleichspunkte"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Schieber"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Turbinenschaufeln"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Spalt und Bündigkeit"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Profillehren"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Benutzerdefinierte Messungen"",""On"" )
    MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,""Erweitert"",""On"",""On"")
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Interaktive Messungen"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Referenzstellen"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Koordinatensysteme"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Reportobjekte"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Formatierte Reporte"", )
    MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,"""",""Off"",""On"")
    MACRO INPUT DIALOG_BOX EDITBOX STRING ( $DialogBox,""Suche:"" )
    MACRO INPUT DIALOG_BOX EDITBOX STRING ( $DialogBox,""Ersetze:"" )
ELSE
    MACRO INPUT DIALOG_BOX DEFINE ( DialogBox,""Selection menu"" )
    MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,""In which branches should the text exchange take place?"",""Off"",""On"")
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Reference"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Data"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Data Alignment"", ""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Data Color Maps"", ""On"")
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Features"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Cross-Sections"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Comparison Points"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Calipers"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Airfoils"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Flush & Gap"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Profile"",""On"" )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Custom Measurements"",""On"" )
    MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,""Advanced"",""On"",""On"")
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Interactive Measurements"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Reference Targets"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Coordinate Systems"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Reports"", )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $DialogBox,""Formatted Reports"", )
    MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,"""",""Off"",""On"")
    MACRO INPUT DIALOG_BOX EDITBOX STRING ( $DialogBox,""Search for:"" )
    MACRO INPUT DIALOG_BOX EDITBOX STRING ( $DialogBox,""Replace by:"") 
ENDIF
MACRO INPUT DIALOG_BOX SHOW ( $DialogBox,""OK"",,DialogBoxResult,DialogBoxValue[1],DialogBoxValue[2],DialogBoxValue[3],DialogBoxValue[4],DialogBoxValue[5],DialogBoxValue[6],DialogBoxValue[7],DialogBoxValue[8],DialogBoxValue[9],DialogBoxValue[10],DialogBoxValue[11],DialogBoxValue[12],DialogBoxValue[13],DialogBoxValue[14],DialogBoxValue[15],DialogBoxValue[16],DialogBoxValue[17],search,replace)

#Cancel if X is pressed
IF $DialogBoxResult == ""0""
    MACRO END ( ""No Error"" )
ENDIF

#Cancel if Search and or Replace is empty
IF $search == """" OR $replace == """"
    SYBETRO MESSAGE WARNING ( ""No entry was made in ${_QUOTES}Search for${_QUOTES} or ${_QUOTES}Replace by${_QUOTES}. Cancel!"",""Unter ${_QUOTES}Suche${_QUOTES} oder ${_QUOTES}Ersetzen durch${_QUOTES} wurde keine Angabe gemacht. Abbruch!"" )
    MACRO END ( ""Error"" )
ENDIF    

#convert Checkboxes from old HTA to new checkboxes to use macroscript
SET counter1 1
While $counter1 <= 17
    IF $DialogBoxValue[$counter1] == ""On""
        SET results[$counter2] $counter1
        ++ counter2
    ENDIF
    ++ counter1
ENDWHILE

IF $results == """"
    SYBETRO MESSAGE WARNING ( ""No branch selection was made. Cancel!"",""Keine Objektzweig auswahl getätigt. Abbruch!"" )
    MACRO END ( ""Error"" )
ENDIF    

SET counter1 1

#reference objects
IF $results[$counter1] == ""1""
    TREEVIEW REFERENCE COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW REFERENCE NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW REFERENCE NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF
#data objects
IF $results[$counter1] == ""2""
    set i 1
    TREEVIEW DATA COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW DATA NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW DATA NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#alignment objects
IF $results[$counter1] == ""3""
    set i 1
    TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( groups )
    WHILE $j <= $groups
        TREEVIEW DATA_ALIGNMENT COUNT GET ($j, objects)
        set i 1
        while $i <= $objects
            TREEVIEW DATA_ALIGNMENT NAME GET (  $j,$i,  name)
            MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
            TREEVIEW DATA_ALIGNMENT NAME ( $j,$i, $nameneu )
            if $name != $nameneu
                ++counter
            ENDIF
            ++i
        ENDWHILE
        ++j
    ENDWHILE
    ++ counter1
ENDIF

#color map objects
IF $results[$counter1] == ""4""
    set i 1
    TREEVIEW DATA_COLOR_MAP COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW DATA_COLOR_MAP NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW DATA_COLOR_MAP NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#features
IF $results[$counter1] == ""5""
    set i 1
    TREEVIEW FEATURE COUNT GET ( objects,""On"",""On"")
    while $i <= $objects
        TREEVIEW FEATURE NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW FEATURE NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#cross sections
IF $results[$counter1] == ""6""
    set i 1
    TREEVIEW CROSS_SECTION COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW CROSS_SECTION NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW CROSS_SECTION NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#comparison points
IF $results[$counter1] == ""7""
    set i 1
    TREEVIEW COMPARISON_POINT COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW COMPARISON_POINT NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW COMPARISON_POINT NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#gauge calipers
IF $results[$counter1] == ""8""
    set i 1
    TREEVIEW GAUGE CALIPER COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW GAUGE CALIPER NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW GAUGE CALIPER NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#gauge Airfoil
IF $results[$counter1] == ""9""
    set i 1
    TREEVIEW GAUGE AIRFOIL COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW GAUGE AIRFOIL NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW GAUGE AIRFOIL NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#gauge Flush_and_Gap
IF $results[$counter1] == ""10""
    set i 1
    TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW GAUGE FLUSH_AND_GAP NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW GAUGE FLUSH_AND_GAP NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#gauge Profile
IF $results[$counter1] == ""11""
    set i 1
    TREEVIEW GAUGE PROFILE COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW GAUGE PROFILE NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW GAUGE PROFILE NAME ( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#Custom Measurement
IF $results[$counter1] == ""12""
    set i 1
    TREEVIEW CUSTOM_MEASUREMENT COUNT GET ( objects )
    while $i <= $objects
        TREEVIEW CUSTOM_MEASUREMENT NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW CUSTOM_MEASUREMENT NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#Interactive Measurement
IF $results[$counter1] == ""13""
    set i 1
    TREEVIEW INTERACTIVE_MEASUREMENT COUNT GET ( objects )
    while $i <= $objects
        TREEVIEW INTERACTIVE_MEASUREMENT NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW INTERACTIVE_MEASUREMENT NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#Reference Target
IF $results[$counter1] == ""14""
    set i 1
    TREEVIEW REFERENCE_TARGET COUNT GET ( objects )
    while $i <= $objects
        TREEVIEW REFERENCE_TARGET NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW REFERENCE_TARGET NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#coordinate systems
IF $results[$counter1] == ""15""
    set i 1
    TREEVIEW COORDINATE_SYSTEM COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW COORDINATE_SYSTEM NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW COORDINATE_SYSTEM NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#report objects
IF $results[$counter1] == ""16""
    set i 1
    TREEVIEW REPORT_ITEM COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW REPORT_ITEM NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW REPORT_ITEM NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

#formated reports
IF $results[$counter1] == ""17""
    set i 1
    TREEVIEW FORMATTED_REPORT COUNT GET ( objects)
    while $i <= $objects
        TREEVIEW FORMATTED_REPORT NAME GET ( $i,  name)
        MACRO STRING REPLACE ( $name , $search, $replace, ,,  nameneu)
        TREEVIEW FORMATTED_REPORT NAME( $i, $nameneu )
        if $name != $nameneu
            ++counter
        ENDIF
        ++i
    ENDWHILE
    ++ counter1
ENDIF

IF $language == ""German""
    MACRO PAUSE ( ""Mitteilung"",""Es wurden ${counter} Objektnamen überarbeitet"" )
ELSE
    MACRO PAUSE ( ""Message"",""${counter} objects names have been revised"" )
ENDIF
";
        // The script string stored in _macroContent is passed to Command.Custom, which builds the
        // command returned to the caller. When it runs, each processed object is written back with
        // its substituted name even if nothing matched, and counter grows only when the new name
        // differs from the old. The alignment branch loops over groups and then over the objects
        // within each group, while the other branches use a single index starting at 1. The final
        // message shows the total of changed names across all processed branches.
        return Command.Custom(_macroContent, false);
        }
    }
}
