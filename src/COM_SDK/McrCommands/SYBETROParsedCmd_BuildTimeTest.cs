/*
 * Registers a test command that is loaded only in regression-test mode and declares three input
 * arrays and six outputs. Its macro reads the selected feature names, echoes whether each local
 * variable tests true, and copies the locals into the caller's output variables. Those variables
 * are named by args[3] to args[8].
 */
using System.Collections.Generic;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using SYBETRO.MsclMacros;



namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmd_BuildTimeTest : BuildtimeCommand
    {
        #region Initialization

        /// <summary>
        /// Read once when the object is built, so changing EnableRegTestMode later does not change
        /// whether this instance loads.
        /// </summary>
        public override bool ShouldLoad { get; protected set; } = SYBETRO.PW.CPolyWorksBase.EnableRegTestMode;

        protected override void InitInternal()
        {
            // paramDesc0 to paramDesc8 are the descriptions for the nine parameters created below,
            // in the same order; the description is the non-ASCII text "ßöäü", which the macro
            // header repeats.
            Resources = new CommandResources
            {
                { "", "desc", "ßöäü" },
                { "", "paramDesc0", "string list" },
                { "", "paramDesc1", "int list" },
                { "", "paramDesc2", "double list" },
                { "", "paramDesc3", "string list" },
                { "", "paramDesc4", "int list" },
                { "", "paramDesc5", "double list" },
                { "", "paramDesc6", "string" },
                { "", "paramDesc7", "int" },
                { "", "paramDesc8", "double" }
            };

            CommandInfo = new CComCmdInfo(
               name: "SYBETRO MCR BUILDTIME TEST",
               desc: Resources.Description
            );

            // Parameters 0 to 2 are inputs (string, int and double arrays); the macro body does
            // not read them.
            CommandInfo.CreateParam(Resources.GetParamDescription(0), EParameterDirection.pdIn,   EParameterType.ptStringArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(1), EParameterDirection.pdIn,   EParameterType.ptIntArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(2), EParameterDirection.pdIn,   EParameterType.ptDoubleArray);

            // Parameters 3 to 8 are outputs, and their positions must match the args[3] to args[8]
            // indexes used in PrepareMacroContent.
            CommandInfo.CreateParam(Resources.GetParamDescription(3), EParameterDirection.pdOut,   EParameterType.ptStringArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(4), EParameterDirection.pdOut,   EParameterType.ptIntArray);
            CommandInfo.CreateParam(Resources.GetParamDescription(5), EParameterDirection.pdOut,   EParameterType.ptDoubleArray);

            CommandInfo.CreateParam(Resources.GetParamDescription(6), EParameterDirection.pdOut,   EParameterType.ptString);
            CommandInfo.CreateParam(Resources.GetParamDescription(7), EParameterDirection.pdOut,   EParameterType.ptInt);
            CommandInfo.CreateParam(Resources.GetParamDescription(8), EParameterDirection.pdOut,   EParameterType.ptDouble);

        }

        /// <summary>
        /// Indexes args[3] through args[8], so args must hold at least nine entries. Each entry's
        /// MsclVal.Name is placed in the script as a variable name.
        /// </summary>
        protected override Command PrepareMacroContent(IList<MsclArg> args)
        {
            // In this interpolated string, {args[n]...} is filled in by C#, while {{ifValStr}}
            // yields a literal ${ifValStr} for the macro engine. Only outStrArr gets a value, from
            // the selected feature names; the other five out variables are declared but not
            // assigned here. Each IF sets its flag to "TRUE" only when the variable tests true,
            // and the echoes print all six flags before the SET lines copy the locals out.
            _macroContent = $@"

# <MsclCommandInfo>
#	<Name>BUILDTIME TEST</Name>
#	<Description>ßöäü</Description>
#	<Arguments>
#		<Arg desc=""string list"" dir=""IN"" type=""STR_ARR"" />
#		<Arg desc=""int list"" dir=""IN"" type=""INT_ARR"" />
#		<Arg desc=""double list"" dir=""IN"" type=""DBL_ARR"" />
#		<Arg desc=""string list"" dir=""OUT"" type=""STR_ARR"" />
#		<Arg desc=""int list"" dir=""OUT"" type=""INT_ARR"" />
#		<Arg desc=""double list"" dir=""OUT"" type=""DBL_ARR"" />
#		<Arg desc=""string"" dir=""OUT"" type=""STR"" />
#      <Arg desc=""int"" dir=""OUT"" type=""INT"" />
#      <Arg desc=""double"" dir=""OUT"" type=""DBL"" />
#	</Arguments>
# </MsclCommandInfo>

DECLARE outStrArr
DECLARE outIntArr
DECLARE outDblArr
DECLARE outStr
DECLARE outInt
DECLARE outDbl

TREEVIEW FEATURE NAME SELECTED GET ( outStrArr )

DECLARE ifValStrArr ""FALSE""
IF $outStrArr
    SET ifValStrArr ""TRUE""
ENDIF

DECLARE ifValIntArr ""FALSE""
IF $outIntArr
    SET ifValIntArr ""TRUE""
ENDIF

DECLARE ifValDblArr ""FALSE""
IF $outDblArr
    SET ifValDblArr ""TRUE""
ENDIF

DECLARE ifValStr ""FALSE""
IF $outStr
    SET ifValStr ""TRUE""
ENDIF

DECLARE ifValInt ""FALSE""
IF $outInt
    SET ifValInt ""TRUE""
ENDIF

DECLARE ifValDbl ""FALSE""
IF $outDbl
    SET ifValDbl ""TRUE""
ENDIF

MACRO ECHO ( ""STR IF     inside -> ${{ifValStr}}"")
MACRO ECHO ( ""INT IF     inside -> ${{ifValInt}}"")
MACRO ECHO ( ""DBL IF     inside -> ${{ifValDbl}}"")

MACRO ECHO ( ""STR ARR IF inside -> ${{ifValStrArr}}"")
MACRO ECHO ( ""INT ARR IF inside -> ${{ifValIntArr}}"")
MACRO ECHO ( ""DBL ARR IF inside -> ${{ifValDblArr}}"")

SET {args[3].MsclVal.Name} $outStrArr 
SET {args[4].MsclVal.Name} $outIntArr 
SET {args[5].MsclVal.Name} $outDblArr 
SET {args[6].MsclVal.Name} $outStr 
SET {args[7].MsclVal.Name} $outInt 
SET {args[8].MsclVal.Name} $outDbl ";

            return Command.Custom(_macroContent);
        }

        #endregion
    }
}
