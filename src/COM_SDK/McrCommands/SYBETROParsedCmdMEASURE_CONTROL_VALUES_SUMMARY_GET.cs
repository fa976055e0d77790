/*
 * Registers a macro command that averages control values over several source objects and counts,
 * per control position, how many objects gave a valid value. For each object it takes either the
 * caller's control names or a fixed list chosen by the object's sub type. It reads the values
 * through the single-object MEASURE CONTROL VALUES GET command above, or through MACRO EXEC on a
 * macro file when no source objects were passed in. Sums and counts are built by position across
 * all objects, and each sum is then divided by its count.
 */
using System;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The <c>SYBETROParsedCmdMEASURE_CONTROL_VALUES_SUMMARY_GET</c> class summarizes control values
    /// of one or more source objects. For every control, the values of all source objects are
    /// averaged and the number of valid values is returned.
    /// If no control names are given, the controls are chosen by the object's sub type.
    /// This SYBETRO ComSdk command can be be found in the MCR Catalog as
    /// <c>MEASURE CONTROL VALUES SUMMARY GET</c>.
    /// <para/>
    /// You can call this command using the following syntax: 
    /// <example> (LIB) </example>
    /// <code language="DNCS">
    /// using SyvoZo.COM_SDK.McrCommands;
    /// string[] cadGeomNames = new string[]{"Upper_Surface", "Side_Surface"};
    /// string[] controlNames = new string[]{"Curve Deviation Tolerance"};
    /// <br></br>
    /// var cmdRes = new SYBETROParsedCmdMEASURE_CONTROL_VALUES_SUMMARY_GET().Run(
    ///    out double[] resultValues,
    ///    out int[] resultValuesCounts,
    ///    cadGeomNames,
    ///    controlNames
    /// );
    /// </code>
    /// <para/>
    /// <c>THIS IS A SCIL MACRO-BWMEASURE CONTROL VALUES SUMMARY GET</c><para/>
    /// <para/>
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CONTROL_VALUES_SUMMARY_GET : BuildtimeCommand
    {
        /// <summary>
        /// Declares the command and its six parameters in the order PrepareMacroContent reads them
        /// as args[0] to args[5]. They mirror the single-object command, except that the source is
        /// a string array and the control names are optional.
        /// </summary>
        protected override void InitInternal()
        {
            var resources = new MsclEngine.COM.CommandResources();

            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "SYBETRO internal function, returns the control values of an object");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "Values");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "ValuesCount");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "Source object name");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc3", "Control names");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc4", "Control type (Deviation/Nominal/Measured)");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc5", "Only active controls");
            base.Resources = resources;
            
            base.CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE CONTROL VALUES SUMMARY GET", Resources.Description);
            // The outputs are the averaged value per control position and, at the same index, the
            // number of objects whose value there was read without error.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.E_OUTPUT, IMPluginLib.EParameterType.E_REAL_ARRAY);
            base.CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.E_OUTPUT, IMPluginLib.EParameterType.E_INT_ARRAY);
            base.CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING_ARRAY);
            // An empty default makes the macro choose the controls from each object's sub type
            // instead of from this list.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING_ARRAY).StringDefaultValue = "";
            base.CommandInfo.CreateParam(Resources.GetParamDescription(4), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING).StringDefaultValue = "Deviation";
            base.CommandInfo.CreateParam(Resources.GetParamDescription(5), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_INT).IntDefaultValue = 0;
        }
        
        /// <summary>
        /// Sums and counts grow by position. If two objects return X deviations 0.2 and 0.4, both
        /// marked valid, index 1 ends with sum 0.6 and count 2, and the final loop divides this to
        /// 0.3. A count of 1 leaves the single value as it is. Positions are matched by index, not
        /// by name, so objects with different control lists add different controls into the same
        /// slot.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // With no source objects, the selected object's name is used and debugActive is set,
            // which switches reading to a macro file; if the list is still empty, the macro ends
            // with an error. Circle, Sphere and Polygon use X, Y, Z, Radius. Rectangle and Slot
            // use X, Y, Z, an empty entry, Length, Width, and Ellipse uses the same with two
            // diameters. Point uses X, Y, Z, and Surface uses three surface point controls. Any
            // other sub type ends the macro. The single-object read skips the empty fourth entry,
            // so Length or Major Diameter stays at index 5.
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
#	<Name>MEASURE CONTROL VALUES SUMMARY GET</Name>
#	<Description>SYBETRO internal function, returns the control values of an object</Description>
#	<Arguments>
#       <Arg desc=""Values""  dir=""OUT"" type=""DBL_ARR"" />
#       <Arg desc=""ValuesCount"" dir=""OUT"" type=""INT_ARR"" />
#       <Arg desc=""Source object name"" dir=""IN"" type=""STRING_ARR"" />
#       <Arg desc=""Control names"" dir=""IN"" type=""STRING_ARR"" default_value=""""/>
#       <Arg desc=""Control type (Deviation/Nominal/Measured)"" dir=""IN"" type=""STRING""  default_value=""Deviation""/>
#       <Arg desc=""Only active controls"" dir=""IN"" type=""INT"" default_value=""0""/>
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 20.04.2020 XYZ: Initial version
#

