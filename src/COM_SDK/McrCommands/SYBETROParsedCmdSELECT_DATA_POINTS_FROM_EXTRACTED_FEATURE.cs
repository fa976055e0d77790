/*
 * Registers a parameterless menu command whose script either shows the data points behind the
 * features selected in the tree or restores an earlier tree visibility state. Both modes share
 * state through a text file in the temp folder. With features selected and no file present, the
 * script writes a timestamped title line plus the name of each visible tree object, then shows
 * only the selected features' data points and related objects. A later run with nothing selected
 * reads that file, offers to reselect the stored names, keeps only those in view and deletes the
 * file.
 */
using System.Linq;
using System.Windows.Forms;
using MsclEngine;
using MsclEngine.COM;
using IMEditLib;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// After any capture, the display phase sets counter2 to SIZE(visibleFeature) and, for each
    /// selected feature, selects its measured and local-plane data points. It then keeps in view
    /// the tree objects from those elements, plus the features and the visible references. The
    /// question about hiding references is asked only when the status from the earlier file read
    /// equals "Error".
    /// </summary>
    public class SYBETROParsedCmdSELECT_DATA_POINTS_FROM_EXTRACTED_FEATURE : BuildtimeCommand
    {
        /// <summary>
        /// Only menu and description texts are registered, for the invariant and German cultures,
        /// since there are no parameter labels to fetch.
        /// </summary>
        protected override void InitInternal()
        {
            
            // construct a bunch of resources at once
            var parsedCmdResources = new CommandResources
            {
                { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Select\\Data Points from extracted features..." },
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Shows Data points from measured features" },
                { new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Auswahl\\Datenpunkte von extrahierten Merkmalen..." },
                { new System.Globalization.CultureInfo("de"), "desc", "Zeigt die Datenpunkte von gemessenen Merkmalen an" },
            };
            
            // Assigned before CommandInfo is built because the description and menu path below are
            // read from Resources.
            Resources = parsedCmdResources;

            CommandInfo = new CComCmdInfo("SYBETRO MCR SELECT DATA_POINTS FROM_EXTRACTED_FEATURE", Resources.Description);

            // create menu locationas well
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Ignores args and returns the same script on every call. In the capture path the script
        /// walks ten object categories in turn: references, data, features, cross sections,
        /// comparison points, three gauge types, custom measurements and reference targets. Each
        /// uses a 1-based counter that is reset before the next loop. The name of every object
        /// whose hide property reads "Off" goes into viewOB at counter2, which keeps rising across
        /// categories. Visible references are also kept in visibleReference, so that list stays
        /// empty whenever an existing file blocked the capture.
        /// </summary>
        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {   
            
        _macroContent = @"
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 31.03.2020 - Makro erweitert. Ausrichtegruppen, Vergleichspuntke, Schnitte und Schieber hinzu
# V3 / 14.05.2020 - Mehrfachauswahl hinzu
#
###################### END DISCLAIMER / HISTROY ##########################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>SELECT DATA_POINTS FROM_EXTRACTED_FEATURE</Name>
#	<MenuLocation>Pelrebex-3d macros\Select\Data Points from extracted features...</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Auswahl\Datenpunkte von extrahierten Merkmalen...</MenuLocation_de>
#   <Description>Shows Data points from measured features</Description>
#   <Description_de>Zeigt die Datenpunkte von gemessenen Merkmalen an</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################
DECLARE Error ""No Error""
DECLARE Anzahl
DECLARE question 0
DECLARE viewOB
DECLARE var1
DECLARE var2 ""On""
DECLARE counter1 1
DECLARE counter2 1
DECLARE name
DECLARE path ""${_TEMP_PATH}\ResultShowElementsVisibility.txt""

#Localisation
DECLARE language
CONFIG LANGUAGE GET ( language )

DECLARE visibleFeature
DECLARE visibleReference
TREEVIEW FEATURE COUNT SELECTED GET ( Anzahl )
TREEVIEW FEATURE NAME SELECTED GET ( visibleFeature )

IF $Anzahl == ""0""
    SELECT ELEMENTS NONE
    DATA_FILE READ LINE ( $path,1,var1 )
    MACRO GET_ERROR_STATUS ( Error )
    IF $Error == ""No Error""
        IF $language == ""German""
            Macro INPUT QUESTION ( question,""Ein ${var1} wurde gefunden. ${_NEWLINE}Soll diese Baumansicht wiederhergestellt werden?"")
        ELSE
            Macro INPUT QUESTION ( question,""A ${var1} was found. ${_NEWLINE}Should this treeview View be rebuild?"")
        ENDIF
    ENDIF
ENDIF
IF $question == 1
    TREEVIEW REFRESH ( ""Off"" )
    WINDOW REFRESH ( ""Off"",""Off"",""Off"")
    SET counter1 2
    TREEVIEW OBJECT SELECT NONE
    DATA_FILE PROPERTIES NB_LINES GET ( $path,counter2 )
    WHILE $counter1 <= $counter2
        DATA_FILE READ LINE ( $path,$counter1,name )
        TREEVIEW OBJECT SELECT ( $name,""On"")
        # TREEVIEW OBJECT VIEW RESTORE ( $name )
        ++ counter1
    ENDWHILE
    TREEVIEW OBJECT VIEW KEEP ( )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT COLLAPSE ALL
    SYSTEM COMMAND EXEC ( ""On"", ""del ${_QUOTES}${path}${_QUOTES}"" )
    TREEVIEW REFRESH ( ""On"" )
    WINDOW REFRESH ( ""On"",""On"",""On"")
    WINDOW REFRESH NOW
    MACRO END ( ""No Error"" )
ENDIF

IF $Anzahl >= 1
    SELECT ELEMENTS NONE
    DATA_FILE READ LINE ( $path,1,var1 )
    MACRO GET_ERROR_STATUS ( Error )
    IF $Error == ""No Error""
        #Macro INPUT QUESTION ( question,""Ein ${var1} wurde gefunden. ${_NEWLINE}Soll dieser gelöscht und neu angelegt werden?"")
        SET question 0
    ELSE
        SET question 1
    ENDIF
    IF $question == 1
        # Get system TimeStamp for Treeview visibility store File
        SYSTEM DATE_TIME GET ( var1[1],var1[2],var1[3],var1[4],var1[5], )
        IF $language == ""German""
            SET viewOB ""Wiederherstellungspunkt vom $var1[3].$var1[2].$var1[1] um $var1[4]:$var1[5]""
        ELSE
            SET viewOB ""Recovery Point from $var1[3].$var1[2].$var1[1] at $var1[4]:$var1[5]""
        ENDIF
        # Write it to file in TEMP PATH file
        DATA_FILE CREATE ( $path,""Ascii"",""Yes"")
        DATA_FILE APPEND LINEs (""$path"", $viewOB)
        
        # Start looking which objects are visible in Treeview to create a customized visible data file to recover later.
        TREEVIEW REFERENCE COUNT GET ( var1 )
        While $counter1 <= $var1
            TREEVIEW REFERENCE NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                SET  visibleReference[$counter2] $name
                ++counter2
                SET var2 ""On""
            ELSE
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW DATA COUNT GET ( var1 )
        While $counter1 <= $var1
            TREEVIEW DATA NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW FEATURE COUNT GET ( var1,""Off"",""Off"")
        While $counter1 <= $var1
            TREEVIEW FEATURE NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW CROSS_SECTION COUNT GET ( var1 )
        While $counter1 <= $var1
            TREEVIEW CROSS_SECTION NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        
        SET counter1 1
        TREEVIEW COMPARISON_POINT COUNT GET ( var1)
        While $counter1 <= $var1
            TREEVIEW COMPARISON_POINT NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW GAUGE AIRFOIL COUNT GET ( var1)
        While $counter1 <= $var1
            TREEVIEW GAUGE AIRFOIL NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW GAUGE CALIPER COUNT GET ( var1)
        While $counter1 <= $var1
            TREEVIEW GAUGE CALIPER NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT GET ( var1)
        While $counter1 <= $var1
            TREEVIEW GAUGE FLUSH_AND_GAP NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW CUSTOM_MEASUREMENT COUNT GET ( var1)
        While $counter1 <= $var1
            TREEVIEW CUSTOM_MEASUREMENT NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        SET counter1 1
        TREEVIEW REFERENCE_TARGET COUNT GET ( var1)
        While $counter1 <= $var1
            TREEVIEW REFERENCE_TARGET NAME GET ( $counter1, name )
            TREEVIEW OBJECT PROPERTIES HIDE GET ( var2,$name )
            IF $var2 == ""Off""
                SET  viewOB[${counter2}] $name
                ++counter2
                SET var2 ""On""
            ENDIF
            ++counter1
        ENDWHILE
        
        # Write founded Objects in Treeview visibility store File
        DATA_FILE APPEND LINEs (""$path"", $viewOB)
    ENDIF
    
    TREEVIEW OBJECT SELECT NONE
    
    #   TREEVIEW REFERENCE COUNT GET ( var1 )
    SET counter1 1
    SET counter2 SIZE ( visibleFeature )
    VIEW COLOR_MAP VISIBILITY ( ""Off"" )
    
    TREEVIEW DATA VIEW RESTORE ALL
    WHILE $counter1 <= $counter2
        SELECT DATA_POINTS MEASURED_DATA_POINTS ( $visibleFeature[$counter1] )
        SELECT DATA_POINTS FEATURE_LOCAL_PLANE_DATA_POINTS ( $visibleFeature[$counter1] )
        ++ counter1
    ENDWHILE
    
    TREEVIEW OBJECT SELECT FROM_SELECTED_ELEMENTS
    # TREEVIEW DATA SELECT INVERT
    TREEVIEW OBJECT SELECT ( $visibleFeature, ""On"" )
    TREEVIEW OBJECT SELECT ( $visibleReference,""On"")
    TREEVIEW OBJECT VIEW KEEP (  )
    #   TREEVIEW OBJECT VIEW HIDE (  )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT COLLAPSE ALL
    IF $Error == ""Error""
        IF $language == ""German""
            MACRO INPUT QUESTION ( question,""Soll(en) das/die Referenzobjekt(e) ausgeblendet werden?"" )
        ELSE
            MACRO INPUT QUESTION ( question,""Should the reference object be hidden?"" )
        ENDIF
        IF $question == 1
            TREEVIEW REFERENCE VIEW HIDE ALL
        ENDIF
    ENDIF
    MACRO END ( ""No Error"" )
ENDIF";
        // trackExecution false keeps this script out of the command history.
        return Command.Custom(_macroContent, trackExecution: false);
           
        }
    }
}
