/*
 * Registers a parameterless menu command whose macro guides the user through two dialogs and turns
 * a new or existing numerical custom measurement into a temperature measurement. That measurement
 * is driven by one of two object measurement scripts and can optionally be inserted into the
 * active sequence. InitInternal supplies invariant and German descriptions and menu paths.
 * PrepareMacroContent returns a fixed script, since no argument names are spliced in, and the
 * script switches its dialog labels to German when the configured language is German.
 */
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdTEMPERATURE_MEASUREMENT_CREATE : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            // Each key has an invariant and a German entry. The German texts inside the macro are
            // chosen separately at run time, from the language the configuration reports, not from
            // these resources.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Creates a temperature measurement based on a custom measurement" },
                { CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Create a temperature measurement" },
                { new CultureInfo("de"), "desc", "Erzeugt eine Temperaturmessung auf Basis einer benutzerdefinierten Messung" },
                { new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Temperaturmessung erzeugen" }
            };
            CommandInfo = new CComCmdInfo("SYBETRO MCR TEMPERATURE_MEASUREMENT CREATE", Resources.Description);
            // Mscl.CmdMenuPrefix is prefixed to the localized menu path to place the command in a
            // menu. No CreateParam calls are made, so the command has no arguments and
            // PrepareMacroContent does not use args.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The script first lists all custom measurements in the tree and keeps only those of
        /// Numerical type. The filter loop advances i only when it keeps an item, because removing
        /// one shifts the next into slot i. For A numerical, B other and C numerical: i=1 keeps A,
        /// B is removed leaving A, C with count 2 and i still 2, then C is kept and i=3 ends the
        /// loop. The kept names are then copied one slot up so slot 1 holds the localized Create
        /// New label, giving Create New, A, C.
        /// </summary>
        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {
            // The first dialog returns its outputs in control order: chosen entry, typed name,
            // source option, then the sequence checkbox. A result of 0 ends the macro. Adding to a
            // sequence is refused when no sequence exists or the sequence editor is hidden. The
            // chosen entry is compared with both language labels of Create New; only on a match is
            // the typed name used, after being made unique again, otherwise the existing
            // measurement's name is reused. The second dialog depends on the source: the first
            // radio option also asks for a COM port, so its SHOW has one more output, and its
            // sensor number defaults to 1 instead of 0.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>TEMPERATURE_MEASUREMENT CREATE</Name>
#	<Description>Creates a temperature measurement based on a custom measurement</Description>
#	<Description_de>Erzeugt eine Temperaturmessung auf Basis einer benutzerdefinierten Messung</Description_de>
#   <MenuLocation>Pelrebex-3d macros\Measure\Create a temperature measurement</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Messen\Temperaturmessung erzeugen</MenuLocation_de>
#	<Arguments>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE scriptWPT100 ""SYBETRO Set temperature from WPT100""
DECLARE scriptController ""SYBETRO Set temperature from Controller""
DECLARE usedScript
DECLARE id
DECLARE res
DECLARE i
DECLARE j

# Error handling
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

# Get current language
DECLARE language
CONFIG language GET ( language )

# Get numerical custom Measurements from treeview
DECLARE customMeas
DECLARE typeCustomMeas
TREEVIEW CUSTOM_MEASUREMENT NAME ALL GET ( customMeas )
DECLARE numCustomMeas 0
IF $customMeas
    SET numCustomMeas SIZE ( customMeas )
ENDIF
SET i 1
WHILE $i <= $numCustomMeas
    TREEVIEW OBJECT PROPERTIES TYPES GET ( ,typeCustomMeas , ,$customMeas[$i] ) 
    IF $typeCustomMeas != ""Numerical""    
        MACRO ARRAY ELEMENTS REMOVE ( $customMeas, $customMeas[$i], customMeas )
        --numCustomMeas
    ELSE
        ++i 
    ENDIF
ENDWHILE

# Insert (Create New)
DECLARE customMeasNew ""(Create New)""
IF $language == ""German""
    SET customMeasNew ""(Neue erzeugen)""
ENDIF
SET i 1
SET j 2
WHILE $i <= $numCustomMeas
    SET customMeasNew[$j] $customMeas[$i]
    ++i
    ++j
ENDWHILE

# 1st dialog
DECLARE tempMeas
DECLARE measName ""Temp 1""
TREEVIEW NAME GENERATE_UNIQUE ( $measName, measName )
DECLARE tempSource
DECLARE addToSequence
DECLARE txtCancel ""Cancel""
DECLARE txtTitle ""Create Temperature Measurement""
DECLARE txtDesc ""Create temperature measurement from 'Custom Measurement'""
DECLARE txtTempMeas ""Temperature measurement""
DECLARE txtName ""Name (valid for 'Create New')""
DECLARE txtRadio ""Source"" 
DECLARE txtCheck ""Add temperature measuremet to sequence""
DECLARE txtWPT100 ""If available the temperature can be read from a WPT100-box.""
DECLARE txtController ""If the controller supports this function,${_NEWLINE}the temperature can be read from the controller.""
DECLARE txtSequence ""Sequence""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET txtTitle ""Temperaturmessung erzeugen""
    SET txtDesc ""Temperaturmessung aus 'Benutzerdefinierter Messung' erzeugen""
    SET txtTempMeas ""Temperaturmessung""
    SET txtName ""Name (gültig bei 'Neue erzeugen')""
    SET txtRadio ""Quelle""
    SET txtCheck ""Temperaturmessung in Messablauf einfügen""
    SET txtWPT100 ""Falls vorhanden, kann die Temperatur${_NEWLINE}von einer WPT100-Box ausgelesen werden.""
    SET txtController ""Falls der Controller die Funktion unterstützt,${_NEWLINE}kann die Temperatur aus dem Controller ausgelesen werden.""
    SET txtSequence ""Messablauf""
ENDIF
MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX SECTION ( $id, $txtDesc, ""Off"", ""On"" )
MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtTempMeas, ""Off"", $customMeasNew )
MACRO INPUT DIALOG_BOX EDITBOX STRING ( $id, $txtName, $measName )
MACRO INPUT DIALOG_BOX SECTION ( $id, $txtRadio )
MACRO INPUT DIALOG_BOX RADIO_GROUP ( $id, , {""WPT100"", ""Controller""} )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtWPT100 )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtController )
MACRO INPUT DIALOG_BOX SECTION ( $id, $txtSequence )
MACRO INPUT DIALOG_BOX CHECKBOX ( $id, $txtCheck, ""Off"" )
MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, tempMeas, measName, tempSource, addToSequence )
IF $res == 0
    MACRO END ( ""Error"" )
