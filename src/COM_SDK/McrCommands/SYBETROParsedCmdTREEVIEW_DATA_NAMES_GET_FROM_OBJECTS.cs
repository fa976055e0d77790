using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using System.Collections.Generic;
using System.Globalization;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdTREEVIEW_DATA_NAMES_GET_FROM_OBJECTS : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            Resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "SYBETRO internal function, returns the dataobject that contains the data of the defined objects" },
                { CultureInfo.InvariantCulture, "paramDesc0",  "object names" },
                { CultureInfo.InvariantCulture, "paramDesc1",  "Data objects" },
                { new CultureInfo("de"), "paramDesc0",  "Objektnamen" },
                { new CultureInfo("de"), "paramDesc1",  "Datenobjekte" },
            };

            CommandInfo = new CComCmdInfo("SYBETRO MCR TREEVIEW DATA NAMES GET_FROM_OBJECT", Resources.Description);
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.ParamIn, EParameterType.String);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.ParamOut, EParameterType.StringArr);
        }

        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            _macroContent = @"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>TREEVIEW DATA NAMES GET_FROM_OBJECT</Name>
#	<Description>SYBETRO internal function, returns the dataobject that contains the data of the defined objects</Description>
#	<Arguments>
#       <Arg desc=""object names"" desc_de=""Objektnamen"" dir=""IN"" type=""STRING"" />
#       <Arg desc=""Data objects"" desc_de=""Datenobjekte"" dir=""OUT"" type=""STRING_ARR"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################
#
# Change History
# 17.04.2020 ABC: Initial version
#

# Arguments
DECLARE objectName $" + args[0].MsclVal.Name +
@"
DECLARE dataNames

# if object has measure element defined numerically, then those lines will return first data object which is not proper in this case
#TREEVIEW DATA NAME ALL GET ( dataNames )
#IF $dataNames AND SIZE ( dataNames ) == 1
#SET " + args[1].MsclVal.Name + @" $dataNames[1] 
#MACRO END ( ""No Error"" )
#ENDIF

TREEVIEW OBJECT SELECT PUSH
TREEVIEW OBJECT SELECT NONE

DECLARE objectType
TREEVIEW OBJECT SELECT ( $objectName )
TREEVIEW OBJECT PROPERTIES TYPES GET ( objectType[1], objectType[2] )
DECLARE isMeasured
TREEVIEW OBJECT PROPERTIES MEASURED GET ( isMeasured )

IF $isMeasured == ""On""
    IF $objectType[1] == ""Feature""
        TREEVIEW OBJECT SELECT SOURCE_FROM_SELECTED_OBJECTS
        TREEVIEW OBJECT SELECT SOURCE_FROM_SELECTED_OBJECTS
        TREEVIEW PRIMITIVE SELECT FROM_SELECTED_FEATURES MEASURED 
        TREEVIEW DATA SELECT FROM_TRANSFORMATION_GROUPS ( )
    ENDIF
    
    TREEVIEW DATA NAME SELECTED GET ( dataNames )
    IF NOT $dataNames
        # Try to select data points (will fail in case of polygon)
        DECLARE errStatus
        SELECT ELEMENTS NONE
        TREEVIEW OBJECT SELECT ( $objectName )
        SELECT DATA_POINTS MEASURED_DATA_POINTS ( )
        MACRO GET_ERROR_STATUS ( errStatus )
        IF $errStatus == ""No Error""            
            TREEVIEW DATA SELECT FROM_SELECTED_ELEMENTS
            SELECT ELEMENTS NONE
        ENDIF
        
    ENDIF
ENDIF

# Todo: Check if it is a probed objekt and maybe there is only one probing Data object

# Todo: Optionally show dialog to select

TREEVIEW DATA NAME SELECTED GET ( dataNames )
SET " + args[1].MsclVal.Name + @" $dataNames 

TREEVIEW OBJECT SELECT POP" ;
            return Command.Custom(_macroContent, false);
        }
    }
}
