using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_COMPARISON_POINT_RELATIVE_OFFSET_PREPARE : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new MsclEngine.COM.CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Measure Comparision Points relativ to another CP or Feature preparation step."},
                { CultureInfo.InvariantCulture, "paramDesc0", "Object Name"},
                { CultureInfo.InvariantCulture, "paramDesc1", "Relative to object"},
                { CultureInfo.InvariantCulture, "paramDesc2", "Output measure method"},
                { new CultureInfo("de"), "desc", "Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt oder Feature gemessen"},
                { new CultureInfo("de"), "paramDesc0", "Objekt Name"},
                { new CultureInfo("de"), "paramDesc1", "Relativ zu Objekt"},
                { new CultureInfo("de"), "paramDesc2", "Ausgabe Messmethode"},
            };
            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE COMPARISON_POINT RELATIVE_OFFSET PREPARE", Resources.Description);
            CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.eIn, IMPluginLib.EParameterType.eString);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.eIn, IMPluginLib.EParameterType.eStringArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.eOut, IMPluginLib.EParameterType.eString);
        }

        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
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
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE COMPARISON_POINT RELATIVE_OFFSET PREPARE</Name>
#	<Description>Measure Comparision Points relativ to another CP or Feature preparation step.</Description>
#	<Description_de>Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt oder Feature gemessen</Description_de>
#	<Arguments>
#       <Arg desc=""Object Name"" desc_de=""Objekt Name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Relative to object"" desc_de=""Relativ zu Objekt"" dir=""IN"" type=""STRING_ARR"" />
#       <Arg desc=""Output measure method"" desc_de=""Ausgabe Messmethode"" dir=""OUT"" type=""STRING"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
#Change History
#21.02.2020 JD: New Version with IR8 offsets 
#17.06.2021 MS: Removed measure step which is executed within object measure macro

# Arguments
DECLARE numberOfArguments $#
DECLARE objectName $"+args[0].MsclVal.Name+@"
DECLARE relativeObject $"+args[1].MsclVal.Name+@"
# Constants
DECLARE supportedobjectType ""Comparison Point""

# The following lines are only for debuging #####
If $numberOfArguments < 2
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE GET ( 2, relativeObject, $objectName)
ENDIF
#################################################

# End in case of an error
MACRO END_ON_ERROR ( ""On"" )

# Check the type of the selected Object and input parameters
DECLARE objectType
DECLARE objectSubType
TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,$objectName )
IF $objectType != $supportedobjectType
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object measurement script is only valid for ${supportedobjectType}! Please validate the properties"", ""Die ausgewählte Messmethode ist nur für Objekte vom Typ '${supportedobjectType}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )    
ENDIF

