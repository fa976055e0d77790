// Stand-in for the PolyWorks plug-in type library (IMPluginLib), written from the plug-in's callers:
// only the members the plug-in implements or calls, plus what the stand-in host calls on the
// plug-in's objects. Not the real type library.
namespace IMPluginLib
{
    /// <summary>The host object handed to IIMPlugin.Load.</summary>
    public interface IIMHost
    {
    }

    public interface IIMPlugin
    {
        string PlgNameGet();
        void PlgVersionGet(ref int major_, ref int minor_, ref int dot_);
        int Load(IIMHost host);
        int Unload();
    }

    public interface IIMCommandEnum
    {
        int CmdsGetNb();
        void CmdGet(int index, out IIMCommand cmd);
    }

    /// <summary>A plug-in command as the host sees it.</summary>
    public interface IIMCommand
    {
        string CmdNameGet();
        string MenuLocationGet();
        IIMCommandParameterEnum ParamEnumGet();
        ECommandReturnCodes Execute(IIMCommandArgumentEnum argEnum);
    }

    public interface IIMCommandParameterEnum
    {
        int ParamsGetNb();
        void ParamGet(int index, out IIMCommandParameter param);
    }

    public interface IIMCommandParameter
    {
        EParameterDirection ParamDirGet();
        EParameterType ParamTypeGet();
        string ParamDescGet();
        /// <summary>The default value (int, double or string), or null when there is none.</summary>
        object DefaultValueGet();
    }

    /// <summary>The arguments of one command call, one per parameter.</summary>
    public interface IIMCommandArgumentEnum
    {
        int ArgsGetNb();
        void ArgGet(int index, out IIMCommandArgument arg);
        /// <summary>Sets argument <paramref name="index"/>; an index past the end appends.</summary>
        void ArgSet(int index, object value);
    }

    public interface IIMCommandArgument
    {
        EParameterType TypeGet();
        /// <summary>int, double, string, int[], double[], string[], or null when the argument is empty.</summary>
        object ValueGet();
    }

    /// <summary>Only an alias target in the plug-in.</summary>
    public interface IPoint
    {
    }

    public enum ECommandReturnCodes
    {
        // success
        ECRC_OK = 0, eccrOk = 0, CCRC_eOK = 0, COMMAND_RESULT_OK = 0, eCRC_Success = 0, RC_OK = 0,
        crPositive = 0, eCommandReturnCodes_success = 0, eSuccess = 0, eNoError = 0,
        // general failure
        ECRC_GENERAL_EXECUTION_ERROR = 1, crPositiveError = 1, RC_ERROR = 1, eCRC_Fail = 1,
        CCRC_eInvalidExecution = 1, eccrFailed = 1, COMMAND_RESULT_FAILED = 1, eFail = 1, eCommandFailed = 1,
        ECRC_ERROR = 1, ECRC_UNKNOWN = 1, eCommandReturnCodes_applicationError = 1,
        // cancelled by the user
        ECRC_CANCEL = 2, crNegative = 2, eCRC_Canceled = 2, ECRC_USER_ABORT = 2,
        eCommandReturnCodes_userCanceled = 2, ECRC_ABORT = 2,
        // wrong input or arguments
        ECRC_INPUTERROR = 3, COMMAND_RESULT_INVALID_PARAMETER = 3, CCRC_eInvalidContent = 3,
        ECRC_WRONG_ARGUMENTS = 3, eCommandReturnCodes_invalidInput = 3, eCommandReturnCodes_invalidParameter = 3,
    }

