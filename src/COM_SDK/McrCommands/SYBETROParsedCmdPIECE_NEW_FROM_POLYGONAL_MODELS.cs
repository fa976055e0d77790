/*
 * Registers a build-time menu command whose script imports a batch of chosen polygon files into
 * the open template project, one new piece per file. InitInternal sets the invariant and German
 * menu location and description, builds the command info from the description, and sets its menu
 * location with the Mscl menu prefix. PrepareMacroContent stores the script in _macroContent and
 * returns it as a custom command, leaving its arguments unused.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdPIECE_NEW_FROM_POLYGONAL_MODELS : BuildtimeCommand
    {
		protected override void InitInternal()
		{
			// Prepare Resources
			Resources = new CommandResources
			{
				// Overwrite the default resources for the command with the actual ones							
				{ CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Tools\Create new Pieces from Polygonal models..." },
				{ CultureInfo.InvariantCulture, "desc", @"Dialog for selecting scan data. For each record, a new part is created and evaluated" },
				{ new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Extras\Teile aus Polygonmodellen erzeugen..." },
				{ new CultureInfo("de"), "desc", @"Dialog zur Auswahl von Scandaten. Für jeden Datensatz wird ein neues Teil erzeugt und dieses ausgewertet." }
			};

			CommandInfo = new CComCmdInfo("SYBETRO MCR PIECE NEW FROM_POLYGONAL_MODELS", Resources.Description);
			// The menu path comes from Resources.MenuLocation, so Resources has to be filled
			// before this call.
			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
		}

		protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
		{
			// The script stops early with No Error when the project holds more than one data
			// object, or when data object 1 has fewer than 5 triangles. It also stops when the
			// file dialog leaves the error status at Error. Otherwise cnt runs from 1 to the
			// number of chosen files, so three files give three new pieces. Each piece imports
			// fileNames[cnt] under the current name of data object 1 and replays the extraction,
			// and the project is saved once after the loop.
			_macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>PIECE NEW FROM_POLYGONAL_MODELS</Name>
#     <MenuLocation>Pelrebex-3d macros\Tools\Create new Pieces from Polygonal models...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Extras\Teile aus Polygonmodellen erzeugen...</MenuLocation_de>
#     <Description>Dialog for selecting scan data. For each record, a new part is created and evaluated</Description>
#     <Description_de>Dialog zur Auswahl von Scandaten. Für jeden Datensatz wird ein neues Teil erzeugt und dieses ausgewertet.</Description_de>
#     <Override>false</Override>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

#Anleitung:
#
#1.	Vorlageprojekt öffnen
#   a.	Es werden nur Projekte unterstützt, die genau ein Datenobjekt enthalten.
#   b.	Dieses Datenobjekt muss ein Polygonnetz sein.
#   c.	Das Projekt muss vollständig aktualisierbar sein.
#2.	Makro Ausführen
#3.	Es öffnet sich ein Dateiwahldialog
#   a.	Alle auszuwertenden Scans auswählen
#4.	Für jeden Scan wird automatisch ein neues Teil angelegt.
#5.	Das Projekt wird gespeichert und bleibt geöffnet.



DECLARE fileNames
DECLARE fileNameOld
DECLARE nbFiles
DECLARE cnt 1
DECLARE nb_Data
DECLARE nb_triangle

DECLARE ERROR

TREEVIEW DATA COUNT GET ( nb_Data )
IF $nb_Data > 1
    
    MACRO PAUSE ( ""Makro Ende"", ""Es werden nur Projekte unterstützt, die ein Datenobjekt enthalten"")
    MACRO END ( ""No Error"" )
    
ENDIF

TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA SELECT ( 1, ""On"" )
TREEVIEW DATA PROPERTIES NB_TRIANGLES GET ( nb_triangle )

IF $nb_triangle < 5
    
    MACRO PAUSE ( ""Makro Ende"",""Das Datenobjekt muß ein Polygonmodell sein"")
    MACRO END ( ""No Error"" )
    
ENDIF

MACRO INPUT FILE_PATH ( fileNames, """", , ""On"" )
MACRO GET_ERROR_STATUS ( ERROR )
IF $ERROR == ""Error""
    
    MACRO END (  )
    
ENDIF


SET nbFiles SIZE ( fileNames )

WHILE $cnt <= $nbFiles
    
    PIECE NEW (  )
    TREEVIEW DATA NAME GET ( 1, fileNameOld )
    FILE IMPORT_DATA POLYGONAL_MODEL ( $fileNames[$cnt], , $fileNameOld )
    PIECE PLAY_EXTRACTION 
    ++ cnt
    
ENDWHILE

FILE SAVE_PROJECT
";

			return Command.Custom(_macroContent, false);			
		}
	}
}
