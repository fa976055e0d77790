/*
 * Registers a macro command that returns the measurement object names of chosen steps in a
 * sequence. InitInternal declares one string-array output followed by four inputs.
 * PrepareMacroContent builds the macro script by splicing in the caller's variable names for those
 * same arguments by index, so the parameter order in both methods must stay aligned.
 */
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
	public class SYBETROParsedCmdSEQUENCE_STEP_MEASUREMENT_OBJECT_NAMES_GET : BuildtimeCommand
	{
		protected override void InitInternal()
		{
			Resources = new CommandResources
			{
				{ CultureInfo.InvariantCulture, "desc", "Returns the Object Names of the steps in the sequence" },
				{ CultureInfo.InvariantCulture, "paramDesc0", "Object Names" },
				{ CultureInfo.InvariantCulture, "paramDesc1", "Sequence Name, Default: active sequence" },
				{ CultureInfo.InvariantCulture, "paramDesc2", "Sequence Step indices, Default: Use already selected steps" },
				{ CultureInfo.InvariantCulture, "paramDesc3", "Sequence Start Step indices, alternative to inidices" },
				{ CultureInfo.InvariantCulture, "paramDesc4", "Sequence End Step indices, only used when start index > 0; Default: STEP COUNT" },
			};
			CommandInfo = new CComCmdInfo("SYBETRO MCR SEQUENCE STEP MEASUREMENT_OBJECT NAMES GET", Resources.Description);
			// Parameter 0 is the output; PrepareMacroContent writes the result into the variable
			// named by args[0] with the script's final SET.
			CommandInfo.CreateParam(Resources.GetParamDescription(0), 
				EParameterDirection.epOutput, EParameterType.eptStrArray);
			CommandInfo.CreateParam(Resources.GetParamDescription(1), 
				EParameterDirection.epInput, EParameterType.eptString).StringDefaultValue = "";
			// An index array defaulting to 0 lets the script treat it as unset, so it falls back
			// to the generated range or to the currently selected steps.
			CommandInfo.CreateParam(Resources.GetParamDescription(2), 
				EParameterDirection.epInput, EParameterType.eptIntArray).IntDefaultValue = 0;
            CommandInfo.CreateParam(Resources.GetParamDescription(3), 
				EParameterDirection.epInput, EParameterType.eptInt).IntDefaultValue = 0;
            // An end index of 0 makes the script substitute the sequence's step count, and the end
            // index is only read when the start index is nonzero.
            CommandInfo.CreateParam(Resources.GetParamDescription(4),
                EParameterDirection.epInput, EParameterType.eptInt).IntDefaultValue = 0;
        }

		protected override Command PrepareMacroContent(IList<MsclArg> args)
		{
			// Each input is bound by writing $ and the caller's variable name into a DECLARE line,
			// so the script reads the caller's current value. An empty sequence name resolves to
			// the active sequence. A nonzero start index overwrites selectedIdxs from slot 1 with
			// a consecutive range; for example, start 3 and end 5 give 3, 4, 5. Only steps of type
			// Measurement Object contribute, and objCount keeps the output compact: if only steps
			// 4 and 5 match, they fill output slots 1 and 2.
			_macroContent = 
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>SEQUENCE STEP MEASUREMENT_OBJECT NAMES GET</Name>
#     <Description>Returns the Object Names of the steps in the sequence</Description>
#		<Arguments>
#     		<Arg desc=""Object Names"" dir=""OUT"" type=""STRING_ARR""/>
#     		<Arg desc=""Sequence Name, Default: active sequence"" dir=""IN"" type=""STRING"" default_value=""""/>
#     		<Arg desc=""Sequence Step indices, Default: Use already selected steps"" dir=""IN"" type=""INT_ARR"" default_value=""0""/>
#     		<Arg desc=""Sequence Start Step indices, alternative to inidices"" dir=""IN"" type=""INT"" default_value=""0""/>
#     		<Arg desc=""Sequence End Step indices, only used when start index > 0; Default: STEP COUNT"" dir=""IN"" type=""INT"" default_value=""0""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

DECLARE outObjectNames
DECLARE sequenceName $" + args[1].MsclVal.Name + @"
DECLARE selectedIdxs $" + args[2].MsclVal.Name + @"
DECLARE startIdx $" + args[3].MsclVal.Name + @"
DECLARE endIdx $" + args[4].MsclVal.Name + @"

IF $sequenceName
ELSE
    SEQUENCE ACTIVE GET ( sequenceName )
ENDIF

IF $startIdx
    # If start index is configured we will generate the indices
    IF $endIdx
    ELSE
        SEQUENCE STEP COUNT GET ( $sequenceName, endIdx )
    ENDIF
    DECLARE i $startIdx
    DECLARE j 1
    WHILE $i <= $endIdx
        SET selectedIdxs[$j] $i
        ++i
        ++j
    ENDWHILE
ENDIF    

IF $selectedIdxs
ELSE
    SEQUENCE STEP INDEX SELECTED GET ( selectedIdxs )
ENDIF

DECLARE objCount 0
DECLARE stepType
DECLARE objName
DECLARE i
WHILE $i < SIZE ( selectedIdxs )
    ++i
    SEQUENCE STEP TYPE GET ($sequenceName , $selectedIdxs[$i] , stepType)
    IF $stepType == ""Measurement Object""
        ++objCount
        SEQUENCE STEP MEASUREMENT_OBJECT GET ( $sequenceName, $selectedIdxs[$i], objName )
        SET outObjectNames[$objCount] $objName
    ENDIF    
ENDWHILE

SET " + args[0].MsclVal.Name + @" $outObjectNames ";
            return Command.Custom(_macroContent, false);
		}
	}
}
