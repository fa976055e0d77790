/*
 * Registers a menu command whose whole behaviour is a fixed macro script for exporting reports.
 * InitInternal sets up the localized menu path and description, then builds the command info from
 * them. PrepareMacroContent puts the script text into _macroContent and returns it as a custom
 * command. The script tags qualitative custom measurements as report exports and stores the save
 * path, report name, naming expression and file extension in their macro-script parameters 2 to 5.
 * It then runs those measurements' scripts, either in the current piece or in every piece linked
 * to its piece template.
 */
using System;
using System.Collections.Generic;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
  /// <summary>
  /// Overrides two hooks of BuildtimeCommand: one for menu registration and one that yields the
  /// macro text. The class keeps no state of its own beyond what it assigns to inherited members.
  /// </summary>
  public class SYBETROParsedCmdEXPORT_REPORTS_MENU : BuildtimeCommand
  {
    /// <summary>
    /// Resources must be filled before CommandInfo is built, because the next two statements read
    /// Resources.Description and Resources.MenuLocation. If the order were swapped, those reads
    /// would happen before any entries exist.
    /// </summary>
    protected override void InitInternal()
    {
      // Each entry is a culture, a key ("menuLoc" or "desc") and a text. The invariant-culture
      // pair holds the English texts and the "de" pair the German ones. The same texts appear
      // again inside the script header's MsclCommandInfo block, so a change to one should be made
      // in both places.
      this.Resources = new CommandResources()
      {
        { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Report\Export Reports (in propagated Pieces)..." },
        { System.Globalization.CultureInfo.InvariantCulture, "desc", @"Exports definied Reports with configured filename and path (in propagated pieces)." },
        { new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Report\\Exportiere Reporte (in verknüpften Teilen)..." },
        { new System.Globalization.CultureInfo("de"), "desc", "Exportiert formatierte Reporte mit definierbarem Speichernamen und Speicherpfad (in verknüpften Teilen)." }
      };
      // Uses a fixed command name together with the description taken from the resources assigned
      // just above.
      CommandInfo = new CComCmdInfo("SYBETRO MCR EXPORT REPORTS", Resources.Description);
      // The menu location is Mscl.CmdMenuPrefix joined directly to the localized path. The
      // backslash-separated path is appended as is, with no separator added between the two parts.
      CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
    }

    /// <summary>
    /// args is never read, which matches the empty Arguments block in the script header. Each call
    /// reassigns _macroContent with the same literal, so repeated calls give the same script. The
    /// branching between create, edit, export and export-all happens at macro run time, not in this
    /// method.
    /// </summary>
    protected override Command PrepareMacroContent(IList<MsclArg> args)
    {
      // The script selects every qualitative custom measurement whose macro script matches
      // supportedobjectScript. If none is selected, only the CREATE and CANCEL buttons are
      // offered. A result of "0" or CANCEL ends the macro. CREATE and EDIT pick the file
      // extension: pdf for a formatted report, csv for a Table item, jpg for a Snapshot item, and
      // any other subtype ends the macro. The save-name check walks each invalidSigns entry
      // against each character of the resolved name. On a match, both counters are pushed past
      // their limits and validReportSavename stays 1, so the expression is asked for again. With
      // no match it becomes 2 and the loop ends.
      _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>EXPORT REPORTS</Name>
#     <MenuLocation>Pelrebex-3d macros\Report\Export Reports (in propagated Pieces)...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Report\Exportiere Reporte (in verknüpften Teilen)...</MenuLocation_de>
#     <Description>Exports definied Reports with configured filename and path (in propagated pieces).</Description>
#     <Description_de>Exportiert formatierte Reporte mit definierbarem Speichernamen und Speicherpfad (in verknüpften Teilen).</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################


DECLARE objectName
DECLARE Path
DECLARE Error ""No Error""
DECLARE fontSizeGuiding
DECLARE PieceName
DECLARE LinkedTemplate
DECLARE LinkedTemplate2
DECLARE propergateStatus
DECLARE TemplateName
DECLARE linkedPiecesNames
DECLARE ct_linkedPieces 1
DECLARE counter1 1
DECLARE counter2 1
DECLARE counter3 1
DECLARE counter4 1
DECLARE supportedobjectType ""Custom Measurement""
DECLARE supportedobjectSubType ""Qualitative""
DECLARE supportedobjectScript ""SYBETRO Export Report""
DECLARE objectType
DECLARE objectSubType
DECLARE objectScript
DECLARE defaultDir ""${_PWK_FILES_PATH}\user-data""
DECLARE nb_object
DECLARE name_allobject
DECLARE IndexObject
DECLARE formatedReport
DECLARE reportItemType
DECLARE fileExtention

# Localization
DECLARE language
CONFIG language GET ( language )

# Initial Question
DECLARE answerD3Dquestion

# SYBETRO ReportExport Name Expression
DECLARE expression """"
DECLARE initalValue ""{SYBETRO.DateTime:yyyyMMdd_HHmmss}_{MSCL.PiecePropStd:Piece Name}""
DECLARE resolved
DECLARE invalidSigns {"":"",""|"",""/"",""\"",""*"",""?"",""<"","">"",""${_QUOTES}"" }
DECLARE stringCheckResult
DECLARE validReportSavename 1
SET counter2 SIZE ( invalidSigns )

# Declare basic settings for guiding instruction
WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE GET ( fontSizeGuiding )
SET fontSizeGuiding[2] 18 

# start looking for existing CM's for report export
TREEVIEW CUSTOM_MEASUREMENT NAME ALL GET ( name_allobject )
TREEVIEW CUSTOM_MEASUREMENT COUNT GET ( nb_object )
TREEVIEW OBJECT SELECT NONE

TREEVIEW FORMATTED_REPORT COUNT GET ( formatedReport[1] )
TREEVIEW REPORT_ITEM COUNT GET ( formatedReport[2] )
IF $formatedReport[1] == 0 
    IF $formatedReport[2] == 0 
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""At least one ACTIV formated report or one Report Object has to exist in the Treeview. Cancel!"",""In der Baumnsicht muss mindesten ein formatierter Report oder ein Reportobjekt vorhanden sein. Abbruch!"")
        MAcro END ( ""Error"" )
    ENDIF
ENDIF  

WHILE $counter1 <= $nb_object
    TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,$name_allobject[$counter1] )
    IF $objectSubType == $supportedobjectSubType
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT GET ( objectScript, $name_allobject[$counter1] )
        IF $objectScript == $supportedobjectScript
            TREEVIEW CUSTOM_MEASUREMENT SELECT ( $counter1,""On"")
        ENDIF
        
    ENDIF
    ++ counter1
ENDWHILE
SET counter1 1
TREEVIEW CUSTOM_MEASUREMENT NAME SELECTED GET ( name_allobject )

DECLARE question
DECLARE buttons
DECLARE returnValues  {""CREATE"",""EDIT"",""EXPORT"",""EXPORT_ALL"",""CANCEL""}
IF $language == ""German""
    SET question ""SYBETRO automatisierter Export für formatierte Reporte (in verknüpften Teilen). ${_NEWLINE}${_NEWLINE}Die Erzeugung und Verwaltung dieser Exporte wird über diese Funktion gesteuert. ${_NEWLINE}In der Baumansicht werden dazu ${_QUOTES}Benutzerdefinierte Messungen${_QUOTES} des Typs ${_QUOTES}Qualitativ${_QUOTES} erzeugt. ${_NEWLINE}${_NEWLINE}${_NEWLINE}Dabei stehen diese Funktionen zur Verfügung:""
    SET buttons {""Einen neuen Export erzeugen"",""Einen bestehenden Export bearbeiten"",""Alle Report Exporte dieses Teils speichern"",""Alle Report Exporte, die mit der Teilvorlage dieses Teiles verlinkt sind, speichern"",""Abbruch""}
ELSE
    SET question ""SYBETRO automated Export for Reports (in linked pieces). ${_NEWLINE}${_NEWLINE}The creation and management of these exports is controlled by this function. ${_NEWLINE}In the tree view ${_QUOTES}Custom Measurements${_QUOTES} of the type ${_QUOTES}Qualitative${_QUOTES}will be created. ${_NEWLINE}${_NEWLINE}${_NEWLINE}The following options are available:""
    SET buttons {""Create a new Report export"",""Modify an existing Report export"",""Save all Report exports of this piece"",""Save all Report exports that are linked to this piece template of this piece"",""Cancel""}
    
ENDIF

# for the first Run only answer SYBETRO question 1 is valid
IF $name_allobject
ELSE
    IF $language == ""German""
        SET buttons {""Einen neuen Export erzeugen"",""Abbruch""}
    ELSE
        SET buttons {""Create a new Report export"",""Cancel""}
    ENDIF
    SET returnValues  {""CREATE"",""CANCEL""}
    
ENDIF    

SYBETRO INPUT QUESTION ( $question ,$buttons ,$returnValues ,answerD3Dquestion ,""SYBETRO Report Export"",""?"",1)

# Question Canceles oder ""X"" pressed
IF $answerD3Dquestion == ""0"" OR $answerD3Dquestion == ""CANCEL""
    MACRO END ( ""No Error"" )
ENDIF

# create a new CM for an report export
IF $answerD3Dquestion == ""CREATE""
    # Check if an activ foramted Report is available. IF not ask for it. Othoerwise are able to select an Report Item
    FORMATTED_REPORT ACTIVE GET ( formatedReport ) 
    IF $formatedReport == """"
        WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE ( $fontSizeGuiding[2] )
        IF $language == ""German""
            MACRO GUIDING_INSTRUCTIONS ( ""On"",""Bitte in der Baumansicht eine Auswahl treffen."",""Bitte einen formatierten Report oder ein Reportobjekt auswählen."",,""On"")
        ELSE
            MACRO GUIDING_INSTRUCTIONS ( ""On"",""Please make a selection in the tree view."",""Please select a formatted report or a report object."",,""On"")
        ENDIF
        WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE ( $fontSizeGuiding )
        TREEVIEW FORMATTED_REPORT NAME SELECTED GET ( formatedReport )
        IF $formatedReport == """" 
            TREEVIEW REPORT_ITEM NAME SELECTED GET ( formatedReport )
            TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType,objectSubType,,$formatedReport )
            IF $objectSubType == ""Table""
                SET fileExtention ""csv""
            ELSEIF $objectSubType == ""Snapshot""
                SET fileExtention ""jpg""
            ELSE
                SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""Please select only one report object. Cancel!"",""Bitte nur ein Reportobjekt auswählen. Abbruch!"")
                MACRO END ( ""No Error"" )
                
            ENDIF
        ELSE
            SET fileExtention ""pdf""
        ENDIF
    ELSE
        SET fileExtention ""pdf""
    ENDIF
    IF $formatedReport
        MEASURE CUSTOM_MEASUREMENT QUALITATIVE CREATE NUMERICALLY ( 0.0, 0.0, 0.0, , , , ""SYBETRO Report Export_${formatedReport}"")
        TREEVIEW OBJECT PROPERTIES ANNOTATION ( ""Off"",""SYBETRO Report Export_${formatedReport}"" )
        TREEVIEW CUSTOM_MEASUREMENT NAME SELECTED GET ( objectName )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( $supportedobjectScript, $objectName )
        # ask for savepath
        IF $language == ""German""
            MACRO INPUT FOLDER_PATH ( Path,""Speicherpfad auswählen..."",""${defaultDir}"")
        ELSE
            MACRO INPUT FOLDER_PATH ( Path,""select Save path..."",""${defaultDir}"")
        ENDIF
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""No valid path to save selected. Cancel!"",""Es wurde kein Speicherpfad ausgewählt. Abbruch!"")
            EDIT OBJECT DELETE ( $objectName )
            MACRO END (  )
        ENDIF
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, $path,$objectName )
        # use active formated report for export
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 3, $formatedReport,$objectName)
        # create report savename using SYBETRO sting expession. Some caracters are not valid for export. This will be checked as well
        WHILE $validReportSavename == 1
            SYBETRO STRING EXPRESSION CONFIG ( expression, ""${initalValue}_${formatedReport}"")
            MACRO GET_ERROR_STATUS ( Error )
            IF $Error == ""Error""
                SET expression ""${initalValue}_${formatedReport}""
            ENDIF
            SYBETRO STRING EXPRESSION RESOLVE ( $expression,resolved )
            MACRO STRING LENGTH GET ( $resolved,counter4 )
            WHILE $counter1 <= $counter2
                While $counter3 <= $counter4
                    MACRO STRING SUBSTRING ( $resolved,$counter3,1,stringCheckResult )
                    IF $stringCheckResult == ""$invalidSigns[$counter1]""
                        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Save name contains a special character.${_NEWLINE}This is not valid.${_NEWLINE}${_NEWLINE}Not valid special character:     ${invalidSigns} ${_NEWLINE}${_NEWLINE}Save name: ${resolved} ${_NEWLINE}${_NEWLINE}Repetition follows!"",""Der Report Speichername enthält ein Sonderzeichen.${_NEWLINE}Das ist nicht zulässig.${_NEWLINE}${_NEWLINE}Nicht zulässiges Sonderzeichen:     ${invalidSigns[$counter1]} ${_NEWLINE}${_NEWLINE}Report Speichername: ${resolved} ${_NEWLINE}${_NEWLINE}Wiederholung folgt!"")
                        SET counter1 EXPR ( $counter2 + 2 )
                        SET counter3 EXPR ( $counter4 + 2 )
                        SET validReportSavename 1
                    ELSE
                        SET validReportSavename 2
                    ENDIF
                    ++ counter3
                ENDWHILE
                SET counter3 1
                ++ counter1
            ENDWHILE
            SET counter1 1
        ENDWHILE
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 4, $expression,$objectName )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 5, $fileExtention,$objectName )
    ELSE
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""At least one formated report or Report object has to exist in the Treeview. Cancel!"",""In der Baumansicht muss mindestens ein formatierter Report oder ein Reportobject vorhanden sein. Abbruch!"")
        EDIT OBJECT DELETE ( $objectName )
    ENDIF  
    MACRO END ( ""No Error"" )
    
    # Change an existing Export Report
ELSEIF $answerD3Dquestion == ""EDIT""
    SET objectScript ""empty""
    # check if selected Object is valid for export report
    WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE ( $fontSizeGuiding[2] )
    IF $language == ""German""
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Bitte in der Baumansicht die zu bearbeitende ${_QUOTES}Benutzerdefinierte Messung${_QUOTES} auswählen."",""Alle gültigen Objekte wurden zur besseren Inforamtion bereits markiert."",,""On"")
    ELSE
        MACRO GUIDING_INSTRUCTIONS ( ""On"",""Please select the ${_QUOTES}Custom Measurement${_QUOTES} to be edited in the tree view."",""All valid objects are already selected for better information."",,""On"")
    ENDIF
    WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE ( $fontSizeGuiding )
    TREEVIEW CUSTOM_MEASUREMENT NAME SELECTED GET ( objectName )
    TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,$objectName )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT GET ( objectScript, $objectName )
    IF $objectSubType == $supportedobjectSubType AND $objectScript == $supportedobjectScript
        # get existing values for export
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, path,$objectName )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 3, formatedReport,$objectName)
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 4, expression,$objectName )
        SET answerD3Dquestion ""CREATE""
        # Check if an activ foramted Report is available. IF not ask for it. Othoerwise are able to select an Report Item
        WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE ( $fontSizeGuiding[2] )
        IF $language == ""German""
            MACRO GUIDING_INSTRUCTIONS ( ""On"",""Bitte in der Baumansicht eine Auswahl treffen."",""Bitte einen formatierten Report oder ein Reportobjekt auswählen."",,""On"")
        ELSE
            MACRO GUIDING_INSTRUCTIONS ( ""On"",""Please make a selection in the tree view."",""Please select a formatted report or a report object."",,""On"")
        ENDIF
        WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE ( $fontSizeGuiding )        
        TREEVIEW FORMATTED_REPORT NAME SELECTED GET ( formatedReport )
        IF $formatedReport == """" 
            TREEVIEW REPORT_ITEM NAME SELECTED GET ( formatedReport )
            TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType,objectSubType,,$formatedReport )
            IF $objectSubType == ""Table""
                SET fileExtention ""csv""
            ELSEIF $objectSubType == ""Snapshot""
                SET fileExtention ""jpg""
            ELSE
                SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""Please select only one formatted Report or one Report object. Cancel!"",""Bitte nur einen formatierten Report oder ein Reportobjekt auswählen. Abbruch!"")
                MACRO END ( ""No Error"" )
            ENDIF
        ELSE
            SET fileExtention ""pdf""
        ENDIF
        IF $language == ""German""
            MACRO INPUT FOLDER_PATH ( Path,""Speicherpfad auswählen..."",""${defaultDir}"")
        ELSE
            MACRO INPUT FOLDER_PATH ( Path,""select Save path..."",""${defaultDir}"")
        ENDIF
        MACRO GET_ERROR_STATUS ( Error )
        IF $Error == ""Error""
            SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""No valid path to save selected. Cancel!"",""Es wurde kein Speicherpfad ausgewählt. Abbruch!"")
            MACRO END (  )
        ENDIF
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW CUSTOM_MEASUREMENT INDEX GET ( $objectName,IndexObject )
        TREEVIEW CUSTOM_MEASUREMENT SELECT ($IndexObject,""On"")
        # write values for export
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, $path,$objectName )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 3, $formatedReport,$objectName)
        # Create naming expression for export report savename
        WHILE $validReportSavename == 1
            SYBETRO STRING EXPRESSION CONFIG ( expression, $expression )
            SYBETRO STRING EXPRESSION RESOLVE ( $expression,resolved )
            MACRO STRING LENGTH GET ( $resolved,counter4 )
            WHILE $counter1 <= $counter2
                While $counter3 <= $counter4
                    MACRO STRING SUBSTRING ( $resolved,$counter3,1,stringCheckResult )
                    IF $stringCheckResult == ""$invalidSigns[$counter1]""
                        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Save name contains a special character.${_NEWLINE}This is not valid.${_NEWLINE}${_NEWLINE}Not valid special character:     ${invalidSigns} ${_NEWLINE}${_NEWLINE}Save name: ${resolved} ${_NEWLINE}${_NEWLINE}Repetition follows!"",""Der Report Speichername enthält ein Sonderzeichen.${_NEWLINE}Das ist nicht zulässig.${_NEWLINE}${_NEWLINE}Nicht zulässiges Sonderzeichen:     ${invalidSigns} ${_NEWLINE}${_NEWLINE}Report Speichername: ${resolved} ${_NEWLINE}${_NEWLINE}Wiederholung folgt!"")
                        SET counter1 EXPR ( $counter2 + 2 )
                        SET counter3 EXPR ( $counter4 + 2 )
                        SET validReportSavename 1
                    ELSE
                        SET validReportSavename 2
                    ENDIF
                    ++ counter3
                ENDWHILE
                SET counter3 1
                ++ counter1
            ENDWHILE
            SET counter1 1
        ENDWHILE
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 4, $expression,$objectName )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 5, $fileExtention,$objectName )
        TREEVIEW OBJECT PROPERTIES NAME ( ""SYBETRO Report Export_${formatedReport}"" )
    ELSE
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected ${_QUOTES}Custom Measurement${_QUOTES} is not valid. Cancel!"",""Die ausgewählte ${_QUOTES}Benutzerdefinierte Messung${_QUOTES} ist nciht gültig. Abbruch!"")
        MACRO END ( ""Error"" )
    ENDIF  
    MACRO END ( ""No Error"" )
    