# Is there any relative Object?
IF $relativeObject
    
    # Is there more than one relative object?
    IF SIZE ( relativeObject ) > 1
        SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The Comparison point ${ObjectName} must have exaclty one relative Object"" ,""Der Punkt ${ObjectName} darf nicht mehr als einen relativen Vergleichspunkt haben! Prüfen sie den Parameter 'Relative to object'."")
        MACRO END ( ""Error"" )    
    ENDIF
    
    #get the type of the relative object
    DECLARE preObjectType
    DECLARE preObjectSubType
    TREEVIEW OBJECT PROPERTIES TYPES GET ( preObjectType, preObjectSubType, ,$relativeObject )
    
    DECLARE isMeasured
    DECLARE dimensionPrefix
    IF $preObjectSubType == ""Surface""  
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( isMeasured, $relativeObject )
        Set dimensionPrefix ""Surface Distance""
        
    ELSEIF $preObjectSubType == ""Trimmed Edge""  
        TREEVIEW COMPARISON_POINT TRIM PROPERTIES NB_DATA_POINTS GET ( isMeasured, $relativeObject )
        Set dimensionPrefix ""Edge Distance""
        
    ELSEIF $preObjectSubType == ""Hemmed Edge""  
        TREEVIEW COMPARISON_POINT HEM PROPERTIES NB_DATA_POINTS GET ( isMeasured, $relativeObject )
        Set dimensionPrefix ""Edge Distance""
        
    ELSEIF $preObjectSubType == ""Circle""    
    ELSEIF $preObjectSubType == ""Sphere""    
    ELSEIF $preObjectSubType == ""Rectangle""    
    ELSEIF $preObjectSubType == ""Slot""    
    ELSEIF $preObjectSubType == ""Point""    
    ELSEIF $preObjectSubType == ""Polygon""     
    ELSEIF $preObjectSubType == ""Ellipse""     
    ELSE
        SYBETRO MESSAGE OBJECT ERROR ($objectName ,""The relative object ${RelativeObject} is not supported"" ,""Das relative Objekt ${RelativeObject} wird nicht unterstützt"")
        MACRO END ( ""Error"" )    
    ENDIF
    # Primitives can be handled all the same
    IF $preObjectType == ""Feature""
        WINDOW REFRESH (""Off"")
        TREEVIEW REFRESH ( ""Off"" )
        TREEVIEW OBJECT SELECT PUSH
        TREEVIEW OBJECT SELECT NONE
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( $RelativeObject )
        TREEVIEW PRIMITIVE COUNT SELECTED GET (isMeasured)
        Set dimensionPrefix """"
        TREEVIEW OBJECT SELECT POP
        WINDOW REFRESH (""On"")
        TREEVIEW REFRESH ( ""On"" )
    ENDIF
    
    #check if relative object is measured
    IF $isMeasured == 0
        #if the point is not measured exit the script and display error msg
        SYBETRO MESSAGE OBJECT ERROR ($objectName ,""The Object ${RelativeObject} must be measured before"" ,""Das Objekt ${RelativeObject} muss zuerst gemessen werden"")
        MACRO END ( ""Error"" )    
    ENDIF
    
    #get the Dev of the RelativeObject
    DECLARE RelativeObjectDev
    DECLARE InitialActiveControlNames
    DECLARE InitialActiveControlX
    DECLARE InitialActiveControlY
    DECLARE InitialActiveControlZ
    MEASURE CONTROL NAME ALL GET ( InitialActiveControlNames, $RelativeObject )
    
    IF $preObjectType == ""Comparison Point""
        DECLARE InitialActiveControl
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControl, $InitialActiveControlNames, ""${dimensionPrefix}"" )
        #add the Control
        IF $InitialActiveControl == -1
            WINDOW REFRESH (""Off"")
            MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}"",,$RelativeObject )
        ENDIF
        #read the dev
        DECLARE RelativeObjectDeviation
        MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}"",RelativeObjectDeviation,$RelativeObject )
        #hide the 3D point annotation/control
        IF $InitialActiveControl == -1
            MEASURE CONTROL REMOVE ( ""${dimensionPrefix}"",$RelativeObject )
            WINDOW REFRESH (""On"")
        ENDIF
        
        #Read the RelativeObject
        DECLARE RelativeObjectOffsetActive
        TREEVIEW COMPARISON_POINT PROPERTIES USE_OFFSET GET ( RelativeObjectOffsetActive, $relativeObject )
        DECLARE RelativeObjectOffset { 0, 0, 0 }
        IF $RelativeObjectOffsetActive == ""On""
            DECLARE RelativeObjectOffsetType
            TREEVIEW COMPARISON_POINT PROPERTIES OFFSET GET ( RelativeObjectOffsetType, $relativeObject )
            IF $RelativeObjectOffsetType == ""Absolute""
                TREEVIEW COMPARISON_POINT PROPERTIES OFFSET ABSOLUTE GET ( RelativeObjectOffset[1], RelativeObjectOffset[2], RelativeObjectOffset[3], $RelativeObject)
            ELSE
                SYBETRO MESSAGE OBJECT ERROR ($objectName ,""The relative object ${RelativeObject} Offset must be Absolute"" ,""Das relative Objekt ${RelativeObject} darf nur mit dem Offset 'Absolut' verwendet werden! Überprüfen Sie die 'Messoffset'-Einstellungen und verwenden Sie die SYBETRO Methoden zum relativen Messen."")
                MACRO END ( ""Error"" )    
            ENDIF
        ENDIF
        
        DECLARE RelativeObjectNormal
        IF $preObjectSubType == ""Surface""  
            TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( RelativeObjectNormal[1], RelativeObjectNormal[2], RelativeObjectNormal[3], $RelativeObject)     
            
        ELSEIF $preObjectSubType == ""Trimmed Edge""  
            TREEVIEW COMPARISON_POINT TRIM PROPERTIES EDGE_VECTOR GET ( RelativeObjectNormal[1], RelativeObjectNormal[2], RelativeObjectNormal[3], $RelativeObject) 
            
        ELSEIF $preObjectSubType == ""Hemmed Edge""  
            TREEVIEW COMPARISON_POINT HEM PROPERTIES EDGE_VECTOR GET ( RelativeObjectNormal[1], RelativeObjectNormal[2], RelativeObjectNormal[3], $RelativeObject)   
            
        ELSE
            SYBETRO MESSAGE OBJECT ERROR ($objectName ,""The relative object ${RelativeObject} is not supported"" ,""Das relative Objekt ${RelativeObject} wird nicht unterstützt"")
            MACRO END ( ""Error"" )    
        ENDIF
        
        # We don't use the 3D-Deviations because with manual probing you will get unwanted additional deviations
        # Also the 3D-Devitaions of TRIM and HEM Points do not include the measurement offset
        # We have to take the offset from the relative object, remove the offset in normal direction and add the deviation
        
        # Calculate the length from Offset in normal direction 
        DECLARE OffsNormalSkalar EXPR ( $RelativeObjectOffset[1] * $RelativeObjectNormal[1] + $RelativeObjectOffset[2] * $RelativeObjectNormal[2] + $RelativeObjectOffset[3] * $RelativeObjectNormal[3])
        DECLARE DeviationToOffset EXPR ( $RelativeObjectDeviation - $OffsNormalSkalar )
        
        #Calculate the new Offset
        SET RelativeObjectDev[1] EXPR ( $RelativeObjectOffset[1] +  $DeviationToOffset * $RelativeObjectNormal[1])
        SET RelativeObjectDev[2] EXPR ( $RelativeObjectOffset[2] +  $DeviationToOffset * $RelativeObjectNormal[2])
        SET RelativeObjectDev[3] EXPR ( $RelativeObjectOffset[3] +  $DeviationToOffset * $RelativeObjectNormal[3])
        
    ELSEIF $preObjectType == ""Feature""
        #add the 3D Point 
        WINDOW REFRESH (""Off"")
        MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}X"",,$RelativeObject )
        MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}Y"",,$RelativeObject )
        MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}Z"",,$RelativeObject )
        #read the dev
        MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}X"",RelativeObjectDev[1],$RelativeObject )
        MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}Y"",RelativeObjectDev[2],$RelativeObject )
        MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}Z"",RelativeObjectDev[3],$RelativeObject )
        #hide the 3D point annotation/control
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""${dimensionPrefix}X"" )
        IF $InitialActiveControlX == -1
            MEASURE CONTROL REMOVE ( ""${dimensionPrefix}X"",$RelativeObject )
        ENDIF
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlY, $InitialActiveControlNames, ""${dimensionPrefix}Y"" )
        IF $InitialActiveControlY == -1
            MEASURE CONTROL REMOVE ( ""${dimensionPrefix}Y"",$RelativeObject )
        ENDIF
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlZ, $InitialActiveControlNames, ""${dimensionPrefix}Z"" )
        IF $InitialActiveControlZ == -1
            MEASURE CONTROL REMOVE ( ""${dimensionPrefix}Z"",$RelativeObject )
        ENDIF
        WINDOW REFRESH (""On"")
    ENDIF
    
    # Apply the deviation as offset
    TREEVIEW COMPARISON_POINT PROPERTIES USE_OFFSET ( ""On"", $ObjectName)
    TREEVIEW COMPARISON_POINT PROPERTIES OFFSET ( ""Absolute"", $ObjectName)
    TREEVIEW COMPARISON_POINT PROPERTIES OFFSET ABSOLUTE ( $RelativeObjectDev[1], $RelativeObjectDev[2], $RelativeObjectDev[3], $ObjectName)
    
ENDIF    
#Continue, also if there is no relative object

DECLARE measMethod
IF $objectSubType == ""Surface""  
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
    
ELSEIF $objectSubType == ""Trimmed Edge""  
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
    
ELSEIF $objectSubType == ""Hemmed Edge""  
    TREEVIEW COMPARISON_POINT HEM PROPERTIES MEASUREMENT_METHOD GET ( measMethod, $objectName )
ELSE
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object measurement script is only valid for ${objectSubType}! Please validate the properties"", ""Die ausgewählte Messmethode ist nur für Objekte vom Typ '${objectSubType}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )    
ENDIF

SET "+args[2].MsclVal.Name+@" $measMethod 
";
            return MsclEngine.Command.Custom(_macroContent, false);
        }
    }
}
