/*
 * Registers a build-time macro command that returns the measurement method of a named tree-view
 * object, building its script per call from the caller's variable names. The script copies both
 * arguments into locals and falls back to the selected object's name when the name is empty. It
 * picks the query by object type or subtype: qualitative custom measurements yield "Manual", and
 * any unlisted kind shows an error and ends with "Error". The last line writes the result into the
 * caller's OUT variable.
 */
using System.Globalization;
using IMPluginLib;
using System.Collections.Generic;
using MsclEngine;
using MsclEngine.COM;
using System;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdTREEVIEW_OBJECT_PROPERTIES_MEASUREMENT_METHOD_GET : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new CommandResources
            {
		        { CultureInfo.InvariantCulture, "desc", "Get the Measurement method from Features and CPs" },
            	{ CultureInfo.InvariantCulture, "paramDesc0", "Measurement method" },
            	{ CultureInfo.InvariantCulture, "paramDesc1", "Object Name" },
            };
			 CommandInfo = new CComCmdInfo("SYBETRO MCR TREEVIEW OBJECT PROPERTIES MEASUREMENT_METHOD GET", Resources.Description);
			 // Parameter order matters: slot 0 is the OUT method and slot 1 the IN name, matching
			 // args[0] and args[1] in PrepareMacroContent.
			 CommandInfo.CreateParam( Resources.GetParamDescription(0), EParameterDirection.OUT, EParameterType.STRING );
			 CommandInfo.CreateParam( Resources.GetParamDescription(1), EParameterDirection.IN, EParameterType.STRING );
        }

        /// <summary>
        /// Indexes args[0] and args[1], so at least two arguments are expected. The OUT variable's
        /// name is spliced in twice: once to read its value and once for the final SET.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // outMethod starts with the caller's current value and is replaced only by the
            // matching branch. A Feature is matched by type before any subtype is checked.
            _macroContent =
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>TREEVIEW OBJECT PROPERTIES MEASUREMENT_METHOD GET</Name>
#	<Description>Get the Measurement method from Features and CPs</Description>
#	<Arguments>
#       <Arg desc=""Measurement method"" dir=""OUT"" type=""STRING"" />
#       <Arg desc=""Object Name"" dir=""IN"" type=""STRING"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################

# Arguments
DECLARE numberOfArguments $#
DECLARE outMethod $" + args[0].MsclVal.Name + @"
DECLARE objectName $" + args[1].MsclVal.Name + @"

# End in case of an error
MACRO END_ON_ERROR ( ""On"" )
MACRO INTERACTIVITY ( ""On"" )

IF NOT $objectName
    TREEVIEW OBJECT PROPERTIES NAME GET ( objectName )
ENDIF


DECLARE objectType
DECLARE objectSubType
TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType, objectSubType, ,$objectName )

IF $objectType == ""Feature""  
    TREEVIEW FEATURE PROPERTIES MEASUREMENT_METHOD GET ( outMethod, $objectName )
ELSEIF $objectSubType == ""Surface""  
    TREEVIEW COMPARISON_POINT SURFACE PROPERTIES MEASUREMENT_METHOD GET ( outMethod, $objectName )
ELSEIF $objectSubType == ""Trimmed Edge""  
    TREEVIEW COMPARISON_POINT TRIM PROPERTIES MEASUREMENT_METHOD GET ( outMethod, $objectName )
ELSEIF $objectSubType == ""Hemmed Edge""  
    TREEVIEW COMPARISON_POINT HEM PROPERTIES MEASUREMENT_METHOD GET ( outMethod, $objectName )
ELSEIF $objectSubType == ""Numerical""
    TREEVIEW CUSTOM_MEASUREMENT NUMERICAL PROPERTIES MEASUREMENT_METHOD GET ( outMethod, $objectName )
ELSEIF $objectSubType == ""Qualitative""
    SET outMethod ""Manual""
ELSE
    SYBETRO MESSAGE OBJECT ERROR ( $objectName, ""The selected object is not supported! Please contact your SYBETRO++ Support"", ""Die ausgewählte Messmethode ist nicht zulässig! Bitte kontaktieren Sie ihren SYBETRO++ Support."")
    MACRO END ( ""Error"" )    
ENDIF

SET " + args[0].MsclVal.Name + @" $outMethod ";
            return Command.Custom(_macroContent, false);
        }
    }
}
