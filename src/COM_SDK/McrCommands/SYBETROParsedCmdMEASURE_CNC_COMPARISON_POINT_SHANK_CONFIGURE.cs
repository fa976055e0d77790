/*
 * Registers a macro command that sets up comparison points for CNC shank probing. InitInternal
 * fills English and German resources and declares three input parameters and a menu entry.
 * PrepareMacroContent then splices the runtime argument variable names into a macro script, which
 * it returns as an untracked custom command. At run time the macro uses the selected comparison
 * points when the names argument is empty, asks for the probe type and ends without error if none
 * is chosen. It then shows a dialog whose fields depend on that choice, with the shank diameter
 * box only for the standard probe. Once the dialog is confirmed, it assigns a named measurement
 * script to the chosen points and writes the offset and diameter into that script's parameters 2
 * and 3. The dialog texts switch to German from the application's language setting, separately
 * from the culture-based resources set here.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// <para>
    /// Class factory to create an instance of the command <c>SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_SHANK_CONFIGURE</c>.
    /// </para>
    /// <para>
    /// Please override the initialization method <c>InitInternal</c> to configure your command as described at
    /// <see href="https://polyworks-customer-support.zendesk.com/hc/en-us/articles/6032185952917">Creating a Plugin Behavior Description</see>
    /// and <see href="https://polyworks-customer-support.zendesk.com/hc/en-us/articles/6032221296405">Defining Commands for a Plugin</see>.
    /// </para>
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_SHANK_CONFIGURE : BuildtimeCommand
    {
        /// <summary>
        /// Initializes the command upon first use.<br/>
        /// Override this method to configure the command's info.
        /// </summary>
        protected override void InitInternal()
        {
            // Each key is read back below: "desc" through Resources.Description, "paramDescN"
            // through GetParamDescription(N) for the N-th parameter, and "menuLoc" through
            // Resources.MenuLocation, so keys and indexes must stay in step with the CreateParam
            // calls.
            Resources = new CommandResources {
                { "menuLoc", @"Pelrebex-3d macros\Measure\Configure selected comparison points for a CNC shaft probe..." },
                { "desc", "Starts a dialog to configure the selected comparison points for a CNC shank probing" },
                { "paramDesc0", "CP names" },
                { "paramDesc1", "Probing offset" },
                { "paramDesc2", "Shank diameter" },
            };

            // Only the menu location and description get German entries; the parameter
            // descriptions have none here. The same English and German texts are repeated in the
            // header comment inside the macro, so a wording change has to be made in both places.
            Resources.Add(new System.Globalization.CultureInfo("de"), "menuLoc", @"Pelrebex-3d Makros\Messen\Ausgewählte Vergleichspunkte für eine CNC-Schaftantastung konfigurieren...");
            Resources.Add(new System.Globalization.CultureInfo("de"), "desc", "Startet einen Dialog, um die ausgewählten Vergleichspunkte für eine CNC-Schaftantastung zu konfigurieren");

            // The registered command name carries the "SYBETRO MCR" prefix, while the Name in the
            // macro header omits it; the description comes from the resources built above.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CNC COMPARISON_POINT SHANK CONFIGURE", Resources.Description);
            // Parameter order fixes the order of args in PrepareMacroContent, so this string array
            // becomes args[0] and the macro's objectNames. With the empty default, the macro's IF
            // on objectNames fails and it reads the names selected in the tree view instead, which
            // are then preselected in the dialog's drop-down list.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIN, EParameterType.eptSTRING_ARR).StringDefaultValue = "";
            // args[1] becomes shankOffsetFromTip, which the dialog's SHOW call overwrites with the
            // entered offset before it is written as parameter 2 of the measurement script.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdIN, EParameterType.eptDBL).DoubleDefaultValue = 0;
            // args[2] becomes shankDiameter. The dialog asks for it only when the standard probe
            // is chosen; for the shaft probe the argument value is kept, so with the default 0 the
            // script's parameter 3 is set to 0.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.epdIN, EParameterType.eptDBL).DoubleDefaultValue = 0;
            // The menu entry is the library's command menu prefix followed by the localized menu
            // path from the resources.
            CommandInfo.MenuLocationSet( Mscl.CmdMenuPrefix + Resources.MenuLocation );
        }

        /// <summary>
        /// Prepare the macro content according to the CommandArguments given in parameters
        /// </summary>
        /// <param name="args">The runtime arguments of the command</param>
        /// <returns>The macro to execute</returns>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // You can prepare the macro according to the command runtime arguments.
            // args contains the command arguments in the order they appear in the command definition exposed by InitInternal(). 
            _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>MEASURE CNC COMPARISON_POINT SHANK CONFIGURE</Name>
#     <MenuLocation>Pelrebex-3d macros\Measure\Configure selected comparison points for a CNC shaft probe...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messen\Ausgewählte Vergleichspunkte für eine CNC-Schaftantastung konfigurieren...</MenuLocation_de>
#     <Description>Starts a dialog to configure the selected comparison points for a CNC shank probing</Description>
#     <Description_de>Startet einen Dialog, um die ausgewählten Vergleichspunkte für eine CNC-Schaftantastung zu konfigurieren</Description_de>
#     <Arguments>
#           <Arg desc=""CP names"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#           <Arg desc=""Probing offset"" dir=""IN"" type=""DBL"" default_value=""0""/>
#           <Arg desc=""Shank diameter"" dir=""IN"" type=""DBL"" default_value=""0""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

#Arguments
DECLARE objectNames ${args[0].MsclVal.Name}
DECLARE shankOffsetFromTip ${args[1].MsclVal.Name}
DECLARE shankDiameter ${args[2].MsclVal.Name}

#Constants
DECLARE measMethodName ""SYBETRO CNC Probe CP with shank""
DECLARE shankOffsetArgIdx 2
DECLARE shankDiameterArgIdx 3

DECLARE language
CONFIG LANGUAGE GET ( language )

# Get source objects (circles)
IF $objectNames 
ELSE
    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( objectNames )    
ENDIF

# Dialog configuration
DECLARE id
DECLARE res
DECLARE txtCancel ""Cancel""
DECLARE txtTitle ""Configure comparison points for a CNC shaft probe""
DECLARE txtShaftType ""What type of probe do you want to use?""
DECLARE optShaftProbe ""Shaft probe (Tip diameter = shank diameter)""
DECLARE optNormalProbe ""Standard probe (shank diameter deviates from Tip diameter)""
DECLARE txtDesc ""Probe type:""
DECLARE txtObjects ""Selection of Comparison Points""
DECLARE txtOffset ""Probe offset""
DECLARE txtHints ""Hints""
DECLARE txtShaftHints ""Please note that the length of the shank and other conditions cannot be monitored automatically. ${{_NEWLINE}}Always carry out the first measurements at a reduced speed and with increased caution.""
DECLARE txtProbeHints ""This type of probeing is only recommended as a relative measurement to localize objects with large deviations. ${{_NEWLINE}}The position and the diameter of the shank are not calibrated and may have corresponding inaccuracies!""
DECLARE txtShaftDiameter ""Shank diameter""
IF $language == ""German""
    SET txtCancel ""Abbrechen""
    SET txtTitle ""Vergleichspunkte für eine CNC-Schaftantastung konfigurieren""
    SET txtShaftType ""Was für einen Tastertyp möchten Sie verwenden?""
    SET optShaftProbe ""Schafttaster (Kugeldurchmesser = Schaftdurchmesser)""
    SET optNormalProbe ""Standardtaster (Schaftdurchmesser weicht vom Kugeldurchmesser ab)""
    SET txtDesc ""Tastertyp:""
    SET txtObjects ""Auswahl der Vergleichspunkte""
    SET txtOffset ""Taster Offset (Eintauchtiefe)""
    SET txtHints ""Hinweise""
    SET txtShaftHints ""Bitte beachten Sie, dass die Länge des Schafts und andere Gegebenheiten nicht automatisch überwacht werden können. ${{_NEWLINE}}Führen Sie die ersten Messungen immer mit reduzierter Geschwindigkeit und erhöhter Vorsicht aus.""
    SET txtProbeHints ""Dieser Tastertyp wird nur als Relativmessung zur Lokalisierung von Objekten mit großen Abweichungen empfohlen. ${{_NEWLINE}}Die Position und der Durchmesser des Schafts sind nicht kalibriert und können entsprechende Ungenauigkeiten aufweisen!""
    SET txtShaftDiameter ""Schaftdurchmesser""
ENDIF

DECLARE probeType
SYBETRO INPUT QUESTION ( $txtShaftType, {{ $optShaftProbe, $optNormalProbe }}, {{ $optShaftProbe, $optNormalProbe }}, probeType, $txtTitle, ""?"", 1 )
IF NOT $probeType
    MACRO END ( ""No Error"" )
ENDIF

DECLARE allCpNames
TREEVIEW COMPARISON_POINT NAME ALL GET ( allCpNames )

MACRO INPUT DIALOG_BOX DEFINE ( id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, $txtTitle )
MACRO INPUT DIALOG_BOX LABEL ( $id, ""$txtDesc $probeType"" )
MACRO INPUT DIALOG_BOX SECTION ( $id ,,,""On"")
IF $objectNames
    MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtObjects, ""On"", $allCpNames, $objectNames )
ELSE
    MACRO INPUT DIALOG_BOX DROP_DOWN_LIST ( $id, $txtObjects, ""On"", $allCpNames )
ENDIF
MACRO INPUT DIALOG_BOX EDITBOX DOUBLE ( $id, $txtOffset )

IF $probeType == $optShaftProbe
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtHints, ,""On"")
    MACRO INPUT DIALOG_BOX LABEL ( $id, $txtShaftHints )
    MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, objectNames, shankOffsetFromTip )    
ELSE
    MACRO INPUT DIALOG_BOX EDITBOX DOUBLE ( $id, $txtShaftDiameter )
    MACRO INPUT DIALOG_BOX SECTION ( $id, $txtHints, ,""On"")
    MACRO INPUT DIALOG_BOX LABEL ( $id, $txtShaftHints )
    MACRO INPUT DIALOG_BOX LABEL ( $id, $txtProbeHints )
    MACRO INPUT DIALOG_BOX SHOW ( $id, ""OK"", $txtCancel, res, objectNames, shankOffsetFromTip, shankDiameter )        
ENDIF

IF $res == 0
    MACRO END ( ""No Error"" )
ENDIF

MACRO END_ON_ERROR ( ""On"" )
MACRO INTERACTIVITY ( ""On"" )

TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( $measMethodName, $objectNames )
TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( $shankOffsetArgIdx, $shankOffsetFromTip, $objectNames)            
TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( $shankDiameterArgIdx, $shankDiameter, $objectNames)
";

            // Finally tell with false if the macro has to be tracked (for record or replay) or not.
            return Command.Custom(_macroContent, trackExecution: false);
        }
	}
}
