/*
 * Registers a macro command that writes a custom piece property, adding the property first when
 * the name is new. InitInternal declares two string inputs, the name and the value.
 * PrepareMacroContent places the caller's variable names into the macro text and returns it as a
 * custom command.
 */
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdPIECE_PROPERTIES_CUSTOM_SET_VALUE : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            this.Resources = new CommandResources
            {
                {
                    CultureInfo.InvariantCulture, "desc",
                    "Set a piece property and create it if required"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc0",
                    "Name"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc1",
                    "Value"
                }
            };

            // The registered name is the macro header's <Name> with the SYBETRO MCR prefix.
            this.CommandInfo = new CComCmdInfo(@"SYBETRO MCR PIECE PROPERTIES CUSTOM SET_VALUE",
                this.Resources.Description);
            // Both parameters are plain string inputs; args[0] is the property name and args[1]
            // the value.
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(0),
                IMPluginLib.EParameterDirection.EParameterDirection_In,
                IMPluginLib.EParameterType.EParameterType_String);
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(1),
                IMPluginLib.EParameterDirection.EParameterDirection_In,
                IMPluginLib.EParameterType.EParameterType_String);
        }

        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {
            // With interactivity and end-on-error turned on, an empty name shows an error and ends
            // the macro. The name is then looked up among all existing custom property names. A
            // match updates that property through PIECE PROPERTIES CUSTOM; otherwise PIECE
            // PROPERTIES CUSTOM ADD creates it with the given value.
            this._macroContent = string.Format(
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>PIECE PROPERTIES CUSTOM SET_VALUE</Name>
#     <Description>Set a piece property and create it if required</Description>
#		<Arguments>
#     		<Arg desc=""Name"" dir=""IN"" type=""STRING""/>
#     		<Arg desc=""Value"" dir=""IN"" type=""STRING""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE name ${0}
DECLARE value ${1}

# Show errors and dialogs to user and end in case of an error
MACRO INTERACTIVITY ( ""On"" )
MACRO END_ON_ERROR ( ""On"" )

# Check the input parameters
IF $name
ELSE
    SYBETRO MESSAGE ERROR ( ""Name could not be empty"")
    MACRO END ( ""Error"" )
ENDIF

DECLARE existingNames
PIECE PROPERTIES CUSTOM NAME ALL GET ( , existingNames )

DECLARE nameExist
SYBETRO STRING EXISTS IN_ARRAY ( nameExist, $existingNames, $name )
IF $nameExist
    PIECE PROPERTIES CUSTOM ( , $name, $value )
ELSE
    PIECE PROPERTIES CUSTOM ADD ( , $name, $value )
ENDIF
",
                args[0].MsclVal.Name,
                args[1].MsclVal.Name
            );

            return Command.Custom(this._macroContent, false);
        }
    }
}
