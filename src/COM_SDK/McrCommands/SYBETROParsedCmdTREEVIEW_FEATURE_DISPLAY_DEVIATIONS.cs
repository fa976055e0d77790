/*
 * Registers a menu command that runs an embedded macro script to toggle how deviations of measured
 * features are shown. InitInternal sets up the localized menu text and description and registers
 * the command. PrepareMacroContent returns the script that does the actual work. With no feature
 * selected, the script switches the global measured-point deviation display between the nominal
 * and the measured component. With a selection, it checks the first selected feature and either
 * hides deviations or asks in a dialog how to show them. The script brackets each temporary
 * selection of that first feature with PUSH/POP, so later settings apply to the user's full
 * selection again.
 */
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Command with no parameters, reached only through its menu entry; all of its behavior lives
    /// in the script text built by PrepareMacroContent.
    /// </summary>
    public class SYBETROParsedCmdTREEVIEW_FEATURE_DISPLAY_DEVIATIONS : BuildtimeCommand
    {
        /// <summary>
        /// Must fill Resources before CommandInfo is built, because both the description and the
        /// menu location are read back from Resources.
        /// </summary>
        protected override void InitInternal()
        {
            // Holds invariant and German entries for the menu path and the description only. There
            // are no paramDesc keys, because no parameters are created further down.
            Resources = new CommandResources
            {
                { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\View\\Display measured Deviation" },
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Show deviations of measured features"  },
                { new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Ansicht\\Zeige Merkmalsabweichungen" },
                { new System.Globalization.CultureInfo("de"), "desc", "Zeige von gemessenen Merkmalen die Datenabweichungen" },
            };
            // Registers the command under its engine name, using the localized description
            // resolved from Resources.
            CommandInfo = new CComCmdInfo("SYBETRO MCR TREEVIEW FEATURE DISPLAY DEVIATIONS", Resources.Description);
            // The menu path is the localized menuLoc value with the engine's plugin prefix in
            // front of it.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation); //prefix indicates that the menu item is from a plugin
        }

        /// <summary>
        /// Ignores args and always produces the same script in _macroContent. The script has three
        /// paths. First, with zero selected features it flips CONSIDERED_FEATURE_COMPONENT between
        /// Nominal and Measured, shows a notice and ends. Second, if the first selected feature
        /// already displays deviations, it turns deviations and min/max off for the restored
        /// selection. It then loops over every feature by index and leaves the color map on only if
        /// some feature still shows deviations. Third, otherwise it opens a dialog whose answers
        /// become codes in question: 0 or 1 for min/max, 0 or 1 for values, and 0, 1 or 2 for
        /// scaling.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // Automatic scaling divides 100 by the larger absolute limit of the color scale. For
            // example, limits of -0.2 and 0.5 become 0.2 and 0.5; since 0.2 <= 0.5, the factor is
            // 100/0.5 = 200. In the toggle path this is recomputed only when the current factor is
            // not 1. In the dialog path, code 2 reads the limits with just the first feature
            // selected, code 1 sets 100 and code 0 sets 1.0. Closing the dialog (result 0) ends
            // before anything changes. The closing lines after the dialog path run only there,
            // because every other path ends with MACRO END.
            _macroContent = @"
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 31.03.2020 - Makro erweitert. Sprache hinzu
# V3 / 26.08.2020 - Makro umbau von HTA auf DialogBox
#
###################### END DISCLAIMER / HISTROY ##########################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>TREEVIEW FEATURE DISPLAY DEVIATIONS</Name>
#     <MenuLocation>Pelrebex-3d macros\View\Display measured Deviation</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Ansicht\Zeige Merkmalsabweichungen</MenuLocation_de>
#     <Description>Show deviations of measured features</Description>
#     <Description_de>Zeige von gemessenen Merkmalen die Datenabweichungen</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
#############################################################################
DECLARE Error ""No Error""
DECLARE visibility
DECLARE nb_sel_feature 0
DECLARE name_feature
DECLARE index_feature
DECLARE question
DECLARE display
DECLARE minmax
DECLARE var1 ""1""
DECLARE form_path ""${_TEMP_PATH}\SelectionForm.hta""
DECLARE results_path ""${_TEMP_PATH}\Results.txt""

#Localisation
DECLARE language
CONFIG LANGUAGE GET ( language )

TREEVIEW OBJECT SELECT PUSH
TREEVIEW FEATURE COUNT SELECTED GET ( nb_sel_feature )
TREEVIEW FEATURE NAME SELECTED GET ( name_feature )

IF $nb_sel_feature == 0
    FEATURE OPTIONS DISPLAY DEVIATIONS MEASURED_POINTS CONSIDERED_FEATURE_COMPONENT GET ( display )
    VIEW ANNOTATION OBJECT VISIBILITY GET ( name_feature )
    VIEW COLOR_MAP VISIBILITY ( ""On"" )
    COMPARE VIEWING_OPTIONS COLOR_SCALE SCALE_TYPE ( ""rainbow240"" )
    COMPARE VIEWING_OPTIONS COLOR_SCALE RANGE_LIMITS ( ""Automatic"", , )
    FEATURE OPTIONS DISPLAY DEVIATIONS TYPE ( ""Measured Points"" )
    IF $display == ""Nominal""
        FEATURE OPTIONS DISPLAY DEVIATIONS MEASURED_POINTS CONSIDERED_FEATURE_COMPONENT ( ""Measured"" )
        FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR GET ( var1 )
        IF $var1 != 1
            COMPARE VIEWING_OPTIONS COLOR_SCALE RANGE_LIMITS GET ( ,minmax[1],minmax[2] )
            IF $minmax[1] < 0
                SET minmax[1] EXPR ( $minmax[1]*-1 )
            ENDIF
            IF $minmax[2] < 0
                SET minmax[2] EXPR ( $minmax[2]*-1 )
            ENDIF
            IF $minmax[1] <= $minmax[2]
                SET minmax EXPR ( 100/$minmax[2] )
                FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( $minmax )
            ELSE
                SET minmax EXPR ( 100/$minmax[1] )
                FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( $minmax )
            ENDIF
        ENDIF
        IF $language == ""German""
            MACRO PAUSE ( ""Darstellung der Abweichungen"",""Die Abweichungen werden jetzt am ${_QUOTES}IST${_QUOTES} dargestellt"" )
        ELSE
            MACRO PAUSE ( ""Show Dieviations"",""The deviations are now displayed on ${_QUOTES}MEASURED${_QUOTES}"" )
        ENDIF
    ELSE
        FEATURE OPTIONS DISPLAY DEVIATIONS MEASURED_POINTS CONSIDERED_FEATURE_COMPONENT ( ""Nominal"" )
        FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR GET ( var1 )
        IF $var1 != 1
            COMPARE VIEWING_OPTIONS COLOR_SCALE RANGE_LIMITS GET ( ,minmax[1],minmax[2] )
            IF $minmax[1] < 0
                SET minmax[1] EXPR ( $minmax[1]*-1 )
            ENDIF
            IF $minmax[2] < 0
                SET minmax[2] EXPR ( $minmax[2]*-1 )
            ENDIF
            IF $minmax[1] <= $minmax[2]
                SET minmax EXPR ( 100/$minmax[2] )
                FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( $minmax )
            ELSE
                SET minmax EXPR ( 100/$minmax[1] )
                FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( $minmax )
            ENDIF
        ENDIF
        IF $language == ""German""
            MACRO PAUSE ( ""Darstellung der Abweichungen"",""Die Abweichungen werden jetzt am ${_QUOTES}SOLL${_QUOTES} dargestellt"" )
        ELSE
            MACRO PAUSE ( ""Show Deviations"",""The deviations are now displayed on ${_QUOTES}NOMINAL${_QUOTES}"" )
        ENDIF
    ENDIF
    MACRO END ( ""No Error"" )
ENDIF

TREEVIEW FEATURE SELECT NONE ( ""On"" )
TREEVIEW FEATURE INDEX GET ( $name_feature[1],index_feature )
TREEVIEW FEATURE SELECT ( $index_feature,""On"")
TREEVIEW FEATURE PROPERTIES DISPLAY DEVIATIONS GET ( visibility )

IF $visibility == ""On""
    TREEVIEW OBJECT SELECT POP
    TREEVIEW OBJECT SELECT PUSH
    TREEVIEW FEATURE PROPERTIES DISPLAY DEVIATIONS ( ""Off"", )
    TREEVIEW FEATURE PROPERTIES DISPLAY DEVIATIONS MIN_MAX ( ""Off"", )
    VIEW COLOR_MAP VISIBILITY ( ""On"" )
    
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE COUNT GET ( nb_sel_feature,""Off"",""Off"")
    SET var1 1
    SET display ""Off""
    SET visibility ""Off""
    WHILE $var1 <= $nb_sel_feature
        TREEVIEW FEATURE NAME GET ( $var1,name_feature )
        TREEVIEW FEATURE PROPERTIES DISPLAY DEVIATIONS GET ( display,$name_feature )
        IF $display == ""On""
            SET visibility ""On""
        ENDIF
        ++ var1      
    ENDWHILE
    IF $visibility == ""On""
        VIEW COLOR_MAP VISIBILITY ( ""On"" )
    ELSE
        VIEW COLOR_MAP VISIBILITY ( ""Off"" )
    ENDIF
    MACRO END ( ""No Error"" )
ENDIF

IF $visibility == ""Off""
    TREEVIEW OBJECT SELECT POP
    TREEVIEW OBJECT SELECT PUSH
    DECLARE DialogBox
    DECLARE DialogBoxResult
    DECLARE DialogBoxValue
    
    IF $language == ""German""
        MACRO INPUT DIALOG_BOX DEFINE ( DialogBox,""Auswahlmenü"" )
        MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,,""Off"",""On"")
        MACRO INPUT DIALOG_BOX RADIO_GROUP ( $DialogBox,""Sollen die Min/Max Abweichungen dargestellt werden?"",{""Ja"",""Nein""},""Nein"" )
        MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,,""Off"",""On"")
        MACRO INPUT DIALOG_BOX RADIO_GROUP ( $DialogBox,""Sollen die Abweichungswerte (falls möglich) dargestellt werden?"",{""Ja"",""Nein""},""Nein"" )
        MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,,""Off"",""On"")
        MACRO INPUT DIALOG_BOX RADIO_GROUP ( $DialogBox,""Sollen die Abweichungen überhöht dargestellt werden?"",{""Ja, mit Faktor 100"",""Ja, mit Hilfe eines mathematisch hochkomplexem Algorithmus"",""Nein""},""Ja, mit Hilfe eines mathematisch hochkomplexem Algorithmus"" )
        MACRO INPUT DIALOG_BOX SHOW ( $DialogBox,""OK"",,DialogBoxResult,DialogBoxValue[1],DialogBoxValue[2],DialogBoxValue[3] )
        
        #convert values from DialogBox to the old HTA workflow
        IF $DialogBoxValue[1] == ""Ja""
            SET question 1
        ELSE
            SET question 0
        ENDIF
        IF $DialogBoxValue[2] == ""Ja""
            SET question[2] 1
        ELSE
            SET question[2] 0
        ENDIF
        IF $DialogBoxValue[3] == ""Ja, mit Faktor 100""
            SET question[3] 1
        ELSEIF $DialogBoxValue[3] == ""Ja, mit Hilfe eines mathematisch hochkomplexem Algorithmus""
            SET question[3] 2
        ELSE
            SET question[3] 0
        ENDIF
    ELSE
        MACRO INPUT DIALOG_BOX DEFINE ( DialogBox,""Selection menu"" )
        MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,,""Off"",""On"")
        MACRO INPUT DIALOG_BOX RADIO_GROUP ( $DialogBox,""Identify min and max deviations"",{""Yes"",""No""},""No"" )
        MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,,""Off"",""On"")
        MACRO INPUT DIALOG_BOX RADIO_GROUP ( $DialogBox,""Show deviation values if possible"",{""Yes"",""No""},""No"" )
        MACRO INPUT DIALOG_BOX SECTION ( $DialogBox,,""Off"",""On"")
        MACRO INPUT DIALOG_BOX RADIO_GROUP ( $DialogBox,""Deviation scaling factor"",{""Yes, with factor 100"",""Yes, using a mathematically highly complex algorithm"",""No""},""Yes, using a mathematically highly complex algorithm"" )
        MACRO INPUT DIALOG_BOX SHOW ( $DialogBox,""OK"",,DialogBoxResult,DialogBoxValue[1],DialogBoxValue[2],DialogBoxValue[3] )
        
        #convert values from DialogBox to the old HTA workflow
        IF $DialogBoxValue[1] == ""Yes""
            SET question 1
        ELSE
            SET question 0
        ENDIF
        IF $DialogBoxValue[2] == ""Yes""
            SET question[2] 1
        ELSE
            SET question[2] 0
        ENDIF
        IF $DialogBoxValue[3] == ""Yes, with factor 100""
            SET question[3] 1
        ELSEIF $DialogBoxValue[3] == ""Yes, using a mathematically highly complex algorithm""
            SET question[3] 2
        ELSE
            SET question[3] 0
        ENDIF
    ENDIF
    
    #Check if X pressed
    IF $DialogBoxResult == 0
        MACRO END ( ""No Error"" )
    ENDIF    
    
    TREEVIEW FEATURE PROPERTIES DISPLAY DEVIATIONS ( ""On"", )
    # MACRO INPUT QUESTION ( question,""Soll die MIN / MAX Abweichung auch dargestellt werden?"" )
    IF $question[1] == ""1""
        TREEVIEW FEATURE PROPERTIES DISPLAY DEVIATIONS MIN_MAX ( ""On"", )
    ENDIF
    VIEW COLOR_MAP VISIBILITY ( ""On"" )
    COMPARE VIEWING_OPTIONS COLOR_SCALE SCALE_TYPE ( ""rainbow240"" )
    COMPARE VIEWING_OPTIONS COLOR_SCALE RANGE_LIMITS ( ""Automatic"", , )
    #  MACRO INPUT QUESTION ( question,""Sollen die Abweichungen überhöht dargestellt werden?"" )
    IF $question[3] == ""2""
        TREEVIEW OBJECT SELECT PUSH
        TREEVIEW FEATURE SELECT NONE ( ""On"" )
        TREEVIEW FEATURE INDEX GET ( $name_feature[1],index_feature )
        TREEVIEW FEATURE SELECT ( $index_feature,""On"")
        COMPARE VIEWING_OPTIONS COLOR_SCALE RANGE_LIMITS GET ( ,minmax[1],minmax[2] )
        TREEVIEW OBJECT SELECT POP       
        IF $minmax[1] < 0
            SET minmax[1] EXPR ( $minmax[1]*-1 )
        ENDIF
        IF $minmax[2] < 0
            SET minmax[2] EXPR ( $minmax[2]*-1 )
        ENDIF
        IF $minmax[1] <= $minmax[2]
            SET minmax EXPR ( 100/$minmax[2] )
            FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( $minmax )
        ELSE
            SET minmax EXPR ( 100/$minmax[1] )
            FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( $minmax )
        ENDIF
    ELSEIF $question[3] == ""1""
        FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( 100.0 )
    ELSE
        FEATURE OPTIONS DISPLAY DEVIATIONS VECTORS SCALING_FACTOR ( 1.0 )
    ENDIF
    
    #  MACRO INPUT QUESTION ( question,""Sollen die Abweichungswerte (falls möglich) dargestellt werden?"" )
    IF $question[2] == ""1""
        FEATURE OPTIONS DISPLAY DEVIATIONS VALUES ( ""On"" )  
    ELSE
        FEATURE OPTIONS DISPLAY DEVIATIONS VALUES ( ""Off"" )  
    ENDIF
    FEATURE OPTIONS DISPLAY DEVIATIONS MEASURED_POINTS VECTORS ( ""Show"" )
    TREEVIEW OBJECT SELECT POP
ENDIF

MEASURE COMPARISON_POINT OPTIONS DISPLAY MEASURED DEVIATION_VECTORS VISIBILITY ( ""Off"" )
COMPARE VIEWING_OPTIONS COLOR_SCALE SCALE_TYPE ( ""rainbow240"" )
TREEVIEW OBJECT VIEW RESTORE (  )
TREEVIEW OBJECT SELECT NONE
MAcro END ( ""No Error"" )
";
            // Wraps the finished script with Command.Custom. The text never depends on args, so
            // every invocation runs an identical script.
            return Command.Custom(_macroContent, false);
        }
    }
}
