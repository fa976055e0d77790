using System;
using System.Collections.Generic;
using System.Globalization;

using IMPluginLib;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_EXTRACT_SURFCP_RELATIV : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new MsclEngine.COM.CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "desc", "Extract the Comparision relative to a second comparison point");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", "Object Name");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", "Pre Point");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc2", "Data Type");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc3", "Data Object");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc4", "Max Distance");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc5", "Extraction Type");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc6", "Nominal Surface");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc7", "Offset");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc8", "Offset Value");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc9", "Use Angle");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc10", "Max Angle");





            Resources.Add(new CultureInfo("de"), "desc", "Der Vergleichspunkt wird relativ zu einem zweiten Vergleichspunkt extrahiert");
            Resources.Add(new CultureInfo("de"), "paramDesc0", "Objekt Name");
            Resources.Add(new CultureInfo("de"), "paramDesc1", "Rel. Punkt");
            Resources.Add(new CultureInfo("de"), "paramDesc2", "Daten Typ");
            Resources.Add(new CultureInfo("de"), "paramDesc3", "Daten Objekt");
            Resources.Add(new CultureInfo("de"), "paramDesc4", "Max Abstand");
            Resources.Add(new CultureInfo("de"), "paramDesc5", "Extraktionsart");
            Resources.Add(new CultureInfo("de"), "paramDesc6", "Soll Fläche");
            Resources.Add(new CultureInfo("de"), "paramDesc7", "Offset");
            Resources.Add(new CultureInfo("de"), "paramDesc8", "Offset Wert");
            Resources.Add(new CultureInfo("de"), "paramDesc9", "Winkel benutzen");
            Resources.Add(new CultureInfo("de"), "paramDesc10", "Max Winkel");

            CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE_EXTRACT_SURFCP_RELATIV", Resources.Description);

            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.edIn, EParameterType.ptString);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.edIn, EParameterType.ptString);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.edIn, EParameterType.ptString).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.edIn, EParameterType.ptString).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(4), EParameterDirection.edIn, EParameterType.ptDouble).DoubleDefaultValue = 0;
            CommandInfo.CreateParam(Resources.GetParamDescription(5), EParameterDirection.edIn, EParameterType.ptString).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(6), EParameterDirection.edIn, EParameterType.ptString).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(7), EParameterDirection.edIn, EParameterType.ptString).StringDefaultValue = "Off";
            CommandInfo.CreateParam(Resources.GetParamDescription(8), EParameterDirection.edIn, EParameterType.ptDouble).DoubleDefaultValue = 0;
            CommandInfo.CreateParam(Resources.GetParamDescription(9), EParameterDirection.edIn, EParameterType.ptString).StringDefaultValue = "";
            CommandInfo.CreateParam(Resources.GetParamDescription(10), EParameterDirection.edIn, EParameterType.ptDouble).DoubleDefaultValue = 0;
        }

        /// <summary>
        /// Gets called when the command gets called from the GUI. 
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {

            
            _macroContent = @"
############################# DISCLAIMER ################################
#
# Copyright 2019 Example Corp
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

#Change History
#20190502 AB: Changed the calcualtion of the cmp radius line 165
#20190520 AB: Cleaned up the Code
#20190611 AB: Changed the Copy of the script for extraction 
#20190717 AB/CD: Parameter optional default value, Custom changed to Undefined
#20190913 EF: Using now PW Window to Display Errors
#
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE_EXTRACT_SURFCP_RELATIV</Name>
##	<Description>Extract the Comparision relative to a second comparison point</Description>
#	<Description_de>Der Vergleichspunkt wird relativ zu einem zweiten Vergleichspunkt extrahiert</Description_de>
#	<Arguments>
#       <Arg desc=""Object Name"" desc_de=""Objekt Name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Pre Point"" desc_de=""Rel. Punkt"" dir=""IN"" type=""STRING"" />
#       
#       <Arg desc=""Data Type"" desc_de=""Daten Typ"" default_value="""" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Data Object"" desc_de=""Daten Objekt"" default_value="""" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Max Distance"" desc_de=""Max Abstand"" default_value=""0"" dir=""IN"" type=""DOUBLE"" />
#       <Arg desc=""Extraction Type"" desc_de=""Extraktionsart"" default_value="""" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Nominal Surface"" desc_de=""Soll Fläche"" default_value="""" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Offset"" desc_de=""Offset"" default_value=""Off"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Offset Value"" desc_de=""Offset Wert"" default_value=""0"" dir=""IN"" type=""DOUBLE"" />
#       <Arg desc=""Use Angle"" desc_de=""Winkel benutzen"" default_value="""" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Max Angle"" desc_de=""Max Winkel"" default_value=""0"" dir=""IN"" type=""DOUBLE"" />
#    </Arguments>
## </MsclCommandInfo>
##############################################################################

DECLARE ObjectName
DECLARE PrePoint
DECLARE PrePointDev
DECLARE NBcmpPoint
DECLARE ShiftPoint
DECLARE ShiftPointMeas
DECLARE nbDataPoints
DECLARE MeasMethod
DECLARE CMPType
DECLARE control
DECLARE DataType
DECLARE DataObject
DECLARE MaxDistance
DECLARE ExractionType
DECLARE NominalSurface
DECLARE Offset
DECLARE OffsetValue
DECLARE UseAngle
DECLARE MaxAngle

WINDOW REFRESH (""Off"")
TREEVIEW REFRESH ( ""Off"" )

#objectname of the object to measure in the treeview
SET ObjectName $" + args[0].MsclVal.Name + @"

#get the linked CMP points using the custom properties (properties are filled from SYBETRO import)
SET PrePoint $" + args[1].MsclVal.Name + @"

#check if the object is a surface CMP Point
TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( CMPType,$ObjectName )
if $CMPType != ""Surface""
    SYBETRO MESSAGE ERROR (""The Point ${ObjectName} must be a Surface Comparison Point"" ,""Der Punkt ${ObjectName} muß ein Flächenvergleichspunkt sein"")
    MACRO END ( ""No Error"" )    
ENDIF
# get the mesaurment type
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod ,$ObjectName)

