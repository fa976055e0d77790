// Stand-in for the argument enumeration PolyWorks hands to a plug-in command, not the real program.
using System.Collections.Generic;
using IMPluginLib;

namespace PolyWorks
{
    /// <summary>The arguments of one command call, one per parameter.</summary>
    internal sealed class ArgumentEnum : IIMCommandArgumentEnum
    {
        readonly List<Argument> args = new List<Argument>();

        public void Add(EParameterType type, object value) => args.Add(new Argument(type, value));

        public int ArgsGetNb() => args.Count;

        public void ArgGet(int index, out IIMCommandArgument arg) => arg = args[index];

        public void ArgSet(int index, object value)
        {
            while (args.Count < index)
                args.Add(new Argument(EParameterType.STRING, null));
            if (index < args.Count)
                args[index].Value = value;
            else
                args.Add(new Argument(TypeOf(value), value));
        }

        static EParameterType TypeOf(object value)
        {
            switch (value)
            {
                case int _: return EParameterType.Int;
                case double _: return EParameterType.DOUBLE;
                case string[] _: return EParameterType.STRING_ARRAY;
                case int[] _: return EParameterType.EPT_INT_ARR;
                case double[] _: return EParameterType.EPT_DBL_ARR;
                default: return EParameterType.STRING;
            }
        }
    }

    internal sealed class Argument : IIMCommandArgument
    {
        readonly EParameterType type;

        public Argument(EParameterType type, object value)
        {
            this.type = type;
            Value = value;
        }

        public object Value { get; set; }
        public EParameterType TypeGet() => type;
        public object ValueGet() => Value;
    }
}