ENDIF

# Check requirements - sequence editor
DECLARE numberSequences
DECLARE sequenceEditorVisible
SEQUENCE COUNT GET ( numberSequences )
WINDOW VIEW GET ( ""Sequence Editor"", sequenceEditorVisible )
IF ( $numberSequences == 0 OR $sequenceEditorVisible == ""Off"" ) AND $addToSequence == ""On""
    SYBETRO MESSAGE ERROR ( ""No sequence available or sequence editor not displayed!"", ""Kein Messablauf verfügbar oder Messablaufeditor ausgeblendet!"" )
    MACRO END ( ""Error"" )
ENDIF

# Name of temperature measurement
IF $tempMeas ==  ""(Create New)"" OR $tempMeas == ""(Neue erzeugen)""
    TREEVIEW NAME GENERATE_UNIQUE ( $measName, measName )
ELSE
    SET measName $tempMeas
ENDIF

# Configure temperature measurement
DECLARE sensorNum
DECLARE target
DECLARE comPort
SET txtTitle ""Configuration Temperature Measurement""
SET txtDesc ""${tempSource} temperature measurement '${measName}'""
DECLARE txtSensorNum ""Sensor Number""
DECLARE txtTarget ""Temperature compensation""
DECLARE txtLK ""Note for LK machines""
DECLARE txtTempComp ""${_NEWLINE}Temperature measurements are used for temperature documentation.${_NEWLINE}Optionally PolyWorks functions can be used to compensate the${_NEWLINE}temperature of the machine axes (X, Y, Z) and/or the piece (piece).${_NEWLINE}Maybe a temperature compensation is already done${_NEWLINE}by machine-internal functions. This must be considered.${_NEWLINE}${_NEWLINE}Contact us for more information:${_NEWLINE}+49 1234 56789-00${_NEWLINE}support@vendor.example""
DECLARE txtLKInfo ""By default the controller reads the values of the temperature sensors${_NEWLINE}at intervals of 10min (600s). This setting can be changed${_NEWLINE}in the file 'lkcmmdrv.cfg' under 'TMPRD:interval = xx'.""
IF $language == ""German""
    SET txtTitle ""Konfiguration Temperaturmessung""
    SET txtDesc ""${tempSource}-Temperaturmessung '${measName}'""
    SET txtSensorNum ""Sensor Nummer""
    SET txtTarget ""Temperaturkompensation""
    SET txtLK ""Hinweis für LK-Maschinen""
    SET txtTempComp ""${_NEWLINE}Temperaturmessungen dienen der Temperatur-Dokumentation.${_NEWLINE}Optional kann durch PolyWorks-Funktionen die Temperatur${_NEWLINE}der Maschinenachsen (X, Y, Z) und/oder des Bauteils (piece)${_NEWLINE}kompensiert werden.${_NEWLINE}Möglicherweise wird durch maschineninterne Funktionen${_NEWLINE}bereits eine Temperaturkompensation ausgeführt.${_NEWLINE}Diese ist unbedingt zu berücksichtigen.${_NEWLINE}${_NEWLINE}Kontakieren Sie uns für weitere Informationen:${_NEWLINE}+49 1234 56789-00${_NEWLINE}support@vendor.example""
    SET txtLKInfo ""Per Default liest der Controller im Intervall von 10min (600s)${_NEWLINE}die Werte der Temperatursensoren. Diese Einstellung kann${_NEWLINE}in der Datei 'lkcmmdrv.cfg' unter 'TMPRD:interval = xx'${_NEWLINE}geändert werden.""