#if measurement type is extract save the parameter as macro arguemnts
IF $MeasMethod == ""Extract""
    
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS GET ( DataType,$ObjectName )
    IF $DataType == ""Specific""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS SPECIFIC GET ( DataObject,$ObjectName  )
    ENDIF
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED MAX_DISTANCE GET ( MaxDistance, $ObjectName)
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED EXTRACTION_TYPE GET ( ExractionType, $ObjectName )
    IF $ExractionType == ""Standard""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE GET ( NominalSurface,$ObjectName)
    ENDIF    
    TREEVIEW COMPARISON_POINT PROPERTIES DEVIATION USE_OFFSET GET ( Offset,$ObjectName)
    TREEVIEW COMPARISON_POINT PROPERTIES DEVIATION OFFSET GET ( OffsetValue, $ObjectName )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED USE_MAX_COMPARISON_POINT_TO_NOMINAL_SURFACE_ANGLE GET ( UseAngle, $ObjectName )
    IF $UseAngle == ""On""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED MAX_DATA_TO_NOMINAL_SURFACE_ANGLE GET ( MaxAngle,$ObjectName )
    ENDIF
    #### Save the Parameters for extraction in the Macro arguments #####
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (2,$PrePoint, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (3,$DataType, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (4,$DataObject, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (5,$MaxDistance, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (6,$ExractionType, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (7,$NominalSurface, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (8,$Offset, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (9,$OffsetValue, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (10,$UseAngle, $ObjectName)
    TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT PARAMETER VALUE (11,$MaxAngle, $ObjectName)
    
ENDIF

#if custom switch tyo to extraction and set the extraction parameters
IF $MeasMethod == ""Custom""
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD ( ""Extract"", $ObjectName)
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod ,$ObjectName)
    #Get the extraction Parameter and save it in the variables
    SET DataType $" + args[2].MsclVal.Name + @"
    SET DataObject $" + args[3].MsclVal.Name + @"
    SET MaxDistance $" + args[4].MsclVal.Name + @"
    SET ExractionType $" + args[5].MsclVal.Name + @"
    SET NominalSurface $" + args[6].MsclVal.Name + @"
    SET Offset $" + args[7].MsclVal.Name + @"
    SET OffsetValue $" + args[8].MsclVal.Name + @"
    SET UseAngle $" + args[9].MsclVal.Name + @"
    SET MaxAngle $" + args[10].MsclVal.Name + @"
    
    
    #Set the parametrs for the extraction
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS( $DataType,$ObjectName )
    IF $DataType == ""Specific""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED DATA_OBJECTS SPECIFIC ( $DataObject,$ObjectName  )
    ENDIF
    
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED MAX_DISTANCE ( $MaxDistance, $ObjectName)
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED EXTRACTION_TYPE ( $ExractionType, $ObjectName)
    IF $ExractionType == ""Standard""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED NOMINAL_SURFACE ( $NominalSurface,$ObjectName)
    ENDIF    
    TREEVIEW COMPARISON_POINT PROPERTIES DEVIATION USE_OFFSET ( $Offset,$ObjectName)
    TREEVIEW COMPARISON_POINT PROPERTIES DEVIATION OFFSET ( $OffsetValue, $ObjectName )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED USE_MAX_COMPARISON_POINT_TO_NOMINAL_SURFACE_ANGLE ( $UseAngle, $ObjectName )
    IF $UseAngle == ""On""
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES EXTRACT MEASURED MAX_DATA_TO_NOMINAL_SURFACE_ANGLE( $MaxAngle,$ObjectName )
    ENDIF
    
    
ENDIF



IF $MeasMethod == ""Extract""
    
    #Ceck if the prepoint is measured, if not extract the prepoint
    #With 2019 IR both cases are not working you can´t extraxt the prepoint and keep the result in PW without error msg
    #if the prepoint is measured with measurment macro that blocked too from PW
    #################################################################################################
    #TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( nbDataPoints,$PrePoint )
    #IF $nbDataPoints < 1
	#DECLARE ScriptName
    #TREEVIEW OBJECT PROPERTIES MACRO_SCRIPT GET ( ScriptName,$PrePoint)
    #IF $ScriptName == """"
    #MEASURE EXTRACT MEASURED ( $PrePoint)
    #ELSE
    #MEASURE MACRO_SCRIPT EXECUTE ( $PrePoint )
    #ENDIF
    #ENDIF
    ######################################################################################################
    
    #check if pre Point is measured    
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( nbDataPoints,$PrePoint )
    IF $nbDataPoints < 1
        #if the point is not measured exit the script and display error msg
        DECLARE language
        CONFIG LANGUAGE GET ( language )
        IF $language == ""German""
            MEASURE MACRO_SCRIPT OBJECT ERROR ( $ObjectName, ""Das verknüpfte Objekt ${PrePoint[1]} wurde noch nicht gemessen oder existiert nicht."" )
        ELSE
            MEASURE MACRO_SCRIPT OBJECT ERROR ( $ObjectName, ""The relative Point ${PrePoint[1]} is not measured or could not be found."" )
        ENDIF     
        MACRO END ( ""No Error"" )        
    ELSE
        #get the Dev of the PrePoint
        DECLARE InitialActiveControlNames
        DECLARE InitialActiveControlX
        DECLARE InitialActiveControlY
        DECLARE InitialActiveControlZ
        MEASURE CONTROL NAME ALL GET ( InitialActiveControlNames, $PrePoint )
        
        #add the 3D Point 
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Point X"",,$PrePoint )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Point Y"",,$PrePoint )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Point Z"",,$PrePoint )
        #read the dev
        MEASURE CONTROL DEVIATION GET ( ""3D Point X"",PrePointDev[1],$PrePoint )
        MEASURE CONTROL DEVIATION GET ( ""3D Point Y"",PrePointDev[2],$PrePoint )
        MEASURE CONTROL DEVIATION GET ( ""3D Point Z"",PrePointDev[3],$PrePoint )
        #hide the 3D point annotation/control
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""3D Point X"" )
        IF $InitialActiveControlX == -1
            MEASURE CONTROL REMOVE ( ""3D Point X"",$PrePoint )
        ENDIF
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""3D Point Y"" )
        IF $InitialActiveControlX == -1
            MEASURE CONTROL REMOVE ( ""3D Point Y"",$PrePoint )
        ENDIF
        SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""3D Point Z"" )
        IF $InitialActiveControlX == -1
            MEASURE CONTROL REMOVE ( ""3D Point Z"",$PrePoint )
        ENDIF
        
        #Duplicate the current Point 
        EDIT OBJECT DUPLICATE ( $ObjectName )
        #get the index of the point
        TREEVIEW COMPARISON_POINT COUNT GET ( NBcmpPoint  )
        #select nothing
        TREEVIEW OBJECT SELECT NONE
        #select the point
        TREEVIEW COMPARISON_POINT SELECT ($NBcmpPoint,""On"")
        #Measurement Parameters and delete old measured values
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_LINKED_OBJECT (""Off"")
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES USE_RELATIVE_TO_COMPARISON_POINT (""Off"")
        EDIT OBJECT DELETE MEASURED_COMPONENT ( )
        TREEVIEW OBJECT PROPERTIES NAME GET ( ShiftPoint )
        #Shift the Point with the deviation from the prepoint
        ALIGN MANUAL TRANSLATION ( $PrePointDev[1],$PrePointDev[2],$PrePointDev[3], )
        #measure the shifted point
        MEASURE EXTRACT MEASURED (  )
        #Check if the shifted Point is measured if not cancel everything
        TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( nbDataPoints,$ShiftPoint )
        IF $nbDataPoints < 1
            EDIT OBJECT DELETE ($ShiftPoint)
            DECLARE language
            CONFIG LANGUAGE GET ( language )
            IF $language == ""German""
                MEASURE MACRO_SCRIPT OBJECT ERROR ( $ObjectName, ""Mit den aktuellen Parametern konnten keine gemessenen Punkte gefunden werden."" )
            ELSE
                MEASURE MACRO_SCRIPT OBJECT ERROR ( $ObjectName, ""No measured points could be found using the current extraction parameters."" )
            ENDIF     
            MACRO END ( ""No Error"" )
        ENDIF
        
        
        #get the measured of the shifted+measured point
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Point X"",,$ShiftPoint )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Point Y"",,$ShiftPoint )
        MEASURE CONTROL ADD ( ""Dimensional"",""3D Point Z"",,$ShiftPoint )
        
        MEASURE CONTROL MEASURED GET ( ""3D Point X"",ShiftPointMeas[1],$ShiftPoint )
        MEASURE CONTROL MEASURED GET ( ""3D Point Y"",ShiftPointMeas[2],$ShiftPoint )
        MEASURE CONTROL MEASURED GET ( ""3D Point Z"",ShiftPointMeas[3],$ShiftPoint )
        
        #delete the temp point that was used for CNC probing
        EDIT OBJECT DELETE ($ShiftPoint)
        
        #inject the fake point
        TREEVIEW COMPARISON_POINT PROPERTIES MEASURED (  $ShiftPointMeas[1],  $ShiftPointMeas[2],  $ShiftPointMeas[3],$ObjectName)
        
    ENDIF
ENDIF
";


            return MsclEngine.Command.Custom(_macroContent, false);
        }

    }
}
