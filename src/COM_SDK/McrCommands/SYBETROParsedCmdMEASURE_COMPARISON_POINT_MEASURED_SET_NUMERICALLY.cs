/*
 * Registers a command that sets the measured value of one comparison point by moving its nominal
 * point along a direction by a given deviation. InitInternal builds localized texts and two string
 * input parameters, the point name and the deviation, whose defaults 0 and NONE match the Arg
 * entries in the macro header. PrepareMacroContent splices the argument variable names into a
 * script. That script falls back to the tree-view selection when the point is 0, prompts when the
 * deviation equals 0, and writes the moved point back as the measured value.
 */
using System.Collections.Generic;
using System.Globalization;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO.MsclMacros;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdMEASURE_COMPARISON_POINT_MEASURED_SET_NUMERICALLY : BuildtimeCommand
	{
		

		/// <summary>
		/// Parameters are created in the order of the header's Arg list, so index 0 is the point
		/// name and index 1 the deviation, the same order PrepareMacroContent reads from args.
		/// </summary>
		protected override void InitInternal()
		{
			// paramDesc0 and paramDesc1 feed GetParamDescription(0) and (1); the English values
			// match the desc attributes of the header's Arg entries and the German ones the
			// desc_de attributes.
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Comparison Point set numerically..." },
				{ CultureInfo.InvariantCulture, "desc", "Sets deviation of comparison point numerically." },
				{ CultureInfo.InvariantCulture, "paramDesc0", "Comparison Point" },
				{ CultureInfo.InvariantCulture, "paramDesc1", "New Deviation" },

				{ new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Vergleichspunkte Ist-Wert numerisch definieren..." },
				{ new CultureInfo("de"), "desc", "Dialog: Die Abweichung des ausgewählten Vergleichspunktes wird numerisch festgelegt." },
				{ new CultureInfo("de"), "paramDesc0", "Vergleichspunkt" },
				{ new CultureInfo("de"), "paramDesc1", "Neue Abweichung" },
			};

			// Built before the parameters because CreateParam is called on this object.
			CommandInfo = new CComCmdInfo(
				name: "SYBETRO MCR MEASURE COMPARISON_POINT MEASURED SET_NUMERICALLY",
				desc: Resources.Description);

			var tmpParam = CommandInfo.CreateParam(
				description: Resources.GetParamDescription(0),
				argDir: EParameterDirection.eParamInput,
				argType: EParameterType.eStringParam);
			// A point name of 0 makes the script take the single selected comparison point from
			// the tree view instead.
			tmpParam.StringDefaultValue = "0";

			tmpParam = CommandInfo.CreateParam(
				description: Resources.GetParamDescription(1),
				argDir: EParameterDirection.eParamInput,
				argType: EParameterType.eStringParam);
			// The default deviation; the script only prompts when the deviation compares equal to
			// 0.
			tmpParam.StringDefaultValue = "NONE";

			CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
		}

		/// <summary>
		/// The C# holes insert each argument's MsclVal.Name after a literal $, so the script reads
		/// that macro variable: a name of arg1 gives DECLARE selectedCmpPoint $arg1. Doubled braces
		/// such as ${{selectedCmpPoint}} stay macro references.
		/// </summary>
		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// When no point is named, exactly one comparison point must be selected, otherwise the
			// macro ends without error. Before the prompt newDev is set to INVALID, so an
			// unchanged value ends the macro. The type picks the direction: surface normal for
			// Surface and Hemmed Edge, edge vector for Boundary. Each coordinate becomes point
			// plus direction times deviation, so point (10, 0, 5), normal (0, 0, 1) and deviation
			// 0.3 give (10, 0, 5.3). Cross-section shows an error and ends; any other type changes
			// nothing.
			_macroContent = @$"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#   <Name>MEASURE COMPARISON_POINT MEASURED SET_NUMERICALLY</Name>
#   <MenuLocation>Pelrebex-3d macros\Measure\Comparison Point set numerically...</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Messen\Vergleichspunkte Ist-Wert numerisch definieren...</MenuLocation_de>
#   <Description>Sets deviation of comparison point numerically.</Description>
#   <Description_de>Dialog: Die Abweichung des ausgewählten Vergleichspunktes wird numerisch festgelegt.</Description_de>
#   <Override>false</Override>
#   <Arguments>
#           <Arg desc=""Comparison Point"" desc_de=""Vergleichspunkt"" dir=""IN"" type=""STRING"" default_value=""0""/>
#           <Arg desc=""New Deviation"" desc_de=""Neue Abweichung"" dir=""IN"" type=""STRING"" default_value=""NONE""/>
#   </Arguments>
# </MsclCommandInfo>
##############################################################################

#Messwerte bei Vergleichspunkten editieren
DECLARE selectedCmpPoint ${args[0].MsclVal.Name}
DECLARE newDev ${args[1].MsclVal.Name}
DECLARE NumCmpPoints
DECLARE point
DECLARE typ
DECLARE new_point


IF $selectedCmpPoint == ""0""
    
    TREEVIEW COMPARISON_POINT COUNT SELECTED GET ( NumCmpPoints )
    
    IF $NumCmpPoints != 1
        
		SYBETRO MESSAGE ERROR ( ""One Comparison Point must be selected!"", ""Ein Vergleichspunkt muß in der Baumansicht ausgewählt sein. Bitte wählen Sie einen Vergleichspunkt aus und starten Sie die Funktion erneut!"")
        MACRO END ( ""No Error"" )
        
    ENDIF
    
    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( selectedCmpPoint )
    
ENDIF

IF $newDev == 0
    
    SET newDev ""INVALID""
	DECLARE language
	CONFIG language GET ( language )
	IF $language == ""German""
		MACRO INPUT DOUBLE ( newDev, ""Eingabe"", ""Neue Abweichung für den Vergleichspunkt '${{selectedCmpPoint}}':"" )
	ELSE
		MACRO INPUT DOUBLE ( newDev, ""Input"", ""New deviation for Comparison Point '${{selectedCmpPoint}}':"" )
	ENDIF
    IF $newDev == ""INVALID""
        MACRO END ( ""No Error"" )
    ENDIF
    
ENDIF

TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( typ, $selectedCmpPoint )

IF $typ == ""Surface""
    
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( point[1], point[2], point[3], $selectedCmpPoint[1] )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( point[4], point[5], point[6], $selectedCmpPoint[1]  )
    
    SET new_point[1] EXPR ( $point[1] + $point[4] * $newDev )
    SET new_point[2] EXPR ( $point[2] + $point[5] * $newDev )
    SET new_point[3] EXPR ( $point[3] + $point[6] * $newDev )
    
    TREEVIEW COMPARISON_POINT PROPERTIES MEASURED ( $new_point[1], $new_point[2], $new_point[3], $selectedCmpPoint[1] )
    
ENDIF

IF $typ == ""Boundary""
    
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES POINT GET ( point[1], point[2], point[3], $selectedCmpPoint[1] )
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES EDGE_VECTOR GET ( point[4], point[5], point[6], $selectedCmpPoint[1] )
    
    SET new_point[1] EXPR ( $point[1] + $point[4] * $newDev )
    SET new_point[2] EXPR ( $point[2] + $point[5] * $newDev )
    SET new_point[3] EXPR ( $point[3] + $point[6] * $newDev )
    
    TREEVIEW COMPARISON_POINT PROPERTIES MEASURED ( $new_point[1], $new_point[2], $new_point[3], $selectedCmpPoint[1] )
    
ENDIF    

IF $typ == ""Surface""
    
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES POINT GET ( point[1], point[2], point[3], $selectedCmpPoint[1] )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( point[4], point[5], point[6], $selectedCmpPoint[1] )
    
    SET new_point[1] EXPR ( $point[1] + $point[4] * $newDev )
    SET new_point[2] EXPR ( $point[2] + $point[5] * $newDev )
    SET new_point[3] EXPR ( $point[3] + $point[6] * $newDev )
    
    TREEVIEW COMPARISON_POINT PROPERTIES MEASURED ( $new_point[1], $new_point[2], $new_point[3], $selectedCmpPoint[1] )
    
ENDIF

IF $typ == ""Hemmed Edge""
    
    TREEVIEW COMPARISON_POINT HEM PROPERTIES POINT GET ( point[1], point[2], point[3], $selectedCmpPoint[1] )
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( point[4], point[5], point[6], $selectedCmpPoint[1] )
    
    SET new_point[1] EXPR ( $point[1] + $point[4] * $newDev )
    SET new_point[2] EXPR ( $point[2] + $point[5] * $newDev )
    SET new_point[3] EXPR ( $point[3] + $point[6] * $newDev )
    
    TREEVIEW COMPARISON_POINT PROPERTIES MEASURED ( $new_point[1], $new_point[2], $new_point[3], $selectedCmpPoint[1] )
    
ENDIF

IF $typ == ""Cross-section""
    
	SYBETRO MESSAGE ERROR ( ""Cross-sections are not supported!"", ""Schnittvergleichspunkte können nicht bearbeitet werden!"")
    MACRO END ( ""No Error"" )
    
ENDIF



";
			
			// The script is rebuilt on each call because the argument names are spliced into it.
			return Command.Custom(_macroContent, false);
		}
	}
}
