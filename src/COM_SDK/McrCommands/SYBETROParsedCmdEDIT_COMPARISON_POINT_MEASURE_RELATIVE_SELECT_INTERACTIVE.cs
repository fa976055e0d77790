/*
 * Registers a macro command with one optional string input that names a polyline feature. Its
 * script either uses that polyline or lets the user draw new ones. For each polyline it exports
 * the points to a temporary text file and links each point to the nearest comparison point. It
 * rejects any series that picks the same comparison point twice; otherwise it gives each linked
 * point a relative-measurement macro whose reference is the previous point. Polylines the user
 * drew are deleted afterwards, and the guiding instructions and font size are restored.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdEDIT_COMPARISON_POINT_MEASURE_RELATIVE_SELECT_INTERACTIVE : BuildtimeCommand
	{
		/// <summary>
		/// Declares one input string parameter with an empty default. The script reads an empty
		/// value as "no predefined polyline" and falls back to interactive drawing. paramDesc0 has
		/// only an invariant-culture entry.
		/// </summary>
		protected override void InitInternal()
		{
            // Resources
            Resources = new CommandResources
			{
				{CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Edit\Comparison Point link interactive"}, 
				{CultureInfo.InvariantCulture, "desc", @"Link comparison points interactive for SYBETRO-relative-measurement"}, 
				{CultureInfo.InvariantCulture, "paramDesc0", @"predefined polyline (without interactive dialog)"}, 
				{new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Bearbeiten\Vergleichspunkte interaktiv verknüpfen"}, 
				{new CultureInfo("de"), "desc", @"Vergleichspunkte interaktiv verknüpfen für relatives Messen mit SYBETRO++"}, 
			};
			
          // Command Info
			CommandInfo = new CComCmdInfo("SYBETRO MCR EDIT COMPARISON_POINT MEASURE RELATIVE SELECT INTERACTIVE", Resources.Description);
			
            // Params
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.edIn, EParameterType.edString ).StringDefaultValue = @"";
			
			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
		}
		
        /// <summary>
        /// Builds the script as an interpolated verbatim string, which needs args to hold at least
        /// one element. args[0].MsclVal.Name is inserted after a literal $, so the script reads it
        /// as a reference to that name. Every ${{...}} comes out as a literal ${...} for the
        /// script's own variables, such as _NEWLINE and _TEMP_PATH. Doubled quotes become single
        /// quotes.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
_macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>EDIT COMPARISON_POINT MEASURE RELATIVE SELECT INTERACTIVE</Name>
#     <MenuLocation>Pelrebex-3d macros\Edit\Comparison Point link interactive</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Vergleichspunkte interaktiv verknüpfen</MenuLocation_de>
#     <Description>Link comparison points interactive for SYBETRO-relative-measurement</Description>
#     <Description_de>Vergleichspunkte interaktiv verknüpfen für relatives Messen mit SYBETRO++</Description_de>
#     <Arguments>
#           <Arg desc=""predefined polyline (without interactive dialog)"" dir=""IN"" type=""STRING"" default_value=""""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################


DECLARE predefined_polyline ${args[0].MsclVal.Name}
DECLARE index_polyline
DECLARE index_last_polyline
DECLARE index_first_polyline
DECLARE name_polyline
DECLARE nb_lines
DECLARE counter
DECLARE point_xyz
DECLARE cmp_point_xyz
DECLARE cmp_count
DECLARE nb_cmp_point
DECLARE names_cmp_point
DECLARE calc_dist
DECLARE min_dist
DECLARE linked_point
DECLARE reference
DECLARE point_to_set
DECLARE tmp_index
DECLARE obj_vis
DECLARE font_size
DECLARE language
DECLARE inner_counter
DECLARE error
DECLARE macro ""SYBETRO Measure CP relative [not updateable]""
DECLARE linkResultString """"

WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE GET ( font_size )
SELECT ELEMENTS MODE FRONT_AND_BACK
TREEVIEW FEATURE COUNT GET ( index_polyline )
CONFIG LANGUAGE GET ( language )
WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE  ( 18 )
IF $language == ""German""
    MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Vergleichspunkte verknüpfen für SYBETRO-Relatives-Messen"", ""Zu verknüpfende Punkte auswählen: Klick nahe Punkt${{_NEWLINE}}Verknüpfungsreihe abschließen: Rechtsklick${{_NEWLINE}}Auswahlmodus beenden: ESC"" )
ELSE
    MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Link comparison points for SYBETRO-relative-measurement"", ""Select points to link: click close to point${{_NEWLINE}}Finish link series: right-hand click${{_NEWLINE}}Quit selection mode: ESC"" )
ENDIF

IF $predefined_polyline
    TREEVIEW FEATURE INDEX GET ( $predefined_polyline, index_polyline )
    SET index_first_polyline $index_polyline   
    SET index_last_polyline $index_polyline   
ELSE
    # select comparison points by setting polylines 
    VIEW ANNOTATION OPTIONS VISIBILITY GET ( obj_vis )
    VIEW ANNOTATION OPTIONS VISIBILITY ( ""Off"" )
    FEATURE PRIMITIVE POLYLINE ANCHOR OPEN
    VIEW ANNOTATION OPTIONS VISIBILITY ( $obj_vis )
    
    MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
    TREEVIEW FEATURE COUNT GET ( index_last_polyline )
    
    # at least one polyline must be set
    IF $index_polyline == $index_last_polyline
        SYBETRO MESSAGE ERROR ( ""No comparison points selected!"", ""Keine Vergleichspunkte ausgewählt!"" )
        MACRO END (""No Error"")
    ENDIF
    
    ++ index_polyline
    SET index_first_polyline $index_polyline
ENDIF

# loop over all new set polylines
WHILE $index_polyline <= $index_last_polyline
    
    # export actual polyline to textfile to reimport coordinates of polyline points
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT ($index_polyline,""On"")
    TREEVIEW OBJECT PROPERTIES NAME GET ( name_polyline )
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES ALL ( $name_polyline )
    DATA_FILE CREATE ( ""${{_TEMP_PATH}}\polyline_temp.txt"",""Ascii"",""Yes"")
    FILE EXPORT_OBJECT PRIMITIVES_TO_TEXT_FILE POLYLINES2 ( ""${{_TEMP_PATH}}\polyline_temp.txt"",""Feature"", )
    DATA_FILE PROPERTIES NB_LINES GET ( ""${{_TEMP_PATH}}\polyline_temp.txt"",nb_lines )
    
    # loop over all polyline points in actual polyline
    SET counter 2    
    SET linked_point 0
    WHILE $counter <= $nb_lines
        DATA_FILE READ LINE_FIELDS ( ""${{_TEMP_PATH}}\polyline_temp.txt"",$counter,point_xyz,"","",""Off"")
        TREEVIEW COMPARISON_POINT NAME ALL GET ( names_cmp_point )
        SET nb_cmp_point SIZE ( names_cmp_point )
        SET cmp_count 1
        SET min_dist 99999999
        
        # find closest comparison point to actual polyline point, entry of comparison point in array linked_point (polyline-selection)
        WHILE $cmp_count <= $nb_cmp_point
            TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( cmp_point_xyz[1],cmp_point_xyz[2],cmp_point_xyz[3],$names_cmp_point[$cmp_count] )
            SET calc_dist EXPR ( sqrt(($point_xyz[1]-$cmp_point_xyz[1])*($point_xyz[1]-$cmp_point_xyz[1])+($point_xyz[2]-$cmp_point_xyz[2])*($point_xyz[2]-$cmp_point_xyz[2])+($point_xyz[3]-$cmp_point_xyz[3])*($point_xyz[3]-$cmp_point_xyz[3])) )
            IF $calc_dist < $min_dist
                SET min_dist $calc_dist
                SET tmp_index EXPR_I ($counter - 1)
                SET linked_point[ $tmp_index ] $names_cmp_point[$cmp_count]                
            ENDIF
            ++ cmp_count
        ENDWHILE
        SET linkResultString ""${{linkResultString}} -> ${{linked_point[$tmp_index]}}""
        ++counter
    ENDWHILE
    
    # find multiple selected comparison points in actual polyline-selection
    SET error 0
    SET nb_lines SIZE(linked_point)
    SET counter 1
    WHILE $counter < $nb_lines
        SET inner_counter EXPR_I ( $counter + 1 )
        WHILE $inner_counter <= $nb_lines
            IF $linked_point[$counter] == $linked_point[$inner_counter]
                SET error 1
                SYBETRO MESSAGE ERROR ( ""Invalid multiple selection of ${{linked_point[$counter]}}${{_NEWLINE}}Selection will not be linked!"", ""Ungültige Mehrfachauswahl von ${{linked_point[$counter]}}${{_NEWLINE}}Auswahl wird nicht verknüpft!"" )
                SET linkResultString ""${{linkResultString}} INVALID!!!""
            ENDIF
            ++ inner_counter
        ENDWHILE
        ++ counter
    ENDWHILE 
    
    SET linkResultString ""${{linkResultString}} ${{_NEWLINE}}""
    IF $language == ""German""
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Verknüpfte Objekte:"", $linkResultString )
    ELSE
        MACRO GUIDING_INSTRUCTIONS ( ""On"", ""Linked objects:"", $linkResultString )
    ENDIF
    MACRO INTERACTIVE_MODE SCRIPTED_MODE SLEEP ( 10 )
    
    # set measurement macro scripts and links of comparison points in actual polyline-selection
    IF $error == 0  
        SET counter 2  
        WHILE $counter <= $nb_lines
            TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( $macro, $linked_point[$counter] )
            
            # link comparison point to previous point if measurement macro script is valid
            SET tmp_index EXPR_I ($counter - 1)
            SET reference $linked_point[$tmp_index]
            SET point_to_set $linked_point[$counter]
            TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (2, $reference, $point_to_set )     
            
            ++ counter
        ENDWHILE     
    ENDIF   
    ++ index_polyline
ENDWHILE

IF $predefined_polyline
    # No Cleanup    
ELSE
    # clean up
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW FEATURE SELECT RANGE ( $index_first_polyline,$index_last_polyline,""On"")
    EDIT OBJECT DELETE (  )
    MACRO INTERACTIVE_MODE SCRIPTED_MODE SLEEP ( 3000 )
ENDIF
MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE  ( $font_size )

";
			// Every pair in linked_point is compared, and any match sets error to 1, so none of
			// that series is linked. linkResultString is never reset, so each message lists every
			// series so far. For points A, B and C, B gets the macro with reference A and C gets
			// it with reference B; the first point gets no macro. In interactive runs only, the
			// drawn feature range is then deleted after a 3000 sleep.
			return Command.Custom(_macroContent, false);
		}
	}
}
