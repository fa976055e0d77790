// Per-command caches of the PolyWorks wrappers. SYBETROCmd clears them before every command, so no
// data of a previous command or project is reused.
using System.Collections.Generic;
using MsclEngine;

namespace SYBETRO.PW.Measurements
{
    /// <summary>Custom-property values of objects, read from PolyWorks during one command.</summary>
    public static class ObjectCp
    {
        private static readonly Dictionary<string, string> Stored = new Dictionary<string, string>();

        /// <summary>The value of custom property <paramref name="key"/> of the object; "" when not set.</summary>
        public static string Get(string objectName, string key)
        {
            lock (Stored)
            {
                string id = objectName + "\n" + key;
                if (!Stored.TryGetValue(id, out string value))
                {
                    new CommandBuilder<Command>().Hdr("TREEVIEW OBJECT PROPERTIES CUSTOM GET ( ").Arg(key, ", ").Arg(out MString v, ", ").Arg(objectName, " ").End()
                        .cmd.Execute(CommandBase.ExecutionOptions.NoOutput | CommandBase.ExecutionOptions.Silent);
                    Stored[id] = value = v.Value ?? "";
                }

                return value;
            }
        }

        public static void ResetStoredCpData()
        {
            lock (Stored)
            {
                Stored.Clear();
            }
        }
    }
}

namespace SYBETRO.PW.ObjectMeasureMethods
{
    /// <summary>
    /// Measurement methods of the objects, read from PolyWorks during one command. No wrapper of
    /// this build reads measurement methods, so there is nothing stored to clear yet.
    /// </summary>
    public static class VwMeasMethods
    {
        public static void Reset()
        {
        }
    }
}