ELSEIF $answerD3Dquestion == ""EXPORT""
    # Export is below
    
ELSEIF $answerD3Dquestion == ""EXPORT_ALL""
    # Validate Propagation
    
    MACRO INTERACTIVITY ( ""On"" )
    MACRO END_ON_ERROR ( ""On"" )
    PIECE PROPERTIES STANDARD GET ( ,""Piece Name"",PieceName )
    PIECE PROPERTIES STANDARD GET ( ,""Linked Piece Template"",LinkedTemplate)
    PIECE TEMPLATE PROPERTIES GET ( ,""Name"",TemplateName)
    MACRO INTERACTIVITY ( ""Off"" )
    MACRO END_ON_ERROR ( ""Off"" )
    PIECE LINKED_TEMPLATE NAME GET ( ,LinkedTemplate[2] )
    MACRO GET_ERROR_STATUS ( Error )
    PIECE TEMPLATE PROPAGATE STATUS GET ( $TemplateName,propergateStatus )
    PIECE TEMPLATE LINKED_PIECES NAME ALL GET ( $TemplateName,linkedPiecesNames)
    PIECE TEMPLATE LINKED_PIECES COUNT GET ( $TemplateName,ct_linkedPieces )
    
    IF $LinkedTemplate == """" AND $TemplateName !="""" AND $ct_linkedPieces >= 1
        IF $propergateStatus != ""Template synchronized""
            MACRO PAUSE ( ""Die Vorlage ist mit den Teilen nicht synchron"", )
            SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Piece Template ${_QUOTES}${TemplateName}${_QUOTES} is not propergated to the linked Pieces. Cancel."",""Die Teilevorlage ${_QUOTES}${TemplateName}${_QUOTES} ist mit den verlinken Teilen nicht synchron. Abbruch."")
            MACRO END (  )
        ELSEIF $PieceName != """"
            SYBETRO STRING FIND IN_ARRAY ( counter1,$linkedPiecesNames,$PieceName,, )
            IF $counter1 == ""-1"" AND $Error == ""Error""
                # This is a valid selection
            ELSE
                SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Piece ${_QUOTES}${PieceName}${_QUOTES} is not linked to any Piece Template. Cancel."",""Das Teil ${_QUOTES}${PieceName}${_QUOTES} ist zu keiner Teilvorlage verlinkt. Abbruch."")
                MACRO END (  )
            ENDIF
        ELSE 
            # This is a valid selection
        ENDIF
    ELSEIF $LinkedTemplate == $TemplateName AND $propergateStatus == ""Template synchronized"" AND $ct_linkedPieces >= 1
        # This is a valid selection
    ELSEIF $LinkedTemplate == $TemplateName AND $propergateStatus != """" AND $ct_linkedPieces >= 1
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Piece ${_QUOTES}${PieceName}${_QUOTES} is not propergated to the Piece Template ${_QUOTES}${TemplateName}${_QUOTES}. Cancel."",""Das Teil ${_QUOTES}${PieceName}${_QUOTES} ist mit der Teilevorlage ${_QUOTES}${TemplateName}${_QUOTES} nicht synchron. Abbruch."")
        MACRO END (  )
    ELSEIF $LinkedTemplate == """" AND $TemplateName == """" AND $ct_linkedPieces == """"
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Piece ${_QUOTES}${PieceName}${_QUOTES} is not linked to any Piece Template. Cancel."",""Das Teil ${_QUOTES}${PieceName}${_QUOTES} ist zu keiner Teilvorlage verlinkt. Abbruch."")
        MACRO END (  )
    ELSEIF $LinkedTemplate == """" AND $TemplateName !="""" AND $ct_linkedPieces == 0 AND $PieceName != """" AND $answerD3Dquestion == ""EXPORT_ALL""
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Piece ${_QUOTES}${PieceName}${_QUOTES} is not linked to any Piece Template. Cancel."",""Das Teil ${_QUOTES}${PieceName}${_QUOTES} ist zu keiner Teilvorlage verlinkt. Abbruch."")
        MACRO END (  )
    ELSEIF $LinkedTemplate == """" AND $TemplateName !="""" AND $ct_linkedPieces == 0 AND $PieceName == """"  AND $answerD3Dquestion == ""EXPORT_ALL""
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Piece Template ${_QUOTES}${TemplateName}${_QUOTES} is not linked to any Piece. Cancel."",""Die Teilvorlage ${_QUOTES}${TemplateName}${_QUOTES} ist zu keinem Teil verlinkt. Abbruch."")
        MACRO END (  )
    ENDIF
    SET Error ""No Error""   
ENDIF

# Start exporting Reportobjects
SET counter1 1
SET counter2 SIZE (name_allobject)
SET counter3 1 
SET counter4 1
DECLARE statusExport
DECLARE invalidExport

# only for this piece
IF $answerD3Dquestion == ""EXPORT""
    WHILE $counter1 <= $counter2
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( ""${name_allobject[$counter1]}"" )
        MEASURE MACRO_SCRIPT EXECUTE ( ""${name_allobject[$counter1]}"" )
        MEASURE CONTROL TEST TOLERANCE_ZONE_RESULT GET ( ""Custom"", invalidExport,""${name_allobject[$counter1]}"")
        IF $invalidExport == ""Beyond upper tolerance limit""
            SET statusExport[$counter3] ""${name_allobject[$counter1]}""
            ++ counter3
            SET Error ""Error""
        ENDIF
        ++counter1
    ENDWHILE
    IF $Error == ""Error""
        IF $language == ""German""
            MACRO PAUSE ( ""Speicherfehler"",""Alle diese Objekte konnten nicht gespeichert werden:"",,$statusExport )
        ELSE
            MACRO PAUSE ( ""Export Error's"",""All these Objects occours an error:"",,$statusExport )
        ENDIF
    ENDIF
    MACRO END ( ""No Error"" )
ENDIF

# for all linked pieces
IF $answerD3Dquestion == ""EXPORT_ALL""
    DECLARE remeasure
    IF $language == ""German""
        MACRO INPUT QUESTION ( remeasure, ""Möchten Sie Skript-Messungen und ungemessene Objekte in den verknüpften Teilen erneut messen?"" )
    ELSE
        MACRO INPUT QUESTION ( remeasure, ""Do you want to measure script measurements and unmeasured objects again?"" )
    ENDIF
    
    WHILE $counter4 <= $ct_linkedPieces
        SET counter1 1
        PIECE OPEN ( ""${linkedPiecesNames[$counter4]}"")
        TREEVIEW OBJECT SELECT NONE
        WHILE $counter1 <= $counter2
            IF $remeasure
                SYBETRO MCR PIECE PLAY_INSPECTION SCRIPTS_AND_UNMEASURED( """" , $supportedobjectScript)
            ENDIF
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT SELECT ( ""${name_allobject[$counter1]}"" )
            MEASURE MACRO_SCRIPT EXECUTE ( ""${name_allobject[$counter1]}"" )
            MEASURE CONTROL TEST TOLERANCE_ZONE_RESULT GET ( ""Custom"", invalidExport,""${name_allobject[$counter1]}"")
            IF $invalidExport == ""Beyond upper tolerance limit""
                SET statusExport[$counter3] ""${linkedPiecesNames[$counter4]}_${name_allobject[$counter1]}""
                ++ counter3
                SET Error ""Error""
            ENDIF
            ++counter1
        ENDWHILE
        ++ counter4
    ENDWHILE
    PIECE OPEN ( $PieceName)
    IF $Error == ""Error""
        IF $language == ""German""
            MACRO PAUSE ( ""Speicherfehler"",""Alle diese Reportobjekte konnten nicht gespeichert werden:"",,$statusExport )
        ELSE
            MACRO PAUSE ( ""Export Error's"",""All these Report Objects Exports occours an error:"",,$statusExport )
        ENDIF
    ENDIF
    MACRO END ( ""No Error"" )
ENDIF
";

      // Inside the verbatim literal each doubled quote becomes one quote character, so the macro
      // sees strings such as "No Error" and "CANCEL" with single quotes. The script text is passed
      // to Command.Custom exactly as built above, with no substitution done in C#.
      return Command.Custom(_macroContent, false);
    }
  }
}
