/*
 * Defines a build-time command that gives the host a fixed macro script for grouping or ungrouping
 * the objects selected in the tree view. Initialization fills a resource table with English and
 * German menu paths and descriptions. It then builds the command info and the menu location from
 * that table, so the resources must be set first. Preparation ignores its arguments and returns
 * the same script text on every call. That script reads the UI language and the branch display
 * mode, acts on the selected objects, and asks the user to rename any group it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// All of the command's behaviour sits in two overrides. InitInternal sets up naming and menu
    /// placement, and PrepareMacroContent supplies the macro text. The class is not partial, so
    /// Resources, CommandInfo and _macroContent are inherited members that these overrides assign,
    /// not fields of this class.
    /// </summary>
    public class SYBETROParsedCmdTREEVIEW_OBJECT_GROUP : BuildtimeCommand
    {
        /// <summary>
        /// The setup has a fixed order: resources first, then the command info whose description is
        /// read from them, then the menu location set on that info. Nothing here reads args or the
        /// macro text. The one exception is the header block inside the script, which repeats these
        /// names and paths by hand.
        /// </summary>
        protected override void InitInternal()
        {

            // Each entry is a culture, a key and a text. The invariant-culture entries hold the
            // English strings and the "de" entries hold the German ones. The same menu paths and
            // descriptions also appear in the MsclCommandInfo header of the script below, so a
            // change here must be copied there to keep them matching. In this regular string
            // literal each \\ yields a single backslash in the stored path.
            this.Resources = new CommandResources()
            {
                { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Edit\\Group Objects" },
                { System.Globalization.CultureInfo.InvariantCulture, "desc", "Groups selected objects within the object branches" },
                { new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Bearbeiten\\Gruppiere ausgewählte Objekte" },
                { new System.Globalization.CultureInfo("de"), "desc", "Gruppiert ausgewählte Objekte innerhalb der Objektzweige" }
            };

            // The name is a fixed identifier string. The description is read from the resource
            // table built just above, so this line depends on Resources already being assigned;
            // moving it above that assignment breaks that dependency.
            this.CommandInfo = new CComCmdInfo(
                name: "SYBETRO MCR TREEVIEW OBJECT GROUP",
                desc: Resources.Description);

            // The stored location is the host's command menu prefix followed directly by the
            // localized path, for example the prefix then a path ending in Edit\Group Objects.
            // This call uses the CommandInfo created on the previous statement, so it must stay
            // after that assignment.
            this.CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// The args parameter is not used, and a constant script is stored in _macroContent. In
        /// this verbatim string each doubled quote becomes one quote, so """" is an empty-string
        /// literal in the script. The script sets language2 to 1, or to 2 when the configured
        /// language is not German. It indexes each two-entry label list by language2: with English,
        /// {"Kreisgruppe","Circle Group"} gives Circle Group. In By Type display it probes the
        /// types in a fixed order. The first type that has a selection either ungroups a selected
        /// object group or, when more than one object is selected, groups them. Then the macro
        /// ends. With exactly one object and no group selected, it ends without change and without
        /// the "no selection" notice, because status is already 2.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // Just list the commands in the macro manually (we take it from the inserted macrofile)
            _macroContent = @"
############################### History ##################################
#
# V1 / 19.11.2018 - Makro erstellt. Release
# V2 / 31.03.2020 - Sprache hinzugefügt
# V3 / 14.05.2020 - Hinweis hinzugefügt wenn kein Objekt ausgewählt ist
#
###################### END DISCLAIMER / HISTROY ##########################
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>TREEVIEW OBJECT GROUP</Name>
#     <MenuLocation>Pelrebex-3d macros\Edit\Group Objects</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Gruppiere ausgewählte Objekte</MenuLocation_de>
#     <Description>Groups selected objects within the object branches</Description>
#     <Description_de>Gruppiert ausgewählte Objekte innerhalb der Objektzweige</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################
# List of covered Elements:
# COMPARISON_POINT
# CROSS_SECTION
# DATA
# FEATURE ANGLE
# FEATURE CIRCLE
# FEATURE CONE
# FEATURE CYLINDER
# FEATURE DISTANCE
# FEATURE ELLIPSE
# FEATURE PLANE
# FEATURE POINT
# FEATURE POLYGON_RECTANGLE
# FEATURE POLYLINE
# FEATURE SLAB
# FEATURE SLOT
# FEATURE SPHERE
# FEATURE SURFACE
# FEATURE VECTOR
# GAUGE CALIPER
# GAUGE FLUSH_AND_GAP
# MEASUREMENT ANGLE
# MEASUREMENT DISTANCE
# MEASUREMENT LENGTH
# MEASUREMENT RADIUS
# REFERENCE
# REFERENCE_TARGET


DECLARE ElementName """"
DECLARE SelectedNames """"
DECLARE NameOfWindow ""Gruppenname""
DECLARE WindowText ""Bitte geben Sie den Gruppennamen ein.""
DECLARE WindowText2 ""Bitte geben Sie die Daten ein.""
DECLARE WindowText3
DECLARE NumberSelected 0
DECLARE intRetVal
DECLARE intBaseCount 0
DECLARE iter 1
DECLARE nb_objects
DECLARE Suffix 0
DECLARE intIndex
DECLARE intIndexArray
DECLARE GroupName
DECLARE TreeviewDisplay
DECLARE language
DECLARE language2 1
DECLARE status 1

#Localisation
CONFIG LANGUAGE GET ( language )
IF $language != ""German""
    SET language2 2
    SET NameOfWindow ""Group name""
    SET WindowText ""Please enter the group name.""
    SET WindowText2 ""Please enter the data.""
ENDIF

# Start looking whitch display type Treeview has
FEATURE OPTIONS FEATURE_BRANCH_DISPLAY GET ( TreeviewDisplay )

IF $TreeviewDisplay == ""By Type""
    # Start looking what kind of element is selected
    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( SelectedNames )
    
    if $SelectedNames != """"
        SET status 2
        # defined as COMPARISON_POINT...
        TREEVIEW COMPARISON_POINT COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET ( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Vergleichspunktgruppe"",""Comparison Point Group""}
                TREEVIEW COMPARISON_POINT GROUP (""$WindowText3[$language2]"" , )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW CROSS_SECTION NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as CROSS_SECTION...
        TREEVIEW CROSS_SECTION COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Schnitt Gruppe"",""Crossection Group""}
                TREEVIEW CROSS_SECTION GROUP (""$WindowText3[$language2]"" , )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW DATA NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as DATA...
        TREEVIEW DATA COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Datengruppe"",""Data Group""}
                TREEVIEW DATA GROUP (""$WindowText3[$language2]"" , )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    
    
    TREEVIEW FEATURE ANGLE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE ANGLE...
        TREEVIEW FEATURE ANGLE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Winkelgruppe"",""Angle Group""}
                TREEVIEW FEATURE ANGLE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE CIRCLE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE CIRCLE...
        TREEVIEW FEATURE CIRCLE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Kreisgruppe"",""Circle Group""}
                TREEVIEW FEATURE CIRCLE GROUP (""$WindowText3[$language2]"" , )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE CONE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE CONE...
        TREEVIEW FEATURE CONE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Kegelgruppe"",""Cone Group""}
                TREEVIEW FEATURE CONE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE CYLINDER NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE CYLINDER...
        TREEVIEW FEATURE CYLINDER COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Zylindergruppe"",""Cylinder Group""}
                TREEVIEW FEATURE CYLINDER GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE DISTANCE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE DISTANCE...
        TREEVIEW FEATURE DISTANCE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Abstandsgruppe"",""Distance Group""}
                TREEVIEW FEATURE DISTANCE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE ELLIPSE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE ELLIPSE...
        TREEVIEW FEATURE ELLIPSE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Elipsengruppe"",""Ellipse Group""}
                TREEVIEW FEATURE ELLIPSE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE PLANE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE PLANE...
        TREEVIEW FEATURE PLANE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Ebenengruppe"",""Plane Group""}
                TREEVIEW FEATURE PLANE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE POINT NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE POINT...
        TREEVIEW FEATURE POINT COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Punktgruppe"",""Point Group""}
                TREEVIEW FEATURE POINT GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE POLYGON_RECTANGLE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE POLYGON_RECTANGLE...
        TREEVIEW FEATURE POLYGON_RECTANGLE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Rechteckgruppe"",""Rectangle Group""}
                TREEVIEW FEATURE POLYGON_RECTANGLE GROUP (""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE POLYLINE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE POLYLINE...
        TREEVIEW FEATURE POLYLINE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""LInienzuggruppe"",""Polyline Group""}
                TREEVIEW FEATURE POLYLINE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE SLAB NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE SLAB...
        TREEVIEW FEATURE SLAB COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Mittelebenengruppe"",""Slap Group""}
                TREEVIEW FEATURE SLAB GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE SLOT NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE SLOT...
        TREEVIEW FEATURE SLOT COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Langlochgruppe"",""Slot Group""}
                TREEVIEW FEATURE SLOT GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE SPHERE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE SPHERE...
        TREEVIEW FEATURE SPHERE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Kugelgruppe"",""Sphere Group""}
                TREEVIEW FEATURE SPHERE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE SURFACE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE SURFACE...
        TREEVIEW FEATURE SURFACE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Flächengruppe"",""Surface Group""}
                TREEVIEW FEATURE SURFACE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW FEATURE LINE NAME SELECTED GET( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as FEATURE VECTOR...
        TREEVIEW FEATURE LINE COUNT SELECTED GET( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Liniengruppe"",""Line Group""}
                TREEVIEW FEATURE LINE GROUP( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW GAUGE CALIPER NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as GAUGE CALIPER...
        TREEVIEW GAUGE CALIPER COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Schiebergruppe"",""Caliper Group""}
                TREEVIEW GAUGE CALIPER GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as GAUGE FLUSH_AND_GAP...
        TREEVIEW GAUGE FLUSH_AND_GAP COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""SpaltBündigkeitsgruppe"",""FlushGap Group""}
                TREEVIEW GAUGE FLUSH_AND_GAP GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW INTERACTIVE_MEASUREMENT ANGLE NAME SELECTED GET( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as MEASUREMENT ANGLE...
        TREEVIEW INTERACTIVE_MEASUREMENT ANGLE COUNT SELECTED GET( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""InteraktiveMessungs Gruppe"",""Interactive Measurement Group""}
                TREEVIEW INTERACTIVE_MEASUREMENT GROUP( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW INTERACTIVE_MEASUREMENT DISTANCE NAME SELECTED GET( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as MEASUREMENT DISTANCE...
        TREEVIEW INTERACTIVE_MEASUREMENT DISTANCE COUNT SELECTED GET( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""InteraktiveMessungs Gruppe"",""Interactive Measurement Group""}
                TREEVIEW INTERACTIVE_MEASUREMENT GROUP( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW INTERACTIVE_MEASUREMENT LENGTH NAME SELECTED GET( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as MEASUREMENT LENGTH...
        TREEVIEW INTERACTIVE_MEASUREMENT LENGTH COUNT SELECTED GET( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""InteraktiveMessungs Gruppe"",""Interactive Measurement Group""}
                TREEVIEW INTERACTIVE_MEASUREMENT GROUP( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW INTERACTIVE_MEASUREMENT RADIUS NAME SELECTED GET( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as MEASUREMENT RADIUS...
        TREEVIEW INTERACTIVE_MEASUREMENT RADIUS COUNT SELECTED GET( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""InteraktiveMessungs Gruppe"",""Interactive Measurement Group""}
                TREEVIEW INTERACTIVE_MEASUREMENT GROUP( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW REFERENCE NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as REFERENCE...
        TREEVIEW REFERENCE COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Referenzgruppe"",""reference Group""}
                TREEVIEW REFERENCE GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
    TREEVIEW REFERENCE_TARGET NAME SELECTED GET ( SelectedNames )
    if $SelectedNames != """"
        SET status 2
        # defined as REFERENCE_TARGET...
        TREEVIEW REFERENCE_TARGET COUNT SELECTED GET ( NumberSelected )
        TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
        IF $GroupName != """"
            TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
        ELSE
            if $NumberSelected > 1
                Set WindowText3 {""Referenzstellengruppe"",""Reference Target Group""}
                TREEVIEW REFERENCE_TARGET GROUP ( ""$WindowText3[$language2]"", )
                TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
                MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
                if $ElementName !=  """"
                    TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
                ENDIF
            ENDIF
        ENDIF
        MACRO END ( ""No Error"" )
    ENDIF
ENDIF

# Start here if FEATURE_BRANCH_DISPLAY is ""By Creation Order""
# Ungroup if is selected
DECLARE type
DECLARE counter1 1
DECLARE var1
DECLARE Error ""No Error""
TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
IF $GroupName != """"
    SET status 2
    TREEVIEW OBJECT_GROUP REMOVE_OBJECT ( , )
    MACRO END ( ""No Error"" )
ENDIF

# Start Group per Treeview Object
TREEVIEW REFERENCE NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Referenzgruppe"",""Reference Group""}
    TREEVIEW REFERENCE GROUP ( ""$WindowText3[$language2]"")
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW REFERENCE SELECT NONE
ENDIF

TREEVIEW DATA NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Datengruppe"",""Data Group""}
    TREEVIEW DATA GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW DATA SELECT NONE
ENDIF

TREEVIEW FEATURE NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Merkmalesgruppe"",""Feature Group""}
    TREEVIEW FEATURE GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW FEATURE SELECT NONE
ENDIF

TREEVIEW CROSS_SECTION NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Schnittgruppe"",""Cross-Section Group""}
    TREEVIEW CROSS_SECTION GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW CROSS_SECTION SELECT NONE
ENDIF

TREEVIEW COMPARISON_POINT NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Vergleichspunktgruppe"",""Comparisopn Point Group""}
    TREEVIEW COMPARISON_POINT GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW COMPARISON_POINT SELECT NONE
ENDIF

TREEVIEW GAUGE CALIPER NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Schiebergruppe"",""Caliper Group""}
    TREEVIEW GAUGE CALIPER GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW GAUGE CALIPER SELECT NONE
ENDIF

TREEVIEW GAUGE AIRFOIL NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Turbinenschaufelgruppe"",""Airfoil Group""}
    TREEVIEW GAUGE AIRFOIL GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW GAUGE AIRFOIL SELECT NONE
ENDIF

TREEVIEW GAUGE FLUSH_AND_GAP NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Spalt-Bündigkeitsgruppe"",""Flush and Gap Group""}
    TREEVIEW GAUGE FLUSH_AND_GAP GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW GAUGE FLUSH_AND_GAP SELECT NONE
ENDIF

TREEVIEW GAUGE PROFILE NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Profillehrengruppe"",""Profile Group""}
    TREEVIEW GAUGE PROFILE GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW GAUGE PROFILE SELECT NONE
ENDIF

TREEVIEW CUSTOM_MEASUREMENT NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Benutzerdefinierte Messungen- Gruppe"",""Custom Measurement Group""}
    TREEVIEW CUSTOM_MEASUREMENT GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW CUSTOM_MEASUREMENT SELECT NONE
ENDIF

TREEVIEW INTERACTIVE_MEASUREMENT NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Interaktive Messungen- Gruppe"",""Interactive Measurement Group""}
    TREEVIEW INTERACTIVE_MEASUREMENT GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW INTERACTIVE_MEASUREMENT SELECT NONE
ENDIF

TREEVIEW REFERENCE_TARGET NAME SELECTED GET ( var1 )
IF $var1 != """"
    SET status 2
    Set WindowText3 {""Referenzstellengruppe"",""Reference Target Group""}
    TREEVIEW REFERENCE_TARGET GROUP ( ""$WindowText3[$language2]"" )
    TREEVIEW OBJECT_GROUP NAME SELECTED GET( GroupName )
    MACRO INPUT STRING ( ElementName, ""$WindowText3[$language2]"", $WindowText, $GroupName )
    if $ElementName !=  """"
        TREEVIEW OBJECT_GROUP PROPERTIES NAME ( $ElementName, $GroupName )
    ENDIF
    TREEVIEW REFERENCE_TARGET SELECT NONE
ENDIF

IF $status == 1 AND $language == ""German""
    MACRO PAUSE ( ""Keine Objektauswahl"",""In der Baumansicht wurde kein Objekt ausgewählt. Es gab keine Veränderung."" )
ELSEIF  $status == 1 AND $language != ""German""
    MACRO PAUSE ( ""No object selection"",""No Objects has been selected in the Treeview. There was no change."" )
ENDIF

MACRO END ( ""No Error"" )"; 
            // After each grouping, the script reads back the selected group's name and offers it
            // as the default in an input prompt. An empty answer skips the rename and keeps the
            // generated name. If no type matched in By Type mode, or in any other display mode, a
            // selected object group is ungrouped and the macro ends. Otherwise each selected type
            // gets its own group, even a single object, and that type's selection is cleared
            // before the next type is probed. If status is still 1 at the end, a pause message in
            // German or English reports that nothing changed.
            return Command.Custom(_macroContent, false);
        }


    }
}
