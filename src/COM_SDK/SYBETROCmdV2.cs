/*
 * Builds plug-in commands from a list of typed parameter objects. A subclass passes a name and
 * description to the constructor, registers parameters with AddParameters and implements
 * OnExecute. InitInternal numbers the parameters in list order and adds each one's info to the
 * command line. ExecuteInternal reads every argument into its parameter, runs OnExecute and writes
 * non-input parameters back. Each parameter is its own COM parameter info and holds the MSCL
 * variable read for it; the typed subclasses expose that variable through implicit conversions and
 * indexers, and enum parameters store the enum member name as a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

using SYBETRO.Tools;

namespace SyvoZo.COM_SDK
{
	/// <summary>
	/// Base class for a new way of creating D3D plug-in commands for PolyWorks.
	/// </summary>
	public abstract class SYBETROCmdV2 : CComCmd
    {
        string _name;
        string _desc;

        /// <summary>
        /// Parameters in argument order: the position in this list becomes each parameter's Index
        /// in InitInternal, so AddParameters must be called before InitInternal runs.
        /// </summary>
        protected List<IParam> Parameters = new List<IParam>();

        protected SYBETROCmdV2(string name, [Localizable(true)] string desc, string menu = null) 
            : base()
        {
            _name = name;
            _desc = desc;

            // CommandInfo is created here rather than in InitInternal, so it already exists when
            // InitInternal adds the parameter infos to it.
            CommandInfo = new CComCmdInfo(_name, _desc);
        }

        /// <summary>
        /// Implemented by the subclass; it runs after every parameter has been read, so it can use
        /// their Variable values, and ExecuteInternal returns its code unchanged.
        /// </summary>
        protected abstract ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum);

        /// <summary>
        /// Appends in call order; for example AddParameters(a, b) followed by AddParameters(c)
        /// gives a index 0, b index 1 and c index 2 once InitInternal runs.
        /// </summary>
        protected void AddParameters(params IParam[] parameters)
        {
            Parameters.AddRange(parameters);
        }

        /// <summary>
        /// Index and registration follow the same order, so the i-th parameter info in CommandInfo
        /// and the parameter with Index i refer to the same argument position.
        /// </summary>
        protected override void InitInternal()
        {
            for (int i = 0; i < Parameters.Count; i++)
            {
                var p = Parameters[i];
                p.Index = i;
                CommandInfo.ParameterEnum.CmdParamAdd(p.GetParamInfo());
            }
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            // All parameters are read before OnExecute and only in-out and output ones are written
            // back afterwards, even when OnExecute returns a failure code.
            foreach (var p in Parameters)
            {
                // Fills Variable for every parameter, including output ones, from the argument at
                // that parameter's Index.
                p.ReadFromCom(argEnum);
            }

            var ret = OnExecute(argEnum);

            foreach (var p in Parameters)
            {
                if (p.GetParamInfo().Direction != EParameterDirection.edIn)
                {
                    p.WriteToCom(argEnum);
                }
            }

            return ret;
        }

        /// <summary>
        /// Non-generic view of Param&lt;TMvar&gt;, so the command can read, write and register
        /// parameters of different variable types in one list.
        /// </summary>
        protected interface IParam
        {
            void ReadFromCom(IIMCommandArgumentEnum argEnum);
            void WriteToCom(IIMCommandArgumentEnum argEnum);
            CComCmdParamInfo GetParamInfo();

            int Index { get; set; }
        }

        public abstract class Param<TMvar> : CComCmdParamInfo, IParam
            where TMvar : MVar, new()
        {
            /// <summary>
            /// Stays -1 until InitInternal assigns the list position; reading and writing use this
            /// position.
            /// </summary>
            public int Index { get; set; } = -1;

            public Param(string description, EParameterDirection direction, EParameterType type) : base(description, direction, type)
            {
            }
            
            /// <summary>
            /// Null until ReadFromCom runs; the conversions and indexers of the subclasses read it,
            /// so they work only after reading.
            /// </summary>
            public TMvar Variable { get; set; }

            public void ReadFromCom(IIMCommandArgumentEnum argEnum)
            {
                // Replaces Variable with a new variable read from argument position Index.
                Variable = ComIO.In<TMvar>(argEnum, Index);
            }

            public void WriteToCom(IIMCommandArgumentEnum argEnum)
            {
                // Writes the current Variable, including changes made during OnExecute, back to
                // the same argument position.
                Variable.Write(argEnum, Index);
            }

            public CComCmdParamInfo GetParamInfo()
            {
                // The parameter object is itself the parameter info, because Param derives from
                // CComCmdParamInfo.
                return this;
            }
        }

        public class IntParam : Param<MInt>
        {
            public IntParam(string description, EParameterDirection direction = EParameterDirection.IN, int? defaultValue = null)
                : base(description, direction, EParameterType.edInt)
            {
                // The default is set only when a value is given; null leaves the info without an
                // explicit default.
                if (defaultValue.HasValue)
                {
                    IntDefaultValue = defaultValue.Value;
                }
            }

            /// <summary>
            /// Goes through the implicit conversion below, which reads the value read from COM.
            /// </summary>
            public int Value => this;

            public static implicit operator int(IntParam param)
            {
                // Reads Variable.Value.Value, so Variable must already have been filled by
                // ReadFromCom.
                return param.Variable.Value.Value;
            }
        }

        public class IntArrayParam : Param<MIntList>
        {
            public IntArrayParam(string description, EParameterDirection direction, int? defaultValue = null)
                : base(description, direction, EParameterType.edIntList)
            {
                if (defaultValue.HasValue)
                {
                    // One integer default is stored for the list parameter, in the same
                    // IntDefaultValue field that IntParam uses.
                    IntDefaultValue = defaultValue.Value;
                }
            }

            public static implicit operator List<int>(IntArrayParam param)
            {
                return param.Variable.Value;
            }

            /// <summary>
            /// Element access on the list held in Variable.Value.
            /// </summary>
            public int this[int index] { 
                get
                {
                    return Variable.Value[index];
                }
                set
                {
                    Variable.Value[index] = value;
                }
            }
        }

        public class DoubleParam : Param<MDbl>
        {
            public DoubleParam(string description, EParameterDirection direction, double? defaultValue = null)
                : base(description, direction, EParameterType.edDbl)
            {
                if (defaultValue.HasValue)
                {
                    // The default is set only when a value is given, as for IntParam.
                    DoubleDefaultValue = defaultValue.Value;
                }
            }

            public static implicit operator double(DoubleParam param)
            {
                return param.Variable.Value.Value;
            }
        }

        public class DoubleArrayParam : Param<MDblList>
        {
            public DoubleArrayParam(string description, EParameterDirection direction, double? defaultValue = null)
                : base(description, direction, EParameterType.edDblList)
            {
                if (defaultValue.HasValue)
                {
                    DoubleDefaultValue = defaultValue.Value;
                }
            }

            public static implicit operator List<double>(DoubleArrayParam param)
            {
                return param.Variable.Value;
            }

            /// <summary>
            /// Element access on the list held in Variable.Value.
            /// </summary>
            public double this[int index]
            {
                get
                {
                    return Variable.Value[index];
                }
                set
                {
                    Variable.Value[index] = value;
                }
            }
        }

        public class StringParam : Param<MString>
        {
            public StringParam(string description, EParameterDirection direction = EParameterDirection.IN, string defaultValue = null)
                : base(description, direction, EParameterType.edStr)
            {
                // A null default means none is set; any other string becomes the default.
                if (defaultValue != null)
                {
                    StringDefaultValue = defaultValue;
                }
            }

            /// <summary>
            /// Goes through the implicit conversion below.
            /// </summary>
            public string Value => this;

            public static implicit operator string(StringParam param)
            {
                return param.Variable.Value;
            }
        }

        public class StringArrayParam : Param<MStringList>
        {
            public StringArrayParam(string description, EParameterDirection direction = EParameterDirection.IN, string defaultValue = null)
                : base(description, direction, EParameterType.edStrList)
            {
                if (defaultValue != null)
                {
                    StringDefaultValue = defaultValue;
                }
            }

            public static implicit operator List<string>(StringArrayParam param)
            {
                return param.Variable.Value;
            }

            public string this[int index]
            {
                get
                {
                    return Variable.Value[index];
                }
                set
                {
                    Variable.Value[index] = value;
                }
            }
        }

        /// <summary>
        /// Uses a string parameter whose value is the name of a member of T.
        /// </summary>
        public class EnumParam<T> : Param<MString>
            where T : Enum
        {
            public EnumParam(string description, EParameterDirection direction)
                : base(description, direction, EParameterType.edStr)
            {
                // The allowed values are filled from T through
                // SYBETROTools.ToPossibleValuesString.
                PossibleValues = SYBETROTools.ToPossibleValuesString<T>();
            }

            public EnumParam(string description, EParameterDirection direction, T defaultValue)
                : this(description, direction)
            {
                // The default is stored as the member name; for example OffOnEnum.On gives "On".
                StringDefaultValue = defaultValue.ToString();
            }

            public T ValueEnum
            {
                get
                {
                    // Parsing ignores case, so "on" and "ON" both give OffOnEnum.On; Enum.Parse
                    // throws on a string that names no member.
                    return (T)Enum.Parse(typeof(T), Variable.Value, true);
                }
                set
                {
                    Variable.Value = value.ToString();
                }
            }

            public static implicit operator T(EnumParam<T> param)
            {
                return param.ValueEnum;
            }
        }

        /// <summary>
        /// Reads the enum's underlying value as a boolean: zero is false and any other value is
        /// true.
        /// </summary>
        public class BooleanEnumParam<T> : EnumParam<T>
            where T : Enum
        {
            public BooleanEnumParam(string description, EParameterDirection direction) 
                : base(description, direction)
            {
            }
            
            public BooleanEnumParam(string description, EParameterDirection direction, T defaultValue) 
                : this(description, direction)
            {
                StringDefaultValue = defaultValue.ToString();
            }

            public bool ValueBool
            {
                get
                {
                    // Convert.ToBoolean on an enum converts its underlying value, so OffOnEnum.Off
                    // (0) gives false and On (1) gives true.
                    return Convert.ToBoolean(ValueEnum);
                }
                set
                {
                    // Stores the name of the member whose value is 1 for true or 0 for false; true
                    // on OffOnEnum stores "On". Enum.GetName returns null when T has no member
                    // with that value.
                    Variable.Value = Enum.GetName(typeof(T), value ? 1 : 0);
                }
            }

            public bool Value => ValueBool;

            public static implicit operator bool(BooleanEnumParam<T> param)
            {
                return param.ValueBool;
            }
        }

        /// <summary>
        /// By declaration order Off has the value 0 and On has 1, which the boolean conversions
        /// depend on.
        /// </summary>
        public enum OffOnEnum
        {
            Off,
            On
        }

        public class OffOnParam : BooleanEnumParam<OffOnEnum>
        {
            public OffOnParam(string description, EParameterDirection direction)
                : base(description, direction)
            {
            }

            public OffOnParam(string description, EParameterDirection direction, OffOnEnum defaultValue)
                : this(description, direction)
            {
                StringDefaultValue = defaultValue.ToString();
            }
        }

        /// <summary>
        /// By declaration order No has the value 0 and Yes has 1, which the boolean conversions
        /// depend on.
        /// </summary>
        public enum NoYesEnum
        {
            No,
            Yes
        }

        public class NoYesParam : BooleanEnumParam<NoYesEnum>
        {
            public NoYesParam(string description, EParameterDirection direction)
                : base(description, direction)
            {
            }

            public NoYesParam(string description, EParameterDirection direction, OffOnEnum defaultValue)
                : this(description, direction)
            {
                // Converts through the underlying value: OffOnEnum.Off (0) becomes No and On (1)
                // becomes Yes, and that name is stored as the default.
                StringDefaultValue = ((NoYesEnum)defaultValue).ToString();
            }
        }
    }
}