ENDIF

IF $tempSource == ""WPT100""
    # 2nd dialog - WPT100  
    MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtDesc, ""Off"", ""On"" )
    MACRO INPUT DIALOG_BOX EDITBOX INTEGER ( $id, $txtSensorNum, 1 )
    MACRO INPUT DIALOG_BOX EDITBOX INTEGER ( $id, ""COM Port"", 1 )   
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtTarget, ""Off"", ""On"" )
    MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtTarget, ""Off"", {"""", ""X"", ""Y"", ""Z"", ""piece""} ) 
    MACRO INPUT DIALOG_BOX LABEL ( $id, $txtTempComp )    
    MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, sensorNum, comPort, target )
    
    # Object measurement script
    SET usedScript $scriptWPT100
ELSE
    # 2nd dialog - Controller  
    MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtDesc, ""Off"", ""On"" )
    MACRO INPUT DIALOG_BOX EDITBOX INTEGER ( $id, $txtSensorNum, 0 )
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtTarget, ""Off"", ""On"" )
    MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtTarget, ""Off"", {"""", ""X"", ""Y"", ""Z"", ""piece""} )
    MACRO INPUT DIALOG_BOX LABEL ( $id, $txtTempComp )
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtLK, ""On"", ""On"" )
    MACRO INPUT DIALOG_BOX LABEL ( $id, $txtLKInfo )
    MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, sensorNum, target ) 
    
    # Object measurement script
    SET usedScript $scriptController
ENDIF
IF $res == 0
    MACRO END ( ""Error"" )
ENDIF

# Create custom measurement
IF $tempMeas ==  ""(Create New)"" OR $tempMeas == ""(Neue erzeugen)""
    MEASURE CUSTOM_MEASUREMENT NUMERICAL CREATE NUMERICALLY ( 0.0, 0.0, 0.0, , , , $measName ) 
    TREEVIEW OBJECT PROPERTIES HIDE ( ""On"", $measName )
    TREEVIEW OBJECT PROPERTIES ANNOTATION ( ""Off"", $measName )
ENDIF

# Configure Object measurement script of Temperature measurement
TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( $usedScript, $measName )
TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, $sensorNum, $measName )
TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 3, $target, $measName )
IF $tempSource == ""WPT100""  
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 4, ""COM${comPort}"", $measName )
ENDIF

# Add temperature measurement to active sequence
IF $addToSequence == ""On""
    SEQUENCE STEP INDEX SELECTED GET ( i )
    SEQUENCE STEP ADD FROM_OBJECTS ( , $measName )
    IF $i != 0
        SEQUENCE STEP INDEX SELECTED GET ( j )
        SEQUENCE STEP MOVE ( , $j, $i, ""Above"" )   
    ENDIF
ENDIF
";
            // A new measurement is created numerically with zero values, then hidden with its
            // annotation turned off, while an existing one keeps its values. The chosen script is
            // attached, with parameter 2 set to the sensor number and parameter 3 to the
            // compensation target. Only the first source option sets parameter 4, to COM followed
            // by the port; for example, port 3 gives COM3. For sequence insertion, the selected
            // index is read before the add and again after it, and the step at the second index is
            // moved above the first. A prior selection of 0 skips the move.
            return Command.Custom(_macroContent, false);
        }
    }
}
