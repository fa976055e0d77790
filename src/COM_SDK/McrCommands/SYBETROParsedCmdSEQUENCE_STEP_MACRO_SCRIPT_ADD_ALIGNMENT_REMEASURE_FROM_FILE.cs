/*
 * Registers a menu command whose embedded macro script checks the open sequence and alignments,
 * asks the user for an alignment and a text file, and inserts a generated script step into the
 * sequence. InitInternal sets the localized menu and description texts and the command identity,
 * and PrepareMacroContent builds the script text and wraps it in a Command. The script ends with
 * an error when there is no sequence, the Sequence Editor window is off, there is no alignment
 * group, or no alignment of type "Transform from File" is left after filtering.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Declares no fields of its own; it fills the inherited Resources, CommandInfo and
    /// _macroContent members.
    /// </summary>
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_REMEASURE_FROM_FILE : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            // Each culture gets a 'menuLoc' and a 'desc' entry, and all four are added before
            // Resources.Description and Resources.MenuLocation are read for CommandInfo.
            Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Sequence\Alignment - Remeasure from File");
            Resources.Add(CultureInfo.InvariantCulture, "desc", @"Remeasures an alignment from file");
            Resources.Add(new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Messablauf\Ausrichtung - Aus Datei erneut messen - in den Messablauf einfügen");
            Resources.Add(new CultureInfo("de"), "desc", @"Misst eine Ausrichtung aus Datei erneut");
            // The command name is the script header Name with 'SYBETRO MCR ' in front.
            CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT REMEASURE_FROM_FILE", Resources.Description);
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            // IsSequence matches the IsSequence attribute in the script header.
            CommandInfo.IsSequence = true;
        }

        /// <summary>
        /// Returns the same script on every call, since args does not affect it: the text is
        /// assigned to the inherited _macroContent and passed to Command.Custom. In the script,
        /// SHOW fills res, the name, the alignment and the file in the order of the edit box,
        /// drop-down list and file path controls, and res equal to 0 ends the macro before
        /// END_ON_ERROR is turned on. The path replacement writes ${_DOLLAR}{_PWK_FILES_PATH} in
        /// place of the expanded files path, so the generated step refers to that variable, not the
        /// absolute folder.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Doubled quotes in this verbatim string become single quotes in the macro text. The
            // filter loop advances i only when it keeps an alignment, because a removal shifts the
            // next element into slot i. For {A file, B other, C file} it keeps A (i=2), removes B
            // while i stays 2 and numberAlignments drops to 2, keeps C (i=3), and stops with two
            // entries. Only the first alignment group's name is read, and a warning is shown when
            // there is more than one group.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT REMEASURE_FROM_FILE</Name>
#	  <MenuLocation>Pelrebex-3d macros\Sequence\Alignment - Remeasure from File</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Ausrichtung - Aus Datei erneut messen - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Remeasures an alignment from file</Description>
#     <Description_de>Misst eine Ausrichtung aus Datei erneut</Description_de>
# </MsclCommandInfo>
##############################################################################

# Check requirements
DECLARE numberSequences
DECLARE sequenceEditorVisible
SEQUENCE COUNT GET ( numberSequences )
WINDOW VIEW GET ( ""Sequence Editor"", sequenceEditorVisible )
IF $numberSequences == 0 OR $sequenceEditorVisible == ""Off""
    SYBETRO MESSAGE ERROR ( ""No sequence available or sequence editor not displayed!"", ""Kein Messablauf verfügbar oder Messablaufeditor ausgeblendet!"" )
    MACRO END ( ""Error"" )
ENDIF

# validate alignment groups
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

# validate alignments
DECLARE alignments
DECLARE numberAlignments
DECLARE alignmentName
TREEVIEW DATA_ALIGNMENT NAME ALL GET (1, alignments )
SET numberAlignments SIZE ( alignments )
DECLARE alignmentType
DECLARE i 1
WHILE $i <= $numberAlignments  
    TREEVIEW OBJECT PROPERTIES TYPES GET ( ,alignmentType , , $alignments[$i] ) 
    IF $alignmentType != ""Transform from File""    
        MACRO ARRAY ELEMENTS REMOVE ( $alignments, $alignments[$i], alignments )
        --numberAlignments
    ELSE
        ++i
    ENDIF   
ENDWHILE
IF NOT $alignments
    SYBETRO MESSAGE ERROR ( ""Please create the required matrix alignment before"", ""Bitte erstellen Sie zunächst die erforderliche Matrixausrichtung."" )
    MACRO END ( ""Error"" )
ENDIF

# Get current language
DECLARE language
CONFIG language GET ( language )

# Dialog configuration
DECLARE id
DECLARE res
DECLARE file
DECLARE txtCancel ""Cancel""
DECLARE scriptNameInSequence ""Remeasure alignment from File""
DECLARE txtTitle ""Add script to sequence""
DECLARE txtDesc ""The script '${scriptNameInSequence}' will be added to the sequence""
DECLARE txtAlignment ""Alignment""
DECLARE txtFile ""File""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET scriptNameInSequence ""Ausrichtung aus Datei erneut messen""
    SET txtTitle ""Skript in den Messablauf einfügen""
    SET txtDesc ""Das Skript '${scriptNameInSequence}' ${_NEWLINE}wird oberhalb der aktuell ausgewählten Position in den Messablauf eingefügt""
    SET txtAlignment ""Ausrichtung""
    SET txtFile ""Datei""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, ""Name"", $scriptNameInSequence )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtAlignment, ""Off"", $alignments )
MACRO INPUT DIALOG_BOX FILE_PATH ( $id, $txtFile, ""${_PWK_FILES_PATH}\user-data"", ""Off"", ""Meine Dateien:*.txt"" )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, scriptNameInSequence, alignmentName, file )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )

# Check user input
IF ( NOT $scriptNameInSequence ) OR ( NOT $file )
    SYBETRO MESSAGE ERROR ( ""Name or File not defined!"", ""Name oder Datei nicht definiert!"" )
    MACRO END ( ""Error"" )
ENDIF

# Reassemble filename and path
MACRO STRING REPLACE ( $file, $_PWK_FILES_PATH, ""${_DOLLAR}{_PWK_FILES_PATH}"", 1, 1, file )

# Generate Script content
DECLARE scriptContent ""# Remeasure the matrix alignment '${alignmentName}' from File '${file:t}'.""
SET scriptContent[2] """"
SET scriptContent[3] ""MACRO INTERACTIVITY ( ${_QUOTES}On${_QUOTES} )""
SET scriptContent[4] ""TREEVIEW DATA_ALIGNMENT TRANSFORM_FROM_FILE PROPERTIES MATRIX ( ${_QUOTES}${file}${_QUOTES}, ${_QUOTES}Off${_QUOTES}, ${_QUOTES}${alignmentName}${_QUOTES} )""

# Import script to Sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $scriptContent, $scriptNameInSequence )
";
            return Command.Custom(_macroContent, false);
        }
    }
}
