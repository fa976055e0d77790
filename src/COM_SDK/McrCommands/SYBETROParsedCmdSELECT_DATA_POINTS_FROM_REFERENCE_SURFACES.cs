/*
 * Registers a macro command that selects data points in data objects using a maximum distance and
 * a maximum angle to reference objects, and builds the macro script that does the work.
 * InitInternal sets up the localized menu path, the description and four input parameters.
 * PrepareMacroContent splices the caller's argument variables into a script and hands it to the
 * engine. When object names are not supplied, the script falls back to the tree view selection. It
 * then asks for any limit left at zero, runs the selection, and restores the user's marking mode
 * and tree state.
 */
namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// Both methods override BuildtimeCommand: InitInternal fills Resources and CommandInfo, and
    /// PrepareMacroContent fills _macroContent and returns the command built from it.
    /// </summary>
    public class SYBETROParsedCmdSELECT_DATA_POINTS_FROM_REFERENCE_SURFACES : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            // Each key is added once for the invariant culture and once for German, so Resources
            // can choose text by culture; the paramDescN keys match the index later passed to
            // GetParamDescription.
            this.Resources = new MsclEngine.COM.CommandResources();
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Select\\Data Points from reference surfaces...");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Dialog for selecting data points based on maximum distance and maximum angle to the reference");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Reference Objects [Array]");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Data Objects [Array]");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "Max. Distance");
            this.Resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc3", "Max. Angle");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Auswahl\\Datenpunkte zu Referenzflächen...");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Dialog zur Auswahl von Datenpunkten anhand von maximalem Abstand und maximalem Winkel zur Referenz. Wählen Sie die zu verwendenden Datenobjekte vorher in der Baumansicht aus.");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "paramDesc0", "Referenzobjekte [Array]");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "paramDesc1", "Datenobjekte [Array]");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "paramDesc2", "Max. Abstand");
            this.Resources.Add(new System.Globalization.CultureInfo("de"), "paramDesc3", "Max. Winkel");
            // This command name is separate from the Name in the macro header, which leaves out
            // the "SYBETRO MCR" prefix.
            this.CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR SELECT DATA_POINTS FROM_REFERENCE_SURFACES", Resources.Description);
            // Parameters are created in the order PrepareMacroContent reads them: args[0]
            // reference names, args[1] data names, args[2] distance and args[3] angle.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.Parameter_In, IMPluginLib.EParameterType.Parameter_String).StringDefaultValue = "Selected Reference Objects";
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.Parameter_In, IMPluginLib.EParameterType.Parameter_String).StringDefaultValue = "Selected Data Objects";
            // A default of 0 for either limit makes the script open an input dialog for that limit
            // instead of using the value directly.
            this.CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.Parameter_In, IMPluginLib.EParameterType.Parameter_Double).DoubleDefaultValue = 0;
            this.CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.Parameter_In, IMPluginLib.EParameterType.Parameter_Double).DoubleDefaultValue = 0;
            // The localized menu location is placed after the engine's command menu prefix.
            this.CommandInfo.MenuLocationSet(MsclEngine.Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }

        /// <summary>
        /// Reads four arguments by index, so args must hold at least four entries in parameter
        /// order; only each argument's MsclVal.Name is used, placed after a $ so the script refers
        /// to the caller's variable by name.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(System.Collections.Generic.IList<MsclEngine.COM.MsclArg> args)
        {
          // The header repeats the names, descriptions and defaults registered in InitInternal, so
          // a change to one belongs in the other. The script saves the current marking mode and
          // then forces MARK. A data name list equal to 0 falls back to the tree view's selected
          // data, and the macro ends with a message when none is selected. A reference list equal
          // to 0 uses the selected references, or selects all references when none are selected.
          // Each data object created by probing is then deselected, and every other one has its
          // view restored and its elements cleared.
          _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>SELECT DATA_POINTS FROM_REFERENCE_SURFACES</Name>
#	<MenuLocation>Pelrebex-3d macros\Select\Data Points from reference surfaces...</MenuLocation>
#   <MenuLocation_de>Pelrebex-3d Makros\Auswahl\Datenpunkte zu Referenzflächen...</MenuLocation_de>
#   <Description>Dialog for selecting data points based on maximum distance and maximum angle to the reference</Description>
#   <Description_de>Dialog zur Auswahl von Datenpunkten anhand von maximalem Abstand und maximalem Winkel zur Referenz. Wählen Sie die zu verwendenden Datenobjekte vorher in der Baumansicht aus.</Description_de>
#   <Override>false</Override>
#	<Arguments>
#     <Arg desc=""Reference Objects [Array]"" desc_de=""Referenzobjekte [Array]"" dir=""IN"" type=""STRING"" default_value=""Selected Reference Objects""/>
#     <Arg desc=""Data Objects [Array]"" desc_de=""Datenobjekte [Array]"" dir=""IN"" type=""STRING"" default_value=""Selected Data Objects""/>
#     <Arg desc=""Max. Distance"" desc_de=""Max. Abstand"" dir=""IN"" type=""DBL"" default_value=""0.0""/>
#     <Arg desc=""Max. Angle"" desc_de=""Max. Winkel"" dir=""IN"" type=""DBL"" default_value=""0.0""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE Vargin $#
DECLARE Vargout

DECLARE NamesRefObjects $" + args[0].MsclVal.Name + @"
DECLARE NamesDataObjects $" + args[1].MsclVal.Name + @"

DECLARE MaxDistance $" + args[2].MsclVal.Name + @"
DECLARE MaxAngle $" + args[3].MsclVal.Name + @"

DECLARE CreationMethod
DECLARE SelectionMode
DECLARE NumSelected_DataObjects
DECLARE NumSelected_RefObjects

DECLARE SizeOf_NamesDataObjects
DECLARE SizeOf_NamesRefObjects
DECLARE SizeOf_MaxDistance
DECLARE SizeOf_MaxAngle

DECLARE count
DECLARE errStatus
DECLARE language
CONFIG language GET ( language )

SET count 1

WINDOW VIEW PUSH

SELECT ELEMENTS MODE MARKING_TYPE GET ( SelectionMode )
SELECT ELEMENTS MODE MARK

SET SizeOf_NamesDataObjects SIZE ( NamesDataObjects )

IF $NamesDataObjects == 0
    
    TREEVIEW DATA COUNT SELECTED GET ( NumSelected_DataObjects )
    
    IF $NumSelected_DataObjects < 1
        
		SYBETRO MESSAGE ERROR ( ""One or more Data Object must be selected!"", ""Mindesten ein Datenobjekt muß in der Baumansicht ausgewählt sein. Bitte wählen Sie mindestens ein Datenobjekt aus und starten Sie die Funktion erneut!"")
        MACRO END ( ""No Error"" )
        
    ENDIF
    
    TREEVIEW DATA NAME SELECTED GET ( NamesDataObjects )
    
ELSE
    
    TREEVIEW OBJECT SELECT ( $NamesDataObjects )
    TREEVIEW DATA COUNT SELECTED GET ( NumSelected_DataObjects )
    
ENDIF

SET SizeOf_NamesRefObjects SIZE ( NamesRefObjects )

IF $NamesRefObjects == 0
    
    TREEVIEW REFERENCE COUNT SELECTED GET ( NumSelected_RefObjects )
    
    IF $NumSelected_RefObjects < 1
        
        TREEVIEW REFERENCE SELECT ALL
        
    ELSE
        
        SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS REFERENCE_OBJECTS ( ""Specific"" )
        TREEVIEW REFERENCE NAME SELECTED GET ( NamesRefObjects )
        SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS REFERENCE_OBJECTS SPECIFIC ( $NamesRefObjects )
        
    ENDIF
    
ELSE
    
    TREEVIEW OBJECT SELECT ( $NamesRefObjects )
    TREEVIEW REFERENCE COUNT SELECTED GET ( NumSelected_RefObjects )
    
ENDIF

WHILE $count <= $NumSelected_DataObjects
    
    TREEVIEW DATA PROPERTIES CREATION_METHOD GET ( CreationMethod, $NamesDataObjects[$count] )
    
    IF $CreationMethod == ""Probe""
        
        TREEVIEW OBJECT SELECT ( $NamesDataObjects[$count], ""Off"" )
        
    ELSE
        
        TREEVIEW OBJECT VIEW RESTORE ( $NamesDataObjects[$count] )
        TREEVIEW OBJECT_ELEMENTS SELECT NONE ( $NamesDataObjects[$count] )
        
    ENDIF
    
    ++ count
    
ENDWHILE


SET SizeOf_MaxDistance SIZE ( MaxDistance )
SET SizeOf_MaxAngle SIZE ( MaxAngle )

IF $MaxDistance == 0
    
    IF $MaxAngle == 0
        
		IF $language == ""German""
			MACRO INPUT MULTIPLE_PARAMETERS ( ""Eingabefenster"", ""In den ausgewählten Datenobjekten werden alle Datenpunkte selektiert, ${_NEWLINE}die den Max. Abstand oder den Max. Winkel überschreiten"", { ""double"", ""Max. Abstand"", 4, ""double"", ""Max. Winkel"", 45 }, MaxDistance ,MaxAngle )
		ELSE
			MACRO INPUT MULTIPLE_PARAMETERS ( ""Input"", ""In the selected Data Objects all data points are selected, ${_NEWLINE} which exceed the max. Distance or the max. Angle"", { ""double"", ""Max. Distance"", 4, ""double"", ""Max. Angle"", 45 }, MaxDistance ,MaxAngle )
		ENDIF
        MACRO GET_ERROR_STATUS ( errStatus )
        IF $errStatus == ""Error""
            MACRO END ( ""No Error"" )
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT COLLAPSE ALL
        ENDIF
    ELSE
        
		IF $language == ""German""
        MACRO INPUT MULTIPLE_PARAMETERS ( ""Eingabefenster"", ""In den ausgewählten Datenobjekten werden alle Datenpunkte selektiert, ${_NEWLINE}die den Max. Abstand überschreiten"", { ""double"", ""Max. Abstand"", 4 }, MaxDistance )
		ELSE
			MACRO INPUT MULTIPLE_PARAMETERS ( ""Input"", ""In the selected Data Objects all data points are selected, ${_NEWLINE} which exceed the max. Distance"", { ""double"", ""Max. Distance"", 4 }, MaxDistance )
		ENDIF
        MACRO GET_ERROR_STATUS ( errStatus )
        IF $errStatus == ""Error""
            MACRO END ( ""No Error"" )
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT COLLAPSE ALL
        ENDIF
        
    ENDIF
    
ELSE
    
    IF $MaxAngle == 0
        
		IF $language == ""German""
			MACRO INPUT MULTIPLE_PARAMETERS ( ""Eingabefenster"", ""In den ausgewählten Datenobjekten werden alle Datenpunkte selektiert, ${_NEWLINE}die den Max. Winkel überschreiten"", { ""double"", ""Max. Winkel"", 45 }, MaxAngle )
		ELSE
			MACRO INPUT MULTIPLE_PARAMETERS ( ""Input"", ""In the selected Data Objects all data points are selected, ${_NEWLINE} which exceed the max. Angle"", { ""double"", ""Max. Angle"", 45 } ,MaxAngle )
		ENDIF
        MACRO GET_ERROR_STATUS ( errStatus )
        IF $errStatus == ""Error""
            MACRO END ( ""No Error"" )
            TREEVIEW OBJECT SELECT NONE
            TREEVIEW OBJECT COLLAPSE ALL
        ENDIF
        
    ENDIF
    
ENDIF

SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS MAX_DISTANCE ( $MaxDistance )
SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS MAX_ANGLE ( $MaxAngle )

SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS DATA_OBJECTS ( ""Specific"" )
SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS DATA_OBJECTS SPECIFIC ( $NamesDataObjects )
SELECT DATA_POINTS FROM_REFERENCE_SURFACES

SET count 1

WHILE $count <= $NumSelected_DataObjects
    
    TREEVIEW OBJECT_ELEMENTS SELECT INVERT ($NamesDataObjects[$count] )
    
    ++ count
    
ENDWHILE


IF $SelectionMode == ""Mark""
    
    SELECT ELEMENTS MODE MARK
    
ENDIF

IF $SelectionMode == ""Toggle""
    
    SELECT ELEMENTS MODE TOGGLE
    
ENDIF

IF $SelectionMode == ""Unmark""
    
    SELECT ELEMENTS MODE UNMARK
    
ENDIF


TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT COLLAPSE ALL
";
            
            // Before running the selection, the script prompts only for limits still at 0. With
            // Max. Distance 0 and Max. Angle 30, only the distance dialog appears, defaulting to
            // 4, and the angle stays 30; with both limits nonzero, no dialog appears. An error
            // status after a dialog ends the macro. After the selection, the element selection in
            // each data object is inverted. The saved marking mode is set again when it was Mark,
            // Toggle or Unmark, and the tree view is cleared and collapsed.
            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
