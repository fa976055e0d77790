/*
 * Registers a parameterless macro command whose script moves one surface comparison point to a
 * position the user anchors on the CAD surface. The script takes the point name from its argument
 * $1, or else from a treeview selection that must contain exactly one comparison point. It then
 * checks that the point's type is Surface and records its linked-object setting. The user anchors
 * a temporary point, whose position and normal are copied onto the target before the link is
 * restored and the temporary points are deleted. The treeview selection and the guiding font size
 * are saved before the anchoring and restored at the end.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdEDIT_COMPARISON_POINT_REANCHOR : BuildtimeCommand
	{
		/// <summary>
		/// No parameter is registered even though the script reads $1 as a point name; when $cpName
		/// is empty, the script uses the selection path instead.
		/// </summary>
		protected override void InitInternal()
		{
            // Resources
            Resources = new CommandResources
			{
				{CultureInfo.InvariantCulture, "menuLoc", @"Pelrebex-3d macros\Edit\Comparison Point reanchor"}
				,
				{CultureInfo.InvariantCulture, "desc", "Reanchor the selected comparison point on the CAD surface"}
				,
				{new CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Bearbeiten\Flächenpunkt verschieben"}
				,
				{new CultureInfo("de"), "desc", "Verschiebt den selektierten Flächenpunkt auf der CAD-Oberfläche"}
				,
			};
			
            // Command Info
			CommandInfo = new CComCmdInfo("SYBETRO MCR EDIT COMPARISON_POINT REANCHOR", Resources.Description);

			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
		}
		
        /// <summary>
        /// A plain verbatim string without interpolation, so ${cpName} and ${_NEWLINE} reach the
        /// script engine unchanged and args is never read.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
// The anchored point is found by count: with 10 points before and 2 anchored, the count after is
// 12, so position and normal come from point 12 and points 11 to 12 are deleted afterwards.
// USE_LINKED_OBJECT is turned off before the point and normal are written, then turned back on
// with the saved object name if it was on. measurementType is read only on the selection path, and
// an "Extract" value triggers MEASURE EXTRACT MEASURED on the target.
_macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>EDIT COMPARISON_POINT REANCHOR</Name>
#     <MenuLocation>Pelrebex-3d macros\Edit\Comparison Point reanchor</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Bearbeiten\Flächenpunkt verschieben</MenuLocation_de>
#     <Description>Reanchor the selected comparison point on the CAD surface</Description>
#     <Description_de>Verschiebt den selektierten Flächenpunkt auf der CAD-Oberfläche</Description_de>
#     <Arguments>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE numberOfArguments $#
DECLARE macroFile $0
DECLARE cpName $1
DECLARE font_size

# Variables
DECLARE cpCountBeforeAnchor
DECLARE cpCountAfterAnchor
DECLARE measurementType

# End in case of an error
MACRO END_ON_ERROR ( ""On"" )
MACRO INTERACTIVITY ( ""On"" )

WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE GET ( font_size )
WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE  ( 18 )

# Check the input parameters
IF $cpName
ELSE
    DECLARE selectedCPs
    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( selectedCPs )
    IF $selectedCPs
    ELSE
        SYBETRO MESSAGE ERROR ( ""One and only one Surface Comparison Point must be selected!"", ""Bitte wählen Sie genau einen Flächenpunkt aus!"")
        MACRO END ( ""Error"" )
    ENDIF    
    IF SIZE ( selectedCPs ) != 1
        SYBETRO MESSAGE ERROR ( ""One and only one Surface Comparison Point must be selected!"", ""Bitte wählen Sie genau einen Flächenpunkt aus!"")
        MACRO END ( ""Error"" )
    ENDIF
    SET cpName $selectedCPs[1]
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( measurementType )
ENDIF

DECLARE cpType
TREEVIEW OBJECT PROPERTIES TYPES GET ( , cpType, , $cpName ) 
IF $cpType != ""Surface""
    SYBETRO MESSAGE ERROR ( ""Only a Surface Comparison Point can be selected!"", ""Bitte wählen Sie einen Flächenpunkt aus!"")
    MACRO END ( ""Error"" )
ENDIF

#Check if Linked to reference
DECLARE cpLinked
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_LINKED_OBJECT GET ( cpLinked )
IF $cpLinked == ""On""
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES LINKED_OBJECT NAME GET ( cpLinked[2] )
ENDIF
# Localization
DECLARE guidingInstruction ""Please anchor the new position of CP '${cpName}'. ${_NEWLINE}Press ESC or right-click to finish.""
DECLARE language
CONFIG language GET ( language )
IF $language == ""German""
    SET guidingInstruction ""Setzen Sie die neue Position des Flächenpunkts '${cpName}' auf dem CAD ${_NEWLINE}Zum Beenden des Vorgangs betätigen Sie ESC oder die rechte Maustaste""
ENDIF

# Anchor a new CP
MACRO GUIDING_INSTRUCTIONS ( ""On"", $guidingInstruction )
TREEVIEW COMPARISON_POINT COUNT GET ( cpCountBeforeAnchor )
TREEVIEW OBJECT SELECT PUSH
MEASURE COMPARISON_POINT ANCHOR
TREEVIEW COMPARISON_POINT COUNT GET ( cpCountAfterAnchor )

# Is there a new CP?
IF $cpCountAfterAnchor > $cpCountBeforeAnchor
    
    # Apply new position and normal from last added CP
    DECLARE newCp
    TREEVIEW COMPARISON_POINT NAME GET ( $cpCountAfterAnchor,newCp )
    DECLARE newPositionXYZ
    DECLARE newNormalIJK
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( newPositionXYZ[1], newPositionXYZ[2], newPositionXYZ[3], $newCp )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( newNormalIJK[1], newNormalIJK[2], newNormalIJK[3], $newCp )
    
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_LINKED_OBJECT ( ""Off"",$cpName )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT ( $newPositionXYZ[1], $newPositionXYZ[2], $newPositionXYZ[3], $cpName )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL ( $newNormalIJK[1], $newNormalIJK[2], $newNormalIJK[3], $cpName )
    IF $cpLinked[1] == ""On""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_LINKED_OBJECT ( ""On"",$cpName )
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES LINKED_OBJECT NAME ( $cpLinked[2],$cpName )
    ENDIF
    IF $measurementType == ""Extract""
        MEASURE EXTRACT MEASURED ( $cpName )
    ENDIF
    # Clean up
    DECLARE firstCpToRemove $cpCountBeforeAnchor
    ++firstCpToRemove
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW COMPARISON_POINT SELECT RANGE ( $firstCpToRemove, $cpCountAfterAnchor)
    EDIT OBJECT DELETE 
    
ELSE
    MACRO ECHO ( ""REANCHOR CP CANCELLED"" )
ENDIF

# Restore Treeview and View
TREEVIEW OBJECT SELECT POP
MACRO GUIDING_INSTRUCTIONS ( ""Off"" )
WINDOW GUIDING_ZONE OPTIONS MESSAGE TEXT FONT_SIZE  ( $font_size )


";
			// If the count did not grow, only a cancel message is echoed and the target is left
			// unchanged. TREEVIEW OBJECT SELECT POP runs in both branches, so the selection pushed
			// before anchoring is restored either way.
			return Command.Custom(_macroContent, false);
		}
	}
}
