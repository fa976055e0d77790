/*
 * Registers a macro command that records a measurement of one comparison point from a supplied
 * point rather than from a physical probe contact. InitInternal declares the object name, probe
 * diameter and XYZ point as inputs with English and German texts. PrepareMacroContent splices the
 * runtime argument names into a macro, which it returns as an untracked custom command. The macro
 * reads the point's probing direction (surface normal or edge vector) and its measurement method
 * according to its subtype, and stops with an error for any subtype other than surface, trimmed
 * edge or hemmed edge. It then switches offline simulation to interactively acquired data if
 * needed, mutes point audio, overrides the stylus with a virtual one of the given diameter, starts
 * probing the object and adds the given point along the read vector. Afterwards it ends the
 * virtual stylus, restores the audio setting, writes back the measurement method and resets the
 * simulation mode it changed.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// <para>
    /// Class factory to create an instance of the command <c>SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_VIRTUAL_STYLUS</c>.
    /// </para>
    /// <para>
    /// Please override the initialization method <c>InitInternal</c> to configure your command as described at
    /// <see href="https://polyworks-customer-support.zendesk.com/hc/en-us/articles/6032185952917">Creating a Plugin Behavior Description</see>
    /// and <see href="https://polyworks-customer-support.zendesk.com/hc/en-us/articles/6032221296405">Defining Commands for a Plugin</see>.
    /// </para>
    /// </summary>
    public class SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_VIRTUAL_STYLUS : BuildtimeCommand
    {
        /// <summary>
        /// Initializes the command upon first use.<br/>
        /// Override this method to configure the command's info.
        /// </summary>
        protected override void InitInternal()
        {
            // The paramDesc indexes match the GetParamDescription calls and the parameter
            // positions below, and every English key here also gets a German entry further down.
            Resources = new CommandResources {
                { "desc", "Measure Comparision Points relativ to another CP or Feature" },
                { "paramDesc0", "Object Name"},
                { "paramDesc1", "Probe diameter"},
                { "paramDesc2", "Probe point XYZ"},

            };

            // One culture instance serves all four German entries. These texts are repeated as
            // desc_de and Description_de in the macro header, so changes must be made in both
            // places.
            var deCulture = new System.Globalization.CultureInfo("de");
            Resources.Add(deCulture, "desc", "Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt oder Feature gemessen");
            Resources.Add(deCulture, "paramDesc0", "Objekt Name");
            Resources.Add(deCulture, "paramDesc1", "Tasterdurchmesser");
            Resources.Add(deCulture, "paramDesc2", "Tastpunkt XYZ");

            // The command is registered under this name, with the description resolved from the
            // resources; no menu location is set here.
            CommandInfo = new CComCmdInfo("SYBETRO MCR MEASURE CNC COMPARISON_POINT VIRTUAL_STYLUS", Resources.Description);
            // args[0] becomes objectName. The macro compares its argument count $# with 2 and,
            // below that, replaces the name with one read from the tree view's object properties,
            // so it can be started with fewer arguments.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIN, EParameterType.eptSTRING );
            // args[1] is the diameter given to the virtual stylus override, which lasts only from
            // OVERRIDE_WITH_VIRTUAL_STYLUS BEGIN to END around the single injected point.
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdIN, EParameterType.eptDBL);
			// args[2] is read 1-based as probePoint[1] to [3], so it needs at least three values,
			// X, Y and Z, in the active coordinate system; for example {10, 20, 5} with a read
			// vector (0, 0, 1) adds one point at (10, 20, 5) carrying that vector.
			CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.epdIN, EParameterType.eptDBL_ARR);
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
#	<Name>MEASURE CNC COMPARISON_POINT VIRTUAL_STYLUS</Name>
#	<Description>Measure Comparision Points relativ to another CP or Feature</Description>
#	<Description_de>Der Vergleichspunkt wird relativ zu einem anderen Vergleichspunkt oder Feature gemessen</Description_de>
#	<Arguments>
#       <Arg desc=""Object Name"" desc_de=""Objekt Name"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Probe diameter"" desc_de=""Tasterdurchmesser"" dir=""IN"" type=""DBL"" />
#       <Arg desc=""Probe point XYZ"" desc_de=""Tastpunkt XYZ"" dir=""IN"" type=""DBL_ARR"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE numberOfArguments $#
DECLARE objectName ${args[0].MsclVal.Name}
DECLARE probeDiameter ${args[1].MsclVal.Name}
DECLARE probePoint ${args[2].MsclVal.Name}

# The following lines are only for debuging #####
If $numberOfArguments < 2
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
ENDIF
#################################################

# End in case of an error
MACRO END_ON_ERROR ( ""On"" )
MACRO INTERACTIVITY ( ""On"" )

#Get the probing vector from the object    
DECLARE objectSubType
TREEVIEW OBJECT PROPERTIES TYPES GET ( , objectSubType, ,$objectName )

DECLARE probeVector
DECLARE MeasMethod
IF $objectSubType == ""Surface""  
    TREEVIEW COMPARISON_POINT PROPERTIES SURFACE_NORMAL GET ( probeVector[1], probeVector[2], probeVector[3], $objectName )
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod, $objectName )
ELSEIF $objectSubType == ""Trimmed Edge""  
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES EDGE_VECTOR GET ( probeVector[1], probeVector[2], probeVector[3], $objectName )
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod, $objectName )
ELSEIF $objectSubType == ""Hemmed Edge""  
    TREEVIEW COMPARISON_POINT HEM PROPERTIES EDGE_VECTOR GET ( probeVector[1], probeVector[2], probeVector[3], $objectName )
    TREEVIEW COMPARISON_POINT HEM PROPERTIES MEASUREMENT_METHOD GET ( MeasMethod, $objectName )
ELSE
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object measurement script is not valid for ${{objectSubType}}! Please validate the properties"", ""Die ausgewählte Messmethode ist nicht für Objekte vom Typ '${{objectSubType}}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )    
ENDIF

#change the simluation mode if required
DECLARE simulation
DECLARE simulationMode
DECLARE switchBackSimulationMode 0
MEASURE OFFLINE_SIMULATION GET ( simulation )
IF $simulation == ""On""
    MEASURE OFFLINE_SIMULATION OPTIONS CNC_CMM_AND_POLYWORKS_VIRTUAL_PROBE MANUAL_SCANNING_AND_PROBING GET ( simulationMode )
    IF $simulationMode != ""Interactively Acquired Data""
        MEASURE OFFLINE_SIMULATION OPTIONS CNC_CMM_AND_POLYWORKS_VIRTUAL_PROBE MANUAL_SCANNING_AND_PROBING ( ""Interactively Acquired Data"" )
        SET switchBackSimulationMode 1
    ENDIF
ENDIF

#get the audiosettings for manual probing
DECLARE ProbeSound
PROBE DEVICE AUDIO_FEEDBACK POINT_ACQUISITION GET ( ProbeSound )
#switch sound off
PROBE DEVICE AUDIO_FEEDBACK POINT_ACQUISITION (""Off"")
#start injecting the fake point, the measured value is taken from the temp point.
MACRO INTERACTIVE_MODE SCRIPTED_MODE BEGIN
#Change the virtual diameter
PROBE DEVICE TOOL OVERRIDE_WITH_VIRTUAL_STYLUS BEGIN ( $probeDiameter )
MEASURE COMPARISON_POINT PROBE2 (""Specific"", $objectName)

#inject the fake point
PROBE ACQUISITION_SESSION POINT ADD ( $probePoint[1], $probePoint[2], $probePoint[3], $probeVector[1], $probeVector[2], $probeVector[3], ""Active Coordinate System"")

#end the probing and reutrn to the old settings
MACRO INTERACTIVE_MODE SCRIPTED_MODE END
#end virtual stylus
PROBE DEVICE TOOL OVERRIDE_WITH_VIRTUAL_STYLUS END
#Switch sound on again
PROBE DEVICE AUDIO_FEEDBACK POINT_ACQUISITION ($ProbeSound)

#switch back the measurement method
IF $objectSubType == ""Surface""  
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD ( $MeasMethod, $objectName)
ELSEIF $objectSubType == ""Trimmed Edge""  
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD ( $MeasMethod, $objectName)
ELSEIF $objectSubType == ""Hemmed Edge""  
    TREEVIEW COMPARISON_POINT HEM PROPERTIES MEASUREMENT_METHOD ( $MeasMethod, $objectName)
ELSE
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object measurement script is not valid for ${{objectSubType}}! Please validate the properties"", ""Die ausgewählte Messmethode ist nicht für Objekte vom Typ '${{objectSubType}}' zulässig! Bitte überprüfen Sie die Objekteigenschaften."")
    MACRO END ( ""Error"" )    
ENDIF

#Switch back the simluation mode
IF $switchBackSimulationMode
    MEASURE OFFLINE_SIMULATION OPTIONS CNC_CMM_AND_POLYWORKS_VIRTUAL_PROBE MANUAL_SCANNING_AND_PROBING ( $simulationMode )
ENDIF
";

            // Finally tell with false if the macro has to be tracked (for record or replay) or not.
            return Command.Custom(_macroContent, trackExecution: false);
        }
	}
}
