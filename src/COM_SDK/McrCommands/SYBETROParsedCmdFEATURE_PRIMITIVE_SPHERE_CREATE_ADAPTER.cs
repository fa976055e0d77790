/*
 * Registers a buildtime macro command and generates the script that turns each given or
 * treeview-selected circle into a nominal sphere adapter. InitInternal fills the localized texts
 * and declares three input parameters, and their order fixes which args index PrepareMacroContent
 * reads for each. PrepareMacroContent splices the names of the argument values into the script and
 * hands the text over as a custom command. When arguments are left at their defaults, the script
 * falls back to the current selection, a dialog and a remembered diameter.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The adapter logic lives in the generated script text; the C# side supplies metadata and
    /// builds that script.
    /// </summary>
    public class SYBETROParsedCmdFEATURE_PRIMITIVE_SPHERE_CREATE_ADAPTER : BuildtimeCommand
    {
        /// <summary>
        /// Resource entries are added before CommandInfo is built, because the description, the
        /// parameter labels and the menu path are read back from Resources.
        /// </summary>
        protected override void InitInternal()
        {
            Resources = new CommandResources();
            // Escaped backslashes become single backslashes, so this path matches the MenuLocation
            // written into the script header.
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Create sphere-adapter from selected circles...");
            Resources.Add(CultureInfo.InvariantCulture, "desc", "Creates a sphere adapter for all selected circles (e.g. for threaded holes). A dialog for parameterizing the adapter is displayed.");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", "Circle names");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", "Diameter of sphere adapter");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc2", "Create CAD (On/Off)");

            // Only the menu path and the description get German entries; the parameter labels come
            // from the invariant-culture entries above.
            Resources.Add(new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Erstelle Kugeladapter für die ausgewählten Kreise...");
            Resources.Add(new CultureInfo("de"), "desc", "Erstellt für alle ausgewählten Kreise einen Kugeladapter (z.B. bei Gewindelöchern). Es wird ein Dialog zur Parametrierung des Adapters angezeigt.");
                                               
            // Parameters are created in this order, and PrepareMacroContent reads them back by
            // position as args[0] to args[2].
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR FEATURE PRIMITIVE SPHERE CREATE ADAPTER", Resources.Description);
            // With an empty circle list the script takes the features selected in the treeview; if
            // that is also empty, it shows an error and ends.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.EPD_IN, EParameterType.EPT_STRING_ARR).StringDefaultValue = "";
            // A diameter of 0 opens the input dialog; a value still at or below 0 after that stops
            // the script with an error.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.EPD_IN, EParameterType.EPT_DBL).DoubleDefaultValue = 0;
            // Only the exact text On creates the CAD reference; the script also turns an empty
            // value into On.
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.EPD_IN, EParameterType.EPT_STRING).StringDefaultValue = "On";
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }
        /// <summary>
        /// Builds the script from an interpolated verbatim string: ${args[i].MsclVal.Name} puts
        /// each argument value's name into a DECLARE line, ${'$'} emits a literal dollar for script
        /// variables, and doubled braces emit literal braces for script arrays. For each entry
        /// whose type is Circle, the script reads the nominal center and axis and clears the
        /// circle's measured primitive. It then creates a nominal sphere with half the diameter at
        /// that center, with its top along the axis, and attaches the sphere macro with the circle
        /// as parameter 2. Entries that are not circles only get an error message, and the loop
        /// continues.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The diameter dialog is prefilled from the shared variable DIAMETER_SPHERE_ADAPTER,
            // which falls back to 25. The entered value is stored back there, so the next run
            // suggests the last value. A diameter of 25 gives radius 12.5. Each adapter is named
            // after its circle, so C1 becomes C1-Adapter, and it is moved to the circle's index
            // plus one, so a circle at index 5 puts the adapter at 6. The selection is pushed and
            // refresh is switched off around the loop, then restored at the end.
            _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>FEATURE PRIMITIVE SPHERE CREATE ADAPTER</Name>
#     <MenuLocation>Pelrebex-3d macros\Measure\Create sphere-adapter from selected circles...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messen\Erstelle Kugeladapter für die ausgewählten Kreise...</MenuLocation_de>
#     <Description>Creates a sphere adapter for all selected circles (e.g. for threaded holes). A dialog for parameterizing the adapter is displayed.</Description>
#     <Description_de>Erstellt für alle ausgewählten Kreise einen Kugeladapter (z.B. bei Gewindelöchern). Es wird ein Dialog zur Parametrierung des Adapters angezeigt.</Description_de>
#     <Arguments>
#           <Arg desc=""Circle names"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#           <Arg desc=""Diameter of sphere adapter"" dir=""IN"" type=""DBL"" default_value=""0""/>
#           <Arg desc=""Create CAD (On/Off)"" dir=""IN"" type=""STRING"" default_value=""On""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE circles ${args[0].MsclVal.Name}
DECLARE diamAdapter ${args[1].MsclVal.Name}
DECLARE createCAD ${args[2].MsclVal.Name}

DECLARE diamDefault 25
DECLARE macroSphere ""SYBETRO Measure sphere adapter [not updateable]""
DECLARE adapter
DECLARE radiusAdapter
DECLARE numberCircles
DECLARE indexCircle
DECLARE oldIndex
DECLARE newIndex
DECLARE nomXYZ
DECLARE nomIJK
DECLARE counter
DECLARE featureType
DECLARE language

# Init 
IF ${'$'}createCAD    
ELSE    
    SET createCAD ""On""
ENDIF 

CONFIG LANGUAGE GET ( language )

# Get source objects (circles)
IF ${'$'}circles 
ELSE
    TREEVIEW FEATURE NAME SELECTED GET ( circles, , )    
ENDIF
IF ${'$'}circles
ELSE
    SYBETRO MESSAGE ERROR ( ""Mark circles in treeview and start macro again..."", ""Bitte die gewünschten Kreise in der Baumansicht markieren und das Makro erneut starten..."" )
    MACRO END ( ""Error"" )
ENDIF
SET numberCircles SIZE ( circles )

# Get data of adapter by user input
If ${'$'}diamAdapter == 0
    # Texts / parameter input box
    DECLARE title ""Definition measuring adapter""
    DECLARE text {{""Please input data of Adapter..."", """"}}
    DECLARE descDiam ""Diameter""
    IF ${'$'}language == ""German""
        SET title ""Definition Messhilfsadapter""
        SET text {{""Bitte geben Sie die Daten des Adapters ein..."", """"}}
        SET descDiam ""Durchmesser""
    ENDIF
    
    # Input box with suggested diameter
    DECLARE suggestDiam
    SYBETRO SHARED_VARIABLE GET_VALUE ( ""DIAMETER_SPHERE_ADAPTER"", suggestDiam, ${'$'}diamDefault )
    MACRO INPUT MULTIPLE_PARAMETERS ( ${'$'}title, ${'$'}text, {{""double"", ${'$'}descDiam, ${'$'}suggestDiam}}, diamAdapter )
    SYBETRO SHARED_VARIABLE SET_VALUE ( ""DIAMETER_SPHERE_ADAPTER"", ${'$'}diamAdapter )   
ENDIF

# Adapter must have positive dimensions
IF ${'$'}diamAdapter <= 0
    SYBETRO MESSAGE ERROR ( ""Diameter of adapter must be positive!"", ""Der Durchmesser des Adapters muss einen positiven Wert besitzen!"" )
    MACRO END ( ""Error"" )
ENDIF
SET radiusAdapter EXPR ( ${'$'}diamAdapter / 2 )

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )
TREEVIEW OBJECT SELECT PUSH
TREEVIEW REFRESH ( ""Off"" )
WINDOW REFRESH ( ""Off"", ""Off"", ""Off"" )

# Loop over source objects (circles)
SET counter 1
WHILE ${'$'}counter <= ${'$'}numberCircles
    
    TREEVIEW OBJECT PROPERTIES TYPES GET ( , featureType, , ${'$'}circles[${'$'}counter] ) 
    IF ${'$'}featureType == ""Circle""
        
        # Read data of circle
        TREEVIEW FEATURE INDEX GET ( ${'$'}circles[${'$'}counter], indexCircle )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( ${'$'}circles[${'$'}counter] )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( ${'$'}circles[${'$'}counter] )
        TREEVIEW PRIMITIVE CIRCLE PROPERTIES CENTER GET ( nomXYZ[1], nomXYZ[2], nomXYZ[3] )
        TREEVIEW PRIMITIVE CIRCLE PROPERTIES AXIS_ORIENTATION GET ( nomIJK[1], nomIJK[2], nomIJK[3] )
        
        SET adapter ""${'$'}circles[${'$'}counter]-Adapter"" 
        
        # Set measurement method of circle ""undefined""
        FEATURE PRIMITIVE CIRCLE CREATE ( 0, 0, 0, 0, 0, 1, 1, ""Measured"", ${'$'}circles[${'$'}counter], )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( ${'$'}circles[${'$'}counter] )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( ${'$'}circles[${'$'}counter] )
        EDIT OBJECT DELETE ( ) 
        
        # Create sphere adapter
        FEATURE PRIMITIVE SPHERE CREATE ( ${'$'}nomXYZ[1], ${'$'}nomXYZ[2], ${'$'}nomXYZ[3], ${'$'}radiusAdapter, ""Nominal"", ${'$'}adapter )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( ${'$'}adapter )
        TREEVIEW PRIMITIVE SPHERE PROPERTIES TOP_ORIENTATION ( ${'$'}nomIJK[1], ${'$'}nomIJK[2], ${'$'}nomIJK[3], ) 
        
        # Set measurement method of adapter
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( ${'$'}macroSphere, ${'$'}adapter )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, ${'$'}circles[${'$'}counter], ${'$'}adapter )
        
        # Create CAD for collision detection
        IF ${'$'}createCAD == ""On""
            SYBETRO MCR REFERENCE CREATE_FROM_PRIMITIVES ( ${'$'}adapter, ""SYBETRO-Adapter"" )
        ENDIF
        
        # Move adapter to circle in treeview
        TREEVIEW FEATURE INDEX GET ( ${'$'}adapter, oldIndex )     
        SET newIndex EXPR_I ( ${'$'}indexCircle + 1 )
        TREEVIEW FEATURE MOVE ( ${'$'}oldIndex, ${'$'}newIndex )
    ELSE
        SYBETRO MESSAGE ERROR ( ""${'$'}circles[${'$'}counter] is not a circle!"", ""${'$'}circles[${'$'}counter] ist kein Kreis!"" )
    ENDIF
    
    ++counter
ENDWHILE

TREEVIEW OBJECT SELECT POP
TREEVIEW REFRESH ( ""On"" )
WINDOW REFRESH ( ""On"", ""On"", ""On"" )
MACRO INTERACTIVITY ( ""Off"" )
";
            // The finished text is kept in _macroContent, and the same text is wrapped into the
            // returned command.
            return Command.Custom(_macroContent, false);
        }
    }
}
