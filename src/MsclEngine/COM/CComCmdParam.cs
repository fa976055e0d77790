using IMPluginLib;

namespace MsclEngine.COM
{
    /// <summary>
    /// Description, direction, type and default value of a command parameter.
    /// </summary>
    public class CComCmdParamInfo
    {
        public CComCmdParamInfo(string description, EParameterDirection direction, EParameterType type)
        {
            Description = description;
            Direction = direction;
            Type = type;
        }

        public string Description { get; }

        public EParameterDirection Direction { get; }

        public EParameterType Type { get; }

        /// <summary>Default for an omitted argument; null for none.</summary>
        public string StringDefaultValue { get; set; }

        public int? IntDefaultValue { get; set; }

        public double? DoubleDefaultValue { get; set; }

        /// <summary>The values the argument may take, comma-separated, e.g. "Off,On".</summary>
        public string PossibleValues { get; set; }

        public void ValuesSet(string values) => PossibleValues = values;
    }

    /// <summary>
    /// A command parameter as the host sees it.
    /// </summary>
    public class CComCmdParam : IIMCommandParameter
    {
        public CComCmdParam(CComCmdParamInfo info)
        {
            ParamInfo = info;
        }

        public CComCmdParam(string description, EParameterDirection direction, EParameterType type)
            : this(new CComCmdParamInfo(description, direction, type))
        {
        }

        public CComCmdParamInfo ParamInfo { get; }

        public EParameterDirection ParamDirGet() => ParamInfo.Direction;

        public EParameterType ParamTypeGet() => ParamInfo.Type;

        public string ParamDescGet() => ParamInfo.Description;

        /// <summary>The string, int or double default, in that order; null for none.</summary>
        public object DefaultValueGet() => (object)ParamInfo.StringDefaultValue ?? (object)ParamInfo.IntDefaultValue ?? ParamInfo.DoubleDefaultValue;

        public int? GetDeafultIntValue() => ParamInfo.IntDefaultValue;

        public double? GetDeafultDoubleValue() => ParamInfo.DoubleDefaultValue;

        public string GetDeafultStringValue() => ParamInfo.StringDefaultValue;

        /// <summary>
        /// Reads argument <paramref name="runtimeIndex"/> into the MVar class of the parameter's type
        /// (MString, MInt, MDbl, MStringList, MIntList, MDblList); null when there is no such argument.
        /// </summary>
        public MVar Recover(IIMCommandArgumentEnum argEnum, int runtimeIndex)
        {
            MVar v = NewVar(ParamInfo.Type);
            return ComIO.Read(v, argEnum, runtimeIndex) ? v : null;
        }

        private static MVar NewVar(EParameterType type)
        {
            switch (type)
            {
                case EParameterType.Int: return new MInt();
                case EParameterType.DOUBLE: return new MDbl();
                case EParameterType.STRING_ARRAY: return new MStringList();
                case EParameterType.EPT_INT_ARR: return new MIntList();
                case EParameterType.EPT_DBL_ARR: return new MDblList();
                default: return new MString();
            }
        }
    }
}
