/*
 * Builds a macro command that renames the objects selected in the tree view to a user-entered base
 * name followed by a running number. InitInternal registers English and German texts and one
 * string input parameter. PrepareMacroContent later splices the caller's argument into a macro
 * script and returns that script as a custom command. The script turns off window and tree refresh
 * and optionally selects the passed objects. It then asks for a name and a start index and walks
 * ten selection categories in a fixed order, restoring refresh and clearing the selection at the
 * end.
 */
using System.Collections.Generic;
using System.Globalization;

using IMPluginLib;

using MsclEngine.COM;
using MsclEngine;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// A build-time command with two overrides: InitInternal supplies the registration metadata,
    /// and PrepareMacroContent produces the script that does the work.
    /// </summary>
    public class SYBETROParsedCmdTREEVIEW_OBJECT_SET_NEW_NAME_WITH_RUNNING_INDEX : BuildtimeCommand
    {
        /// <summary>
        /// Resources must be filled first, because the command info, the parameter description and
        /// the menu path below are all read back from it.
        /// </summary>
        protected override void InitInternal()
        {
            // Each text appears once for the invariant culture and once for German, under the same
            // three keys, so a new language needs all three keys to stay complete.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "menuLoc",     @"Pelrebex-3d macros\Edit\Set new name with running index of selected objects..." },
                { CultureInfo.InvariantCulture, "desc",        @"Sets new name of selected objects in treeview with running index" },
                { CultureInfo.InvariantCulture, "paramDesc0",  @"Objects [Array]" },
                { new CultureInfo("de"),        "menuLoc",     @"Pelrebex-3d Makros\Bearbeiten\Ausgewählte Objekte mit fortlaufendem Index umbenennen..." },
                { new CultureInfo("de"),        "desc",        @"Dialog um ausgewählte Objekte in der Baumansicht mit einem fortlaufendem Suffix umzubenennen" },
                { new CultureInfo("de"),        "paramDesc0",  @"Objekte [Array]" },
            };

            // The script header inside PrepareMacroContent repeats the name, menu paths,
            // description and argument metadata as plain text, so changing the texts here leaves
            // that header as it was.
            CommandInfo = new CComCmdInfo("SYBETRO MCR TREEVIEW OBJECT SET NEW_NAME WITH_RUNNING_INDEX", Resources.Description);
            // This declares the only parameter, an input string defaulting to "Selected Objects";
            // it arrives as args[0] in PrepareMacroContent.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.pmInput, EParameterType.ptString).StringDefaultValue = "Selected Objects";

            // Mscl.CmdMenuPrefix is put in front of the localized path taken from Resources.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Only args[0] is used, so args must hold at least one element or the indexing fails; the
        /// script is rebuilt into _macroContent on every call.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The DECLARE line writes "$" plus the argument's variable name, so the script reads
            // the caller's macro variable by name rather than receiving a literal value. If that
            // variable equals "0", no selection is made and the current tree selection is used.
            // When the input dialog reports "Error", MACRO END stops the script before anything is
            // renamed. Each category block fetches its selected names; a first element of "0"
            // makes the loop start at 2, so a one-element "0" list renames nothing. StartIndex is
            // never reset, so numbering carries over across categories: with name "Part", start 1,
            // two references and three features, the result is Part1, Part2, then Part3 to Part5.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#    <Name>TREEVIEW OBJECT SET NEW_NAME WITH_RUNNING_INDEX</Name>
#    <MenuLocation>Pelrebex-3d macros\Edit\Set new name with running index of selected objects...</MenuLocation>
#    <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Ausgewählte Objekte mit fortlaufendem Index umbenennen...</MenuLocation_de>
#    <Description>Sets new name of selected objects in treeview with running index</Description>
#    <Description_de>Dialog um ausgewählte Objekte in der Baumansicht mit einem fortlaufendem Suffix umzubenennen</Description_de>
#    <Override>false</Override>
#    <Arguments>
#           <Arg desc=""Objects [Array]"" desc_de=""Objekte [Array]"" dir=""IN"" type=""STRING"" default_value=""Selected Objects""/>
#    </Arguments>
# </MsclCommandInfo>
###########################################################################

DECLARE NameObjects $" + args[0].MsclVal.Name + @"
DECLARE newName
DECLARE StartIndex
DECLARE NameSelectedObjects
DECLARE numSelectedObjects
DECLARE NameSelectedObjectsAll
DECLARE numSelectedObjectsAll
DECLARE counter
DECLARE counterAll
DECLARE ErrorStatus

#################################################################################################
#### All Objects


WINDOW REFRESH ( ""Off"" )
TREEVIEW REFRESH ( ""Off"" )

IF $NameObjects != ""0""
    
    TREEVIEW OBJECT SELECT ( $NameObjects, ""On"" )
    
ENDIF

DECLARE language
CONFIG language GET ( language )
IF $language == ""German""
	MACRO INPUT MULTIPLE_PARAMETERS ( ""Eingabefenster"", , { ""string"", ""Neue Bez."", """", ""integer"" , ""Startindex"", 1 }, newName, StartIndex )
ELSE
	MACRO INPUT MULTIPLE_PARAMETERS ( ""Input"", , { ""string"", ""New Desc."", """", ""integer"" , ""Startindex"", 1 }, newName, StartIndex )
ENDIF

MACRO GET_ERROR_STATUS ( ErrorStatus )
IF $ErrorStatus == ""Error""
    MACRO END (  )
ENDIF

#################################################################################################
#### Reference Objects

SET counter 1
TREEVIEW REFERENCE NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Data Objects

SET counter 1
TREEVIEW DATA NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Features

SET counter 1
TREEVIEW FEATURE NAME SELECTED GET ( NameSelectedObjects,""On"",""On"")
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Comparison Points

SET counter 1
TREEVIEW COMPARISON_POINT NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Reference Targets

SET counter 1
TREEVIEW REFERENCE_TARGET NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Measurement Tools

SET counter 1
TREEVIEW GAUGE NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Interactive Measurements

SET counter 1
TREEVIEW INTERACTIVE_MEASUREMENT NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    SET counter 2
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Coordinate Systems

SET counter 1
TREEVIEW COORDINATE_SYSTEM NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Cross Sections

SET counter 1
TREEVIEW CROSS_SECTION NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

#################################################################################################
#### Report Objects

SET counter 1
TREEVIEW REPORT_ITEM NAME SELECTED GET ( NameSelectedObjects )
SET numSelectedObjects SIZE ( NameSelectedObjects )

IF $NameSelectedObjects[1] == ""0""
    
    SET counter 2
    
ENDIF

WHILE $counter <= $numSelectedObjects
    
    TREEVIEW OBJECT PROPERTIES NAME ( ""${newName}${StartIndex}"", $NameSelectedObjects[$counter] )
    ++ StartIndex
    ++ counter
    
ENDWHILE

WINDOW REFRESH (""On"")
TREEVIEW REFRESH ( ""On"" )
TREEVIEW OBJECT SELECT NONE

";	
            // The finished script text is handed to Command.Custom together with the false flag.
            return Command.Custom(_macroContent, false);
        }
    }
}
