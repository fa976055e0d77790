/*
 * Registers a macro command that reads one kind of value (deviation, nominal or measured) for a
 * list of named controls on a single object. It returns two arrays aligned by position with the
 * input names. InitInternal declares the command name and its six parameters. PrepareMacroContent
 * builds the macro text at run time and splices in the caller's variable names, so the macro reads
 * its inputs from them and writes both result arrays back at the end. Controls that are not on the
 * object are added before reading and removed afterwards, unless only active controls are
 * requested, in which case they are skipped.
 */
using System;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// The <c>SYBETROParsedCmdMEASURE_CONTROL_VALUES_GET</c> class reads the deviation, nominal or
    /// measured values of controls on an object. Controls that are not active on the object
    /// are added for reading and removed again afterwards, unless only active controls are requested.
    /// <para/>This SYBETRO ComSdk command can be found in the MCR Catalog as
    /// <c>MEASURE CONTROL VALUES GET</c>.
    /// <para/>
    /// You can call this command using the following syntax: 
    /// <example> (LIB) </example>
    /// <code language="DNCS">
    /// using SyvoZo.COM_SDK.McrCommands;
    /// string[] controlNames = new string[]{"Curve Deviation Tolerance"};
    /// <br></br>
    /// var cmdRes = new SYBETROParsedCmdMEASURE_CONTROL_VALUES_GET().Run(
    ///    out double[] resultValues,
    ///    out int[] resultValuesValid, 
    ///    "Some CAD Surface Name",
    ///    controlNames,
    ///    "Deviation"
    /// );
    /// </code>
    /// <para/>
    /// <c>THIS IS A SCIL MACRO-BWMEASURE CONTROL VALUES GET</c><para/>
    /// <para/>
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CONTROL_VALUES_GET : BuildtimeCommand
    {
        /// <summary>
        /// Sets up the descriptions and the parameter list; the order of the CreateParam calls
        /// fixes the argument indices that PrepareMacroContent reads as args[0] to args[5], and it
        /// matches the Arg list in the macro header.
        /// </summary>
        protected override void InitInternal()
        {
            var resources = new MsclEngine.COM.CommandResources();

            // Only invariant-culture texts are registered, and the keys paramDesc0 to paramDesc5
            // line up with the indices passed to GetParamDescription below.
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "desc", "Read Controls with activation and deactivation");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc0", "values");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc1", "valuesOK");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc2", "Object name");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc3", "Control names");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc4", "Control type (Deviation/Nominal/Measured)");
            resources.Add(System.Globalization.CultureInfo.InvariantCulture, "paramDesc5", "Only active controls");
            base.Resources = resources;
            
            // The summary command further down calls this command by this exact name when it is
            // not in debug mode, so renaming it here breaks that call.
            base.CommandInfo = new MsclEngine.COM.CComCmdInfo("SYBETRO MCR MEASURE CONTROL VALUES GET", Resources.Description);
            // The two outputs come first: a real array of read values, and an int array whose
            // entry is 1 where the value at the same position was read without error.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(0), IMPluginLib.EParameterDirection.E_OUTPUT, IMPluginLib.EParameterType.E_REAL_ARRAY);
            base.CommandInfo.CreateParam(Resources.GetParamDescription(1), IMPluginLib.EParameterDirection.E_OUTPUT, IMPluginLib.EParameterType.E_INT_ARRAY);
            base.CommandInfo.CreateParam(Resources.GetParamDescription(2), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING);
            base.CommandInfo.CreateParam(Resources.GetParamDescription(3), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING_ARRAY);
            // The macro also falls back to Deviation when this value arrives empty; any text other
            // than Deviation, Nominal or Measured ends the macro with an error.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(4), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_STRING).StringDefaultValue = "Deviation";
            // Zero means controls missing from the object are added for the read; any non-zero
            // value makes the macro skip them and leave their slots in both outputs unset.
            base.CommandInfo.CreateParam(Resources.GetParamDescription(5), IMPluginLib.EParameterDirection.E_INPUT, IMPluginLib.EParameterType.E_INT).IntDefaultValue = 0;
        }
        
        /// <summary>
        /// Each DECLARE line copies the value of the caller's variable, named by
        /// args[i].MsclVal.Name, into a local. The closing SET lines copy the local result arrays
        /// back into the caller's two output variables. For this reason the argument indices must
        /// stay in step with InitInternal.
        /// </summary>
        protected override MsclEngine.Command PrepareMacroContent(IList<MsclEngine.COM.MsclArg> args)
        {
            // An empty object name falls back to the selected object's name, and an empty name
            // list ends the macro with an error. The loop uses 1-based indices and skips empty
            // names, so each result lands at the index of its name. Example: names {A, B} with
            // only A on the object and onlyActiveControls 0: A is read directly, while B is added
            // as a Dimensional control, read and then removed. outValuesOk[i] becomes 1 only when
            // the error status after the read is No Error.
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
#	<Name>MEASURE CONTROL VALUES GET</Name>
#	<Description>Read Controls with activation and deactivation</Description>
#	<Arguments>
#       <Arg desc=""values"" dir=""OUT"" type=""DBL_ARR"" />
#       <Arg desc=""valuesOK"" dir=""OUT"" type=""INT_ARR"" />
#       <Arg desc=""Object name"" dir=""IN"" type=""STRING""/>
#       <Arg desc=""Control names"" dir=""IN"" type=""STRING_ARR"" />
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
DECLARE outValues $" + args[0].MsclVal.Name + @"
DECLARE outValuesOk $" + args[1].MsclVal.Name + @"
DECLARE objectName $" + args[2].MsclVal.Name + @"
DECLARE controlNames $" + args[3].MsclVal.Name + @"
DECLARE controlType $" + args[4].MsclVal.Name + @"
DECLARE onlyActiveControls $" + args[5].MsclVal.Name + @"

# Is there one source object?
IF NOT $objectName
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
ENDIF

# Is there one control?
IF NOT $controlNames
    SYBETRO MESSAGE ERROR ( ""Please define at least one control name!"", ""Bitte geben Sie mindestens ein Control an!"" )
    MACRO END ( ""Error"" )    
ENDIF

IF NOT $controlType
    SET controlType ""Deviation""
ENDIF

DECLARE OriginalActiveControlNames
DECLARE activeControl
DECLARE i

MEASURE CONTROL NAME ALL GET ( OriginalActiveControlNames, $objectName )

#Get the deviations
DECLARE errStatus
DECLARE ctlIdx 1
DECLARE readControl
WHILE $ctlIdx <= SIZE ( controlNames )
    
    IF $controlNames[$ctlIdx]
        SYBETRO STRING FIND IN_ARRAY ( activeControl, $OriginalActiveControlNames, $controlNames[$ctlIdx] )
        
        IF $activeControl == -1
            IF NOT $onlyActiveControls
                MEASURE CONTROL ADD ( ""Dimensional"", $controlNames[$ctlIdx], , $objectName )
                SET readControl 1
            ELSE
                SET readControl 0
            ENDIF
        ELSE
            SET readControl 1
        ENDIF
        
        # Get value
        IF $readControl
            IF $controlType == ""Deviation""
                MEASURE CONTROL DEVIATION GET ( $controlNames[$ctlIdx], outValues[$ctlIdx], $objectName )
                MACRO GET_ERROR_STATUS ( errStatus )
            ELSEIF $controlType == ""Nominal""
                MEASURE CONTROL NOMINAL GET ( $controlNames[$ctlIdx], outValues[$ctlIdx], $objectName )
                MACRO GET_ERROR_STATUS ( errStatus )
            ELSEIF $controlType == ""Measured""
                MEASURE CONTROL MEASURED GET ( $controlNames[$ctlIdx], outValues[$ctlIdx], $objectName )
                MACRO GET_ERROR_STATUS ( errStatus )
            ELSE
                SYBETRO MESSAGE ERROR ( ""Invalid control type: ${controlType}"")
                MACRO END ( ""Error"" )
            ENDIF
            
            IF $errStatus == ""No Error""
                SET outValuesOk[$ctlIdx] 1
            ENDIF
        ENDIF
        
        IF NOT $onlyActiveControls
            IF $activeControl == -1
                MEASURE CONTROL REMOVE ( $controlNames[$ctlIdx], $objectName )
            ENDIF
        ENDIF
    ENDIF
    
    ++ctlIdx
ENDWHILE


SET " + args[0].MsclVal.Name + @" $outValues 
SET " + args[1].MsclVal.Name + @" $outValuesOk 
";
            // Returns the built text wrapped as a custom engine command; the text also stays in
            // _macroContent.
            return MsclEngine.Command.Custom(_macroContent, false);

        }
    }
}
