using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// <para>
    /// Class factory to create an instance of the command <c>SYBETROParsedCmdALIGN_DATA_ALIGNMENT_ACTIVE_INDEX_GET</c>.
    /// </para>
    /// <para>
    /// Please override the initialization method <c>InitInternal</c> to configure your command as described at
    /// <see href="https://polyworks-customer-support.zendesk.com/hc/en-us/articles/6032185952917">Creating a Plugin Behavior Description</see>
    /// and <see href="https://polyworks-customer-support.zendesk.com/hc/en-us/articles/6032221296405">Defining Commands for a Plugin</see>.
    /// </para>
    /// </summary>
    public class SYBETROParsedCmdALIGN_DATA_ALIGNMENT_ACTIVE_INDEX_GET : BuildtimeCommand
    {
        /// <summary>
        /// Initializes the command upon first use.<br/>
        /// Override this method to configure the command's info.
        /// </summary>
        protected override void InitInternal()
        {
            // The keys "paramDesc0" and "paramDesc1" are read back by GetParamDescription(0) and
            // (1) below, so a renamed key leaves that parameter without its description.
            Resources = new CommandResources {
                { "desc", "Returns the index of the active data alignment" },
                { "paramDesc0", "Data alignment group index number "},
                { "paramDesc1", "Active data alignment index"}, 

            };

            // This command name is the identifier scripts call. Changing it breaks every macro
            // that already uses the command.
            CommandInfo = new CComCmdInfo("SYBETRO MCR ALIGN DATA_ALIGNMENT ACTIVE INDEX GET", Resources.Description);
            // Parameters bind by position. The macro reads args[0] as the group index, so adding
            // or reordering parameters here shifts every reference in PrepareMacroContent.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.epdIN, EParameterType.eptINT);
			// This is an OUT parameter. The macro writes the found index back through SET on
			// args[1]'s variable name, so the direction must stay epdOUT for the caller to see the
			// value.
			CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.epdOUT, EParameterType.eptINT);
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
#	<Name>ALIGN DATA_ALIGNMENT ACTIVE INDEX GET</Name>
#	<Description>Returns the index of the active data alignment</Description>
#	<Arguments>
#           <Arg desc=""Data alignment group index number "" dir=""IN"" type=""INT"" />
#           <Arg desc=""Active data alignment index"" dir=""OUT"" type=""INT"" />
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE AlignmentGroupIndex ${args[0].MsclVal.Name}
DECLARE outActiveAlignmentIndex ${args[1].MsclVal.Name}

MACRO END_ON_ERROR ( ""On"" )

IF $AlignmentGroupIndex >= 1
    # Alignment group is specified by argument
ELSE
    SYBETRO MESSAGE ERROR ( ""Please define the parameter 'Alignment group index'!"" )
    MACRO END ( ""Error"" )
ENDIF

# Read the Alignment Name
DECLARE AlignmentGroupName
TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( $AlignmentGroupIndex, AlignmentGroupName )

# Get the active Alignment
DECLARE activeAlignment
ALIGN DATA_ALIGNMENT ACTIVE GET ( $AlignmentGroupName, activeAlignment )

# Get all Alignment names
DECLARE allAlignmentNames
TREEVIEW DATA_ALIGNMENT NAME ALL GET ( $AlignmentGroupIndex, allAlignmentNames )

# Find the Index of the active Alignment
SYBETRO STRING FIND IN_ARRAY ( outActiveAlignmentIndex, $allAlignmentNames, $activeAlignment )

# Return the index
SET {args[1].MsclVal.Name} $outActiveAlignmentIndex 
";

            // Finally tell with false if the macro has to be tracked (for record or replay) or not.
            return Command.Custom(_macroContent, trackExecution: false);
        }
	}
}
