/*
 * Registers a macro command that links selected edge, surface or hemmed comparison points to a
 * surface comparison point, so they are measured relative to it, and builds the macro script that
 * does this work. InitInternal sets up localized texts, the command name, four input parameters
 * and the menu entry. PrepareMacroContent later inserts the names of the caller's argument
 * variables into a script template and returns the text as a custom command. The template reads
 * args by position in the same order the parameters are created, so the two must change together.
 * The script either links each point to the nearest existing surface point around a retracted
 * search point, or creates a new surface point there and links to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Globalization;

using MsclEngine;
using MsclEngine.COM;


namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Build-time command whose behaviour lives entirely in the generated script text; the C# side
    /// only declares metadata and fills in argument names.
    /// </summary>
    public class SYBETROParsedCmdMEASURE_COMPARISON_POINT_RELATIVE : BuildtimeCommand
    {
        /// <summary>
        /// Declares everything the host shows before the command runs: texts, the command name,
        /// typed parameters with defaults, and the menu entry.
        /// </summary>
        protected override void InitInternal()
        {
            // Texts are keyed by culture and key. The invariant-culture entries are the English
            // fallback, and the "de" entries override them for German. The keys "desc", "menuLoc"
            // and "paramDescN" are read below through Resources.Description,
            // Resources.MenuLocation and GetParamDescription(N), so N must match the position of
            // the parameter it labels.
            this.Resources = new CommandResources()
            {               
                // English descriptions
                { CultureInfo.InvariantCulture, "menuLoc"   , @"Pelrebex-3d macros\Edit\Edge Point link relative..." },
                { CultureInfo.InvariantCulture, "desc"      , "Link Edge points to new or existing points to measure them relativ"},
                { CultureInfo.InvariantCulture, "paramDesc0", "Comparison Point"},
                { CultureInfo.InvariantCulture, "paramDesc1", "Question"},
                { CultureInfo.InvariantCulture, "paramDesc2", "Search dist"},
                { CultureInfo.InvariantCulture, "paramDesc3", "Search radius"},
               
                // German descriptions
                { new CultureInfo("de"), "menuLoc"   , @"Pelrebex-3d Makros\Bearbeiten\Kantenpunkte relativ verknüpfen..." },
                { new CultureInfo("de"), "desc"      , @"Dialog: Verknüpft ausgewählte Kantenpunkte zu neuen oder bestehenden Punkte(n). Die Kantenpunkte werden relativ gemessen."},
                { new CultureInfo("de"), "paramDesc0", "Vergleichspunkt"},
                
            };

            // This name is what macros call to run the command. The header inside the generated
            // script repeats it without the "SYBETRO MCR" prefix.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE COMPARISON_POINT RELATIVE", Resources.Description);

            // Parameter 0 (args[0] in the script) is a string array of comparison point names.
            // With the empty default, the script falls back to the points currently selected in
            // the tree view.
            var parameter_1 = CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.MSCL_DIR_IN, IMPluginLib.EParameterType.MSCL_PAR_STRING_ARR);
            parameter_1.StringDefaultValue = "";

            // Parameter 1 (args[1]) controls prompting. With the default of 1, the script asks
            // whether to link to existing points and, if the answer is no, whether to create new
            // ones. Any other value skips both questions and goes straight to linking existing
            // points.
            var parameter_2 = CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.MSCL_DIR_IN, IMPluginLib.EParameterType.MSCL_PAR_INT);
            parameter_2.IntDefaultValue = 1;

            // Parameter 2 (args[2]) is the retraction distance applied against the edge vector or
            // surface normal. A value of 0 makes the script ask for it: through the search dialog
            // in link mode, or through a number input in create mode.
            var parameter_3 = CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.MSCL_DIR_IN, IMPluginLib.EParameterType.MSCL_PAR_DBL);
            parameter_3.DoubleDefaultValue = 0;

            // Parameter 3 (args[3]) is the maximum allowed distance between the search point and a
            // candidate surface point. In link mode, a 0 here also opens the search dialog, even
            // if the distance is set.
            var parameter_4 = CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.MSCL_DIR_IN, IMPluginLib.EParameterType.MSCL_PAR_DBL);
            parameter_4.DoubleDefaultValue = 0;

            // The host's command menu prefix is placed before the localized menu path, so the
            // entry appears under the host's macro menu.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
            
        }

        /// <summary>
        /// Builds the script text from the runtime args. Each DECLARE that takes an argument is
        /// given args[i].MsclVal.Name, which is the name of the caller's variable rather than its
        /// value. The script reads args[0] through args[3], so args must hold at least four entries
        /// in parameter order.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            
            // In link mode, each search point is computed as the point minus its direction vector
            // times search_dist. For example, point (10,0,0), vector (1,0,0) and distance 5 give
            // (5,0,0). search_rad_temp starts at search_rad and shrinks to every closer hit, and
            // each hit relinks the point, so the last link is the nearest one inside the radius.
            // With radius 3 and distances 2.5, 1.0 and then 2.0, the first two link and the third
            // is ignored. A second pass selects only the points still unlinked and counts them for
            // the closing message. In create mode, a surface point named from the prefix and the
            // edge point's name is created at the search point and projected onto the closest
            // reference point before the link is set. Points that are already linked are skipped
            // in both modes.
            this._macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>MEASURE COMPARISON_POINT RELATIVE</Name>
#     <MenuLocation>Pelrebex-3d macros\Edit\Edge Point link relative...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Kantenpunkte relativ verknüpfen...</MenuLocation_de>
#     <Description>Link Edge points to new or existing points to measure them relativ</Description>
#     <Description_de>Dialog: Verknüpft ausgewählte Kantenpunkte zu neuen oder bestehenden Punkte(n). Die Kantenpunkte werden relativ gemessen.</Description_de>
#     <Arguments>
#           <Arg desc=""Comparison Point"" desc_de=""Vergleichspunkt"" default_value="""" dir=""IN"" type=""STRING_ARR""/>
#           <Arg desc=""Question"" dir=""IN"" type=""INT"" default_value=""1""/>
#           <Arg desc=""Search dist"" dir=""IN"" type=""DBL"" default_value=""0""/>
#           <Arg desc=""Search radius"" dir=""IN"" type=""DBL"" default_value=""0""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

#Anleitung:
#
#1.	Vergleichspunkt die relativ gemessen werden sollen in der Baumansicht selektieren
#2. Angeben ob die Punkt zu vorhandenen Punkten verknpüft werden sollen oder neue Bezugspunkte erstellt werden sollen.
#3. Suchabstand oder Rückzugswerte angeben
#4. Die Vergleichspunkte welche nicht zu vorhanden Messpunkten verknpüft werden konnten sind in der BA slektiert

DECLARE type_cmp_point
DECLARE name_trim_point ${args[0].MsclVal.Name}
DECLARE name_surf_point
DECLARE nb_trim_point
DECLARE nb_surf_point
DECLARE edge_vector
DECLARE trim_point
DECLARE search_point
DECLARE surf_point
DECLARE cnt
DECLARE search_dist ${args[2].MsclVal.Name}
DECLARE search_rad ${args[3].MsclVal.Name}
DECLARE secondcnt
DECLARE calc_dist
DECLARE control
DECLARE question ${args[1].MsclVal.Name}
DECLARE cmptype

#####The comparsion points must be selected before starting the macro

# Localization
DECLARE msgLink ""Do you want to link the selected edge points to existing surface points?""
DECLARE msgCreateNew ""Do you want to create new surface points for linking?""
DECLARE msgInput ""Configure search area""
DECLARE msgHint ""Hint: Already linked points will not be linked again""
DECLARE msgInputSearchDist ""Search distance to find the relative point:""
DECLARE msgInputMaxDist ""Max distance to find the relative point:""
DECLARE msgInputNewValue ""Abstand für den Bezugspunkt zur Beschnittkante:""

DECLARE language
CONFIG language GET ( language )
IF $language == ""German""
    SET msgLink ""Wollen sie die ausgewählten Kantenpunkte zu bestehenden Flächenpunkten verknüpfen?""
    SET msgCreateNew ""Wollen sie neue Flächenpunkte zum Verknüpfen erstellen?""
    SET msgInput ""Suchbereich konfigurieren""
    SET msgHint ""Hinweis: Bereits verknüpfte Punkte werden nicht erneut verknüpft""
	SET msgInputSearchDist ""Erwartete Rückzugsdistanz zum Kantenpunkt (entgegen des Kantenvektors):""
	SET msgInputMaxDist ""Maximaler Abstand des relativen Vergleichspunktes zum Rückzugspunkt:""
	SET msgInputNewValue ""Abstand für den Bezugspunkt zur Beschnittkante:""
ENDIF

IF $name_trim_point == """"
    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( name_trim_point )
ENDIF


SET nb_trim_point SIZE ( name_trim_point )
IF $name_trim_point[1] == ""0""
    SYBETRO MESSAGE ERROR ( ""One or more Edge Comparison Points must be selected!"", ""Mindesten ein Kantenpunkt muß in der Baumansicht ausgewählt sein. Bitte wählen Sie mindestens einen Kantenpunkt aus und starten Sie die Funktion erneut!"")
    MACRO END ( ""No Error"" )
ENDIF

DECLARE linkExisting 0
DECLARE createNew 0
IF $question == 1
    MACRO INPUT QUESTION (linkExisting, $msgLink  )
    
    IF $linkExisting == 0
        MACRO INPUT QUESTION (createNew, $msgCreateNew  )
        IF $createNew == 0
            MACRO END ( ""No Error"" )
        ENDIF
    ENDIF
ELSE
    SET linkExisting 1
ENDIF

if $linkExisting == 1
    IF $search_dist == 0 OR $search_rad == 0
        SYBETRO SHARED_VARIABLE GET_VALUE ( ""SearchDist"", search_dist, 4 )
        SYBETRO SHARED_VARIABLE GET_VALUE ( ""SearchRad"", search_rad, 4 )
        
        # Dialog configuration
        DECLARE id
        DECLARE res
        DECLARE switch
        DECLARE txtCancel ""Cancel""
        
        MACRO INPUT DIALOG_BOX DEFINE ( id, $msgInput )
        MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
        MACRO INPUT DIALOG_BOX EDITBOX DOUBLE ( $id, $msgInputSearchDist, $search_dist )
        MACRO INPUT DIALOG_BOX EDITBOX DOUBLE ( $id, $msgInputMaxDist, $search_rad )
        MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
        MACRO INPUT DIALOG_BOX LABEL ( $id, $msgHint )
        MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, search_dist, search_rad )
        IF $res == 0
            MACRO END ( ""Error"" )
        ENDIF
        
        SYBETRO SHARED_VARIABLE SET_VALUE ( ""SearchDist"", $search_dist )
        SYBETRO SHARED_VARIABLE SET_VALUE ( ""SearchRad"", $search_rad )        
        
    ENDIF
    
	TREEVIEW REFRESH ( ""Off"" )
	WINDOW REFRESH ( ""Off"" )
    
    TREEVIEW COMPARISON_POINT SURFACE SELECT ALL
    TREEVIEW COMPARISON_POINT SURFACE NAME SELECTED GET ( name_surf_point )
    TREEVIEW OBJECT SELECT ($name_trim_point,""Off"")
    SET nb_surf_point SIZE ( name_surf_point )
    
    SET cnt 1
    
    WHILE $cnt <= $nb_trim_point
        TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( cmptype,$name_trim_point[$cnt] )
        IF $cmptype == ""Boundary""
            TREEVIEW COMPARISON_POINT TRIM PROPERTIES EDGE_VECTOR GET ( edge_vector[1],edge_vector[2],edge_vector[3],$name_trim_point[$cnt])
            TREEVIEW COMPARISON_POINT TRIM PROPERTIES POINT GET ( trim_point[1],trim_point[2],trim_point[3],$name_trim_point[$cnt] )
        ELSEIF $cmptype == ""Surface""
            TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( edge_vector[1],edge_vector[2],edge_vector[3],$name_trim_point[$cnt] )
            TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( trim_point[1],trim_point[2],trim_point[3],$name_trim_point[$cnt] )
        ELSEIF $cmptype == ""Hemmed edge""
            TREEVIEW COMPARISON_POINT HEM PROPERTIES EDGE_VECTOR GET ( edge_vector[1],edge_vector[2],edge_vector[3],$name_trim_point[$cnt] )
            TREEVIEW COMPARISON_POINT HEM PROPERTIES POINT GET ( trim_point[1],trim_point[2],trim_point[3],$name_trim_point[$cnt] )
        ENDIF
        
        SET search_point[1] EXPR ( $trim_point[1]+(-1*$edge_vector[1]*$search_dist ))
        SET search_point[2] EXPR ( $trim_point[2]+(-1*$edge_vector[2]*$search_dist ))
        SET search_point[3] EXPR ( $trim_point[3]+(-1*$edge_vector[3]*$search_dist ))
        
        MACRO ECHO ( $search_point[1] )
        MACRO ECHO ( $search_point[2] )
        MACRO ECHO ( $search_point[3] )
        SET control ""0""
        IF $cmptype == ""Boundary""
            TREEVIEW COMPARISON_POINT TRIM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt] )
        ELSEIF $cmptype == ""Surface""
            TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt]  )
        ELSEIF $cmptype == ""Hemmed edge""
            TREEVIEW COMPARISON_POINT HEM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt]  )
        ENDIF
        
        IF $control == ""On""
            MACRO ECHO ( ""point_already_linked"" )
        ELSE
            SET secondcnt 1
            DECLARE search_rad_temp $search_rad
            WHILE $secondcnt <= $nb_surf_point
                TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( surf_point[1],surf_point[2],surf_point[3],$name_surf_point[$secondcnt] )
                SET calc_dist EXPR ( sqrt(($search_point[1]-$surf_point[1])*($search_point[1]-$surf_point[1])+($search_point[2]-$surf_point[2])*($search_point[2]-$surf_point[2])+($search_point[3]-$surf_point[3])*($search_point[3]-$surf_point[3])) )
                IF $calc_dist < $search_rad_temp
                    SET search_rad_temp $calc_dist                    
                    IF $cmptype == ""Boundary""
                        TREEVIEW COMPARISON_POINT TRIM PROPERTIES RELATIVE_TO_COMPARISON_POINT ( $name_surf_point[$secondcnt],$name_trim_point[$cnt] )
                        TREEVIEW COMPARISON_POINT TRIM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT ( ""On"",$name_trim_point[$cnt] )
                        #TREEVIEW OBJECT SELECT ($name_trim_point[$cnt])
                    ELSEIF $cmptype == ""Surface""
                        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES RELATIVE_TO_COMPARISON_POINT ( $name_surf_point[$secondcnt],$name_trim_point[$cnt])   
                        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT (""On"",$name_trim_point[$cnt])
                    ELSEIF $cmptype == ""Hemmed edge""
                        TREEVIEW COMPARISON_POINT HEM PROPERTIES RELATIVE_TO_COMPARISON_POINT ( $name_surf_point[$secondcnt],$name_trim_point[$cnt])   
                        TREEVIEW COMPARISON_POINT HEM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT (""On"",$name_trim_point[$cnt])
                    ENDIF
                ENDIF
                ++ secondcnt
            ENDWHILE
        ENDIF
        ++ cnt
        
    ENDWHILE
    
    DECLARE cntNotFoundCmps 0
    SET cnt 1
    TREEVIEW OBJECT SELECT NONE
    WHILE $cnt <= $nb_trim_point
        TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( cmptype,$name_trim_point[$cnt] )
        IF $cmptype == ""Boundary""
            TREEVIEW COMPARISON_POINT TRIM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt] )
        ELSEIF $cmptype == ""Surface""
            TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt] )
        ELSEIF $cmptype == ""Hemmed edge""
            TREEVIEW COMPARISON_POINT HEM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt] )
        ENDIF
        IF $control == ""On""
            MACRO ECHO ( ""point_already_linked"" )
            TREEVIEW OBJECT SELECT ($name_trim_point[$cnt],""Off"")
        ELSE
            TREEVIEW OBJECT SELECT ($name_trim_point[$cnt],""On"")
            ++ cntNotFoundCmps
        ENDIF
        ++ cnt
    ENDWHILE
    IF $cntNotFoundCmps > 0
        SYBETRO MESSAGE ERROR ( ""Some Points could not be linked. They are now selected in the Treeview"", ""Die Kantenpunkte für die kein relativer Flächenpunkt gefunden wurde sind in der Baumansicht angewählt"")
    ENDIF
	
ELSEIF $createNew == 1
    
    IF $search_dist == 0
        MACRO INPUT DOUBLE ( search_dist,, $msgInputNewValue, 4)
        IF $search_dist == 0
            MACRO END ( ""No Error"" )
        ENDIF
    ENDIF
    
	TREEVIEW REFRESH ( ""Off"" )
	WINDOW REFRESH ( ""Off"" )
    
    
    SET search_rad EXPR ( $search_dist/2 )
    SET cnt 1
    WHILE $cnt <= $nb_trim_point
        TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( cmptype,$name_trim_point[$cnt] )
        IF $cmptype == ""Boundary""
            TREEVIEW COMPARISON_POINT TRIM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt] )
        ELSEIF $cmptype == ""Surface""
            TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt])                        
        ELSEIF $cmptype == ""Hemmed edge""
            TREEVIEW COMPARISON_POINT HEM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT GET ( control,$name_trim_point[$cnt])                        
        ENDIF            
        
        IF $control == ""On""
            MACRO ECHO ( ""point_already_linked"" )
        ELSE
            TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( cmptype,$name_trim_point[$cnt] )
            IF $cmptype == ""Boundary""
                TREEVIEW COMPARISON_POINT TRIM PROPERTIES EDGE_VECTOR GET ( edge_vector[1],edge_vector[2],edge_vector[3],$name_trim_point[$cnt])
                TREEVIEW COMPARISON_POINT TRIM PROPERTIES POINT GET ( trim_point[1],trim_point[2],trim_point[3],$name_trim_point[$cnt] )
            ELSEIF $cmptype == ""Surface""
                TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( edge_vector[1],edge_vector[2],edge_vector[3],$name_trim_point[$cnt] )
                TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( trim_point[1],trim_point[2],trim_point[3],$name_trim_point[$cnt] )
            ELSEIF $cmptype == ""Hemmed edge""
                TREEVIEW COMPARISON_POINT HEM PROPERTIES EDGE_VECTOR GET ( edge_vector[1],edge_vector[2],edge_vector[3],$name_trim_point[$cnt] )
                TREEVIEW COMPARISON_POINT HEM PROPERTIES POINT GET ( trim_point[1],trim_point[2],trim_point[3],$name_trim_point[$cnt] )
            ENDIF
            
            SET search_point[1] EXPR ( $trim_point[1]+(-1*$edge_vector[1]*$search_dist ))
            SET search_point[2] EXPR ( $trim_point[2]+(-1*$edge_vector[2]*$search_dist ))
            SET search_point[3] EXPR ( $trim_point[3]+(-1*$edge_vector[3]*$search_dist ))
            MEASURE COMPARISON_POINT SURFACE CREATE NUMERICALLY ( $search_point[1],$search_point[2],$search_point[3],""Bezug_Pkt $name_trim_point[$cnt]"" )
            MEASURE COMPARISON_POINT PROJECT_ONTO_REFERENCE ( ""Onto Closest Point"", ""Off"",""Bezug_Pkt $name_trim_point[$cnt]""  )
            
            IF $cmptype == ""Boundary""
                TREEVIEW COMPARISON_POINT TRIM PROPERTIES RELATIVE_TO_COMPARISON_POINT ( ""Bezug_Pkt $name_trim_point[$cnt]"" ,$name_trim_point[$cnt] )
                TREEVIEW COMPARISON_POINT TRIM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT ( ""On"",$name_trim_point[$cnt] )
            ELSEIF $cmptype == ""Surface""
                TREEVIEW COMPARISON_POINT SURFACE PROPERTIES RELATIVE_TO_COMPARISON_POINT ( ""Bezug_Pkt $name_trim_point[$cnt]"" ,$name_trim_point[$cnt] )
                TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT (""On"",$name_trim_point[$cnt])
            ELSEIF $cmptype == ""Hemmed edge""
                TREEVIEW COMPARISON_POINT HEM PROPERTIES RELATIVE_TO_COMPARISON_POINT ( ""Bezug_Pkt $name_trim_point[$cnt]"" ,$name_trim_point[$cnt] )
                TREEVIEW COMPARISON_POINT HEM PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT (""On"",$name_trim_point[$cnt])
            ENDIF 
            
        ENDIF
        ++ cnt
    ENDWHILE
ENDIF

TREEVIEW REFRESH ( ""On"" )
WINDOW REFRESH ( ""On"" )";
            // Wraps the finished script text in a custom command object, which is what the host
            // executes.
            return Command.Custom(_macroContent, false);
        }
    }
}
