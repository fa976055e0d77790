using System;
using System.Collections.Generic;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Named values shared by all macros of a PolyWorks session: a macro keeps a value (e.g. the last
    /// adapter diameter entered) that a later run of it, or another macro, reads back. Names are
    /// compared without regard to case; the values live until PolyWorks closes.
    /// </summary>
    internal static class SharedVariables
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void Set(string name, string value)
        {
            lock (Values)
            {
                Values[name ?? ""] = value ?? "";
            }
        }

        /// <summary>The value kept under <paramref name="name"/>, or <paramref name="defaultValue"/> when there is none.</summary>
        public static string Get(string name, string defaultValue)
        {
            lock (Values)
            {
                return Values.TryGetValue(name ?? "", out string value) ? value : defaultValue;
            }
        }
    }

    /// <summary>
    /// SYBETRO SHARED_VARIABLE GET_VALUE ( name, value, default ): the value kept under the name, or
    /// the default when the name was never set.
    /// </summary>
    public class CmdSYBETROSharedVariableGet : SYBETROSlimCmd
    {
        public CmdSYBETROSharedVariableGet()
            : base("SYBETRO SHARED_VARIABLE GET_VALUE", "Returns the value of a variable shared by all macros of this session, or the default when it was never set")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.CreateParam("Name", EParameterDirection.IN, EParameterType.STRING);
            cmdInfo.CreateParam("Value", EParameterDirection.OUT, EParameterType.STRING);
            cmdInfo.CreateParam("Default value", EParameterDirection.IN, EParameterType.STRING).StringDefaultValue = "";
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            string name = ComIO.In<MString>(argEnum, 0);
            string defaultValue = ComIO.In<MString>(argEnum, 2).Value ?? "";
            ComIO.OutStr(argEnum, 1, SharedVariables.Get(name, defaultValue));
            return ECommandReturnCodes.ECRC_OK;
        }
    }

    /// <summary>SYBETRO SHARED_VARIABLE SET_VALUE ( name, value ): keeps the value under the name for all later macros.</summary>
    public class CmdSYBETROSharedVariableSet : SYBETROSlimCmd
    {
        public CmdSYBETROSharedVariableSet()
            : base("SYBETRO SHARED_VARIABLE SET_VALUE", "Sets a variable shared by all macros of this session")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.CreateParam("Name", EParameterDirection.IN, EParameterType.STRING);
            cmdInfo.CreateParam("Value", EParameterDirection.IN, EParameterType.STRING);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            SharedVariables.Set(ComIO.In<MString>(argEnum, 0), ComIO.In<MString>(argEnum, 1));
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
