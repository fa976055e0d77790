/*
 * Registers a macro command that reads a named custom piece property into the caller's output
 * variable, and substitutes a default when no property of that name exists. InitInternal declares
 * a name input, a value output and an optional default input. PrepareMacroContent fills the
 * caller's three variable names into the macro text and returns it as a custom command.
 */
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdPIECE_PROPERTIES_CUSTOM_GET_VALUE : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            // The "paramDescN" keys are read by index below, so their order matches the parameter
            // order.
            this.Resources = new CommandResources
            {
                {
                    CultureInfo.InvariantCulture, "desc",
                    "Get a piece property, return the default value if it doesn't exist"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc0",
                    "Name"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc1",
                    "Value"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc2",
                    "Default value"
                }
            };

            this.CommandInfo = new CComCmdInfo(@"SYBETRO MCR PIECE PROPERTIES CUSTOM GET_VALUE",
                this.Resources.Description);
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(0),
                IMPluginLib.EParameterDirection.EParameterDirection_In,
                IMPluginLib.EParameterType.EParameterType_String);
            // An output parameter: the macro writes the result back through the caller's variable
            // named by args[1].
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(1),
                IMPluginLib.EParameterDirection.EParameterDirection_Out,
                IMPluginLib.EParameterType.EParameterType_String);

            // The default is an empty string, so leaving out the third argument yields "" for a
            // missing property.
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(2),
                IMPluginLib.EParameterDirection.EParameterDirection_In,
                IMPluginLib.EParameterType.EParameterType_String).StringDefaultValue = "";
        }

        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {
            // The name is required: with interactivity and end-on-error turned on, an empty name
            // shows an error and ends the macro. The name is first looked up among all current
            // custom property names, so a missing name goes straight to the default branch. {1} is
            // inserted without a dollar sign, so SET assigns to the caller's variable itself. For
            // example, if "Shift" is absent and the default is "A", the caller's variable ends up
            // as "A".
            this._macroContent = string.Format(
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#     <Name>PIECE PROPERTIES CUSTOM GET_VALUE</Name>
#     <Description>Get a piece property, return the default value if it doesn't exist</Description>
#		<Arguments>
#     		<Arg desc=""Name"" dir=""IN"" type=""STRING""/>
#     		<Arg desc=""Value"" dir=""OUT"" type=""STRING""/>
#     		<Arg desc=""Default value"" dir=""IN"" type=""STRING""  default_value=""""/>
#	</Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE name ${0}
DECLARE valueOut ${1}
DECLARE defaultValue ${2}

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
    PIECE PROPERTIES CUSTOM GET ( , $name, valueOut )
    SET {1} $valueOut 
ELSE
    SET {1} $defaultValue 
ENDIF
",
                args[0].MsclVal.Name,
                args[1].MsclVal.Name,
                args[2].MsclVal.Name
            );

            return Command.Custom(this._macroContent, false);
        }
    }
}
