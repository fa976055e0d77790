/*
 * Registers a sequence menu command that checks the project's alignments and the sequence editor,
 * then asks the user in an English or German dialog for a step name, alignment, file name and
 * folder. From those answers it generates a four-line script that exports the alignment with
 * EXPORT_4X4. That script is passed to the FROM_STRING add command so it lands above the selected
 * step. InitInternal supplies the English and German menu and description texts, and
 * PrepareMacroContent returns the fixed dialog script without reading its arguments.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using SyvoZo;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_EXPORT : BuildtimeCommand
    {
        protected override void InitInternal()
        {

            // Each key is given for the invariant culture and for German, and the same strings are
            // repeated in the script header, so both places must change together.
            Resources = new CommandResources()
            {
                { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Sequence\\Alignment - Export Matrix" },
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Exports an alignment as a matrix" },
                { new  System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messablauf\\Ausrichtung - Matrix exportieren - in den Messablauf einfügen" },
                { new  System.Globalization.CultureInfo("de"), "desc", "Exportiert eine Ausrichtung als Matrix" }
            };
            CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT EXPORT", Resources.Description);
            // The menu path is the shared Mscl.CmdMenuPrefix followed by the culture-selected
            // menuLoc entry.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            // IsSequence matches the IsSequence attribute written in the script header.
            CommandInfo.IsSequence = true;
        }

        /// <summary>
        /// No parameter is declared in InitInternal, so args is not read here.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {

            // The script ends with an error when there is no alignment group, when group 1 has
            // fewer than two alignments, when there is no sequence, or when the sequence editor is
            // hidden; with several groups only the first is used after a warning. The German texts
            // are set after scriptNameInSequence, so txtDesc embeds the German name. END_ON_ERROR
            // is switched on only after the dialog, and a result of 0 ends the script. The
            // _PWK_FILES_PATH prefix is replaced by literal ${_PWK_FILES_PATH} text, so the
            // generated step resolves the folder when it runs.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT EXPORT</Name>
#	  <MenuLocation>Pelrebex-3d macros\Sequence\Alignment - Export Matrix</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Ausrichtung - Matrix exportieren - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Exports an alignment as a matrix</Description>
#     <Description_de>Exportiert eine Ausrichtung als Matrix</Description_de>
# </MsclCommandInfo>
##############################################################################

# validate alignments
DECLARE alignmentGroupCount
DECLARE alignmentGroupName
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP COUNT GET ( alignmentGroupCount)
IF $alignmentGroupCount < 1
    SYBETRO MESSAGE ERROR ( ""Please create the required alignments before"", ""Bitte erstellen Sie zunächst alle erforderlichen Ausrichtungen."" )
    MACRO END ( ""Error"" )
ELSEIF  $alignmentGroupCount > 1
    SYBETRO MESSAGE WARNING ( ""There is more than one Alignment group in this project. For further configurations the first Alignment group will be used."" )
ENDIF
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( 1, alignmentGroupName )

DECLARE alignments
DECLARE alignmentName
TREEVIEW DATA_ALIGNMENT NAME ALL GET (1, alignments )
IF SIZE (alignments) < 2
    SYBETRO MESSAGE ERROR ( ""Please create the required alignments before"", ""Bitte erstellen Sie zunächst alle erforderlichen Ausrichtungen."" )
    MACRO END ( ""Error"" )
ENDIF
ALIGN DATA_ALIGNMENT ACTIVE GET ( $alignmentGroupName, alignmentName )

# Check requirements
DECLARE numberSequences
DECLARE sequenceEditorVisible
SEQUENCE COUNT GET ( numberSequences )
WINDOW VIEW GET ( ""Sequence Editor"", sequenceEditorVisible )
IF $numberSequences == 0 OR $sequenceEditorVisible == ""Off""
    SYBETRO MESSAGE ERROR ( ""No sequence available or sequence editor not displayed!"", ""Kein Messablauf verfügbar oder Messablaufeditor ausgeblendet!"" )
    MACRO END ( ""Error"" )
ENDIF

# Get current language
DECLARE language
CONFIG language GET ( language )

# Dialog configuration
DECLARE id
DECLARE res
DECLARE path
DECLARE txtCancel ""Cancel""
DECLARE scriptNameInSequence ""Export Alignment""
DECLARE txtTitle ""Add script to sequence""
DECLARE txtDesc ""The script '${scriptNameInSequence}' will be added to the sequence""
DECLARE txtAlignment ""Alignment""
DECLARE txtFilename ""Filename""
DECLARE filename ""alignment matrix.txt""
DECLARE txtPath ""Path""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET scriptNameInSequence ""Ausrichtung exportieren""
    SET txtTitle ""Skript in den Messablauf einfügen""
    SET txtDesc ""Das Skript '${scriptNameInSequence}' ${_NEWLINE}wird oberhalb der aktuell ausgewählten Position in den Messablauf eingefügt""
    SET txtAlignment ""Ausrichtung""
    SET txtFilename ""Dateiname""
    SET filename ""Ausrichtematrix.txt""
    SET txtPath ""Pfad""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, ""Name"", $scriptNameInSequence )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtAlignment, ""Off"", $alignments, $alignmentName )
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, $txtFilename, $filename )
MACRO INPUT DIALOG_BOX FOLDER_PATH ( $id, $txtPath, ""${_PWK_FILES_PATH}\user-data"" )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, scriptNameInSequence, alignmentName, filename, path )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )

# Check user input 
IF ( NOT $scriptNameInSequence ) OR ( NOT $filename ) OR ( NOT $path )
    SYBETRO MESSAGE ERROR ( ""Name, Filename or Path not defined!"", ""Name, Dateiname oder Pfad nicht definiert!"" )
    MACRO END ( ""Error"" )
ENDIF

# Reassemble filename and path
SET filename ""${filename:r}.txt""
MACRO STRING REPLACE ( $path, $_PWK_FILES_PATH, ""${_DOLLAR}{_PWK_FILES_PATH}"", 1, 1, path )

# Generate Script content
DECLARE scriptContent ""# Export the '${alignmentName}' alignment as matrix""
SET scriptContent[2] """"
SET scriptContent[3] ""MACRO INTERACTIVITY ( ${_QUOTES}On${_QUOTES} )""
SET scriptContent[4] ""ALIGN DATA_ALIGNMENT EXPORT_4X4 ( ${_QUOTES}${path}\${filename}${_QUOTES}, ${_QUOTES}${alignmentGroupName}${_QUOTES}, ${_QUOTES}${alignmentName}${_QUOTES} )""

# Import script to Sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $scriptContent, $scriptNameInSequence )
";

            // Only the dialog script is returned here, while the generated export step is built
            // and inserted by that script when it runs.
            return Command.Custom(_macroContent, false);
        }

    }
}
