/*
 * Registers a command with English and German texts and two input parameters, then turns each call
 * into a macro script that names the caller's variables. The script checks that the first argument
 * names a sphere and the second a circle. It compares their nominal centers and, if they differ,
 * asks the user whether to move the adapter onto the circle and whether to measure. When
 * measuring, it writes the measured sphere center into the circle, keeping the circle's nominal
 * axis and radius, and binds the circle to the adapter's data reference.
 */
using System.Collections.Generic;
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;
using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_SPHERE_ADAPTER : BuildtimeCommand
    {
        /// <summary>
        /// Resources must be filled first, because the command info below reads its description and
        /// parameter texts from it.
        /// </summary>
        protected override void InitInternal()
        {
            // Each entry maps a culture and a key to a text; "paramDescN" matches parameter index
            // N created below.
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Measures a sphere-adapter and writes the result to the circle, which is defined as parameter" },
                { CultureInfo.InvariantCulture, "paramDesc0", "Object Name" },
                { CultureInfo.InvariantCulture, "paramDesc1", "Linked circle" },
                { new CultureInfo("de"), "desc", "Mist einen Kugeladapter und überträgt die Ergebnisse in das verknüpfte Objekt" },
                { new CultureInfo("de"), "paramDesc0", "Objekt Name" },
                { new CultureInfo("de"), "paramDesc1", "Verknüpfter Kreis" },
            };

            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE SPHERE ADAPTER", Resources.Description);
            // Parameter order matters: index 0 (a string, the adapter object) and index 1 (a
            // string array, the linked circle) are read as args[0] and args[1] when the script is
            // built.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIn, EParameterType.eptString);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdIn, EParameterType.eptStringArr);
        }

        /// <summary>
        /// Needs at least two arguments. Only each argument's variable name goes into the script,
        /// after "$", so the script reads the caller's variables by name when it runs.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The script blocks a circle or adapter name of "0" or empty before any type lookup.
            // The feature must be of type Sphere and the circle of type Circle, or it ends with an
            // error. The tree selection is pushed and refresh turned off before the work and
            // restored at the end. Delta is the sum of absolute center differences. For circle
            // (10,0,5) and adapter (10,0.00005,5), delta is 0.00005, which is not above 0.0001, so
            // no question is asked. Button 1 moves and measures, button 2 moves only, and any
            // other result, including the initial 9, neither moves nor measures. The measuring
            // command depends on the adapter's method: Probe, CNC Probe or Extract. Any other
            // method ends with an error.
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE SPHERE ADAPTER</Name>
#	<Description>Measures a sphere-adapter and writes the result to the circle, which is defined as parameter</Description>
#	<Description_de>Mist einen Kugeladapter und überträgt die Ergebnisse in das verknüpfte Objekt</Description_de>
#	<Arguments>
#       <Arg desc=""Object Name"" desc_de=""Objekt Name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Linked circle"" desc_de=""Verknüpfter Kreis"" dir=""IN"" type=""STRING_ARR"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 15.04.2020: Initial version
#

# Arguments
DECLARE adapter $" + args[0].MsclVal.Name + @"
DECLARE circle $" + args[1].MsclVal.Name + @"

# The following lines are only for debuging #####
If $# < 2
    TREEVIEW OBJECT PROPERTIES NAME GET ( adapter )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, circle, $adapter)
ENDIF
#################################################

# Data circle
DECLARE nomCiXYZ
DECLARE nomCiIJK
DECLARE nomCiR
# Data adapter
DECLARE nomAdXYZ
DECLARE nomAdIJK
DECLARE measAdXYZ

DECLARE delta
DECLARE featureTypeAdapter
DECLARE featureTypeCircle
DECLARE language
DECLARE nameDataObject
DECLARE measMethod

# SYBETRO INPUT QUESTION
DECLARE message 
DECLARE buttons
DECLARE result 9
DECLARE measureAfterInputQuestion ""true""

CONFIG LANGUAGE GET ( language )
# Text SYBETRO INPUT QUESTION
IF $language == ""German""
    SET message {""Adapterposition ungleich Kreisposition..."", ""Wie möchten Sie fortfahren?""}
    SET buttons {""Adapter anpassen und messen"", ""Adapter anpassen - nicht messen"", ""Abbrechen""}
