/*
 * Registers a menu command whose body is a fixed macro script that turns polylines into comparison
 * points. InitInternal fills English and German menu and description texts and builds the command
 * info. PrepareMacroContent later returns the script. The script asks for options in a dialog and
 * gets polylines either by interactive picking or by selection in the tree view. It can resample
 * them, then exports their points to a temporary text file and reads that file back as surface
 * comparison points, which are projected, renamed and grouped.
 */
using System.Collections.Generic;
using System.Globalization;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO.MsclMacros;

namespace SyvoZo.COM_SDK.McrCommands
{
	/// <summary>
	/// Takes no arguments: the command info gets no parameters and the macro header lists none.
	/// </summary>
	public class SYBETROParsedCmdMEASURE_COMPARISON_POINT_FROM_POLYLINE : BuildtimeCommand
	{
		/// <summary>
		/// Resources are filled first because both the description passed to the command info and
		/// the menu location are read from them.
		/// </summary>
		protected override void InitInternal()
		{
			// Each text exists once for the invariant culture and once for German; the English
			// entries match Description and MenuLocation in the macro header, and the German
			// entries match the _de tags.
			Resources = new CommandResources
		{
			{ CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Comparison Point from Polyline" },
			{ CultureInfo.InvariantCulture, "desc", "Creates comparison points from polyline by defined stepwidth" },
			{ new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Vergleichspunkte entlang Linienzug erzeugen" },
			{ new CultureInfo("de"), "desc", "Erzeugt Vergleichspunkte in einer bestimmten Schrittweite entlang von einem Linienzug. Der Linienzug wird interaktiv erstellt." },
			};

			// The name must match the Name in the macro header, with the SYBETRO MCR prefix
			// added.
			CommandInfo = new CComCmdInfo(
				name: "SYBETRO MCR MEASURE COMPARISON_POINT FROM_POLYLINE",
				desc: Resources.Description);

			// The menu path is Mscl.CmdMenuPrefix followed by the localized location chosen from
			// the resources.
			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);


		}

		/// <summary>
		/// Ignores args and builds the same script on every call, storing it in the inherited
		/// _macroContent field first. In the script, the dialog outputs line up with the controls
		/// as defined: the OK flag, the radio choice, the step, the delete checkbox and the name. A
		/// flag of 0 ends the macro with No Error before anything is created or changed.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// In this verbatim interpolated string a doubled quote yields one quote and doubled
			// braces yield single braces, so ${{_QUOTES}} reaches the macro as ${_QUOTES}; there
			// are no C# holes here. The feature count is taken before any polyline is made, so
			// after picking only the new ones are selected: with 12 features before and 14 after,
			// RANGE selects 13 to 14. The picking label, in either language, maps to mode 1 and
			// any other choice to 2. Mode 2 with no polylines aborts, and a step of 0 skips
			// resampling.
			_macroContent = @$"
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 26.08.2020 - Erweitert auf bestehende Linienzüge in der Baumnsicht und multible Auswahl
#
###################### END DISCLAIMER / HISTROY ##########################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE COMPARISON_POINT FROM_POLYLINE</Name>
#	<MenuLocation>Pelrebex-3d macros\Measure\Comparison Point from Polyline</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Messen\Vergleichspunkte entlang Linienzug erzeugen</MenuLocation_de>
#	<Description>Creates comparison points from polyline by defined stepwidth</Description>
#	<Description_de>Erzeugt Vergleichspunkte in einer bestimmten Schrittweite entlang von einem Linienzug. Der Linienzug wird interaktiv erstellt.</Description_de>
#	<Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE NameCurve
DECLARE SampleStep 5
DECLARE NumberFeature
DECLARE CpName

TREEVIEW FEATURE COUNT GET ( NumberFeature,""On"",""On"")
TREEVIEW FEATURE POLYLINE COUNT GET ( NameCurve )

DECLARE language
CONFIG language GET ( language )

#Create Dialog Box
DECLARE Dialogbox
DECLARE CreationMode
DECLARE DialogboxResult
IF $language == ""German""
    MACRO INPUT DIALOG_BOX DEFINE ( Dialogbox,""Auswahlmenü"" )
    MACRO INPUT DIALOG_BOX SECTION ( $Dialogbox,""Bitte eine Erzeugungsmethode auswählen"",""Off"",""Off"")
    MACRO INPUT DIALOG_BOX RADIO_GROUP ( $Dialogbox,""Erzeugungsmethode"",{{""Einen oder mehrere Linienzüge durch ${{_QUOTES}}setzen${{_QUOTES}} erzeugen"",""Aus bestehenden Linienzügen in der Baumansicht auswählen""}},)
    MACRO INPUT DIALOG_BOX SECTION ( $Dialogbox,""Erweitert"",""Off"",""Off"")
    MACRO INPUT DIALOG_BOX EDITBOX INTEGER ( $Dialogbox,""Rasterweite (Wert ${{_QUOTES}}0${{_QUOTES}} = kein nachträgliches Rastern)"",$SampleStep )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $Dialogbox,""Linienzüge nach Verwendung löschen"",""On"")
    MACRO INPUT DIALOG_BOX EDITBOX STRING ( $Dialogbox,""Name der neuen VP's"",""Gerasterte_VP's"" )
ELSE
    MACRO INPUT DIALOG_BOX DEFINE ( Dialogbox,""Selection menu"" )
    MACRO INPUT DIALOG_BOX SECTION ( $Dialogbox,""Please do a selection"",""Off"",""Off"")
    MACRO INPUT DIALOG_BOX RADIO_GROUP ( $Dialogbox,""Creation methode"",{{""Create one or more Polylines by ${{_QUOTES}}picking${{_QUOTES}}"",""Select from existing polylines in the tree view""}},)
    MACRO INPUT DIALOG_BOX SECTION ( $Dialogbox,""Optional"",""Off"",""Off"")
    MACRO INPUT DIALOG_BOX EDITBOX INTEGER ( $Dialogbox,""Sampling step (Value ${{_QUOTES}}0${{_QUOTES}} = no afterwards Resampling)"",$SampleStep )
    MACRO INPUT DIALOG_BOX CHECKBOX ( $Dialogbox,""Delete polylines after use"",""On"")
    MACRO INPUT DIALOG_BOX EDITBOX STRING ( $Dialogbox,""Name of the new CP's"",""Resampled_CP's"" )
ENDIF
MACRO INPUT DIALOG_BOX SHOW ( $Dialogbox,""OK"",,DialogboxResult[1],CreationMode,SampleStep,DialogboxResult[2],CpName)

#Check if Ok was pressed
IF $DialogboxResult[1] == ""0""
    MACRO END ( ""No Error"" )
ENDIF

#convert selection of radiobutton from DialogBox usefull
IF $CreationMode == ""Create one or more Polylines by ${{_QUOTES}}picking${{_QUOTES}}"" OR $CreationMode == ""Einen oder mehrere Linienzüge durch ${{_QUOTES}}setzen${{_QUOTES}} erzeugen""
    SET CreationMode ""1""
ELSE
    SET CreationMode ""2""
ENDIF

#cancel operation if selection ""use existing polylines"" but no polyline exist in treeview
IF $NameCurve < 1 AND $CreationMode == ""2""
    SYBETRO MESSAGE WARNING ( ""There are no polylines in the tree view"",""Es existieren keine Linienzüge in der Baumansicht"" )
    MACRO END ( ""Error"" )
ENDIF

#run creation or selction
IF $CreationMode == ""1""
    MACRO INTERACTIVE_MODE SCRIPTED_MODE BEGIN
    FEATURE PRIMITIVE POLYLINE ANCHOR OPEN
    MACRO INTERACTIVE_MODE SCRIPTED_MODE END
    TREEVIEW FEATURE COUNT GET ( NumberFeature[2],""On"",""On"")
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT RANGE ( EXPR_I ( $NumberFeature[1] +1 ) ,$NumberFeature[2])
    TREEVIEW FEATURE POLYLINE NAME SELECTED GET ( NameCurve )
ELSE
    MACRO INTERACTIVE_MODE SCRIPTED_MODE BEGIN
    TREEVIEW OBJECT SELECT NONE
    MAcro GUIDING_INSTRUCTIONS ( ""On"",""Bitte einen Linienzug in der Baumansicht auswählen und |> klicken."",""Mehrfachauswahl möglich"",,""On"")
    TREEVIEW FEATURE POLYLINE NAME SELECTED GET ( NameCurve )
    MACRO GUIDING_INSTRUCTIONS ( ""Off"",,,,""Off"")
    MACRO INTERACTIVE_MODE SCRIPTED_MODE END
ENDIF

#cancel if no polyline was created or selected
IF $NameCurve == """"
    SYBETRO MESSAGE WARNING ( ""There are no polylines created and / or selected in the tree view"",""Es wurde kein Linienzug erzeugt und / oder in der Baumansicht ausgewählt"" )
    MACRO END ( ""Error"" )
ENDIF

TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ( $NameCurve, ""On"")

IF $SampleStep != ""0""
    FEATURE PRIMITIVE POLYLINE RESAMPLE ( $SampleStep, )
ENDIF

##Export Options
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE MEASURED_PRIMITIVES ( ""On"" )
FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE NOMINAL_PRIMITIVES ( ""On"" )
FILE OPTIONS EXPORT TEXT_FILE DECIMAL_SYMBOL ( ""Point"" )
FILE OPTIONS EXPORT TEXT_FILE FIELD_DELIMITER ( ""Comma"" )
FILE OPTIONS EXPORT TEXT_FILE SCIENTIFIC_NOTATION ( ""Off"" )
FILE OPTIONS EXPORT TEXT_FILE ENCODING ( ""ASCII"" )

###########

FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""$_TEMP_PATH\temp_line.txt"", ""Feature"", )
#Clean Treeview
IF $DialogboxResult[2] == ""On""
    EDIT OBJECT DELETE ( )
ENDIF

##Import Options
FILE OPTIONS IMPORT TEXT_FILE FIELD_DELIMITERS COMMA ( ""On"" )
FILE OPTIONS IMPORT TEXT_FILE DECIMAL_SYMBOL ( ""Point"" )

MEASURE COMPARISON_POINT SURFACE CREATE FROM_TEXT_FILE ( ""$_TEMP_PATH\temp_line.txt"", ""points_only"" )
MEASURE COMPARISON_POINT PROJECT_ONTO_REFERENCE ( ""Onto Closest Point"", ""Off"", )
TREEVIEW OBJECT PROPERTIES NAME ( $CpName, )
IF $language == ""German""
    TREEVIEW COMPARISON_POINT GROUP ( ""Gruppe_${{CpName}}"", )
ELSE
    TREEVIEW COMPARISON_POINT GROUP ( ""Group_${{CpName}}"", )
ENDIF
SYSTEM COMMAND EXEC ( ""Off"", ""del"", ""$_TEMP_PATH\temp_line.txt"" )








";
			
			// In the returned script, export and import both use a point decimal and a comma
			// delimiter, so the temporary file is read back as it was written. The polylines are
			// deleted, when chosen, only after they were exported, and the file is removed at the
			// end.
			return Command.Custom(_macroContent, false);
		}
	}
}
