/*
 * Registers a build-time macro command that scans the tree view's features and reference targets,
 * collects those with an assigned datum label, and lets the user choose which to select.
 * InitInternal fills the English and German menu texts and builds the command info from them.
 * PrepareMacroContent returns the macro script as a custom command. The script turns echo and
 * refreshing off while it works and turns them back on at each of its exits.
 */
using MsclEngine.COM;
using System.Globalization;
using System.Collections.Generic;
using MsclEngine;

namespace SyvoZo.COM_SDK.McrCommands
{
	/// <summary>
	/// Macro command for searching assigned datum labels; its behaviour lives entirely in the
	/// script text built by PrepareMacroContent.
	/// </summary>
	public class SYBETROParsedCmdTREEVIEW_OBJECT_DATUM_LABEL_SEARCH : BuildtimeCommand
	{
		/// <summary>
		/// Resources must be set first because the CommandInfo constructor and the menu location
		/// both read from it.
		/// </summary>
		protected override void InitInternal()
		{
				// Each entry pairs a culture with a key ("menuLoc" or "desc") and its text:
				// English under the invariant culture, German under "de".
				Resources = new CommandResources
					{
						{ CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\View\\Search assigned Datum Label" },
						{ CultureInfo.InvariantCulture, "desc", "Searches for assigned Datum in features and reference points" },
						{ new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Ansicht\Suche zugeordneten Bezug" },
						{ new CultureInfo("de"), "desc", @"Sucht den zugeordneten Bezug in Merkmalen oder Referenzstellen" },								
					};
				// The command name string is the identifier the engine registers; the description
				// comes from the resources just built.
				CommandInfo = new CComCmdInfo( "SYBETRO MCR TREEVIEW OBJECT DATUM_LABEL SEARCH", Resources.Description );
				// The menu path is the shared macro menu prefix joined with the localized
				// location.
				CommandInfo.MenuLocationSet( Mscl.CmdMenuPrefix + Resources.MenuLocation );
		}

		/// <summary>
		/// Builds the macro script as one verbatim interpolated string, so doubled quotes become
		/// single quotes and doubled braces such as ${{datum_label}} reach the macro as literal
		/// ${datum_label}.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// The script runs two identical loops, one over features and one over reference
			// targets. Each object with a datum label adds "label - name" to ObjectWithDatum; for
			// example, label A on feature F1 gives "A - F1". ObjectWithDatum starts as "empty", so
			// if nothing was added a warning is shown and the macro ends. One hit is offered as a
			// checkbox and several as a drop-down list. Cancel or "0"/"Off" ends early, and a
			// ticked checkbox ("On") turns the whole list into the result. Each chosen entry is
			// split on "-" and its trimmed second part, such as "F1", is selected.
			_macroContent = 
$@"
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 31.03.2020 - Sprache hinzugefügt
# V3 / 17.08.2020 - Umbau auf Macro Input Dialog - HTA Maske entfernt
#
###################### END DISCLAIMER / HISTROY ##########################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>TREEVIEW OBJECT DATUM_LABEL SEARCH</Name>
#     <MenuLocation>Pelrebex-3d macros\View\Search assigned Datum Label</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Ansicht\Suche zugeordneten Bezug</MenuLocation_de>
#     <Description>Searches for assigned Datum in features and reference points</Description>
#     <Description_de>Sucht den zugeordneten Bezug in Merkmalen oder Referenzstellen</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################
DECLARE Error ""No Error""
DECLARE var1 ""1""
DECLARE index_object
DECLARE name_object
DECLARE nb_feature
DECLARE datum_label ""0""
DECLARE language
DECLARE ObjectWithDatum ""empty""
DECLARE var2 1
DECLARE var3

#Localisation
CONFIG LANGUAGE GET ( language )

MACRO COMMAND ECHO ( ""Off"" )
TREEVIEW REFRESH ( ""Off"" )
WINDOW REFRESH ( ""Off"",""Off"",""Off"")

TREEVIEW OBJECT SELECT NONE
TREEVIEW FEATURE COUNT GET ( nb_feature )

WHILE $var1 <= $nb_feature
    TREEVIEW FEATURE SELECT ( $var1,""On"")
    TREEVIEW FEATURE PROPERTIES DATUM_LABEL GET ( datum_label )
    IF $datum_label
        TREEVIEW FEATURE NAME SELECTED GET ( name_object )
        SET ObjectWithDatum[$var2] ""${{datum_label}} - ${{name_object}}"" 
        ++ var2
    ENDIF
    TREEVIEW OBJECT SELECT NONE
    ++ var1
ENDWHILE
TREEVIEW OBJECT SELECT NONE

SET var1 1
TREEVIEW OBJECT SELECT NONE
TREEVIEW REFERENCE_TARGET COUNT GET ( nb_feature )

WHILE $var1 <= $nb_feature
    TREEVIEW REFERENCE_TARGET SELECT ( $var1,""On"")
    TREEVIEW REFERENCE_TARGET PROPERTIES DATUM_LABEL GET ( datum_label )
    IF $datum_label
        TREEVIEW REFERENCE_TARGET NAME SELECTED GET ( name_object )
        SET ObjectWithDatum[$var2] ""${{datum_label}} - ${{name_object}}"" 
        ++ var2
    ENDIF
    TREEVIEW OBJECT SELECT NONE
    ++ var1
ENDWHILE
TREEVIEW OBJECT SELECT NONE

IF $ObjectWithDatum == ""empty""
    SYBETRO MESSAGE WARNING ( ""No Feature or Reference Target with assigned Datum was found."",""Es wurde kein Merkmal oder eine Referenzstelle mit einem zugewiesenen Bezug gefunden"" )
    MACRO COMMAND ECHO ( ""On"" )
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"",""On"",""On"")
    WINDOW REFRESH NOW
    MACRO END ( ""No Error"" )
ENDIF

DECLARE Dialogbox
DECLARE DialogboxResult
DECLARE DialogboxResult2
SET var1 SIZE ( ObjectWithDatum )
IF $language == ""German""
    IF $var1 == 1
        MACRO INPUT DIALOG_BOX DEFINE ( Dialogbox,""Selection"" )
        MACRO INPUT DIALOG_BOX LABEL ( $Dialogbox,""Nur ein Bezug wurde gefunden. ${{_NEWLINE}}Bitte eine Auswahl treffen und mit OK bestätigen.${{_NEWLINE}}${{_NEWLINE}}${{_NEWLINE}}"" )
        MACRO INPUT DIALOG_BOX CHECKBOX ( $Dialogbox,$ObjectWithDatum,""On"")
    ELSE
        MACRO INPUT DIALOG_BOX DEFINE ( Dialogbox,""Selection"" )
        MACRO INPUT DIALOG_BOX LABEL ( $Dialogbox,""Diese Bezüge wurden gefunden. ${{_NEWLINE}}Bitte eine Auswahl treffen und mit OK bestätigen.${{_NEWLINE}}${{_NEWLINE}}Mehrfachauswahl möglich${{_NEWLINE}}${{_NEWLINE}}${{_NEWLINE}}"" )
        MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $Dialogbox,""Bezüge"",""On"",$ObjectWithDatum,)
    ENDIF
    MACRO INPUT DIALOG_BOX SHOW ( $Dialogbox,""OK"",""Abbruch"",DialogboxResult,DialogboxResult2 )
ELSE
    IF $var1 == 1
        MACRO INPUT DIALOG_BOX DEFINE ( Dialogbox,""Selection"" )
        MACRO INPUT DIALOG_BOX LABEL ( $Dialogbox,""Only one Datum found. ${{_NEWLINE}}Please do a selection and confirm with OK.${{_NEWLINE}}${{_NEWLINE}}${{_NEWLINE}}"" )
        MACRO INPUT DIALOG_BOX CHECKBOX ( $Dialogbox,$ObjectWithDatum,""On"")
    ELSE
        MACRO INPUT DIALOG_BOX DEFINE ( Dialogbox,""Selection"" )
        MACRO INPUT DIALOG_BOX LABEL ( $Dialogbox,""These Datums have been found. ${{_NEWLINE}}Please do a selection and confirm with OK.${{_NEWLINE}}${{_NEWLINE}}Multiselection possible.${{_NEWLINE}}${{_NEWLINE}}${{_NEWLINE}}"" )
        MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $Dialogbox,""Bezüge"",""On"",$ObjectWithDatum,)
    ENDIF
    MACRO INPUT DIALOG_BOX SHOW ( $Dialogbox,""OK"",""Abbruch"",DialogboxResult,DialogboxResult2 )
ENDIF

IF $DialogboxResult2 == ""Off"" OR $DialogboxResult2 == ""0"" OR $DialogboxResult == ""0""
    MACRO COMMAND ECHO ( ""On"" )
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"",""On"",""On"")
    WINDOW REFRESH NOW
    MACRO END ( ""No Error"" )
ELSEIF $DialogboxResult2 == ""On""
    SET DialogboxResult2 $ObjectWithDatum
ENDIF

SET var2 1
SET var1 SIZE ( DialogboxResult2 )
TREEVIEW OBJECT SELECT NONE
IF $DialogboxResult2 == ""0""
    SET var1 0
ENDIF
IF $var1 >= 1
    WHILE $var2 <= $var1
        SET var3 ""$DialogboxResult2[$var2]""
        MACRO STRING SPLIT ( $var3,""-"",var3 )
        MACRO STRING TRIM_SPACES ( $var3[2],var3 )
        TREEVIEW OBJECT SELECT ( $var3,""On"")
        ++var2
    ENDWHILE
    TREEVIEW OBJECT VIEW RESTORE (  )
ENDIF

MACRO COMMAND ECHO ( ""On"" )
TREEVIEW REFRESH ( ""On"" )
WINDOW REFRESH ( ""On"",""On"",""On"")
WINDOW REFRESH NOW
MAcro END ( ""No Error"" )
";

			// The script is kept in _macroContent and the same text is wrapped in the returned
			// custom command.
			return Command.Custom(_macroContent, false);
		}
	}
}