# Arguments
DECLARE OUTvaluesSum $" + args[0].MsclVal.Name + @"
DECLARE OUTvaluesCounts $" + args[1].MsclVal.Name + @" 
DECLARE sourceObjects $" + args[2].MsclVal.Name + @"
DECLARE controlNames $" + args[3].MsclVal.Name + @"
DECLARE controlType $" + args[4].MsclVal.Name + @"
DECLARE onlyActiveControls $" + args[5].MsclVal.Name + @"
DECLARE debugActive

# Control configuration
DECLARE featureControlNamesXYZ { ""X"", ""Y"", ""Z"" }
DECLARE featureControlNamesR { ""X"", ""Y"", ""Z"", ""Radius""}
DECLARE featureControlNamesLW { ""X"", ""Y"", ""Z"", """", ""Length"", ""Width"" }
DECLARE ellipseControlNames { ""X"", ""Y"", ""Z"", """", ""Major Diameter"", ""Minor Diameter"" }
DECLARE cpControlNamesSrf { ""Surface Point X"", ""Surface Point Y"", ""Surface Point Z"" }

# Is there one source object?
IF NOT $sourceObjects
    TREEVIEW OBJECT PROPERTIES NAME GET ( sourceObjects )
    SET debugActive 1
ENDIF

IF NOT $controlType
    SET controlType ""Deviation""
ENDIF

# Is there a source object?
IF NOT $sourceObjects
    SYBETRO MESSAGE ERROR ( ""Please define at least one source object!"", ""Bitte geben Sie mindestens ein Quell-Objekt an!"" )
    MACRO END ( ""Error"" )    
ENDIF

DECLARE sourceObject
DECLARE sourceObjectType
DECLARE sourceObjectSubType
DECLARE i

#get deviation of source object
DECLARE requestedControls

SET i 1
WHILE $i <= SIZE ( sourceObjects )
    SET sourceObject $sourceObjects[$i]
    ++i
    
    # which controls should be checked?
    IF $controlNames
        # Argument is set
        SET requestedControls $controlNames
    ELSE
        # Defined by object Type
        TREEVIEW OBJECT PROPERTIES TYPES GET ( sourceObjectType, sourceObjectSubType, ,$sourceObject )
        IF $sourceObjectSubType == ""Surface""
            SET requestedControls $cpControlNamesSrf        
        ELSEIF $sourceObjectSubType == ""Circle""
            SET requestedControls $featureControlNamesR        
        ELSEIF $sourceObjectSubType == ""Sphere""    
            SET requestedControls $featureControlNamesR        
        ELSEIF $sourceObjectSubType == ""Rectangle""    
            SET requestedControls $featureControlNamesLW
        ELSEIF $sourceObjectSubType == ""Slot""    
            SET requestedControls $featureControlNamesLW
        ELSEIF $sourceObjectSubType == ""Point""    
            SET requestedControls $featureControlNamesXYZ        
        ELSEIF $sourceObjectSubType == ""Polygon""     
            SET requestedControls $featureControlNamesR        
        ELSEIF $sourceObjectSubType == ""Ellipse""     
            SET requestedControls $ellipseControlNames
        ELSE
            SYBETRO MESSAGE ERROR (""The source object ${sourceObject} is not supported."" ,""Das Quell-Objekt ${sourceObject} wird nicht unterstützt."")
            MACRO END ( ""Error"" )    
        ENDIF
    ENDIF
    
    #Get the values
    DECLARE valuesAct
    DECLARE valuesActOk
    IF $debugActive
        MACRO EXEC (""$0:h\MEASURE CONTROL VALUES GET.pwmacro"", valuesAct, valuesActOk, $sourceObject, $requestedControls, $controlType, $onlyActiveControls)
    ELSE
        SYBETRO MCR MEASURE CONTROL VALUES GET (valuesAct, valuesActOk, $sourceObject, $requestedControls, $controlType, $onlyActiveControls)
    ENDIF        
    
    #Sum them up
    DECLARE ctlIdx 1
    WHILE $ctlIdx <= SIZE ( requestedControls )
        
        IF $valuesActOk[$ctlIdx]
            IF $ctlIdx > SIZE ( OUTvaluesSum )
                SET OUTvaluesSum[$ctlIdx] 0.0
                SET OUTvaluesCounts[$ctlIdx] 0
            ENDIF
            SET OUTvaluesSum[$ctlIdx] EXPR ( $OUTvaluesSum[$ctlIdx] + $valuesAct[$ctlIdx])
            ++OUTvaluesCounts[$ctlIdx]
        ENDIF
        
        ++ctlIdx
    ENDWHILE
    
ENDWHILE

# If there is more than one value per Control, we takte the mid-value
SET i 1
WHILE $i <= SIZE ( OUTvaluesCounts )
    IF $OUTvaluesCounts[$i] > 1
        SET OUTvaluesSum[$i] EXPR ( $OUTvaluesSum[$i] / $OUTvaluesCounts[$i])
    ENDIF
    ++i
ENDWHILE

SET " + args[0].MsclVal.Name + @" $OUTvaluesSum 
SET " + args[1].MsclVal.Name + @" $OUTvaluesCounts 
";
            // Returns the built text as a custom engine command, the same way the single-object
            // command does.
            return MsclEngine.Command.Custom(_macroContent, false);

        }
    }
}
