/*
 * Registers a menu command whose macro script asks the user for a new alignment name and a source
 * alignment. The script then exports the source alignment's 4x4 matrix to a text file and imports
 * that file again as a new matrix alignment. InitInternal has to fill Resources before it builds
 * CommandInfo, because the description and the menu path are read from those resources.
 * PrepareMacroContent ignores its arguments and returns the same script text on every call.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
  public class SYBETROParsedCmdALIGN_TRANSFORM_USING_MATRIX_CREATE_FROM_ALIGNMENT : BuildtimeCommand
  {
    protected override void InitInternal()
    {
      // Each entry is a culture, a key and a text. The same English and German texts also appear
      // in the script header, so a change here should be repeated there.
      Resources = new CommandResources
      {
        { CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Align\\Create Matrix Alignment from selected Alignment"},
        { CultureInfo.InvariantCulture, "desc", "Creates a Matrix Alignment from the selected Alignment"},
        { new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Ausrichtung\\Matrix-Ausrichtung erstellen"},
        { new CultureInfo("de"), "desc", "Erstellet eine Matrix-Ausrichtung anhand einer bestehenden Ausrichtung"}
      };
      
      CommandInfo = new CComCmdInfo("SYBETRO MCR ALIGN TRANSFORM_USING_MATRIX CREATE FROM_ALIGNMENT", Resources.Description);
      // The prefix and the localized path are joined directly, with no separator added between
      // them.
      CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
      // This matches the IsSequence="true" attribute in the script header.
      CommandInfo.IsSequence = true;
    }
    protected override MsclEngine.Command PrepareMacroContent(IList<MsclArg> args)
    {
      _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>ALIGN TRANSFORM_USING_MATRIX CREATE FROM_ALIGNMENT</Name>
#     <MenuLocation>Pelrebex-3d macros\Align\Create Matrix Alignment from selected Alignment</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Ausrichtung\Matrix-Ausrichtung erstellen</MenuLocation_de>
#     <Description>Creates a Matrix Alignment from the selected Alignment</Description>
#     <Description_de>Erstellet eine Matrix-Ausrichtung anhand einer bestehenden Ausrichtung</Description_de>
# </MsclCommandInfo>
##############################################################################

# validate alignments
DECLARE alignmentGroupCount
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( alignmentGroupCount)
IF $alignmentGroupCount < 1
    SYBETRO MESSAGE ERROR ( ""Please create the required alignments before"", ""Bitte erstellen Sie zunächst alle erforderlichen Ausrichtungen."" )
    MACRO END ( ""Error"" )
ELSEIF  $alignmentGroupCount > 1
    SYBETRO MESSAGE WARNING ( ""There is more than one Alignment group in this project. For further configurations the first Alignment group will be used."" )
ENDIF

DECLARE alignments
TREEVIEW DATA_ALIGNMENT NAME ALL GET (1, alignments )
IF SIZE (alignments) < 2
    SYBETRO MESSAGE ERROR ( ""Please create the required alignments before"", ""Bitte erstellen Sie zunächst alle erforderlichen Ausrichtungen."" )
    MACRO END ( ""Error"" )
ENDIF

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

# preselect alignment
DECLARE AlignmentGroup
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( 1, AlignmentGroup )
DECLARE preselectAlignment
TREEVIEW DATA_ALIGNMENT NAME SELECTED GET ( 1, preselectAlignment )
IF NOT $preselectAlignment
    ALIGN DATA_ALIGNMENT ACTIVE GET ( $AlignmentGroup , preselectAlignment )
ENDIF

# Get current language
DECLARE language
CONFIG language GET ( language )

# Dialog configuration
DECLARE id
DECLARE res
DECLARE alignmentName
DECLARE newAlignmentName
DECLARE txtCancel ""Cancel""
DECLARE txtTitle ""Add new Alignment""
DECLARE txtDesc ""This function will add a new Alignment using the matrix of the selected Alignment. ${_NEWLINE}The new Alignment will be created based on the original Alignment""
DECLARE txtNewAlignmentName ""New Alignment name:""
DECLARE txtAlignment ""Matrix from Alignment:""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET txtTitle ""Neue Ausrichtung einfügen""
    SET txtDesc ""Diese Funktion fügt eine neue Ausrichtung vom Typ 'Transformation aus Datei' ein. ${_NEWLINE}Die neue Ausrichtung wird mit der Matrix der im Folgenden selektierten Ausrichtung erstellt. ${_NEWLINE}Die neue Ausrichtung basiert auf der original Ausrichtung.""
    SET txtNewAlignmentName ""Name der neuen Ausrichtung""
    SET txtAlignment ""Matrix von Ausrichtung""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, $txtNewAlignmentName, ""matrix from file"" )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtAlignment, ""Off"", $alignments, $preselectAlignment )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, newAlignmentName, alignmentName )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )

# Export the Alignment
DECLARE matrixFile ""${_PWK_FILES_PATH}\user-data\${newAlignmentName}.txt""
ALIGN DATA_ALIGNMENT EXPORT_4X4 ($matrixFile, $AlignmentGroup , $alignmentName )

# Select original
TREEVIEW OBJECT SELECT NONE
TREEVIEW DATA_ALIGNMENT SELECT ( 1, 1, ""On"" )
ALIGN DATA_ALIGNMENT ACTIVE ( , , ""Off"" )

#Import and rename
ALIGN TRANSFORM_USING_MATRIX CREATE FROM_FILE DATA_OBJECTS ( $matrixFile, ""Off"")
DECLARE alignmentCount 
TREEVIEW DATA_ALIGNMENT COUNT GET ( 1, alignmentCount )
TREEVIEW DATA_ALIGNMENT NAME ( 1, $alignmentCount, $newAlignmentName )
";

      // Nothing in the script depends on args, so every call builds identical text.
      return Command.Custom(_macroContent, false);
    }

  }
}
