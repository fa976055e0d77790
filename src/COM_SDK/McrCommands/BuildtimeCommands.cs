/*
 * Creates command objects for a family of SYBETRO MCR macros and supplies the list of
 * parsed-command objects that stand for those macros. GetCommands builds a new list of
 * BuildtimeCommand instances on each call. Every static factory method assembles one
 * MsclEngine.Command with the same CommandBuilder chain: a header text ending in an open bracket,
 * one Arg call per parameter in a fixed order, then End, then the cmd field. The class keeps no
 * state, so its methods can be called in any order. The one order that matters is the order of Arg
 * calls inside each chain, which decides where each value sits in the command. Output handles are
 * created during that chain and returned to the caller through out parameters.
 */
using System;
using System.Collections.Generic;
using SYBETRO.Tools;
using System.Collections;
using Newtonsoft.Json.Linq;
using IMWorkspaceManagerLib;

namespace SyvoZo.COM_SDK.McrCommands
{
    /// <summary>
    /// A static class with no fields: each member either lists command objects or builds a single
    /// command from its arguments, so nothing a caller does here affects a later call.
    /// </summary>
    public static class BuildtimeCommands
    {
        /// <summary>
        /// This is expression-bodied, so each call allocates a new List and new instances of every
        /// entry instead of returning a shared collection; a caller may add to or remove from the
        /// result without changing what the next caller gets. Entries come back in the order
        /// written, with the three test commands last. Entries that are commented out are never
        /// created, but the factory methods whose headers name PMP_BA, PMP_BD, PMP_BH and PMP_BK
        /// are still present below and can be called directly.
        /// </summary>
        public static IEnumerable<BuildtimeCommand> GetCommands() => new List<BuildtimeCommand>
        {
            new SYBETROParsedCmdALIGN_DATA_ALIGNMENT_ACTIVE_INDEX_GET(), 
new SYBETROParsedCmdALIGN_TRANSFORM_USING_MATRIX_CREATE_FROM_ALIGNMENT(), 
new SYBETROParsedCmdAlignMacroSYBETRO(), 
new SYBETROParsedCmdAlignMacroSYBETRO_2018(), 
// new SYBETROParsedCmdBA(), (its macro is not in the repo: README, Left out)
// new SYBETROParsedCmdBD(), (its macro is not in the repo: README, Left out)
// new SYBETROParsedCmdBH(), (its macro is not in the repo: README, Left out)
// new SYBETROParsedCmdBK(), (its macro is not in the repo: README, Left out)
new SYBETROParsedCmdBM(), 
new SYBETROParsedCmdCAD_Duplicate(), 
new SYBETROParsedCmdCheckCAD(), 
new SYBETROParsedCmdCheckCSV(), 
new SYBETROParsedCmdCNC_CMM_CREATE_FEATURES_BALLBAR(), 
new SYBETROParsedCmdCNC_CMM_CREATE_FEATURES_STEPGAUGE(), 
new SYBETROParsedCmdCNC_CMM_CREATE_SEQUENCE_AUTOMATICALLY(), 
new SYBETROParsedCmdCNC_CMM_FILE_EXPORT(), 
new SYBETROParsedCmdCNC_CMM_GOTO_WITHOUT_TOOL(), 
new SYBETROParsedCmdCNC_CMM_PANTEC_MANUAL_MODE(), 
new SYBETROParsedCmdCNC_CMM_PANTEC_OVERRIDE_MODE(), 
new SYBETROParsedCmdContourBestFit(), 
new SYBETROParsedCmdCreateCrossSections(), 
new SYBETROParsedCmdCreatePolylines(), 
new SYBETROParsedCmdDeleteAlign(), 
new SYBETROParsedCmddeletePolylines(), 
new SYBETROParsedCmdEDIT_CHECK_NAMING_CONVENTION(), 
new SYBETROParsedCmdEDIT_COMPARISON_POINT_MEASURE_RELATIVE_SELECT_INTERACTIVE(), 
new SYBETROParsedCmdEDIT_COMPARISON_POINT_REANCHOR(), 
new SYBETROParsedCmdEXPORT_REPORTS_MENU(), 
new SYBETROParsedCmdExportIGES_SGSLayout(), 
new SYBETROParsedCmdExportSGSLayout(), 
new SYBETROParsedCmdExportSGS_AC_VlineSelect(), 
new SYBETROParsedCmdFEATURE_CURVE_BASED_WITH_CHAMFER_PICK_ON_NURBS(), 
new SYBETROParsedCmdFEATURE_PRIMITIVE_CYLINDER_CREATE_ADAPTER(), 
new SYBETROParsedCmdFEATURE_PRIMITIVE_SPHERE_CREATE_ADAPTER(), 
new SYBETROParsedCmdFEATURE_PRIMITVE_CREATE_OPPOSITE(), 
new SYBETROParsedCmdFeaturePoints2Arc(), 
new SYBETROParsedCmdFLUSH_GAP_COMPARE(), 
new SYBETROParsedCmdFLUSH_GAP_SKIP(), 
new SYBETROParsedCmdFLUSH_GAP_UPDATE(), 
new SYBETROParsedCmdIMPORT_SLAVE_MEASUREMENTS(), 
new SYBETROParsedCmdMACHINE_CONTROLLER_TRANSFER_TEMPERATURE(), 
new SYBETROParsedCmdMANUAL_CMM_WPZ50_RESET_COUNTER(), 
new SYBETROParsedCmdMATHEMATICAL_FUNCTION_ATAN2_2D(), 
new SYBETROParsedCmdMATHEMATICAL_FUNCTION_LAW_OF_COSINE_2D_3_EDGES(), 
new SYBETROParsedCmdMATHEMATICAL_FUNCTION_PYTHAGORAS_2D(), 
new SYBETROParsedCmdMEASURE_COMPARISON_POINT_FROM_POLYLINE(), 
new SYBETROParsedCmdMEASURE_COMPARISON_POINT_MEASURED_SET_NUMERICALLY(), 
new SYBETROParsedCmdMEASURE_COMPARISON_POINT_RELATIVE(), 
new SYBETROParsedCmdMEASURE_CONTROL_ADD_ANGLE_DEGREES(), 
new SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES_MENU(), 
new SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES_V2(), 
new SYBETROParsedCmdMEASURE_CONTROL_ISO_TOLERANCE_ZONES(), 
new SYBETROParsedCmdMEASURE_CONTROL_TEST_SUMMARY_GET(), 
new SYBETROParsedCmdMEASURE_CONTROL_VALUES_GET(), 
new SYBETROParsedCmdMEASURE_CONTROL_VALUES_SUMMARY_GET(), 
new SYBETROParsedCmdMEASURE_DATA_COLOR_MAP_THICKNESS_PROBE_FROM_CS(), 
new SYBETROParsedCmdMEASURE_MEASUREMENT_PARAMETERS_COPY_PASTE(), 
new SYBETROParsedCmdMEASURE_CNC_ALIGNED(), 
new SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_SHANK(), 
new SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_SHANK_CONFIGURE(), 
new SYBETROParsedCmdMEASURE_CNC_COMPARISON_POINT_VIRTUAL_STYLUS(), 
new SYBETROParsedCmdMEASURE_CNC_SURFCP_RELATIV(), 
new SYBETROParsedCmdMEASURE_COMPARISON_POINT_RELATIVE_OFFSET(), 
new SYBETROParsedCmdMEASURE_COMPARISON_POINT_RELATIVE_OFFSET_PREPARE(), 
new SYBETROParsedCmdMEASURE_EXTRACT_SURFCP_RELATIV(), 
new SYBETROParsedCmdMEASURE_SPHERE_ADAPTER(), 
new SYBETROParsedCmdMEASURE_TRANSFER_DEVIATIONS(), 
new SYBETROParsedCmdMirroring(), 
new SYBETROParsedCmdNewPiece(), 
new SYBETROParsedCmdOPTIONS_CNC_TACTILE_CONFIGURE(), 
new SYBETROParsedCmdPIECE_NEW_FROM_POLYGONAL_MODELS(), 
new SYBETROParsedCmdPIECE_PLAY_INSPECTION_SCRIPTS_AND_UNMEASURED(), 
new SYBETROParsedCmdPIECE_PROPERTIES_CUSTOM_GET_VALUE(), 
new SYBETROParsedCmdPIECE_PROPERTIES_CUSTOM_SET_VALUE(), 
new SYBETROParsedCmdPiWebCalcDistances(), 
new SYBETROParsedCmdPROBING_DEVICE_PROPERTIES_PASSWORD_PROTECTED(), 
new SYBETROParsedCmdPROJECT_PROPERTIES_CUSTOM_REMOVE_SYBETRO(), 
new SYBETROParsedCmdREFERENCE_CREATE_FROM_PRIMITIVES(), 
new SYBETROParsedCmdREPORT_ITEM_SNAPSHOT_CAPTURE_AND_EXPORT(), 
new SYBETROParsedCmdSELECT_DATA_POINTS_FROM_EXTRACTED_FEATURE(), 
new SYBETROParsedCmdSELECT_DATA_POINTS_FROM_REFERENCE_SURFACES(), 
new SYBETROParsedCmdSEQUENCE_STEP_GUIDING_INSTRUCTION_CONDITIONAL(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ABOVE_SELECTED_FROM_STRING(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ABOVE_SELECTED(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_EXPORT(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_PROPERTIES_UPDATEABLE_CONFIGURE(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_REMEASURE_FROM_FILE(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_COLLISION_DETECTION_CONFIGURE(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_GUIDING_INSTRUCTION_CONDITIONAL(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_MACRO_COMMAND_SWITCH(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_MEASURE_CONTROL_VIEW_RESTORE_CONFIGURE(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_PROBE_DEVICE_GO_HOME(), 
new SYBETROParsedCmdSEQUENCE_STEP_MACRO_SCRIPT_ADD_TOOLCHANGE_CONFIRMATION_MESSAGE_CONFIGURE(), 
new SYBETROParsedCmdSEQUENCE_STEP_MEASUREMENT_OBJECT_NAMES_GET(), 
new SYBETROParsedCmdSEQUENCE_STEP_OBJECT_ADD_ABOVE_SELECTED(), 
new SYBETROParsedCmdTEMPERATURE_MEASUREMENT_CREATE(), 
new SYBETROParsedCmdTREEVIEW_DATA_NAMES_GET_FROM_OBJECTS(), 
new SYBETROParsedCmdTREEVIEW_FEATURE_DISPLAY_DEVIATIONS(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_DATUM_LABEL_SEARCH(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_GROUP(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_NAME_SELECTED_GET(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_PROPERTIES_COPIE_EXTRACTION_PARAMETERS(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_PROPERTIES_MEASUREMENT_METHOD_GET(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_PROPERTIES_SEARCH_AND_RENAME(), 
new SYBETROParsedCmdTREEVIEW_OBJECT_SET_NEW_NAME_WITH_RUNNING_INDEX(), 
// new SYBETROParsedCmdUpdatePolylinesCAD(), (its macro is not in the repo: README, Left out)
new SYBETROParsedCmdUpdatePolylinesCSV(), 
new SYBETROParsedCmdWINDOW_VISUAL_LAYOUT_PATH_GET(), 
new SYBETROParsedCmdWPT100_GET_DATA(), 
new SYBETROParsedCmdWPT100_TRANSFER_TEMPERATURE(),
new SYBETROParsedCmd_BuildTimeTest(),
new SYBETROParsedCmd_BuildTimeTestSequenceMacro(),
new SYBETROParsedCmd_TestMacroParsingBuildtime()
        };

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.ALIGN_DATA_ALIGNMENT_ACTIVE_INDEX_GET"<br/>
///  <paramref name='int iVal '/><br/>
///  <paramref name='MsclEngine.MInt mInt '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrAlignData_AlignmentActiveIndexGet(int iVal, out MsclEngine.MInt mInt)
        {
            // The integer goes into the first slot. The builder creates the MInt handle for the
            // second slot and returns it through mInt. Because mInt is an out parameter, any value
            // the caller's variable held before is replaced. The header writes with spaces what
            // the summary writes as a dotted name, and only the header text goes into the command.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR ALIGN DATA_ALIGNMENT ACTIVE INDEX GET( ")
                .Arg(iVal, " , ")
                .Arg<MsclEngine.MInt>(out mInt, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.ALIGN_TRANSFORM_USING_MATRIX.CREATE_FROM_ALIGNMENT"<br/>
///  </summary>
        
        public static MsclEngine.Command SybetroMcrAlignTransform_Using_MatrixCreateFrom_Alignment()
        {
            // The builder gets a header and no arguments, so the chain goes straight from Hdr to
            // End. Every call returns a new command with the same header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR ALIGN TRANSFORM_USING_MATRIX CREATE FROM_ALIGNMENT( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.ALIGN_PROCESS"<br/>
///  <paramref name='int iVal0 '/><br/>
///  <paramref name='double dVal '/><br/>
///  <paramref name='int iVal1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrAlign_Process(int iVal0, double dVal, int iVal1)
        {
            // There are three arguments in a fixed order: an int, a double, then an int. For
            // example, calling with 1, 0.5 and 2 places 1 first, 0.5 second and 2 third. The first
            // two carry the " , " separator and the last carries an empty one, so no separator
            // follows the final value.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR ALIGN_PROCESS( ")
                .Arg(iVal0, " , ")
                .Arg(dVal, " , ")
                .Arg(iVal1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.ALIGN_PROCESS2018"<br/>
///  <paramref name='int iVal0 '/><br/>
///  <paramref name='double dVal '/><br/>
///  <paramref name='int iVal1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrAlign_Process2018(int iVal0, double dVal, int iVal1)
        {
            // This chain matches SybetroMcrAlign_Process slot for slot: an int, a double, then an
            // int. Only the header text differs, ending in ALIGN_PROCESS2018 instead of
            // ALIGN_PROCESS, so a change to the argument layout of one does not reach the other.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR ALIGN_PROCESS2018( ")
                .Arg(iVal0, " , ")
                .Arg(dVal, " , ")
                .Arg(iVal1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PMP_BA"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='string str3 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPmp_Ba(string str0, string str1, string str2, string str3)
        {
            // Four strings, passed in parameter order, make up all four slots. None is optional,
            // so the caller has to supply all four. The empty separator on str3 marks it as the
            // last value.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PMP_BA( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(str3, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PMP_BD"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='string str3 '/><br/>
///  <paramref name='string str4 '/><br/>
///  <paramref name='string str5 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPmp_Bd(string str0, string str1, string str2, string str3, string str4, string str5)
        {
            // Six required strings fill six slots in order. Each of the first five carries " , "
            // and str5 carries the empty separator. Adding or removing a parameter means moving
            // that empty separator to the new last Arg.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PMP_BD( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(str3, " , ")
                .Arg(str4, " , ")
                .Arg(str5, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PMP_BH"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='string? str3 '/><br/>
///  <paramref name='string? str4 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPmp_Bh(string str0, string str1, string str2, string? str3 = null, string? str4 = null)
        {
            // There are five slots. str3 and str4 default to null but are still passed to Arg at
            // positions four and five, so the number of slots stays the same whether the caller
            // supplies them or not. For example, a call with three strings still runs five Arg
            // calls, the last two with null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PMP_BH( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(str3, " , ")
                .Arg(str4, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PMP_BK"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPmp_Bk(string str0, string str1, string str2)
        {
            // Three required strings fill the three slots in the order they are declared. The
            // third uses the empty separator so that nothing follows it.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PMP_BK( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PMP_BM"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='string str3 '/><br/>
///  <paramref name='string str4 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPmp_Bm(string str0, string str1, string str2, string str3, string str4)
        {
            // Five required strings fill five slots in order. This has the same shape as
            // SybetroMcrPmp_Bh except that here the fourth and fifth strings are required rather
            // than defaulting to null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PMP_BM( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(str3, " , ")
                .Arg(str4, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SYBETRO.CAD.DUPLICATE"<br/>
///  </summary>
        
        public static MsclEngine.Command SybetroMcrSybetroCadDuplicate()
        {
            // This one takes no arguments. Its header repeats SYBETRO inside the command name, and
            // that text is passed on exactly as written.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SYBETRO CAD DUPLICATE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SYBETRO.CAD.CHECK"<br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='double dVal2 '/><br/>
///  <paramref name='double dVal3 '/><br/>
///  <paramref name='double dVal4 '/><br/>
///  <paramref name='double dVal5 '/><br/>
///  <paramref name='double dVal6 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSybetroCadCheck(double dVal0, double dVal1, double dVal2, double dVal3, double dVal4, double dVal5, double dVal6)
        {
            // Seven doubles fill seven slots in declaration order, from dVal0 to dVal6. All of
            // them are required and there is no output handle. Only dVal6 gets the empty
            // separator.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SYBETRO CAD CHECK( ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(dVal2, " , ")
                .Arg(dVal3, " , ")
                .Arg(dVal4, " , ")
                .Arg(dVal5, " , ")
                .Arg(dVal6, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SYBETRO.CSV.CHECK"<br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='double dVal2 '/><br/>
///  <paramref name='double dVal3 '/><br/>
///  <paramref name='double dVal4 '/><br/>
///  <paramref name='double dVal5 '/><br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='double dVal6 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='double dVal7 '/><br/>
///  <paramref name='double dVal8 '/><br/>
///  <paramref name='double dVal9 '/><br/>
///  <paramref name='double dVal10 '/><br/>
///  <paramref name='double dVal11 '/><br/>
///  <paramref name='double dVal12 '/><br/>
///  <paramref name='double dVal13 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSybetroCsvCheck(double dVal0, double dVal1, double dVal2, double dVal3, double dVal4, double dVal5, string str0, double dVal6, string str1, string str2, double dVal7, double dVal8, double dVal9, double dVal10, double dVal11, double dVal12, double dVal13)
        {
            // There are seventeen slots, mixing doubles and strings. Slots one to six are dVal0 to
            // dVal5, slot seven is str0, slot eight is dVal6, slots nine and ten are str1 and
            // str2, and slots eleven to seventeen are dVal7 to dVal13. The Arg overload for each
            // slot is chosen from the C# type at compile time, so swapping a double parameter for
            // a string changes how that slot is added. The first ten positions follow the same
            // layout as SybetroMcrFlush_GapCompare.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SYBETRO CSV CHECK( ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(dVal2, " , ")
                .Arg(dVal3, " , ")
                .Arg(dVal4, " , ")
                .Arg(dVal5, " , ")
                .Arg(str0, " , ")
                .Arg(dVal6, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(dVal7, " , ")
                .Arg(dVal8, " , ")
                .Arg(dVal9, " , ")
                .Arg(dVal10, " , ")
                .Arg(dVal11, " , ")
                .Arg(dVal12, " , ")
                .Arg(dVal13, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_CREATE_FEATURES_BALLBAR"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmCreateFeaturesBallbar()
        {
            // This one takes no parameters, so the command holds only its header. The header
            // separates CNC_CMM from the words that follow with spaces.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM CREATE FEATURES BALLBAR( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_CREATE_FEATURES_STEPGAUGE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmCreateFeaturesStepgauge()
        {
            // The chain has a header and no arguments, with the same layout as the ballbar command
            // above apart from the last word of the header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM CREATE FEATURES STEPGAUGE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_CREATE_SEQUENCE_AUTOMATICALLY"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmCreateSequenceAutomatically()
        {
            // This is a command with only a header and no argument slots. Each call builds a new,
            // independent Command.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM CREATE SEQUENCE AUTOMATICALLY( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_FILE_EXPORT"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmFile_Export()
        {
            // The chain has a header and no Arg calls. FILE_EXPORT keeps its underscore in the
            // header, while CNC_CMM is separated from it by a space.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM FILE_EXPORT( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_GOTO_WITHOUT_TOOL"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmGotoWithout_Tool()
        {
            // This builds a command with no arguments. The header keeps the underscore in
            // WITHOUT_TOOL and uses spaces between the other words.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM GOTO WITHOUT_TOOL( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_PANTEC_MANUAL_MODE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmPantecManual_Mode()
        {
            // This is a command with only a header and no arguments. It differs from the
            // override-mode command below only in the final header word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM PANTEC MANUAL_MODE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CNC_CMM_PANTEC_OVERRIDE_MODE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCnc_CmmPantecOverride_Mode()
        {
            // The chain has a header and no argument slots, and mirrors the manual-mode command
            // with OVERRIDE_MODE in place of MANUAL_MODE.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CNC_CMM PANTEC OVERRIDE_MODE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SYBETRO.CONTOUR.BEST_FIT"<br/>
///  <paramref name='double dVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSybetroContourBest_Fit(double dVal)
        {
            // The single double fills the only slot, so it carries the empty separator.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SYBETRO CONTOUR BEST_FIT( ")
                .Arg(dVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.CREATE_CROSS_SECTIONS"<br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='double dVal2 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='SYBETRO.Tools.Math.Vec3D vec3D0 '/><br/>
///  <paramref name='SYBETRO.Tools.Math.Vec3D vec3D1 '/><br/>
///  <paramref name='string? str3 '/><br/>
///  <paramref name='string? str4 '/><br/>
///  <paramref name='string? str5 '/><br/>
///  <paramref name='string? str6 '/><br/>
///  <paramref name='string? str7 '/><br/>
///  <paramref name='string? str8 '/><br/>
///  <paramref name='string? str9 '/><br/>
///  <paramref name='string? str10 '/><br/>
///  <paramref name='string? str11 '/><br/>
///  <paramref name='string? str12 '/><br/>
///  <paramref name='string? str13 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapCreateCrossSections(double dVal0, double dVal1, string str0, double dVal2, string str1, string str2, SYBETRO.Tools.Math.Vec3D vec3D0, SYBETRO.Tools.Math.Vec3D vec3D1, string? str3 = null, string? str4 = null, string? str5 = null, string? str6 = null, string? str7 = null, string? str8 = null, string? str9 = null, string? str10 = null, string? str11 = null, string? str12 = null, string? str13 = null)
        {
            // There are nineteen slots. Slots one and two are dVal0 and dVal1, slot three is str0,
            // slot four is dVal2, slots five and six are str1 and str2, slots seven and eight are
            // the two Vec3D values, and slots nine to nineteen are the optional strings str3 to
            // str13. The eleven optional strings default to null and are always passed, so a
            // caller that sets only str13 must name it, and slots nine to eighteen still go out
            // with null values.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP CREATE CROSS SECTIONS( ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(str0, " , ")
                .Arg(dVal2, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(vec3D0, " , ")
                .Arg(vec3D1, " , ")
                .Arg(str3, " , ")
                .Arg(str4, " , ")
                .Arg(str5, " , ")
                .Arg(str6, " , ")
                .Arg(str7, " , ")
                .Arg(str8, " , ")
                .Arg(str9, " , ")
                .Arg(str10, " , ")
                .Arg(str11, " , ")
                .Arg(str12, " , ")
                .Arg(str13, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CREATE_POLYLINES_STANDARD"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCreatePolylinesStandard()
        {
            // This is a command with no arguments. The header puts spaces between CREATE,
            // POLYLINES and STANDARD.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CREATE POLYLINES STANDARD( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.ALIGN_DELETE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrAlign_Delete()
        {
            // The chain has a header and no arguments. It produces a new Command on each call,
            // with nothing shared between calls.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR ALIGN_DELETE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.DELETE_POLYLINES"<br/>
///  <paramref name='string str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapDeletePolylines(string str)
        {
            // The single required string fills the only slot and carries the empty separator.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP DELETE POLYLINES( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.EDIT_CHECK_NAMING_CONVENTION"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrEditCheckNamingConvention()
        {
            // This builds a command with no parameters. The header splits the name into separate
            // words with spaces.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR EDIT CHECK NAMING CONVENTION( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.EDIT_COMPARISON_POINT_MEASURE_RELATIVE_SELECT_INTERACTIVE"<br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrEditComparison_PointMeasureRelativeSelectInteractive(string? str = null)
        {
            // The only slot takes str, which defaults to null. A call with no argument still runs
            // Arg once with null, so the command always has exactly one slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR EDIT COMPARISON_POINT MEASURE RELATIVE SELECT INTERACTIVE( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.EDIT_COMPARISON_POINT_REANCHOR"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrEditComparison_PointReanchor()
        {
            // This one has only a header and no arguments. The header keeps COMPARISON_POINT as
            // one underscored word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR EDIT COMPARISON_POINT REANCHOR( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.EXPORT_REPORTS"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrExportReports()
        {
            // The command has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR EXPORT REPORTS( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SYBETRO.EXPORT_POLYLINES"<br/>
///  <paramref name='string? str0 '/><br/>
///  <paramref name='string? str1 '/><br/>
///  <paramref name='string? str2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSybetroExportPolylines(string? str0 = null, string? str1 = null, string? str2 = null)
        {
            // There are three optional strings in three slots. Each defaults to null but is still
            // added, so the command has three slots even when called with no arguments. For
            // example, passing only str0 sends it first, followed by two nulls.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SYBETRO EXPORT POLYLINES( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.EXPORT_SGS_LAYOUT"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapExportSgsLayout(string str0, string str1)
        {
            // Two required strings fill the two slots in declaration order. The second carries the
            // empty separator.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP EXPORT SGS LAYOUT( ")
                .Arg(str0, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.EXPORT_SGS_AC_VLINE"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapExportSgs_Ac_Vline(string str0, string str1)
        {
            // This has the same two-string layout as SybetroMcrFlush_GapExportSgsLayout. Only the
            // header differs, ending in SGS_AC_VLINE.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP EXPORT SGS_AC_VLINE( ")
                .Arg(str0, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FEATURE_CURVE_BASED_WITH_CHAMFER.PICK_ON_NURBS"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrFeatureCurve_BasedWith_ChamferPick_On_Nurbs()
        {
            // This is a command with no arguments. Its header mixes underscored and
            // space-separated words.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FEATURE CURVE_BASED WITH_CHAMFER PICK_ON_NURBS( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FEATURE_PRIMITIVE_CYLINDER_CREATE.ADAPTER"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/>
///  <paramref name='double? dVal0 '/><br/>
///  <paramref name='double? dVal1 '/><br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFeaturePrimitiveCylinderCreateAdapter(System.Collections.Generic.IEnumerable<string>? strList = null, double? dVal0 = null, double? dVal1 = null, string? str = null)
        {
            // There are four optional slots: a list of strings, two nullable doubles, and a
            // string. The string list goes through the Arg overload for IEnumerable<string>, and
            // the nullable doubles through the one that accepts double?. Each slot is added even
            // when left at its null default, so the slot positions never shift.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FEATURE PRIMITIVE CYLINDER CREATE ADAPTER( ")
                .Arg(strList, " , ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FEATURE_PRIMITIVE_SPHERE.CREATE_ADAPTER"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/>
///  <paramref name='double? dVal '/><br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFeaturePrimitiveSphereCreateAdapter(System.Collections.Generic.IEnumerable<string>? strList = null, double? dVal = null, string? str = null)
        {
            // This takes three optional slots: a string list, a nullable double and a string. The
            // layout is the cylinder adapter's with one double fewer, and every slot is passed
            // even when null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FEATURE PRIMITIVE SPHERE CREATE ADAPTER( ")
                .Arg(strList, " , ")
                .Arg(dVal, " , ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FEATURE_PRIMITVE.CREATE_OPPOSITE"<br/>
///  <paramref name='string? str '/><br/>
///  <paramref name='double? dVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFeaturePrimitiveCreateOpposite(string? str = null, double? dVal = null)
        {
            // The string goes into the first slot and the nullable double into the second. Both
            // default to null, and both are passed to Arg whether or not the caller supplies them.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FEATURE PRIMITIVE CREATE OPPOSITE( ")
                .Arg(str, " , ")
                .Arg(dVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FEATURE_POINTS2ARC"<br/>
///  <paramref name='string? str0 '/><br/>
///  <paramref name='string? str1 '/><br/>
///  <paramref name='string? str2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFeaturePoints2arc(string? str0 = null, string? str1 = null, string? str2 = null)
        {
            // Three optional strings fill three slots. Leaving them all out still produces three
            // Arg calls with null values.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FEATURE POINTS2ARC( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.COMPARE"<br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='double dVal2 '/><br/>
///  <paramref name='double dVal3 '/><br/>
///  <paramref name='double dVal4 '/><br/>
///  <paramref name='double dVal5 '/><br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='double dVal6 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='double dVal7 '/><br/>
///  <paramref name='double dVal8 '/><br/>
///  <paramref name='double dVal9 '/><br/>
///  <paramref name='double dVal10 '/><br/>
///  <paramref name='double dVal11 '/><br/>
///  <paramref name='double dVal12 '/><br/>
///  <paramref name='double dVal13 '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList0 '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList1 '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapCompare(double dVal0, double dVal1, double dVal2, double dVal3, double dVal4, double dVal5, string str0, double dVal6, string str1, string str2, double dVal7, double dVal8, double dVal9, double dVal10, double dVal11, double dVal12, double dVal13, out MsclEngine.MStringList mStrList0, out MsclEngine.MStringList mStrList1, out MsclEngine.MStringList mStrList2)
        {
            // There are twenty slots. The first seventeen follow the same layout as
            // SybetroMcrSybetroCsvCheck: six doubles, a string, a double, two strings, then seven
            // doubles. Three MStringList handles follow in slots eighteen to twenty. Because more
            // slots follow, dVal13 carries " , " here rather than the empty separator. The three
            // lists are created by the builder and returned through the out parameters, in the
            // order they appear.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP COMPARE( ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(dVal2, " , ")
                .Arg(dVal3, " , ")
                .Arg(dVal4, " , ")
                .Arg(dVal5, " , ")
                .Arg(str0, " , ")
                .Arg(dVal6, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(dVal7, " , ")
                .Arg(dVal8, " , ")
                .Arg(dVal9, " , ")
                .Arg(dVal10, " , ")
                .Arg(dVal11, " , ")
                .Arg(dVal12, " , ")
                .Arg(dVal13, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList0, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList1, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.SKIP"<br/>
///  <paramref name='string str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapSkip(string str)
        {
            // The single required string fills the only slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP SKIP( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.FLUSH_GAP.UPDATE"<br/>
///  <paramref name='string str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrFlush_GapUpdate(string str)
        {
            // This takes one required string in one slot, with the same shape as
            // SybetroMcrFlush_GapSkip but a different header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR FLUSH_GAP UPDATE( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.IMPORT_SLAVE_MEASUREMENTS"<br/>
///  <paramref name='string str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrImport_Slave_Measurements(string str)
        {
            // One required string fills the only slot. The header keeps the whole command name
            // underscored, unlike most headers in this class.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR IMPORT_SLAVE_MEASUREMENTS( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MACHINE_CONTROLLER.TRANSFER_TEMPERATURE"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='int iVal '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMachine_ControllerTransfer_Temperature(string str0, int iVal, string str1)
        {
            // There are three slots in a fixed order: a string, an int, then a string. For
            // example, calling with "a", 3 and "b" places "a" first, 3 second and "b" last.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MACHINE_CONTROLLER TRANSFER_TEMPERATURE( ")
                .Arg(str0, " , ")
                .Arg(iVal, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MANUAL_CMM_WPZ50_RESET_COUNTER"<br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrManualCmmWpz50ResetCounter(string? str = null)
        {
            // The single optional string defaults to null and is always passed, so the command
            // always has one slot. WPZ50 appears in the header as a single word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MANUAL CMM WPZ50 RESET COUNTER( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MATHEMATICAL_FUNCTION.ATAN2_2D"<br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMathematical_FunctionAtan2_2D(double dVal0, double dVal1, out MsclEngine.MDbl mDbl)
        {
            // Two doubles fill the first two slots in declaration order, and an MDbl handle
            // created by the builder fills the third and is returned through mDbl. Swapping the
            // order of dVal0 and dVal1 in the chain would swap their positions in the command.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MATHEMATICAL_FUNCTION ATAN2_2D( ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MATHEMATICAL_FUNCTION.LAW_OF_COSINE_2D.3_EDGES"<br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='double dVal2 '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl0 '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl1 '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMathematical_FunctionLaw_Of_Cosine_2D3_Edges(double dVal0, double dVal1, double dVal2, out MsclEngine.MDbl mDbl0, out MsclEngine.MDbl mDbl1, out MsclEngine.MDbl mDbl2)
        {
            // Three doubles go into slots one to three and three MDbl handles into slots four to
            // six. The handles are returned through mDbl0, mDbl1 and mDbl2 in that order, so the
            // first output handle is always the fourth slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MATHEMATICAL_FUNCTION LAW_OF_COSINE_2D 3_EDGES( ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(dVal2, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl0, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl1, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MATHEMATICAL_FUNCTION.PYTHAGORAS_2D"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMathematical_FunctionPythagoras_2D(string str0, string str1, string str2, out MsclEngine.MDbl mDbl)
        {
            // Three required strings fill the first three slots, not numbers, and an MDbl handle
            // fills the fourth and is returned through mDbl.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MATHEMATICAL_FUNCTION PYTHAGORAS_2D( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_COMPARISON_POINT_FROM_POLYLINE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrMeasureComparison_PointFrom_Polyline()
        {
            // This is a command with no arguments. The header keeps FROM_POLYLINE as one
            // underscored word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE COMPARISON_POINT FROM_POLYLINE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_COMPARISON_POINT_MEASURED_SET_NUMERICALLY"<br/>
///  <paramref name='string? str0 '/><br/>
///  <paramref name='string? str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureComparison_PointMeasuredSet_Numerically(string? str0 = null, string? str1 = null)
        {
            // Two optional strings fill two slots and are passed even when null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE COMPARISON_POINT MEASURED SET_NUMERICALLY( ")
                .Arg(str0, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_COMPARISON_POINT_RELATIVE"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/>
///  <paramref name='int? iVal '/><br/>
///  <paramref name='double? dVal0 '/><br/>
///  <paramref name='double? dVal1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureComparison_PointRelative(System.Collections.Generic.IEnumerable<string>? strList = null, int? iVal = null, double? dVal0 = null, double? dVal1 = null)
        {
            // There are four optional slots: a string list, a nullable int and two nullable
            // doubles. All four are always added, so a caller that sets only dVal1 must name it,
            // and the first three slots still go out as null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE COMPARISON_POINT RELATIVE( ")
                .Arg(strList, " , ")
                .Arg(iVal, " , ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_ADD_ANGLE_DEGREES"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrMeasureControlAddAngle_Degrees()
        {
            // The chain has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL ADD ANGLE_DEGREES( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_ISO_TOLERANCE_ZONES_MENU"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrMeasureControlIsoTolerance_ZonesMenu()
        {
            // This is a command with no arguments. It shares its header prefix with the V2 command
            // below and the plain tolerance-zones command, which is why the final word is what
            // sets them apart.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES MENU( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_ISO_TOLERANCE_ZONES_V2"<br/>
///  <paramref name='string? str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureControlIsoTolerance_ZonesV2(string? str = null, System.Collections.Generic.IEnumerable<string>? strList0 = null, System.Collections.Generic.IEnumerable<string>? strList1 = null)
        {
            // There are three optional slots: a string, then two string lists. Each one is passed
            // whether or not the caller supplies it.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES V2( ")
                .Arg(str, " , ")
                .Arg(strList0, " , ")
                .Arg(strList1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_ISO_TOLERANCE_ZONES"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrMeasureControlIsoTolerance_Zones()
        {
            // This one has only a header and no arguments. Its header is the prefix of both the
            // MENU and V2 headers, without any suffix.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL ISO TOLERANCE_ZONES( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_TEST_SUMMARY_GET"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='MsclEngine.MInt mInt '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureControlTestSummaryGet(System.Collections.Generic.IEnumerable<string> strList, out MsclEngine.MInt mInt)
        {
            // A required string list fills the first slot, and an MInt handle created by the
            // builder fills the second and is returned through mInt.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL TEST SUMMARY GET( ")
                .Arg(strList, " , ")
                .Arg<MsclEngine.MInt>(out mInt, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_VALUES_GET"<br/>
///  <paramref name='MsclEngine.MDblList mDblList '/><br/>
///  <paramref name='MsclEngine.MIntList mIntList '/><br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='string? str1 '/><br/>
///  <paramref name='int? iVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureControlValuesGet(out MsclEngine.MDblList mDblList, out MsclEngine.MIntList mIntList, string str0, System.Collections.Generic.IEnumerable<string> strList, string? str1 = null, int? iVal = null)
        {
            // The two output handles come first: an MDblList in slot one and an MIntList in slot
            // two, both returned through out parameters. After them come the required str0 and
            // strList and then the optional str1 and iVal, six slots in all. Moving an input
            // parameter ahead of the outputs in the chain would change every slot's position.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL VALUES GET( ")
                .Arg<MsclEngine.MDblList>(out mDblList, " , ")
                .Arg<MsclEngine.MIntList>(out mIntList, " , ")
                .Arg(str0, " , ")
                .Arg(strList, " , ")
                .Arg(str1, " , ")
                .Arg(iVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CONTROL_VALUES_SUMMARY_GET"<br/>
///  <paramref name='MsclEngine.MDblList mDblList '/><br/>
///  <paramref name='MsclEngine.MIntList mIntList '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList1 '/><br/>
///  <paramref name='string? str '/><br/>
///  <paramref name='int? iVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureControlValuesSummaryGet(out MsclEngine.MDblList mDblList, out MsclEngine.MIntList mIntList, System.Collections.Generic.IEnumerable<string> strList0, System.Collections.Generic.IEnumerable<string>? strList1 = null, string? str = null, int? iVal = null)
        {
            // The first two slots are the MDblList and MIntList outputs, then a required string
            // list, then an optional string list, string and int. There are six slots in all, and
            // every one is added even when an optional value is left at null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CONTROL VALUES SUMMARY GET( ")
                .Arg<MsclEngine.MDblList>(out mDblList, " , ")
                .Arg<MsclEngine.MIntList>(out mIntList, " , ")
                .Arg(strList0, " , ")
                .Arg(strList1, " , ")
                .Arg(str, " , ")
                .Arg(iVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_DATA_COLOR_MAP_THICKNESS_PROBE_FROM_CS"<br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureData_Color_MapThicknessProbe_From_Cs(string? str = null)
        {
            // The single optional string defaults to null and still fills the only slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE DATA_COLOR_MAP THICKNESS PROBE_FROM_CS( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_MEASUREMENT_PARAMETERS.COPY_PASTE"<br/>
///  <paramref name='string? str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureMeasurement_ParametersCopy_Paste(string? str = null, System.Collections.Generic.IEnumerable<string>? strList = null)
        {
            // A string and then a string list fill the two slots. Both are optional and both are
            // always passed to Arg.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE MEASUREMENT_PARAMETERS COPY_PASTE( ")
                .Arg(str, " , ")
                .Arg(strList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CNC_PROBE_LOCAL_ALIGNED"<br/>
///  <paramref name='string str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='int iVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureCnc_ProbeLocal_Aligned(string str, System.Collections.Generic.IEnumerable<string> strList, int iVal)
        {
            // There are three required slots: a string, a string list, then an int. The header
            // spells out CNC_PROBE LOCAL_ALIGNED, and that text is what the command carries.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CNC_PROBE LOCAL_ALIGNED( ")
                .Arg(str, " , ")
                .Arg(strList, " , ")
                .Arg(iVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CNC_COMPARISON_POINT_SHANK"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureCncComparison_PointShank(string str0, double dVal0, double dVal1, string str1, string str2)
        {
            // There are five slots in a fixed order: a string, two doubles, then two strings. For
            // example, calling with "p", 1.0, 2.0, "x" and "y" places them in exactly that order.
            // All five are required.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CNC COMPARISON_POINT SHANK( ")
                .Arg(str0, " , ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(str1, " , ")
                .Arg(str2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CNC_COMPARISON_POINT_SHANK_CONFIGURE"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/>
///  <paramref name='double? dVal0 '/><br/>
///  <paramref name='double? dVal1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureCncComparison_PointShankConfigure(System.Collections.Generic.IEnumerable<string>? strList = null, double? dVal0 = null, double? dVal1 = null)
        {
            // There are three optional slots: a string list and two nullable doubles. They are
            // always passed, so the command keeps three slots even when no arguments are given.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CNC COMPARISON_POINT SHANK CONFIGURE( ")
                .Arg(strList, " , ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CNC_COMPARISON_POINT_VIRTUAL_STYLUS"<br/>
///  <paramref name='string str '/><br/>
///  <paramref name='double dVal '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨double⟩ dValList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureCncComparison_PointVirtual_Stylus(string str, double dVal, System.Collections.Generic.IEnumerable<double> dValList)
        {
            // There are three required slots: a string, a double, then a list of doubles. The list
            // goes through the Arg overload for IEnumerable<double>.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE CNC COMPARISON_POINT VIRTUAL_STYLUS( ")
                .Arg(str, " , ")
                .Arg(dVal, " , ")
                .Arg(dValList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_CNC_SURFCP_RELATIV"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasure_Cnc_Surfcp_Relativ(string str0, string str1)
        {
            // Two required strings fill the two slots. The header keeps MEASURE_CNC_SURFCP_RELATIV
            // as one underscored word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE_CNC_SURFCP_RELATIV( ")
                .Arg(str0, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_COMPARISON_POINT_RELATIVE_OFFSET"<br/>
///  <paramref name='string str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureComparison_PointRelative_Offset(string str, System.Collections.Generic.IEnumerable<string> strList)
        {
            // A required string goes in the first slot and a required string list in the second.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE COMPARISON_POINT RELATIVE_OFFSET( ")
                .Arg(str, " , ")
                .Arg(strList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_COMPARISON_POINT_RELATIVE_OFFSET.PREPARE"<br/>
///  <paramref name='string str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='MsclEngine.MString mStr '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureComparison_PointRelative_OffsetPrepare(string str, System.Collections.Generic.IEnumerable<string> strList, out MsclEngine.MString mStr)
        {
            // A string and a string list fill slots one and two. An MString handle created by the
            // builder fills slot three and is returned through mStr. Apart from that extra output
            // slot, this has the same layout as SybetroMcrMeasureComparison_PointRelative_Offset.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE COMPARISON_POINT RELATIVE_OFFSET PREPARE( ")
                .Arg(str, " , ")
                .Arg(strList, " , ")
                .Arg<MsclEngine.MString>(out mStr, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_EXTRACT_SURFCP_RELATIV"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string? str2 '/><br/>
///  <paramref name='string? str3 '/><br/>
///  <paramref name='double? dVal0 '/><br/>
///  <paramref name='string? str4 '/><br/>
///  <paramref name='string? str5 '/><br/>
///  <paramref name='string? str6 '/><br/>
///  <paramref name='double? dVal1 '/><br/>
///  <paramref name='string? str7 '/><br/>
///  <paramref name='double? dVal2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasure_Extract_Surfcp_Relativ(string str0, string str1, string? str2 = null, string? str3 = null, double? dVal0 = null, string? str4 = null, string? str5 = null, string? str6 = null, double? dVal1 = null, string? str7 = null, double? dVal2 = null)
        {
            // There are eleven slots. Slots one and two are the required strings str0 and str1,
            // slots three and four are optional strings, slot five is a nullable double, slots six
            // to eight are optional strings, slot nine is a nullable double, slot ten is a string
            // and slot eleven is a nullable double. Every optional value is added even when null,
            // so supplying only dVal2 still leaves slots three to ten filled with nulls in front
            // of it.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE_EXTRACT_SURFCP_RELATIV( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(str3, " , ")
                .Arg(dVal0, " , ")
                .Arg(str4, " , ")
                .Arg(str5, " , ")
                .Arg(str6, " , ")
                .Arg(dVal1, " , ")
                .Arg(str7, " , ")
                .Arg(dVal2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_SPHERE_ADAPTER"<br/>
///  <paramref name='string str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureSphereAdapter(string str, System.Collections.Generic.IEnumerable<string> strList)
        {
            // A required string fills the first slot and a required string list the second.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE SPHERE ADAPTER( ")
                .Arg(str, " , ")
                .Arg(strList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.MEASURE_TRANSFER_DEVIATIONS"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='int iVal '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrMeasureTransfer_Deviations(string str0, System.Collections.Generic.IEnumerable<string> strList, int iVal, string str1)
        {
            // There are four required slots: a string, a string list, an int, then a string. The
            // int sits in the third position, between the list and the final string.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR MEASURE TRANSFER_DEVIATIONS( ")
                .Arg(str0, " , ")
                .Arg(strList, " , ")
                .Arg(iVal, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SV_MIRRORING"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSv_Mirroring()
        {
            // This is a command with no arguments. The header keeps SV_MIRRORING underscored.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SV_MIRRORING( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SV_NEW_PIECE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSv_New_Piece()
        {
            // The chain has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SV_NEW_PIECE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.OPTIONS_CNC_TACTILE_CONFIGURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrOptionsCncTactileConfigure()
        {
            // This one has only a header and no arguments. Each word of the command name is
            // separated by a space in the header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR OPTIONS CNC TACTILE CONFIGURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PIECE_NEW_FROM_POLYGONAL_MODELS"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrPieceNewFrom_Polygonal_Models()
        {
            // This is a command with no parameters. The header keeps FROM_POLYGONAL_MODELS as one
            // underscored word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PIECE NEW FROM_POLYGONAL_MODELS( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PIECE_PLAY_INSPECTION_SCRIPTS_AND_UNMEASURED"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPiecePlay_InspectionScripts_And_Unmeasured(System.Collections.Generic.IEnumerable<string> strList0, System.Collections.Generic.IEnumerable<string> strList1)
        {
            // Two required string lists fill the two slots in declaration order. Swapping them
            // changes which list sits in which position.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PIECE PLAY_INSPECTION SCRIPTS_AND_UNMEASURED( ")
                .Arg(strList0, " , ")
                .Arg(strList1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PIECE_PROPERTIES_CUSTOM_GET_VALUE"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='MsclEngine.MString mStr '/><br/>
///  <paramref name='string? str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPiecePropertiesCustomGet_Value(string str0, out MsclEngine.MString mStr, string? str1 = null)
        {
            // A required string fills the first slot. An MString handle created by the builder
            // takes the second slot and is returned through mStr. The optional str1 comes third
            // and is passed even when null, so the output handle is always the middle slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PIECE PROPERTIES CUSTOM GET_VALUE( ")
                .Arg(str0, " , ")
                .Arg<MsclEngine.MString>(out mStr, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PIECE_PROPERTIES_CUSTOM_SET_VALUE"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrPiecePropertiesCustomSet_Value(string str0, string str1)
        {
            // Two required strings fill the two slots, in declaration order.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PIECE PROPERTIES CUSTOM SET_VALUE( ")
                .Arg(str0, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SYBETRO.EXPORT_PIWEB_MESHMODEL_CALCULATE_DISTANCES"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='int iVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSybetroExportPiweb_MeshmodelCalculateDistances(string str0, string str1, int iVal)
        {
            // There are three required slots: two strings followed by an int.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SYBETRO EXPORT PIWEB_MESHMODEL CALCULATE DISTANCES( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(iVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PROBING_DEVICE_PROPERTIES.PASSWORD_PROTECTED"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrProbing_Device_PropertiesPassword_Protected()
        {
            // This is a command with no arguments. The header keeps PROBING_DEVICE_PROPERTIES and
            // PASSWORD_PROTECTED as two underscored words.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PROBING_DEVICE_PROPERTIES PASSWORD_PROTECTED( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.PROJECT_PROPERTIES_CUSTOM_REMOVE_SYBETRO"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrProjectPropertiesCustomRemoveSybetro()
        {
            // The chain has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR PROJECT PROPERTIES CUSTOM REMOVE SYBETRO( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.REFERENCE_CREATE_FROM_PRIMITIVES"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrReferenceCreate_From_Primitives(System.Collections.Generic.IEnumerable<string>? strList = null, string? str = null)
        {
            // A string list and a string fill the two slots. Both default to null and are always
            // passed.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR REFERENCE CREATE_FROM_PRIMITIVES( ")
                .Arg(strList, " , ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.REPORT_ITEM_SNAPSHOT_CAPTURE_AND_EXPORT"<br/>
///  <paramref name='string? str0 '/><br/>
///  <paramref name='string? str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrReport_ItemSnapshotCapture_And_Export(string? str0 = null, string? str1 = null)
        {
            // Two optional strings fill two slots, and both are passed even when left at null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR REPORT_ITEM SNAPSHOT CAPTURE_AND_EXPORT( ")
                .Arg(str0, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SELECT_DATA_POINTS_FROM_EXTRACTED_FEATURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSelectData_PointsFrom_Extracted_Feature()
        {
            // This is a command with no parameters, so the chain goes straight from Hdr to End.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SELECT DATA_POINTS FROM_EXTRACTED_FEATURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SELECT_DATA_POINTS_FROM_REFERENCE_SURFACES"<br/>
///  <paramref name='string? str0 '/><br/>
///  <paramref name='string? str1 '/><br/>
///  <paramref name='double? dVal0 '/><br/>
///  <paramref name='double? dVal1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSelectData_PointsFrom_Reference_Surfaces(string? str0 = null, string? str1 = null, double? dVal0 = null, double? dVal1 = null)
        {
            // There are four optional slots: two strings, then two nullable doubles. All four are
            // always added, so the slot positions stay fixed when some are left out.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SELECT DATA_POINTS FROM_REFERENCE_SURFACES( ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_GUIDING_INSTRUCTION_CONDITIONAL"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='string? str0 '/><br/>
///  <paramref name='string? str1 '/><br/>
///  <paramref name='string? str2 '/><br/>
///  <paramref name='string? str3 '/><br/>
///  <paramref name='string? str4 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSequenceStepGuiding_InstructionConditional(System.Collections.Generic.IEnumerable<string> strList, string? str0 = null, string? str1 = null, string? str2 = null, string? str3 = null, string? str4 = null)
        {
            // A required string list fills the first slot, followed by five optional strings in
            // slots two to six. For example, a call with only the list still produces six Arg
            // calls, the last five with null.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP GUIDING_INSTRUCTION CONDITIONAL( ")
                .Arg(strList, " , ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, " , ")
                .Arg(str3, " , ")
                .Arg(str4, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_ABOVE_SELECTED_FROM_STRING"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string? str1 '/><br/>
///  <paramref name='string? str2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddAboveSelectedFrom_String(System.Collections.Generic.IEnumerable<string> strList, string str0, string? str1 = null, string? str2 = null)
        {
            // A required string list and a required string fill slots one and two, and two
            // optional strings fill slots three and four.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED FROM_STRING( ")
                .Arg(strList, " , ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(str2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_ABOVE_SELECTED"<br/>
///  <paramref name='string str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddAboveSelected(string str)
        {
            // The single required string fills the only slot. This is the plain form of the
            // FROM_STRING command above, with no list.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ABOVE SELECTED( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_EXPORT"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddAlignmentExport()
        {
            // This is a command with only a header. The remaining MACRO_SCRIPT ADD commands below
            // that take no parameters follow the same pattern.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT EXPORT( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_PROPERTIES_UPDATEABLE_CONFIGURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddAlignmentPropertiesUpdateableConfigure()
        {
            // The chain has a header and no arguments, and ends in CONFIGURE.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT PROPERTIES UPDATEABLE CONFIGURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_ALIGNMENT_REMEASURE_FROM_FILE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddAlignmentRemeasure_From_File()
        {
            // This command has no argument slots. REMEASURE_FROM_FILE stays underscored in the
            // header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD ALIGNMENT REMEASURE_FROM_FILE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_COLLISION_DETECTION_CONFIGURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddCollision_DetectionConfigure()
        {
            // This is a command with only a header and no arguments.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD COLLISION_DETECTION CONFIGURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_GUIDING_INSTRUCTION_CONDITIONAL_CONFIGURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddGuiding_InstructionConditionalConfigure()
        {
            // The chain has a header and no argument slots. The header ends in CONDITIONAL
            // CONFIGURE, while the summary's dotted name ends in CONDITIONAL_CONFIGURE.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD GUIDING_INSTRUCTION CONDITIONAL CONFIGURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_MACRO_COMMAND_SWITCH"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='string str1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddMacro_Command_Switch(string str0, System.Collections.Generic.IEnumerable<string> strList, string str1)
        {
            // There are three required slots: a string, a string list, then a string.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD MACRO_COMMAND_SWITCH( ")
                .Arg(str0, " , ")
                .Arg(strList, " , ")
                .Arg(str1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_MEASURE_CONTROL_VIEW_RESTORE_CONFIGURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddMeasureControl_ViewRestoreConfigure()
        {
            // This is a command with no arguments. CONTROL_VIEW in the header joins two words with
            // an underscore where most headers use spaces.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD MEASURE CONTROL_VIEW RESTORE CONFIGURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_PROBE_DEVICE_GO_HOME"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddProbe_DeviceGo_Home()
        {
            // The chain has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD PROBE_DEVICE GO_HOME( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MACRO_SCRIPT_ADD_TOOLCHANGE_CONFIRMATION_MESSAGE_CONFIGURE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrSequenceStepMacro_ScriptAddToolchange_Confirmation_MessageConfigure()
        {
            // This is a command with no arguments. The header keeps
            // TOOLCHANGE_CONFIRMATION_MESSAGE as one underscored word.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MACRO_SCRIPT ADD TOOLCHANGE_CONFIRMATION_MESSAGE CONFIGURE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_MEASUREMENT_OBJECT_NAMES_GET"<br/>
///  <paramref name='MsclEngine.MStringList mStrList '/><br/>
///  <paramref name='string? str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨int⟩? iValist '/><br/>
///  <paramref name='int? iVal0 '/><br/>
///  <paramref name='int? iVal1 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSequenceStepMeasurement_ObjectNamesGet(out MsclEngine.MStringList mStrList, string? str = null, System.Collections.Generic.IEnumerable<int>? iValist = null, int? iVal0 = null, int? iVal1 = null)
        {
            // The output MStringList handle comes first and is returned through mStrList. It is
            // followed by an optional string, an optional list of ints and two nullable ints, five
            // slots in all. The int list goes through the Arg overload for IEnumerable<int>. Every
            // optional slot is still added when null, so the output handle stays in slot one.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP MEASUREMENT_OBJECT NAMES GET( ")
                .Arg<MsclEngine.MStringList>(out mStrList, " , ")
                .Arg(str, " , ")
                .Arg(iValist, " , ")
                .Arg(iVal0, " , ")
                .Arg(iVal1, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.SEQUENCE_STEP_OBJECT_ADD_ABOVE_SELECTED"<br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrSequenceStepObjectAddAboveSelected(string? str = null)
        {
            // The single optional string defaults to null and still fills the only slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR SEQUENCE STEP OBJECT ADD ABOVE SELECTED( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TEMPERATURE_MEASUREMENT_CREATE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrTemperature_MeasurementCreate()
        {
            // This is a command with no arguments.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TEMPERATURE_MEASUREMENT CREATE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_DATA_NAMES_GET_FROM_OBJECT"<br/>
///  <paramref name='string str '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrTreeviewDataNamesGet_From_Object(string str, out MsclEngine.MStringList mStrList)
        {
            // A required string fills slot one, and an MStringList handle created by the builder
            // fills slot two and is returned through mStrList.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW DATA NAMES GET_FROM_OBJECT( ")
                .Arg(str, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_FEATURE_DISPLAY_DEVIATIONS"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrTreeviewFeatureDisplayDeviations()
        {
            // The chain has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW FEATURE DISPLAY DEVIATIONS( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_DATUM_LABEL_SEARCH"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrTreeviewObjectDatum_LabelSearch()
        {
            // This is a command with only a header. DATUM_LABEL stays underscored in the header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT DATUM_LABEL SEARCH( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_GROUP"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrTreeviewObjectGroup()
        {
            // This is a command with no arguments.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT GROUP( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_NAME_SELECTED_GET"<br/>
///  <paramref name='MsclEngine.MStringList mStrList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrTreeviewObjectNameSelectedGet(out MsclEngine.MStringList mStrList)
        {
            // The only slot is an output: an MStringList handle created by the builder and
            // returned through mStrList. The caller passes nothing in.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT NAME SELECTED GET( ")
                .Arg<MsclEngine.MStringList>(out mStrList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_PROPERTIES_COPY_EXTRACTION_PARAMETERS"<br/>
///  <paramref name='string? str '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrTreeviewObjectPropertiesCopyExtractionParameters(string? str = null, System.Collections.Generic.IEnumerable<string>? strList = null)
        {
            // A string and a string list fill the two slots. Both are optional and both are always
            // passed.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT PROPERTIES COPY EXTRACTION PARAMETERS( ")
                .Arg(str, " , ")
                .Arg(strList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_PROPERTIES_MEASUREMENT_METHOD_GET"<br/>
///  <paramref name='MsclEngine.MString mStr '/><br/>
///  <paramref name='string str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrTreeviewObjectPropertiesMeasurement_MethodGet(out MsclEngine.MString mStr, string str)
        {
            // The output MString handle takes slot one and is returned through mStr, and the
            // required input string comes second. Because of this order, the output comes before
            // the input in the command.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT PROPERTIES MEASUREMENT_METHOD GET( ")
                .Arg<MsclEngine.MString>(out mStr, " , ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_PROPERTIES_SEARCH_AND_RENAME"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrTreeviewObjectPropertiesSearch_And_Rename()
        {
            // This is a command with no arguments. SEARCH_AND_RENAME stays underscored in the
            // header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT PROPERTIES SEARCH_AND_RENAME( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TREEVIEW_OBJECT_SET_NEW_NAME_WITH_RUNNING_INDEX"<br/>
///  <paramref name='string? str '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrTreeviewObjectSetNew_NameWith_Running_Index(string? str = null)
        {
            // The single optional string defaults to null and still fills the only slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TREEVIEW OBJECT SET NEW_NAME WITH_RUNNING_INDEX( ")
                .Arg(str, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CAD_UPDATE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCadUpdate()
        {
            // The chain has a header and no argument slots.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CAD UPDATE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.CSV_UPDATE"<br/>
        /// </summary>
        public static MsclEngine.Command SybetroMcrCsvUpdate()
        {
            // This is a command with no arguments. It matches SybetroMcrCadUpdate except that CSV
            // replaces CAD in the header.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR CSV UPDATE( ")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.WINDOW_VISUAL_LAYOUT_PATH_GET"<br/>
///  <paramref name='MsclEngine.MString mStr '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrWindowVisual_LayoutPathGet(out MsclEngine.MString mStr)
        {
            // The only slot is an MString output created by the builder and returned through mStr.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR WINDOW VISUAL_LAYOUT PATH GET( ")
                .Arg<MsclEngine.MString>(out mStr, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.WPT100.GET_DATA"<br/>
///  <paramref name='MsclEngine.MStringList mStrList0 '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList1 '/><br/>
///  <paramref name='string str '/><br/>
///  <paramref name='int iVal '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrWpt100Get_Data(out MsclEngine.MStringList mStrList0, out MsclEngine.MStringList mStrList1, string str, int iVal)
        {
            // Two MStringList outputs take slots one and two and are returned through mStrList0
            // and mStrList1. They are followed by a required string and a required int.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR WPT100 GET_DATA( ")
                .Arg<MsclEngine.MStringList>(out mStrList0, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList1, " , ")
                .Arg(str, " , ")
                .Arg(iVal, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.WPT100.TRANSFER_TEMPERATURE"<br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='int iVal '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='string str2 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrWpt100Transfer_Temperature(string str0, int iVal, string str1, string str2)
        {
            // There are four required slots: a string, an int, then two strings. The first two
            // have the same layout as the machine-controller transfer command, and this one adds a
            // fourth string.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR WPT100 TRANSFER_TEMPERATURE( ")
                .Arg(str0, " , ")
                .Arg(iVal, " , ")
                .Arg(str1, " , ")
                .Arg(str2, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.BUILDTIME_TEST"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨int⟩ iValist '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨double⟩ dValList '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList '/><br/>
///  <paramref name='MsclEngine.MIntList mIntList '/><br/>
///  <paramref name='MsclEngine.MDblList mDblList '/><br/>
///  <paramref name='MsclEngine.MString mStr '/><br/>
///  <paramref name='MsclEngine.MInt mInt '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrBuildtimeTest(System.Collections.Generic.IEnumerable<string> strList, System.Collections.Generic.IEnumerable<int> iValist, System.Collections.Generic.IEnumerable<double> dValList, out MsclEngine.MStringList mStrList, out MsclEngine.MIntList mIntList, out MsclEngine.MDblList mDblList, out MsclEngine.MString mStr, out MsclEngine.MInt mInt, out MsclEngine.MDbl mDbl)
        {
            // There are nine slots. The first three are input lists of strings, ints and doubles,
            // each through its own IEnumerable overload. The last six are outputs created by the
            // builder: a string list, an int list, a double list, a string, an int and a double.
            // The chain touches each input and output type once, so a change to how one kind of
            // argument is added shows up in this command.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR BUILDTIME TEST( ")
                .Arg(strList, " , ")
                .Arg(iValist, " , ")
                .Arg(dValList, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList, " , ")
                .Arg<MsclEngine.MIntList>(out mIntList, " , ")
                .Arg<MsclEngine.MDblList>(out mDblList, " , ")
                .Arg<MsclEngine.MString>(out mStr, " , ")
                .Arg<MsclEngine.MInt>(out mInt, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.BUILDTIME_SEQUENCE_TEST"<br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrBuildtimeSequenceTest(System.Collections.Generic.IEnumerable<string>? strList = null)
        {
            // The single optional string list defaults to null and is always passed as the only
            // slot.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR BUILDTIME SEQUENCE TEST( ")
                .Arg(strList, "")
                .End().cmd;
        }

        /// <summary>
        /// 
        ///  "SYBETRO.MCR.TEST_MACRO_PARSING.BUILDTIME"<br/>
///  <paramref name='int iVal0 '/><br/>
///  <paramref name='int iVal1 '/><br/>
///  <paramref name='double dVal0 '/><br/>
///  <paramref name='double dVal1 '/><br/>
///  <paramref name='string str0 '/><br/>
///  <paramref name='string str1 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨int⟩ iValist0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨double⟩ dValList0 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩ strList0 '/><br/>
///  <paramref name='MsclEngine.MInt mInt '/><br/>
///  <paramref name='MsclEngine.MDbl mDbl '/><br/>
///  <paramref name='MsclEngine.MString mStr '/><br/>
///  <paramref name='MsclEngine.MIntList mIntList '/><br/>
///  <paramref name='MsclEngine.MDblList mDblList '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList0 '/><br/>
///  <paramref name='MsclEngine.MStringList mStrList1 '/><br/>
///  <paramref name='int? iVal2 '/><br/>
///  <paramref name='double? dVal2 '/><br/>
///  <paramref name='string? str2 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨int⟩? iValist1 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨double⟩? dValList1 '/><br/>
///  <paramref name='System.Collections.Generic.IEnumerable⟨string⟩? strList1 '/><br/>
///  <paramref name='int? iVal3 '/><br/>
///  <paramref name='double? dVal3 '/><br/>
///  <paramref name='string? str3 '/><br/></summary>
        
        public static MsclEngine.Command SybetroMcrTest_Macro_ParsingBuildtime(int iVal0, int iVal1, double dVal0, double dVal1, string str0, string str1, System.Collections.Generic.IEnumerable<int> iValist0, System.Collections.Generic.IEnumerable<double> dValList0, System.Collections.Generic.IEnumerable<string> strList0, out MsclEngine.MInt mInt, out MsclEngine.MDbl mDbl, out MsclEngine.MString mStr, out MsclEngine.MIntList mIntList, out MsclEngine.MDblList mDblList, out MsclEngine.MStringList mStrList0, out MsclEngine.MStringList mStrList1, int? iVal2 = null, double? dVal2 = null, string? str2 = null, System.Collections.Generic.IEnumerable<int>? iValist1 = null, System.Collections.Generic.IEnumerable<double>? dValList1 = null, System.Collections.Generic.IEnumerable<string>? strList1 = null, int? iVal3 = null, double? dVal3 = null, string? str3 = null)
        {
            // There are twenty-five slots in fixed groups. Slots one to six are two ints, two
            // doubles and two strings. Slots seven to nine are input lists of ints, doubles and
            // strings. Slots ten to sixteen are seven output handles created by the builder: an
            // int, a double, a string, an int list, a double list and two string lists. Slots
            // seventeen to twenty-two are nullable int, double and string followed by optional
            // int, double and string lists. Slots twenty-three to twenty-five are a nullable int,
            // a nullable double and an optional string. All optional slots are added even when
            // null, so str3 is always the twenty-fifth value and the only one with the empty
            // separator.
            return new MsclEngine.CommandBuilder<MsclEngine.Command>()
                .Hdr("SYBETRO MCR TEST_MACRO_PARSING BUILDTIME( ")
                .Arg(iVal0, " , ")
                .Arg(iVal1, " , ")
                .Arg(dVal0, " , ")
                .Arg(dVal1, " , ")
                .Arg(str0, " , ")
                .Arg(str1, " , ")
                .Arg(iValist0, " , ")
                .Arg(dValList0, " , ")
                .Arg(strList0, " , ")
                .Arg<MsclEngine.MInt>(out mInt, " , ")
                .Arg<MsclEngine.MDbl>(out mDbl, " , ")
                .Arg<MsclEngine.MString>(out mStr, " , ")
                .Arg<MsclEngine.MIntList>(out mIntList, " , ")
                .Arg<MsclEngine.MDblList>(out mDblList, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList0, " , ")
                .Arg<MsclEngine.MStringList>(out mStrList1, " , ")
                .Arg(iVal2, " , ")
                .Arg(dVal2, " , ")
                .Arg(str2, " , ")
                .Arg(iValist1, " , ")
                .Arg(dValList1, " , ")
                .Arg(strList1, " , ")
                .Arg(iVal3, " , ")
                .Arg(dVal3, " , ")
                .Arg(str3, "")
                .End().cmd;
        }
    }
}
