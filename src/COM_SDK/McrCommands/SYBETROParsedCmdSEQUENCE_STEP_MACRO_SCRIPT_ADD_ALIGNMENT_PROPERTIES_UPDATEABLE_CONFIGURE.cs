/*
 * Registers a sequence menu command that checks the project's alignments and the sequence editor,
 * then asks the user in an English or German dialog for a step name, an alignment and an On or Off
 * value. From those answers it generates a four-line script that sets that alignment's updatable
 * property. That script is passed to the FROM_STRING add command so it lands above the selected
 * step. InitInternal supplies the English and German menu and description texts, and
 * PrepareMacroContent returns the fixed dialog script.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using SyvoZo;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_PROPERTIES_UPDATEABLE_CONFIGURE : BuildtimeCommand
    {
        protected override void InitInternal()
        {

            // Each key is given for the invariant culture and for German, and the same strings are
            // repeated in the script header, so edits must be made in both places.
            Resources = new CommandResources()
            {
                { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Sequence\\Alignment - Updatable ON/OFF" },
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Configures the Updateable property of an Alignment" },
                { new  System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messablauf\\Ausrichtung - Aktualisierbarkeit EIN/AUS - in den Messablauf einfügen" },
                { new  System.Globalization.CultureInfo("de"), "desc", "Konfiguriert die Aktualisierbarkeit einer Ausrichtung" }
            };
            CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT PROPERTIES UPDATEABLE CONFIGURE", Resources.Description);
            // The menu entry is the shared Mscl.CmdMenuPrefix followed by the culture-selected
            // menuLoc text.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            // IsSequence matches the IsSequence attribute written in the script header.
            CommandInfo.IsSequence = true;
        }

        /// <summary>
        /// No parameter is declared in InitInternal, so args is not read.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {

            // The script stops when there is no alignment group, when group 1 holds fewer than two
            // alignments, when no sequence exists, or when the sequence editor is hidden; with
            // several groups a warning is shown and only group 1's alignments are offered. The
            // German texts are set after scriptNameInSequence, so txtDesc shows the German name.
            // Neither drop-down gets a preset choice. After the dialog a result of 0 ends the
            // script and END_ON_ERROR is turned on. Only the step name is checked for emptiness.
            // The chosen value and alignment name are written into the generated step wrapped in
            // _QUOTES.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT PROPERTIES UPDATEABLE CONFIGURE</Name>
#     <MenuLocation>Pelrebex-3d macros\Sequence\Alignment - Updatable ON/OFF</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Ausrichtung - Aktualisierbarkeit EIN/AUS - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Configures the Updateable property of an Alignment</Description>
#     <Description_de>Konfiguriert die Aktualisierbarkeit einer Ausrichtung</Description_de>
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
DECLARE alignmentName
DECLARE updateable
DECLARE txtCancel ""Cancel""
DECLARE scriptNameInSequence ""Change Alignment Updateability""
DECLARE txtTitle ""Add script to sequence""
DECLARE txtDesc ""The script '${scriptNameInSequence}' will be added to the sequence""
DECLARE txtAlignment ""Alignment""
DECLARE txtUpdateable ""Updateable""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET scriptNameInSequence ""Aktualisierbarkeit einer Ausrichtung ändern""
    SET txtTitle ""Skript in den Messablauf einfügen""
    SET txtDesc ""Das Skript '${scriptNameInSequence}' ${_NEWLINE}wird oberhalb der aktuell ausgewählten Position in den Messablauf eingefügt""
    SET txtAlignment ""Ausrichtung""
    SET txtUpdateable ""Aktualisierbar""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, ""Name"", $scriptNameInSequence )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtAlignment, ""Off"", $alignments )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtUpdateable, ""Off"", {""On"", ""Off""} )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, scriptNameInSequence, alignmentName, updateable )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )

# Check user input
IF NOT $scriptNameInSequence
    SYBETRO MESSAGE ERROR ( ""Name not defined!"", ""Name nicht definiert!"" )
    MACRO END ( ""Error"" )
ENDIF

# Generate Script content
DECLARE scriptContent ""# Switch '${updateable}' the Updateable property of the '${alignmentName}' alignment""
SET scriptContent[2] """"
SET scriptContent[3] ""MACRO INTERACTIVITY ( ${_QUOTES}On${_QUOTES} )""
SET scriptContent[4] ""TREEVIEW DATA_ALIGNMENT PROPERTIES UPDATABLE ( ${_QUOTES}${updateable}${_QUOTES}, ${_QUOTES}${alignmentName}${_QUOTES} )""

# Import script to Sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $scriptContent, $scriptNameInSequence )
";

            // Only the dialog script is returned here; the generated step is inserted by that
            // script through the FROM_STRING add command when it runs.
            return Command.Custom(_macroContent, false);
        }

    }
}
