/*
 * Builds and returns an MSCL macro that clears and replays inspection for objects driven by chosen
 * object-measurement scripts, while leaving probe-measured objects alone. InitInternal registers
 * the command name, its descriptions and two string-array inputs. PrepareMacroContent then splices
 * the caller's argument variable names into a fixed macro text with string.Format and returns it
 * as a custom command. The argument header inside the macro repeats the parameters set up in
 * InitInternal, so the two have to be changed together.
 */
using System.Globalization;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK.McrCommands
{
    public class SYBETROParsedCmdPIECE_PLAY_INSPECTION_SCRIPTS_AND_UNMEASURED : BuildtimeCommand
    {
        protected override void InitInternal()
        {
            // All texts are invariant-culture; the "paramDescN" entries are read back by index
            // when the parameters are created.
            this.Resources = new CommandResources
            {
                {
                    CultureInfo.InvariantCulture, "desc",
                    "Measure all unmeasured Objects and Re-Measure Scripts that are not using Probe or CNC Probe"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc0",
                    "Script names to remeasure"
                },
                {
                    CultureInfo.InvariantCulture, "paramDesc1",
                    "Ignored script names"
                }
            };

            // Both parameters are string-array inputs: index 0 holds the scripts to remeasure and
            // index 1 the names to skip, matching args[0] and args[1] below.
            this.CommandInfo = new CComCmdInfo(@"SYBETRO MCR PIECE PLAY_INSPECTION SCRIPTS_AND_UNMEASURED",
                this.Resources.Description);
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(0),
                IMPluginLib.EParameterDirection.EParameterDirection_In,
                IMPluginLib.EParameterType.EParameterType_StringArray);
            this.CommandInfo.CreateParam(this.Resources.GetParamDescription(1),
                IMPluginLib.EParameterDirection.EParameterDirection_In,
                IMPluginLib.EParameterType.EParameterType_StringArray);
        }

        /// <summary>
        /// Each {n} becomes the caller's variable name, so ${0} reads that variable's value, and
        /// doubled braces reach MSCL as single ones. The probe check for each type is written into
        /// a temporary macro so that ${currObjType} is expanded into the TREEVIEW command words of
        /// the generated lines. ${_DOLLAR} and ${_QUOTES} stand in for the generated lines' own
        /// variable references and quotes, so those are not expanded early.
        /// </summary>
        protected override Command PrepareMacroContent(System.Collections.Generic.IList<MsclArg> args)
        {
            this._macroContent = string.Format(
@"
############################# SYBETRO Header ##################################
# <MsclCommandInfo>
#	<Name>PIECE PLAY_INSPECTION SCRIPTS_AND_UNMEASURED</Name>
#	<Description>Measure all unmeasured Objects and Re-Measure Scripts that are not using Probe or CNC Probe</Description>
#	<Arguments>
#       <Arg desc=""Script names to remeasure"" dir=""IN"" type=""STRING_ARR"" />
#       <Arg desc=""Ignored script names"" dir=""IN"" type=""STRING_ARR"" />
#    </Arguments>
# </MsclCommandInfo>
##############################################################################

#Arguments
DECLARE scriptNamesToRemeasure ${0}
DECLARE ignoredScriptNames ${1}

IF $scriptNamesToRemeasure
ELSE
    MACRO_SCRIPT NAME ALL GET ( ""Object Measurement"", scriptNamesToRemeasure )
ENDIF

# Get all script names where we want to remeasure
DECLARE finalScriptsToRemeasure
IF $ignoredScriptNames
    DECLARE exists
    DECLARE i 1
    DECLARE j 0
    WHILE $i <= SIZE ( scriptNamesToRemeasure )
        SYBETRO STRING FIND IN_ARRAY ( exists, $ignoredScriptNames, $scriptNamesToRemeasure[$i] )
        IF $exists
        ELSE
            ++j
            SET  finalScriptsToRemeasure[$j] $scriptNamesToRemeasure[$i]
        ENDIF
        ++i
    ENDWHILE
ELSE
    SET finalScriptsToRemeasure $scriptNamesToRemeasure
ENDIF

# Select objects where we want to delete the measured component
TREEVIEW OBJECT SELECT PUSH
TREEVIEW REFRESH ( ""Off"" )
TREEVIEW OBJECT SELECT NONE
TREEVIEW OBJECT SELECT FROM_MACRO_SCRIPT ( $finalScriptsToRemeasure )

# Now we have selected all Objects that use a macro script that we want to remeasure
# Now we have to UN-Select the Probe and CNC Probe objects

DECLARE objectTypes {{""FEATURE"", ""COMPARISON_POINT SURFACE"", ""COMPARISON_POINT HEM"", ""COMPARISON_POINT TRIM"" }}

DECLARE tmpFile ""${{_TEMP_PATH}}\TmpMcr.mcr""
DECLARE idxType 1
DECLARE currObjType
WHILE $idxType <= SIZE ( objectTypes )
    SET currObjType $objectTypes[$idxType]
    
    DATA_FILE CREATE ( $tmpFile, ""Ascii"", ""Yes"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""version ${{_QUOTES}}5.0${{_QUOTES}}"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""DECLARE selectedNames"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""DECLARE i"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""DECLARE measMethod ${{_QUOTES}}NULL${{_QUOTES}}"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""TREEVIEW ${{currObjType}} NAME SELECTED GET ( selectedNames )"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""IF ${{_DOLLAR}}selectedNames"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""   SET i 1"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""   WHILE ${{_DOLLAR}}i <= SIZE ( selectedNames )"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""       TREEVIEW ${{currObjType}} PROPERTIES MEASUREMENT_METHOD GET ( measMethod, ${{_DOLLAR}}selectedNames[${{_DOLLAR}}i] )"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""       IF ${{_DOLLAR}}measMethod == ${{_QUOTES}}CNC Probe${{_QUOTES}} OR ${{_DOLLAR}}measMethod == ${{_QUOTES}}Probe${{_QUOTES}}"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""           TREEVIEW OBJECT SELECT (${{_DOLLAR}}selectedNames[${{_DOLLAR}}i], ${{_QUOTES}}Off${{_QUOTES}})"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""       ENDIF"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""       ++i"" )    
    DATA_FILE APPEND LINE ( $tmpFile, ""   ENDWHILE"" )
    DATA_FILE APPEND LINE ( $tmpFile, ""ENDIF"" )
    MACRO EXEC ( $tmpFile )
    
    ++idxType
ENDWHILE

EDIT OBJECT DELETE MEASURED_COMPONENT 
TREEVIEW OBJECT SELECT POP
TREEVIEW REFRESH ( ""On"" )

# Measure all unmeasured Objects in the right order
DECLARE originalSelectedSequence
SEQUENCE ACTIVE GET ( originalSelectedSequence )
SEQUENCE ACTIVE ( ""Autogenerated"", """" )
PIECE PLAY_INSPECTION
IF $originalSelectedSequence
    # Restore original
    SEQUENCE ACTIVE ( ""Custom"", $originalSelectedSequence )
ENDIF
",
                args[0].MsclVal.Name,
                args[1].MsclVal.Name
			);

            return Command.Custom(this._macroContent, false);
        }
    }
}