    public enum EParameterDirection
    {
        // input
        IN = 0, PARAM_IN = 0, INP = 0, Input = 0, eIn = 0, EPD_IN = 0, CPD_in = 0, eIN = 0, epdIn = 0, edIn = 0,
        eParam_Input = 0, eParameterDirection_in = 0, ecp_in = 0, PARAM_DIRECTION_IN = 0, ED_IN = 0,
        EParameterDirection_In = 0, E_INPUT = 0, eParamInput = 0, epdIN = 0, PD_IN = 0, epInput = 0,
        IMPLUGIN_PARADIR_IN = 0, Parameter_In = 0, Const = 0, MSCL_DIR_IN = 0, EPD_INPUT = 0, E_GET_ARG = 0,
        pdIn = 0, ParameterIn = 0, EParamDirIn = 0, EParameterDirection_IN = 0,
        MCR_PARAM_DIRECTION_IN = 0, PARAMETER_IN = 0, pmInput = 0, PARM_IN = 0, ParamIn = 0,
        // output: the host writes back in-out parameters, so every output spelling is edInOut
        edInOut = 1, Output = 1, ecp_out = 1, PARAM_DIRECTION_OUT = 1, OUT = 1, eOut = 1, EPD_OUT = 1,
        eParameterDirection_out = 1, pdOut = 1, PARAM_OUT = 1, CPD_out = 1, E_OUTPUT = 1, eParam_Output = 1,
        eParamOutput = 1, EPD_OUTPUT = 1, EParameterDirection_Out = 1, PARAMETER_OUT = 1, epOutput = 1,
        ParamOut = 1, epdOUT = 1, DD_OUT = 1,
    }

    public enum EParameterType
    {
        // string
        STRING = 0, VT_BSTR = 0, eString = 0, CPT_String = 0, eSTRING = 0, eptString = 0, ptString = 0,
        ept_string = 0, EP_STRING = 0, Str = 0, EPT_STRING = 0, eParam_String = 0, EParameterType_String = 0,
        String = 0, EPT_STR = 0, eParamString = 0, E_STRING = 0, IMPLUGIN_PARATYPE_STRING = 0,
        eParameterType_string = 0, PT_STRING = 0, edStr = 0, ptStringin = 0, Parameter_String = 0,
        MCR_PARAM_TYPE_STRING = 0, eStringParam = 0, MSCL_STRING = 0, E_STRING_PARAM = 0,
        EParameterType_STRING = 0, eptSTRING = 0, edString = 0, PT_Str = 0,
        // integer
        CPT_Int = 1, VT_I4 = 1, PARAM_TYPE_INT = 1, Int = 1, EPT_INT = 1, eParam_Integer = 1,
        eInt = 1, eParamInt = 1, eptInt = 1, eptINT = 1, E_INT = 1, EParamTypeInt = 1, ept_int = 1, edInt = 1,
        eParameterType_int = 1, PARAMETER_INTEGER = 1, Integer = 1, ptInt = 1, IMPLUGIN_PARATYPE_INTEGER = 1,
        MSCL_PAR_INT = 1, EParameterType_Int = 1, PT_INT = 1,
        // double
        DOUBLE = 2, DBL = 2, eDouble = 2, Double = 2, eDBL = 2, EPT_DBL = 2, eptDouble = 2, ptDouble = 2,
        eParameterType_double = 2, eptDBL = 2, MSCL_PAR_DBL = 2, Parameter_Double = 2, PT_Double = 2,
        PARAM_TYPE_DOUBLE = 2, PARM_DOUBLE = 2, edDbl = 2, EParamTypeDouble = 2,
        // string array
        STRING_ARRAY = 3, EPT_STR_ARR = 3, eStringList = 3, STRING_ARR = 3, eParam_StringArray = 3,
        E_STRING_ARRAY = 3, eParamStringArray = 3, E_STRING_ARR_PARAM = 3, EParameterType_StringArray = 3,
        ptStringArray = 3, EP_STRING_ARR = 3, PT_STRING_ARRAY = 3, ept_string_array = 3, StrArray = 3,
        edStrList = 3, EPT_STRING_ARR = 3, PARAMETER_STRING_ARR = 3, eptSTRING_ARR = 3, StringArray = 3,
        EParameterType_STRING_ARR = 3, eptStrArray = 3, eptStringArr = 3, StringArr = 3, PT_StrArr = 3,
        eStringArray = 3, MSCL_PAR_STRING_ARR = 3, eptStringMultiLang = 3, PT_STRING_ARR = 3, DT_STRING_ARR = 3,
        // integer array
        EPT_INT_ARR = 4, E_INT_ARRAY = 4, ptIntArray = 4, ept_int_array = 4, edIntList = 4,
        eptIntArray = 4,
        // double array
        EPT_DBL_ARR = 5, E_REAL_ARRAY = 5, ptDoubleArray = 5, edDblList = 5, eptDBL_ARR = 5,
    }
}
