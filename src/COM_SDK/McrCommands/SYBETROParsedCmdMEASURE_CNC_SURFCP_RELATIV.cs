using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdMEASURE_CNC_SURFCP_RELATIV : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new CommandResources();
            Resources.Add(CultureInfo.InvariantCulture, "desc", "CNC Probe Comparision Points relativ to second Comparision point");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc0", "Object Name");
            Resources.Add(CultureInfo.InvariantCulture, "paramDesc1", "Pre Point");
            Resources.Add(new CultureInfo("de"), "desc", "Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt gemessen");
            Resources.Add(new CultureInfo("de"), "paramDesc0", "Objekt Name");
            Resources.Add(new CultureInfo("de"), "paramDesc1", "Rel. Punkt");
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE_CNC_SURFCP_RELATIV", Resources.Description);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIN, EParameterType.eptSTRING);
            this.CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdIN, EParameterType.eptSTRING);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>MEASURE_CNC_SURFCP_RELATIV</Name>
##	<Description>CNC Probe Comparision Points relativ to second Comparision point</Description>
#	<Description_de>Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt gemessen</Description_de>
#    <Override>false</Override>
#	<Arguments>
#       <Arg desc=""Object Name"" desc_de=""Objekt Name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Pre Point"" desc_de=""Rel. Punkt"" dir=""IN"" type=""STRING"" />
#    </Arguments>
## </MsclCommandInfo>
##############################################################################

DECLARE ObjectName
DECLARE PrePoint
DECLARE PrePointDev
DECLARE NBcmpPoint
DECLARE ShiftPoint
DECLARE ShiftPointMeas
DECLARE ShiftPointDev
DECLARE nbDataPoints
DECLARE PointRadius
DECLARE ProbeSound
DECLARE MeasMethod
DECLARE CMP_Radi 2
DECLARE CMP_Type
DECLARE control
DECLARE simulation
DECLARE simulationMode
DECLARE preObjectType
DECLARE nbSelectedObjects
DECLARE isMeasured 0
DECLARE dimensionPrefix

WINDOW REFRESH (""Off"")
TREEVIEW REFRESH ( ""Off"" )

#change the simluation mode if it is set to interactive
MEASURE OFFLINE_SIMULATION GET ( simulation )
IF $simulation == ""On""
    MEASURE OFFLINE_SIMULATION OPTIONS CNC_CMM_AND_POLYWORKS_VIRTUAL_PROBE MANUAL_SCANNING_AND_PROBING GET ( simulationMode )
    IF $simulationMode == ""Interactively Acquired Data""
        MEASURE OFFLINE_SIMULATION OPTIONS CNC_CMM_AND_POLYWORKS_VIRTUAL_PROBE MANUAL_SCANNING_AND_PROBING ( ""Simulated Data"" )
    ENDIF
ENDIF


#get the audiosettings for manual probing
PROBE DEVICE AUDIO_FEEDBACK POINT_ACQUISITION GET ( ProbeSound )

#objectname of the object to measure in the treeview
SET ObjectName $" + args[0].MsclVal.Name + @"

#get the linked CMP points using the custom properties (properties are filled from SYBETRO import)
SET PrePoint $" + args[1].MsclVal.Name + @"

#check if the object is a surface CMP Point
TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( CMP_Type,$ObjectName )
if $CMP_Type != ""Surface""
    SYBETRO MESSAGE ERROR (""The Point ${ObjectName} must be a Surface Comparison Point"" ,""Der Punkt ${ObjectName} muß ein Flächenvergleichspunkt sein"")
    MACRO END ( ""No Error"" )    
ENDIF

TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod ,$ObjectName)
IF $MeasMethod != ""CNC Probe""
    SYBETRO MESSAGE ERROR (""The Point ${ObjectName} must have the measurement methode CNC Probe"" ,""Beim Punkt $ObjectName muß die Meßmethode CNC Tasten eingestellt sein"")
    MACRO END ( ""No Error"" )        
ENDIF

#get the type of the relative object
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( $PrePoint, ""On"" )
TREEVIEW COMPARISON_POINT COUNT SELECTED GET ( nbSelectedObjects )
IF $nbSelectedObjects > 0
    TREEVIEW COMPARISON_POINT PROPERTIES TYPE GET ( preObjectType, $PrePoint )
