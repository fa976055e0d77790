/*
 * Registers a four-parameter menu command and, when run, produces a macro script that builds a
 * measuring cylinder adapter on each chosen circle. InitInternal sets up English and German texts,
 * the parameter list and the menu location. PrepareMacroContent splices the caller's argument
 * variable names into a fixed script and wraps it with MsclEngine.Command.Custom. The script takes
 * circles from the arguments or the treeview selection, and prompts for adapter size when no
 * diameter is passed. For each circle it adds a nominal cylinder, a plane and an intersection
 * point, sets object macros, and optionally builds CAD. The parameter order in InitInternal must
 * match the args indices the script reads.
 */
using System.Collections.Generic;
using System.Linq;
using static IMPluginLib.EParameterDirection;
using static IMPluginLib.EParameterType;
namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The base type drives two overrides: InitInternal describes the command, and
    /// PrepareMacroContent turns the bound arguments into an executable script.
    /// </summary>
    public class SYBETROParsedCmdFEATURE_PRIMITIVE_CYLINDER_CREATE_ADAPTER : MsclEngine.COM.BuildtimeCommand
    {
        #region Init internal
        /// <summary>
        /// Resources is assigned first because the CommandInfo description and every parameter
        /// description are read back from it. The German culture supplies only the menu path and
        /// description, so parameter descriptions exist for the invariant culture alone.
        /// </summary>
        protected override void InitInternal()
        {
            {
                // Initialize the translatable user resources.
                Resources = new MsclEngine.COM.CommandResources
                {
                    { System.Globalization.CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Create cylinder-adapter from selected circles..." },
                    { System.Globalization.CultureInfo.InvariantCulture, "desc", "Creates a cylinder adapter for all selected circles (e.g. for threaded holes). A dialog for parameterizing the adapter is displayed." },
                    { System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Circle names" },
                    { System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "Diameter of cylinder adapter" },
                    { System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "Height of cylinder adapter" },
                    { System.Globalization.CultureInfo.InvariantCulture, "paramDesc3", "Create CAD (On/Off)" },
                    { new System.Globalization.CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Erstelle Zylinderadapter für die ausgewählten Kreise..." },
                    { new System.Globalization.CultureInfo("de"), "desc", "Erstellt für alle ausgewählten Kreise einen Zylinderadapter (z.B. bei Gewindelöchern). Es wird ein Dialog zur Parametrierung des Adapters angezeigt." }
                };
                // Set up the command information and parameters.
                CommandInfo = new MsclEngine.COM.CComCmdInfo(name: "SYBETRO MCR FEATURE PRIMITIVE CYLINDER CREATE ADAPTER", desc: Resources.Description);
                // The creation order fixes the argument indices: this is args[0], the circle name
                // array. With its empty default, the script's IF $circles test takes the ELSE
                // branch and fetches the features selected in the treeview instead.
                CommandInfo.CreateParam(Resources.GetParamDescription(0), Const, PT_StrArr).StringDefaultValue = "";
                // args[1]. Only a diameter of exactly 0 opens the input dialog. The dialog
                // suggests the last values kept in the shared variables DIAMETER_CYLINDER_ADAPTER
                // and HEIGHT_CYLINDER_ADAPTER, falling back to 20 and 25. The entered values are
                // written back so the next run suggests them.
                CommandInfo.CreateParam(Resources.GetParamDescription(1), Const, PT_Double).DoubleDefaultValue = 0.0;
                // args[2]. Height is never asked for on its own. If a nonzero diameter is passed
                // with height 0, the dialog is skipped and the script stops at the positive-height
                // check.
                CommandInfo.CreateParam(Resources.GetParamDescription(2), Const, PT_Double).DoubleDefaultValue = 0.0;
                // args[3]. An empty value is reset to "On" inside the script. The CAD branch runs
                // only when the value equals "On" exactly, so any other text skips it.
                CommandInfo.CreateParam(Resources.GetParamDescription(3), Const, PT_Str).StringDefaultValue = "On";
                // Set up the location in the menu tree.
                CommandInfo.MenuLocationSet(MsclEngine.Mscl.CmdMenuPrefix + Resources.MenuLocation);
            }
        }
        #endregion
        #region Macro definition
        /// <summary>
        /// Each call rebuilds the script from args[0] to args[3], so args must hold at least four
        /// entries in the order created in InitInternal. Each MsclVal.Name is placed after a $ in a
        /// DECLARE line. The script's local variables (circles, diamAdapter, heightAdapter,
        /// createCAD) therefore start from the caller's argument values, for example DECLARE
        /// circles $myList. The result overwrites _macroContent.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // Doubled quotes inside this verbatim string become single quotes in the script.
            // Example: diameter 20 gives radiusAdapter 10 and a plane radius of 20. With centre
            // (0,0,0), axis (0,0,1) and height 25, the CAD top plane sits at (0,0,25). If a circle
            // is at treeview index 7, the adapter, plane and point move to 8, 9 and 10. An entry
            // that is not a Circle only shows an error, and the loop goes on. The selection is
            // pushed before the loop and popped after it, with refresh and interactivity restored.
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2020 PELREBEX-3D AG
#
# Redistribution and use in source and binary forms, with or without modification, 
# are permitted provided that the following conditions are met:
#
# 1. Redistributions of source code must retain the above copyright notice, 
#    this list of conditions and the following disclaimer.
#
# 2. Redistributions in binary form must reproduce the above copyright notice, 
#    this list of conditions and the following disclaimer in the documentation 
#    and/or other materials provided with the distribution.
#
# THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS ""AS IS"" AND ANY EXPRESS 
# OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY 
# AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT HOLDER 
# OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR 
# CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR 
# SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON 
# ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING 
# NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, 
# EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.
#
############################# DISCLAIMER END #############################

############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>FEATURE PRIMITIVE CYLINDER CREATE ADAPTER</Name>
#     <MenuLocation>Pelrebex-3d macros\Measure\Create cylinder-adapter from selected circles...</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messen\Erstelle Zylinderadapter für die ausgewählten Kreise...</MenuLocation_de>
#     <Description>Creates a cylinder adapter for all selected circles (e.g. for threaded holes). A dialog for parameterizing the adapter is displayed.</Description>
#     <Description_de>Erstellt für alle ausgewählten Kreise einen Zylinderadapter (z.B. bei Gewindelöchern). Es wird ein Dialog zur Parametrierung des Adapters angezeigt.</Description_de>
#     <Arguments>
#           <Arg desc=""Circle names"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#           <Arg desc=""Diameter of cylinder adapter"" dir=""IN"" type=""DBL"" default_value=""0""/>
#           <Arg desc=""Height of cylinder adapter"" dir=""IN"" type=""DBL"" default_value=""0""/>
#           <Arg desc=""Create CAD (On/Off)"" dir=""IN"" type=""STRING"" default_value=""On""/>
#     </Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE circles $" + args[0].MsclVal.Name + @"
DECLARE diamAdapter $" + args[1].MsclVal.Name + @"
DECLARE heightAdapter $" + args[2].MsclVal.Name + @"
DECLARE createCAD $" + args[3].MsclVal.Name + @"

DECLARE diamDefault 20
DECLARE heightDefault 25
DECLARE macroPlane ""SYBETRO CNC Probe aligned [not updateable]""
DECLARE macroCircle ""SYBETRO Get deviations from object [not updateable]""

DECLARE measMethod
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
DECLARE top
DECLARE topXYZ
DECLARE plane
DECLARE radiusPlane
DECLARE intersectionPoint

# Init 
IF $createCAD    
ELSE    
    SET createCAD ""On""
ENDIF 

CONFIG LANGUAGE GET ( language )

# Get source objects (circles)
If $circles 
ELSE
    TREEVIEW FEATURE NAME SELECTED GET ( circles, , )    
ENDIF
IF $circles
ELSE
    SYBETRO MESSAGE ERROR ( ""Mark circles in treeview (for equal adapters) and start macro again..."", ""Kreise in Baumansicht markieren (für gleiche Adapter) und Makro erneut starten..."" )
    MACRO END ( ""Error"" )
ENDIF
SET numberCircles SIZE ( circles )

# Get data of adapter by user input
If $diamAdapter == 0
    # Texts / parameter input box
    DECLARE title ""Definition measuring adapter""
    DECLARE text {""Please input data of Adapter..."", """"}
    DECLARE descDiam ""Diameter""    
    DECLARE descHeight ""Height"" 
    IF $language == ""German""
        SET title ""Definition Messhilfsadapter""
        SET text {""Bitte geben Sie die Daten des Adapters ein..."", """"}
        SET descDiam ""Durchmesser""
        SET descHeight ""Höhe""
    ENDIF
    
    # Input box with suggested diameter and height
    DECLARE suggestDiam
    DECLARE suggestHeight
    SYBETRO SHARED_VARIABLE GET_VALUE ( ""DIAMETER_CYLINDER_ADAPTER"", suggestDiam, $diamDefault )
    SYBETRO SHARED_VARIABLE GET_VALUE ( ""HEIGHT_CYLINDER_ADAPTER"", suggestHeight, $heightDefault )
    MACRO INPUT MULTIPLE_PARAMETERS ( $title, $text, {""double"", $descDiam, $suggestDiam, ""double"", $descHeight, $suggestHeight}, diamAdapter, heightAdapter )
    SYBETRO SHARED_VARIABLE SET_VALUE ( ""DIAMETER_CYLINDER_ADAPTER"", $diamAdapter )
    SYBETRO SHARED_VARIABLE SET_VALUE ( ""HEIGHT_CYLINDER_ADAPTER"", $heightAdapter )    
ENDIF

# Adapter must have positive dimensions
IF $diamAdapter <= 0
    SYBETRO MESSAGE ERROR ( ""Diameter of adapter must be positive!"", ""Durchmesser des Adapters muss positiven Wert besitzen!"" )
    MACRO END ( ""Error"" )
ENDIF
IF $heightAdapter <= 0
    SYBETRO MESSAGE ERROR ( ""Hight of adapter must be positive!"", ""Höhe des Adapters muss positiven Wert besitzen!"" )
    MACRO END ( ""Error"" )
ENDIF
SET radiusAdapter EXPR ( $diamAdapter / 2 )

MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )
TREEVIEW OBJECT SELECT PUSH
TREEVIEW REFRESH ( ""Off"" )
WINDOW REFRESH ( ""Off"", ""Off"", ""Off"" )

# Loop over circles
SET counter 1
WHILE $counter <= $numberCircles
    
    TREEVIEW OBJECT PROPERTIES TYPES GET ( , featureType, , $circles[$counter] ) 
    IF $featureType == ""Circle""
        
        # Read data of circle
        TREEVIEW FEATURE INDEX GET ( $circles[$counter], indexCircle )
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( $circles[$counter] )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES NOMINAL ( $circles[$counter] )
        TREEVIEW PRIMITIVE CIRCLE PROPERTIES CENTER GET ( nomXYZ[1], nomXYZ[2], nomXYZ[3] )
        TREEVIEW PRIMITIVE CIRCLE PROPERTIES AXIS_ORIENTATION GET ( nomIJK[1], nomIJK[2], nomIJK[3] )
        SET adapter ""$circles[$counter]-Adapter"" 
        
        # Create cylinder adapter
        FEATURE PRIMITIVE CYLINDER CREATE ( $nomXYZ[1], $nomXYZ[2], $nomXYZ[3], $nomIJK[1], $nomIJK[2], $nomIJK[3], $radiusAdapter, $heightAdapter, ""Nominal"", $adapter )
        
        # Cylinder plane
        SET plane ""$circles[$counter]-Adapter(Plane)""
        SET radiusPlane EXPR ( $radiusAdapter * 2 )
        FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( $nomXYZ[1], $nomXYZ[2], $nomXYZ[3], $nomIJK[1], $nomIJK[2], $nomIJK[3], ""Nominal"", $plane, , $radiusPlane, 20 )  
        
        # Intersection point
        SET IntersectionPoint ""$circles[$counter]-Adapter(IntersectionPoint)""
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( $adapter )
        TREEVIEW OBJECT SELECT ( $plane )
        FEATURE PRIMITIVE POINT FROM_INTERSECTION_PLANE_AND_CYLINDERS ( $IntersectionPoint, )
        
        # Set macro of circle
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( $macroCircle, $circles[$counter] )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, $IntersectionPoint, $circles[$counter] )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 3, ""0"", $circles[$counter] )
        TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 4, ""RESOLVE"", $circles[$counter] )
        
        # Set macro of plane (if CNC-Probe)
        TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $plane )
        IF $measMethod == ""CNC Probe""
            TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( $macroPlane, $plane )
            TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, $adapter, $plane )
        ENDIF
        
        IF $createCAD == ""On""
            # Plane als cylinder top (only for CAD)
            SET top ""$circles[$counter]-Adapter(Top)""
            SET topXYZ[1] EXPR ( $nomXYZ[1] + ( $nomIJK[1] * $heightAdapter ) )
            SET topXYZ[2] EXPR ( $nomXYZ[2] + ( $nomIJK[2] * $heightAdapter ) )
            SET topXYZ[3] EXPR ( $nomXYZ[3] + ( $nomIJK[3] * $heightAdapter ) )
            FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( $topXYZ[1], $topXYZ[2], $topXYZ[3], $nomIJK[1], $nomIJK[2], $nomIJK[3], ""Nominal"", $top, , $radiusAdapter, 20 )  
            
            # Create CAD for collision detection and delete top as feature
            SYBETRO MCR REFERENCE CREATE_FROM_PRIMITIVES ( {$adapter, $top}, ""SYBETRO-Adapter"" )            
            EDIT OBJECT DELETE ( $top )
        ENDIF
        
        # Move adapter to circle in treeview
        TREEVIEW FEATURE INDEX GET ( $adapter, oldIndex )     
        SET newIndex EXPR_I ( $indexCircle + 1 )
        TREEVIEW FEATURE MOVE ( $oldIndex, $newIndex )
        TREEVIEW FEATURE INDEX GET ( $plane, oldIndex ) 
        SET newIndex EXPR_I ( $indexCircle + 2 )
        TREEVIEW FEATURE MOVE ( $oldIndex, $newIndex )
        TREEVIEW FEATURE INDEX GET ( $IntersectionPoint, oldIndex ) 
        SET newIndex EXPR_I ( $indexCircle + 3 )
        TREEVIEW FEATURE MOVE ( $oldIndex, $newIndex )
    ELSE
        SYBETRO MESSAGE ERROR ( ""$circles[$counter] is not a circle!"", ""$circles[$counter] ist kein Kreis!"" )
    ENDIF
    
    ++counter
ENDWHILE

TREEVIEW OBJECT SELECT POP
TREEVIEW REFRESH ( ""On"" )
WINDOW REFRESH ( ""On"", ""On"", ""On"" )
MACRO INTERACTIVITY ( ""Off"" )

";
            // The freshly built script text is returned as a custom command. Because argument
            // names are spliced in on every call, the text cannot be shared between invocations.
            return MsclEngine.Command.Custom(_macroContent, false);
        }
        #endregion Macro definition
    }
}
