/*
 * Registers a test command that takes one string-array input, defaulting to an empty string, and
 * is flagged as a sequence. Its generated macro only echoes a start message. InitInternal sets up
 * the resources and the command info. PrepareMacroContent ignores args and returns fixed text.
 * ShouldLoad ties loading to the regression-test flag.
 */
using System.Collections.Generic;
using System.Globalization;
using SYBETRO.PW;
using SyvoZo;
using SYBETRO.Tools;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmd_BuildTimeTestSequenceMacro : BuildtimeCommand
    {
        protected override void InitInternal() {

            Resources = new CommandResources {
                {
                    CultureInfo.InvariantCulture, "desc", "\u00DF\u00F6\u00E4\u00FC"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc0", "string list"
                }
            };

            CommandInfo = new CComCmdInfo("SYBETRO MCR BUILDTIME SEQUENCE TEST", Resources.Description);
            CommandInfo.CreateParam( Resources.GetParamDescription(0), EParameterDirection.EPD_IN, EParameterType.EPT_STR_ARR)
                .StringDefaultValue = "";

            // The macro header below repeats this flag as IsSequence="true", so changing one side
            // without the other leaves them disagreeing.
            CommandInfo.IsSequence = true;

        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {

            _macroContent = @"

# <MsclCommandInfo IsSequence=""true"">
#	<Name>BUILDTIME SEQUENCE TEST</Name>
#	<Description>ßöäü</Description>
#	<Arguments>
#		<Arg desc=""string list"" dir=""IN"" type=""STR_ARR"" default_value="""" />
#	</Arguments>
# </MsclCommandInfo>

MACRO ECHO ( ""Sequence macro started"")";


            return Command.Custom(_macroContent, false);
        }

        /// <summary>
        /// Set once per instance from the regression-test flag, so the command loads only while
        /// that mode is on.
        /// </summary>
        public override bool ShouldLoad { get; protected set; } = (bool)CPolyWorksBase.EnableRegTestMode;
    }
}