ELSE
    TREEVIEW FEATURE COUNT SELECTED GET ( nbSelectedObjects )
    IF $nbSelectedObjects > 0
        TREEVIEW FEATURE PROPERTIES TYPE GET ( preObjectType, $PrePoint )
    ENDIF
ENDIF

IF $preObjectType == ""Surface""  
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( isMeasured,$PrePoint )
    Set dimensionPrefix ""3D Point ""
    
ELSEIF $preObjectType == ""Circle""
    Set preObjectType ""Primitive""
    
ELSEIF $preObjectType == ""Polygon"" 
    Set preObjectType ""Primitive""
    
ELSEIF $preObjectType == ""Rectangle""
    Set preObjectType ""Primitive""
    
ELSEIF $preObjectType == ""Slot""
    Set preObjectType ""Primitive""
    
ELSEIF $preObjectType == ""Point""
    Set preObjectType ""Primitive""
    
ELSE
    SYBETRO MESSAGE ERROR (""The relative object ${PrePoint} is not supported"" ,""Das relative Objekt ${PrePoint} wird nicht unterstützt"")
    MACRO END ( ""No Error"" )    
ENDIF
# Primitives can be hanlded all the same
IF $preObjectType == ""Primitive""
    TREEVIEW OBJECT SELECT NONE
    TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED ( $PrePoint )
    TREEVIEW PRIMITIVE COUNT SELECTED GET (isMeasured)
    Set dimensionPrefix """"
ENDIF

#check if pre Point is measured
IF $isMeasured == 0
    #if the point is not measured exit the script and display error msg
    SYBETRO MESSAGE ERROR (""The Object ${PrePoint} must be measured before"" ,""Das Objekt ${PrePoint} muß zuerst gemessen werden"")
    MACRO END ( ""No Error"" )    
ENDIF


#get the Dev of the PrePoint
DECLARE InitialActiveControlNames
DECLARE InitialActiveControlX
DECLARE InitialActiveControlY
DECLARE InitialActiveControlZ
MEASURE CONTROL NAME ALL GET ( InitialActiveControlNames, $PrePoint )
#add the 3D Point 
MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}X"",,$PrePoint )
MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}Y"",,$PrePoint )
MEASURE CONTROL ADD ( ""Dimensional"",""${dimensionPrefix}Z"",,$PrePoint )
#read the dev
MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}X"",PrePointDev[1],$PrePoint )
MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}Y"",PrePointDev[2],$PrePoint )
MEASURE CONTROL DEVIATION GET ( ""${dimensionPrefix}Z"",PrePointDev[3],$PrePoint )
#hide the 3D point annotation/control
SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""${dimensionPrefix}X"" )
IF $InitialActiveControlX == -1
    MEASURE CONTROL REMOVE ( ""${dimensionPrefix}X"",$PrePoint )
ENDIF
SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""${dimensionPrefix}Y"" )
IF $InitialActiveControlX == -1
    MEASURE CONTROL REMOVE ( ""${dimensionPrefix}Y"",$PrePoint )
ENDIF
SYBETRO STRING FIND IN_ARRAY ( InitialActiveControlX, $InitialActiveControlNames, ""${dimensionPrefix}Z"" )
IF $InitialActiveControlX == -1
    MEASURE CONTROL REMOVE ( ""${dimensionPrefix}Z"",$PrePoint )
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
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES PROBE NOMINAL_SURFACE ( ""Comparison Point Disc"", )
EDIT OBJECT DELETE MEASURED_COMPONENT ( )
TREEVIEW OBJECT PROPERTIES NAME GET ( ShiftPoint )
#Shift the Point with the deviation from the prepoint
ALIGN MANUAL TRANSLATION ( $PrePointDev[1],$PrePointDev[2],$PrePointDev[3], )
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES RADIUS ($CMP_Radi)
#measure the shifted point
WINDOW REFRESH NOW
WINDOW REFRESH ( ""On"" )
#MEASURE COMPARISON_POINT PROBE2 (""Specific"",$ShiftPoint)
PROBE DEVICE CNC MODE ( ""On"" )
MEASURE COMPARISON_POINT CNC_PROBE_MEASURED ()
PROBE DEVICE CNC WAIT_FOR_DEVICE ( ,control )
IF $control == ""Error""
    EDIT OBJECT DELETE ($ShiftPoint)
    SYBETRO MESSAGE ERROR (""The Point couldn´t be measured"", ""Der Punkt konnte nicht gemessen werden"" )
    MACRO END ( ""No Error"" )
ENDIF

PROBE DEVICE CNC MODE ( ""Off"" )
#Check if the shifted Point is measured if not cancel everything
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES NB_DATA_POINTS GET ( nbDataPoints,$ShiftPoint )
IF $nbDataPoints < 1
    EDIT OBJECT DELETE ($ShiftPoint)
    #MACRO PAUSE ( ""Ende Messung"",""Fehler: Der Punkt konnte nicht gemessen werden"" )
    SYBETRO MESSAGE ERROR (""The Point couldn´t be measured"", ""Der Punkt konnte nicht gemessen werden"" )
    MACRO END ( ""No Error"" )
ENDIF

WINDOW REFRESH (""Off"")
#get the measured of the shifted+measured point
MEASURE CONTROL ADD ( ""Dimensional"",""3D Point X"",,$ShiftPoint )
MEASURE CONTROL ADD ( ""Dimensional"",""3D Point Y"",,$ShiftPoint )
MEASURE CONTROL ADD ( ""Dimensional"",""3D Point Z"",,$ShiftPoint )
MEASURE CONTROL ADD ( ""Dimensional"", ""3D Distance"", , $PrePoint)


MEASURE CONTROL MEASURED GET ( ""3D Point X"",ShiftPointMeas[1],$ShiftPoint )
MEASURE CONTROL MEASURED GET ( ""3D Point Y"",ShiftPointMeas[2],$ShiftPoint )
MEASURE CONTROL MEASURED GET ( ""3D Point Z"",ShiftPointMeas[3],$ShiftPoint )
MEASURE CONTROL DEVIATION GET ( ""3D Distance"",ShiftPointDev,$PrePoint )
#hide the 3D controls/annotation
MEASURE CONTROL REMOVE (  ""3D Distance"",$PrePoint )

#delete the temp point that was used for CNC probing
EDIT OBJECT DELETE ($ShiftPoint)

#start injecting the fake point, the measured value is taken from the temp point.
MACRO INTERACTIVE_MODE SCRIPTED_MODE BEGIN
#the radius needs to be change in case of a big deviation
SET PointRadius EXPR (abs($ShiftPointDev)*1.5)
#Change the Radius only if calculated radius is larger than the radius that is already set
IF $PointRadius > $CMP_Radi
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES RADIUS ($PointRadius,$ObjectName)        
ENDIF

#switch sound off
PROBE DEVICE AUDIO_FEEDBACK POINT_ACQUISITION (""Off"")
#get the current measurement method
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod,$ObjectName )

#Change the virtual diameter
PROBE DEVICE TOOL OVERRIDE_WITH_VIRTUAL_STYLUS BEGIN ( 0 )
MEASURE COMPARISON_POINT PROBE2 (""Specific"",$ObjectName)
#inject the fake point
PROBE ACQUISITION_SESSION POINT ADD ( $ShiftPointMeas[1],$ShiftPointMeas[2],$ShiftPointMeas[3],,,,""Active Coordinate System"")

#end the probing and reutrn to the old settings
MACRO INTERACTIVE_MODE SCRIPTED_MODE END
#end virtual stylus
PROBE DEVICE TOOL OVERRIDE_WITH_VIRTUAL_STYLUS END
#Switch sound on again
PROBE DEVICE AUDIO_FEEDBACK POINT_ACQUISITION ($ProbeSound)

#switch back the measurement method //not needed if the point is CNC probed
TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD ( $MeasMethod,$ObjectName)

#Switch back the simluation mode
IF $simulation == ""On""
    IF $simulationMode == ""Interactively Acquired Data""
        MEASURE OFFLINE_SIMULATION OPTIONS CNC_CMM_AND_POLYWORKS_VIRTUAL_PROBE MANUAL_SCANNING_AND_PROBING ( ""Interactively Acquired Data"" )
    ENDIF
ENDIF



";

            return Command.Custom(_macroContent, false);
        }
    }
}