ELSE
    SET message {""Adapter position unequal circle position..."", ""How do you want to proceed?""}
    SET buttons {""Move and measure adapter"", ""Move adapter - don't measure"", ""Cancel""}
ENDIF

# Check feature type of adapter
IF $adapter == ""0""
    SET featureTypeAdapter ""invalid""
ELSEIF $adapter == """"
    SET featureTypeAdapter ""invalid""
ELSE
    TREEVIEW OBJECT PROPERTIES TYPES GET ( , featureTypeAdapter, , $adapter ) 
ENDIF
IF $featureTypeAdapter != ""Sphere""
    SYBETRO MESSAGE ERROR ( ""Messmethode auf Kugeladapter anwenden!"", ""Use measuring method for sphere adapters!"" )
    MACRO END ( ""Error"" ) 
ENDIF   

# Check feature type of linked circle
IF $circle == ""0""
    SET featureTypeCircle ""invalid""
ELSEIF $circle == """"
    SET featureTypeCircle ""invalid""
ELSE
    TREEVIEW OBJECT PROPERTIES TYPES GET ( , featureTypeCircle, , $circle ) 
ENDIF
IF $featureTypeCircle != ""Circle""
    SYBETRO MESSAGE ERROR ( ""Parameter 'circle' des Adapters muss auf Kreis verweisen!"", ""Parameter 'circle' of Adapter must be linked to circle!"" )
    MACRO END ( ""Error"" )
ENDIF 

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )
TREEVIEW OBJECT SELECT PUSH
TREEVIEW REFRESH ( ""Off"" )

# Get data of linked circle
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ( $circle )
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( $circle )
TREEVIEW PRIMITIVE CIRCLE PROPERTIES CENTER GET ( nomCiXYZ[1], nomCiXYZ[2], nomCiXYZ[3] )
TREEVIEW PRIMITIVE CIRCLE PROPERTIES AXIS_ORIENTATION GET ( nomCiIJK[1], nomCiIJK[2], nomCiIJK[3] )
TREEVIEW PRIMITIVE CIRCLE PROPERTIES RADIUS GET ( nomCiR )

# Get data of adapter
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT ( $adapter )
TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( $adapter )
TREEVIEW PRIMITIVE SPHERE PROPERTIES CENTER GET ( nomAdXYZ[1], nomAdXYZ[2], nomAdXYZ[3] )
TREEVIEW PRIMITIVE SPHERE PROPERTIES TOP_ORIENTATION GET ( nomAdIJK[1], nomAdIJK[2], nomAdIJK[3] )

# Check Position of adapter
SET delta EXPR ( ABS($nomCiXYZ[1]-$nomAdXYZ[1])+ABS($nomCiXYZ[2]-$nomAdXYZ[2])+ABS($nomCiXYZ[3]-$nomAdXYZ[3]) )
IF $delta > 0.0001
    
    SYBETRO INPUT QUESTION ( $message, $buttons, , result, )
    # 1st or 2nd Button is pushed
    IF $result <= 2
        # Move adapter to circle
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( $adapter )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( $adapter )
        TREEVIEW PRIMITIVE SPHERE PROPERTIES CENTER ( $nomCiXYZ[1], $nomCiXYZ[2], $nomCiXYZ[3] )
        TREEVIEW PRIMITIVE SPHERE PROPERTIES TOP_ORIENTATION ( $nomCiIJK[1], $nomCiIJK[2], $nomCiIJK[3] )
        # Move CAD
        SYBETRO MCR REFERENCE CREATE_FROM_PRIMITIVES ( $adapter, ""SYBETRO-Adapter"" )
    ENDIF
    IF $result != 1
        SET measureAfterInputQuestion ""false""
    ENDIF
ENDIF

IF $measureAfterInputQuestion == ""true""
    
    # Measure adapter
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $adapter )
    IF $measMethod == ""Probe""
        FEATURE PRIMITIVE SPHERE PROBE ( ""Measured"", $adapter, )
    ELSEIF $measMethod == ""CNC Probe""
        FEATURE CNC_PROBE_MEASURED ( $adapter )
    ELSEIF $measMethod == ""Extract""
        MEASURE EXTRACT MEASURED ( $adapter )
    ELSE 
        SYBETRO MESSAGE ERROR ( ""Adapter hat keine gültige Messmethode!"", ""Adapter has no valid measuring method!"" )
        MACRO END ( ""Error"" ) 
    ENDIF                
    
    # Get result of adapter
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT ( $adapter )
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( $adapter )
    TREEVIEW PRIMITIVE SPHERE PROPERTIES CENTER GET ( measAdXYZ[1], measAdXYZ[2], measAdXYZ[3] )   
    
    # Set result of circle
    FEATURE PRIMITIVE CIRCLE CREATE ( $measAdXYZ[1], $measAdXYZ[2], $measAdXYZ[3], $nomCiIJK[1], $nomCiIJK[2], $nomCiIJK[3], $nomCiR, ""Measured"", $circle, ) 
    
    # Link to transformation group
    SYBETRO MCR TREEVIEW DATA NAMES GET_FROM_OBJECT ( $adapter, nameDataObject )
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT ( $circle )
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( $circle )
    TREEVIEW OBJECT SELECT ( $nameDataObject[1] )
    ALIGN TRANSFORMATION_GROUP BIND_OBJECTS_TO_DATA_REFERENCE ( )    
    
ENDIF

TREEVIEW OBJECT SELECT POP
TREEVIEW REFRESH ( ""On"" )
MACRO INTERACTIVITY ( ""Off"" )

";

            // Hands the finished script text back as a custom command.
            return Command.Custom(_macroContent, false);
        }
    }
}
