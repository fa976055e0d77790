using IMPluginLib;

namespace MsclEngine.COM
{
    /// <summary>
    /// Reading and writing command arguments. Reading converts to the M-type asked for, whatever
    /// the parameter's declared type (a number read as MString, a string as MStringList ...).
    /// </summary>
    public static class ComIO
    {
        /// <summary>Argument <paramref name="index"/> as a new <typeparamref name="T"/>; empty when there is no such argument.</summary>
        public static T In<T>(IIMCommandArgumentEnum argEnum, int index) where T : MVar, new()
        {
            var v = new T();
            Read(v, argEnum, index);
            return v;
        }

        /// <summary>An empty <typeparamref name="T"/>: set its Value, then <see cref="MVar.Write"/> it.</summary>
        public static T Out<T>(IIMCommandArgumentEnum argEnum) where T : MVar, new() => new T();

        public static void OutInt(IIMCommandArgumentEnum argEnum, int index, int value) => argEnum.ArgSet(index, value);

        public static void OutIntArr(IIMCommandArgumentEnum argEnum, int index, int[] value) => argEnum.ArgSet(index, value);

        public static void OutStr(IIMCommandArgumentEnum argEnum, int index, string value) => argEnum.ArgSet(index, value);

        public static void OutStrArr(IIMCommandArgumentEnum argEnum, int index, string[] value) => argEnum.ArgSet(index, value);

        /// <summary>Sets <paramref name="v"/> from argument <paramref name="index"/>; false when there is no such argument.</summary>
        internal static bool Read(MVar v, IIMCommandArgumentEnum argEnum, int index)
        {
            if (argEnum == null || index < 0 || index >= argEnum.ArgsGetNb())
                return false;
            argEnum.ArgGet(index, out IIMCommandArgument arg);
            v.SetValue(arg?.ValueGet());
            return true;
        }
    }

    /// <summary>
    /// A recovered argument of an integrated command: its runtime slot, value and parameter.
    /// </summary>
    public class MsclArg
    {
        public int Index { get; set; }

        public MVar MsclVal { get; set; }

        public CComCmdParam ParamInfo { get; set; }
    }
}
