/*
 * Registers a buildtime macro command and generates the script that lets each chosen feature or
 * surface comparison point be measured from the opposite side of the material. InitInternal sets
 * localized texts and two input parameters, and their order fixes args[0] and args[1]. For every
 * object, the script creates a flipped copy shifted by the material thickness and removes the
 * original's measured value. It then attaches a deviation macro that links the original to that
 * copy. Objects come from the argument or, when it is empty, from the treeview selection.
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
    /// The measuring logic runs in the generated script; this class provides the metadata and the
    /// script text.
    /// </summary>
    public class SYBETROParsedCmdFEATURE_PRIMITVE_CREATE_OPPOSITE : BuildtimeCommand
    {
        /// <summary>
        /// Both cultures get a menu path, a description and both parameter labels before
        /// CommandInfo reads them back.
        /// </summary>
        protected override void InitInternal()
        {
            Resources = new CommandResources();
            // Escaped backslashes become single ones and match the MenuLocation in the script
            // header.
            Resources.Add(CultureInfo.InvariantCulture, "menuLoc", "Pelrebex-3d macros\\Measure\\Measure the selected object on the opposite side of the material");
            Resources.Add(CultureInfo.InvariantCulture, "desc", "Creates a Feature or a Surcafe Point measured on the other side of the material. The source Object must be selected first. The source object will take the deviations from the new opposite object.");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", "object name");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", "Material thickness");

            Resources.Add(new CultureInfo("de"), "menuLoc", "Pelrebex-3d Makros\\Messen\\Ausgewähltes Objekt auf der gegenüberliegenden Materialseite messen");
            Resources.Add(new CultureInfo("de"), "desc", "Erstellt ein Merkmal oder einen Flächenpunkt, der auf der anderen Seite des Materials gemessen wird. Das Ausgangsobjekt muss zuerst ausgewählt werden. Das Ausgangsobjekt übernimmt die Abweichungen vom neuen Gegen-Objekt.");
            Resources.Add(new CultureInfo("de"), "paramDesc0", "Objektnamen");
            Resources.Add(new CultureInfo("de"), "paramDesc1", "Materialstärke");

            // Parameters are created in the order PrepareMacroContent reads them: object name as
            // args[0], thickness as args[1].
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR FEATURE PRIMITIVE CREATE OPPOSITE", Resources.Description);
            // When this is empty, the script first takes the name from the treeview object
            // properties and marks the call as coming from the menu, which later forces the
            // thickness prompt. If the name is still empty, it gathers the selected features and
            // comparison points instead.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.EPD_IN, EParameterType.EPT_STRING).StringDefaultValue = "";
            // A thickness of 0 makes the script estimate it from the geometry and then ask the
            // user, with the estimate prefilled.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.EPD_IN, EParameterType.EPT_DBL).DoubleDefaultValue = 0;
            // The menu entry is the shared command prefix followed by the resource path.
            CommandInfo.MenuLocationSet(Mscl.CmdMenuPrefix + Resources.MenuLocation);
        }
        /// <summary>
        /// Builds the script from an interpolated verbatim string. ${'$'} yields a literal dollar
        /// for script variables, doubled braces yield literal braces in texts such as
        /// ${{objectName}}, and the names of the argument values go into the DECLARE lines. The
        /// text is stored in _macroContent and wrapped by Command.Custom.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // The script fills objectsSelected either from every entry of objectName or from the
            // selected features followed by the selected comparison points; for example, 2
            // features and 3 points fill indices 1-2 and 3-5. An unsupported subtype ends the
            // whole script, not just the current object. Copy names are made unique from
            // name-Opposite and name-OppositeDistance. Without a thickness, a flipped temporary
            // copy of a feature is moved 3.0 along its axis, and the nominal 3D distance to the
            // original becomes the thickness. A surface point with the linked-object option On
            // takes 3.0 directly.
            _macroContent = $@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>FEATURE PRIMITIVE CREATE OPPOSITE</Name>
#     <MenuLocation>Pelrebex-3d macros\Measure\Measure the selected object on the opposite side of the material</MenuLocation>
#     <MenuLocation_de>Pelrebex-3d Makros\Messen\Ausgewähltes Objekt auf der gegenüberliegenden Materialseite messen</MenuLocation_de>
#	<Description>Creates a Feature or a Surcafe Point measured on the other side of the material. The source Object must be selected first. The source object will take the deviations from the new opposite object.</Description>
#	<Description_de>Erstellt ein Merkmal oder einen Flächenpunkt, der auf der anderen Seite des Materials gemessen wird. Das Ausgangsobjekt muss zuerst ausgewählt werden. Das Ausgangsobjekt übernimmt die Abweichungen vom neuen Gegen-Objekt.</Description_de>
#	<Arguments>
#       <Arg desc=""object name"" desc_de=""Objektnamen"" dir=""IN"" type=""STRING"" default_value=""""/>
#       <Arg desc=""Material thickness"" desc_de=""Materialstärke"" dir=""IN"" type=""DBL"" default_value=""0""/>
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 06.10.2020: added support for multiple selected objects
#

DECLARE objectName ${args[0].MsclVal.Name}
DECLARE materialThickness ${args[1].MsclVal.Name}
DECLARE materialThicknessInput

DECLARE deviationMacro ""SYBETRO Get deviations from object [not updateable]""
DECLARE defaultMoveDist 3.0
DECLARE calledByMenu 0
DECLARE errStatus

# Is there a source object?
IF NOT ${'$'}objectName
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
    SET calledByMenu 1
ENDIF

DECLARE objectsSelected
DECLARE i 1
IF NOT ${'$'}objectName
    DECLARE featuresSelected
    DECLARE surfacesSelected
    TREEVIEW FEATURE NAME SELECTED GET ( featuresSelected )
    TREEVIEW COMPARISON_POINT NAME SELECTED GET ( surfacesSelected )
    DECLARE sFtr 0
    IF ${'$'}featuresSelected
        SET sFtr SIZE(featuresSelected)
        SET objectsSelected ${'$'}featuresSelected    
    ENDIF
    
    IF ${'$'}surfacesSelected
        WHILE ${'$'}i <= SIZE ( surfacesSelected )
            DECLARE index EXPR_I(${'$'}sFtr + ${'$'}i)
            SET objectsSelected[${'$'}index] ${'$'}surfacesSelected[${'$'}i]
            ++i        
        ENDWHILE
    ENDIF
ELSE
    SET i 1
    WHILE ${'$'}i <= SIZE ( objectName )
        SET objectsSelected[${'$'}i] ${'$'}objectName[${'$'}i]
        ++i
    ENDWHILE
ENDIF

IF NOT ${'$'}objectsSelected
    SYBETRO MESSAGE ERROR ( ""Please select objects!"", ""Bitte wählen Sie das gewünschte Objekte in der Baumansicht aus und starten Sie die Funktion erneut..."" )
    MACRO END ( ""Error"" )    
ENDIF

SET i 1
WHILE ${'$'}i <= SIZE(objectsSelected)
    SET objectName ${'$'}objectsSelected[${'$'}i]
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW OBJECT SELECT (${'$'}objectName)
    
    #######
    #get the type of the target object
    DECLARE objectType
    DECLARE objectSubType
    TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,${'$'}objectName )
    
    #check type of target object
    IF ${'$'}objectSubType == ""Surface""     
    ELSEIF ${'$'}objectSubType == ""Circle""    
        #ELSEIF ${'$'}objectSubType == ""Plane""    
    ELSEIF ${'$'}objectSubType == ""Rectangle""    
    ELSEIF ${'$'}objectSubType == ""Slot""    
    ELSEIF ${'$'}objectSubType == ""Point""    
    ELSEIF ${'$'}objectSubType == ""Polygon""     
    ELSEIF ${'$'}objectSubType == ""Ellipse""     
    ELSE
        SYBETRO MESSAGE ERROR (""The object ${{objectName}} is not supported."" ,""Das Objekt ${{objectName}} wird nicht unterstützt."")
        MACRO END ( ""Error"" )    
    ENDIF
    
    DECLARE oppositeObjectName ""${{objectName}}-Opposite""
    DECLARE distName ""${{objectName}}-OppositeDistance""
    DECLARE useLinkedObj
    TREEVIEW NAME GENERATE_UNIQUE ( ${'$'}oppositeObjectName, oppositeObjectName )
    TREEVIEW NAME GENERATE_UNIQUE ( ${'$'}distName, distName )
    
    TREEVIEW OBJECT SELECT PUSH
    TREEVIEW OBJECT SELECT (${'$'}objectName)
    IF ${'$'}objectSubType == ""Surface""     
        MEASURE COMPARISON_POINT SURFACE OPTIONS CREATE USE_LINKED_OBJECT GET ( useLinkedObj )
    ENDIF
    
    IF NOT ${'$'}materialThickness
        # Try to resolve Material thickness
        
        EDIT OBJECT DUPLICATE ( )
        TREEVIEW OBJECT PROPERTIES NAME ( ${'$'}oppositeObjectName, )
        EDIT OBJECT INVERT_ORIENTATION2 AXIS ( ""On"" )
        EDIT OBJECT INVERT_ORIENTATION2 IN_SPACE ( ""Off"" )
        EDIT OBJECT INVERT_ORIENTATION2 ( )
        
        IF ${'$'}objectType == ""Feature""   
            FEATURE PRIMITIVE TRANSLATE_ALONG_AXIS ( ${'$'}defaultMoveDist, )
            FEATURE NOMINAL_MEASURED SWAP_PRIMITIVES ( )
            MEASURE EXTRACT NOMINAL ( )
            FEATURE DISTANCE CREATE ( ${'$'}objectName, ${'$'}oppositeObjectName, ${'$'}distName )
            MEASURE CONTROL ADD ( ""Dimensional"", ""3D Distance"", ""3D Distance"", )
            MEASURE CONTROL NOMINAL GET ( ""3D Distance"", materialThickness, )
            EDIT OBJECT DELETE ( ${'$'}distName )
        ELSE
            # Surface CP
            IF ${'$'}useLinkedObj == ""On""
                # In that case we don't need it..
                SET materialThickness ${'$'}defaultMoveDist
            ELSE
                #We can try to create a new CP on the surface...
            ENDIF
        ENDIF
        EDIT OBJECT DELETE ( ${'$'}oppositeObjectName )
    ENDIF
    
    IF ${'$'}calledByMenu OR ${'$'}materialThickness == 0
        
        IF NOT ${'$'}materialThicknessInput
            DECLARE inputQuestion ""Do you want to measure the object ${{objectName}} on the opposite material side? ${{_NEWLINE}}For this a copy of the object is created on the opposite side. ${{_NEWLINE}}The current measured value is deleted and determined in future from the deviations on the opposite side. ${{_NEWLINE}}${{_NEWLINE}}Material thickness:""
            DECLARE language
            CONFIG LANGUAGE GET ( language )
            IF ${'$'}language == ""German""
                SET inputQuestion ""Möchten Sie das Objekt '${{objectName}}' auf der gegenüberliegenden Materialseite messen? ${{_NEWLINE}}Hierfür wird eine Kopie des Objektes auf der Gegenseite erzeugt. ${{_NEWLINE}}Der aktuelle Messwert wird gelöscht und zukünftig aus den Abweichungen der Gegenseite ermittelt. ${{_NEWLINE}}${{_NEWLINE}}Materialstärke:""        
            ENDIF
            MACRO INPUT DOUBLE ( materialThickness, ""SYBETRO++"", ${'$'}inputQuestion, ${'$'}materialThickness )
            SET materialThicknessInput ${'$'}materialThickness
            MACRO GET_ERROR_STATUS ( errStatus )
            IF ${'$'}errStatus != ""No Error""
                TREEVIEW OBJECT SELECT POP        
                MACRO END ( ""Error"" )
            ENDIF
        ELSE
            SET materialThickness ${'$'}materialThicknessInput
        ENDIF
    ENDIF
    
    # Create duplicate
    TREEVIEW OBJECT SELECT (${'$'}objectName)
    EDIT OBJECT DELETE MEASURED_COMPONENT ( )
    EDIT OBJECT DUPLICATE ( )
    TREEVIEW OBJECT PROPERTIES NAME ( ${'$'}oppositeObjectName, )
    EDIT OBJECT INVERT_ORIENTATION2 AXIS ( ""On"" )
    EDIT OBJECT INVERT_ORIENTATION2 IN_SPACE ( ""Off"" )
    EDIT OBJECT INVERT_ORIENTATION2 ( )
    
    IF ${'$'}objectType == ""Feature""
        FEATURE PRIMITIVE TRANSLATE_ALONG_AXIS ( ${'$'}materialThickness, )
    ELSE
        # Surface CP
        MEASURE COMPARISON_POINT TRANSLATE_ALONG_NORMAL_VECTOR ( ${'$'}materialThickness, )    
        MEASURE COMPARISON_POINT SURFACE OPTIONS CREATE USE_LINKED_OBJECT ( ${'$'}useLinkedObj )
    ENDIF
    
    # Set measurement method ""undefined""
    IF ${'$'}objectSubType == ""Surface""     
        TREEVIEW COMPARISON_POINT PROPERTIES MEASURED ( 0, 0, 0, ${'$'}objectName)
    ELSEIF ${'$'}objectSubType == ""Circle""    
        FEATURE PRIMITIVE CIRCLE CREATE ( 0, 0, 0, 0, 0, 1, 1, ""Measured"", ${'$'}objectName, )
        #ELSEIF ${'$'}objectSubType == ""Plane""    
        #    FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( 0, 0, 0, 0, 0, 1, ""Measured"", ${'$'}objectName)
    ELSEIF ${'$'}objectSubType == ""Rectangle""    
        FEATURE PRIMITIVE RECTANGLE CREATE ( 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, , ""Measured"", ${'$'}objectName)
    ELSEIF ${'$'}objectSubType == ""Slot""    
        FEATURE PRIMITIVE SLOT CREATE ( 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, ""Measured"", ${'$'}objectName)
    ELSEIF ${'$'}objectSubType == ""Point""    
        FEATURE PRIMITIVE POINT CREATE ( 0, 0, 0, ""Measured"", ${'$'}objectName)
    ELSEIF ${'$'}objectSubType == ""Polygon""     
        DECLARE nbSides
        TREEVIEW PRIMITIVE POLYGON PROPERTIES NB_SIDES GET ( nbSides )
        FEATURE PRIMITIVE POLYGON CREATE (${'$'}nbSides, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, ""Measured"", ${'$'}objectName)
    ELSEIF ${'$'}objectSubType == ""Ellipse""     
        FEATURE PRIMITIVE ELLIPSE CREATE ( 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, ""Measured"", ${'$'}objectName)
    ELSE
        SYBETRO MESSAGE ERROR (""The object ${{objectName}} is not supported."" ,""Das Objekt ${{objectName}} wird nicht unterstützt."")
        MACRO END ( ""Error"" )    
    ENDIF
    IF ${'$'}objectType == ""Feature""   
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW OBJECT SELECT ( ${'$'}objectName )
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( ${'$'}objectName )
        EDIT OBJECT DELETE ( ) 
    ENDIF
    
    # Set the Meas method
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT ( ${'$'}deviationMacro, ${'$'}objectName )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 2, ${'$'}oppositeObjectName, ${'$'}objectName )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE ( 4, ""RESOLVE"", ${'$'}objectName )
    
    # Move opposite object above original
    TREEVIEW OBJECT MOVE ( ${'$'}oppositeObjectName, ${'$'}objectName )
    
    TREEVIEW OBJECT SELECT POP
    #######
    
    ++i
ENDWHILE";
            // materialThickness is never reset in the loop, so once it is set, later objects skip
            // the estimate. A value typed into the prompt is reused for later objects instead of
            // asking again, and an error status after the prompt pops the selection and ends the
            // script. The final copy is made after deleting the original's measured component,
            // then flipped and shifted by the thickness along the axis (features) or the normal
            // (points, which also get their linked-object option back). The original's measured
            // part is overwritten with zero values and, for features, deleted. The deviation macro
            // gets the copy as parameter 2 and RESOLVE as parameter 4.
            return Command.Custom(_macroContent, false);
        }
    }
}
