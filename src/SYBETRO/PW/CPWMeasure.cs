using System;
using System.Collections.Generic;
using System.Linq;
using MsclEngine;
using SYBETRO.PW.CustomProperties;
using SYBETRO.PW.Measurements;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools.Math;

namespace SYBETRO.PW
{
    /// <summary>Which objects <see cref="CPWMeasure.RecoverObjects"/> reads.</summary>
    public enum ERecoverObjects
    {
        AllObjects,
    }

    /// <summary>Reads the objects of the PolyWorks project back into storage.</summary>
    public class CPWMeasure
    {
        /// <summary>
        /// The project's features with their selection, nominal and measured position (X, Y, Z),
        /// read through the tree view; <paramref name="filter"/> (may be null) keeps only some.
        /// </summary>
        public CD3DClass RecoverObjects(ERecoverObjects objects, Func<IPwObject, bool> filter)
        {
            var storage = new CD3DClass();
            var count = Query("TREEVIEW FEATURE COUNT GET ( ", out MInt n).cmd;
            if (!count.Execute(CommandBase.ExecutionOptions.NoOutput))
            {
                return storage;
            }

            var read = new Command();
            var names = new List<MString>();
            for (int i = 1; i <= n; i++)
            {
                read.Append(new CommandBuilder<Command>().Hdr("TREEVIEW FEATURE NAME GET ( ").Arg(i, ", ").Arg(out MString name, " ").End().cmd);
                names.Add(name);
            }

            read.Append(Query("TREEVIEW FEATURE NAME SELECTED GET ( ", out MStringList selected).cmd);
            read.Execute(CommandBase.ExecutionOptions.NoOutput);

            var values = new Command();
            var found = names.Select(name => new PwProjectObject(name, selected.Value.Contains(name.Value), values)).ToList();
            values.Execute(CommandBase.ExecutionOptions.NoOutput);
            foreach (var o in found.Where(o => filter == null || filter(o)))
            {
                storage.PwObjects.Add(o);
            }

            return storage;
        }

        private static CommandBuilder<Command> Query<T>(string header, out T value) where T : MVar, new() =>
            new CommandBuilder<Command>().Hdr(header).Arg(out value, " ").End();
    }

    /// <summary>A feature of the PolyWorks project; its values come with the command it was read by.</summary>
    public sealed class PwProjectObject : IPwObject
    {
        private readonly MDbl[] _nominal;
        private readonly MDbl[] _measured;

        internal PwProjectObject(string name, bool selected, Command values)
        {
            Name = name;
            IsSelected = selected;
            _nominal = Dimensions("NOMINAL", values);
            _measured = Dimensions("MEASURED", values);
        }

        public string Name { get; }

        public bool IsSelected { get; }

        public Vec3D Nominal => Point(_nominal);

        /// <summary>Null when the object has no measured value.</summary>
        public Vec3D Measured => Point(_measured);

        public IEnumerable<double> GetNominalYPositioning() => _nominal[1].Value.HasValue ? new[] { _nominal[1].Value.Value } : new double[0];

        /// <summary>Read from PolyWorks once per command (<see cref="ObjectCp"/>); "" when not set.</summary>
        public string GetCPVal(ObjectCustomProperty property) => ObjectCp.Get(Name, property.Name);

        /// <summary>Only features are read back (TREEVIEW FEATURE).</summary>
        public EObject.TYPE GetPwType() => EObject.TYPE.Feature;

        private MDbl[] Dimensions(string kind, Command values) => new[] { "X", "Y", "Z" }.Select(d =>
        {
            values.Append(new CommandBuilder<Command>().Hdr($"TREEVIEW OBJECT PROPERTIES DIMENSION {kind} GET ( ").Arg(d, ", ").Arg(out MDbl v, ", ").Arg(Name, " ").End().cmd);
            return v;
        }).ToArray();

        private static Vec3D Point(MDbl[] v) =>
            v.All(d => d.Value.HasValue) ? new Vec3D(v[0].Value.Value, v[1].Value.Value, v[2].Value.Value) : null;
    }
}
