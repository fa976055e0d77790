/*
 * Registers a menu command whose macro script asks how to guard the sequence. It then inserts a
 * step that interrupts the run with a guiding instruction when the checked objects fail a
 * condition. InitInternal sets the localized menu texts and the command identity, and
 * PrepareMacroContent returns the fixed script. The script collects the control view names and
 * shows a dialog for the step name, two instruction lines, an optional control view, which objects
 * to check, which condition to require, and whether to stop. It maps the choices to keywords and
 * adds a one-call script to the sequence.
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
    public class SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_GUIDING_INSTRUCTION_CONDITIONAL : BuildtimeCommand
    {
        /// <summary>
        /// Each culture gets 'menuLoc' and 'desc' entries, all added before Resources.Description
        /// and Resources.MenuLocation are read for CommandInfo.
        /// </summary>
        protected override void InitInternal()
        {
            Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Sequence\Interrupt Sequence if Objects are not measured or not in tolerance");
            Resources.Add(CultureInfo.InvariantCulture, "desc", @"Stops the Sequence and displays a Guiding Instruction when not all Objects are measured or in tolerance");
            Resources.Add(new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Messablauf\Messablauf unterbrechen, wenn Objekte nicht gemessen oder nicht in Toleranz - in den Messablauf einfügen");
            Resources.Add(new CultureInfo("de"), "desc", @"Unterbricht den Messablauf und zeigt eine Messanweisung an, wenn Objekte nicht gemessen oder nicht in Toleranz sind");
            // The command name here must match the Name in the script header below apart from the
            // SYBETRO prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD GUIDING_INSTRUCTION CONDITIONAL CONFIGURE", Resources.Description);
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            // IsSequence matches the IsSequence attribute in the script header.
            CommandInfo.IsSequence = true;
        }

        /// <summary>
        /// Returns the same script on every call, assigned to the inherited _macroContent and
        /// wrapped by Command.Custom. In the script, an empty string is inserted at index 1 of the
        /// control views, so the drop-down opens with a blank choice; with no control views the
        /// list holds only that empty string. SHOW fills its outputs in the order the controls were
        /// defined: name, instruction1, instruction2, controlView, objectMode, testMode,
        /// stopExecution. The first instruction box uses its own label as default text, the second
        /// starts empty, and the stop checkbox starts On.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The radio groups return the chosen option text. The script compares it with optAbove
            // and optInTol, which hold the same language's wording, so both English and German map
            // correctly. Any other value becomes ABOVE_IN_GROUP or ALL_MEASURED. For example,
            // picking the group option and the measured option produces CONDITIONAL
            // ("ABOVE_IN_GROUP", "ALL_MEASURED", controlView, instruction1, instruction2,
            // stopExecution). The generated script is one string joined with ${_newline}, and when
            // the step is added stopExecution is also passed as the fourth argument, with the
            // third left empty.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo  IsSequence=""true"">
#     <Name>SEQUENCE STEP MACRO_SCRIPT ADD GUIDING_INSTRUCTION CONDITIONAL CONFIGURE</Name>
#	  <MenuLocation>Pelrebex-3d macros\Sequence\Interrupt Sequence if Objects are not measured or not in tolerance</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messablauf\Messablauf unterbrechen, wenn Objekte nicht gemessen oder nicht in Toleranz - in den Messablauf einfügen</MenuLocation_de>
#     <Description>Stops the Sequence and displays a Guiding Instruction when not all Objects are measured or in tolerance</Description>
#     <Description_de>Unterbricht den Messablauf und zeigt eine Messanweisung an, wenn Objekte nicht gemessen oder nicht in Toleranz sind</Description_de>
# </MsclCommandInfo>
##############################################################################


DECLARE controlViews
MEASURE CONTROL_VIEW NAME ALL GET ( controlViews )
IF $controlViews
    MACRO ARRAY ELEMENTS INSERT AT_INDEX ( controlViews, """", 1 )
ELSE
    SET controlViews """"
ENDIF

# Get current language
DECLARE language
CONFIG language GET ( language )

# Dialog configuration
DECLARE id
DECLARE res
DECLARE controlView
DECLARE objectMode
DECLARE testMode
DECLARE instruction1
DECLARE instruction2
DECLARE stopExecution
DECLARE txtCancel ""Cancel""
DECLARE scriptNameInSequence ""Interrupt Sequence if Objects are not measured or not in tolerance""
DECLARE txtTitle ""Add Script to Sequence""
DECLARE txtDesc ""The script '${scriptNameInSequence}' will be added to the sequence""
DECLARE txtObjectOpts ""Which objects should be checked so that sequence can be continued without interruption""
DECLARE optAbove ""All Objects above this Step""
DECLARE optGroup ""All Objects within this Sequence Group""
DECLARE txtCheckOpts ""What condition must the objects meet""
DECLARE optInTol ""All objects must be in tolerance""
DECLARE optMeasured ""All objects must be measured""
DECLARE txtControlView ""Restore Control View (optional)""
DECLARE txtGuidingInst ""Guiding instruction""
DECLARE txtGuidingInst2 ""Guiding instruction (Line 2)""
DECLARE txtStop ""Stop execution""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET scriptNameInSequence ""Messablauf unterbrechen, wenn Objekte nicht in Toleranz""
    SET txtTitle ""Skript in den Messablauf einfügen""
    SET txtDesc ""Das Skript '${scriptNameInSequence}' ${_NEWLINE}wird oberhalb der aktuell ausgewählten Position in den Messablauf eingefügt""
    SET txtObjectOpts ""Welche Objekte sollen geprüft werden, damit der Messablauf ohne Unterbrechung fortgesetzt werden kann""
    SET optAbove ""Alle Objekte oberhalb dieses Einzelschritts im Messablauf""
    SET optGroup ""Alle Objekte oberhalb dieses Einzelschritts in der aktuellen Messablauf-Gruppe""
    SET txtCheckOpts ""Welche Bedingung müssen die Objekte erfüllen""
    SET optInTol ""Alle Objekte müssen in Toleranz sein""
    SET optMeasured ""All Objekte müssen gemessen sein""
    SET txtControlView ""Prüfmerkmalsansicht anzeigen (Optional)""
    SET txtGuidingInst ""Messanweisung""
    SET txtGuidingInst2 ""Messanweisung (zweite Zeile)""
    SET txtStop ""Messablauf stoppen (kein Fortsetzen möglich)""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtDesc )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, ""Name"", $scriptNameInSequence )
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, $txtGuidingInst, $txtGuidingInst )
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, $txtGuidingInst2, )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtControlView, ""Off"", $controlViews )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX RADIO_GROUP ( $id, $txtObjectOpts, {$optAbove, $optGroup} )
MACRO INPUT DIALOG_BOX RADIO_GROUP ( $id, $txtCheckOpts, {$optInTol, $optMeasured} )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
MACRO INPUT DIALOG_BOX CHECKBOX ( $id, $txtStop, ""On"" )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, scriptNameInSequence, instruction1, instruction2, controlView, objectMode, testMode, stopExecution )

IF $res == 0
    MACRO END ( ""Error"" )
ENDIF
MACRO END_ON_ERROR ( ""On"" )
MACRO INTERACTIVITY ( ""On"" )

# configure Options for macro use
IF $objectMode == $optAbove
    SET objectMode ""ABOVE_IN_SEQUENCE""
ELSE
    SET objectMode ""ABOVE_IN_GROUP""    
ENDIF
IF $testMode == $optInTol
    SET testMode ""ALL_IN_TOL""
ELSE
    SET testMode ""ALL_MEASURED""    
ENDIF

# Generate Script content
DECLARE macroContent ""${_newline}# Stops the Sequence and displays a Guiding Instruction when not all Objects are in tolerance${_newline}""
SET macroContent ""${macroContent}${_newline}SYBETRO MCR SEQUENCE STEP GUIDING_INSTRUCTION CONDITIONAL (${_QUOTES}$objectMode${_QUOTES}, ${_QUOTES}$testMode${_QUOTES}, ${_QUOTES}$controlView${_QUOTES}, ${_QUOTES}$instruction1${_QUOTES}, ${_QUOTES}$instruction2${_QUOTES}, ${_QUOTES}$stopExecution${_QUOTES})""

# Add script to sequence
SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING ( $macroContent, $scriptNameInSequence, , $stopExecution )
";
            return Command.Custom(_macroContent, false);
        }
    }
}
