using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MsclEngine;
using SYBETRO.Forms;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools.Math;
using SYBETRO.Tools.LoggingSystem;

namespace SYBETRO.PW
{
    /// <summary>What happens when an imported object's name is already taken in PolyWorks.</summary>
    public enum PwObjAlreadyExistsAction
    {
        /// <summary>The user is asked (InteractiveSelectObjectActionsForm).</summary>
        Ask,
        Replace,
        Skip,
    }

    /// <summary>Creates the objects of a storage in PolyWorks.</summary>
    public class CPWCreate
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();
        private readonly CD3DClass _storage;

        public CPWCreate(CD3DClass storage) => _storage = storage;

        /// <summary>
        /// One nominal feature per object: a plane where it has a normal, else a point, with its custom
        /// properties, and its measured point when <see cref="CPolyWorksBase.ImportMeasured"/> is set.
        /// An object whose name PolyWorks already has is replaced or skipped as <paramref name="action"/>
        /// says (<see cref="PwObjAlreadyExistsAction.Ask"/>: as the user answers in <paramref name="form"/>).
        /// The inspection mode is used when measuring, not here.
        /// </summary>
        public void BuildObjectsWithinPw(InteractiveSelectObjectActionsForm form, PwObjAlreadyExistsAction action, EInspectionMode mode)
        {
            var existing = new HashSet<string>(new CPWMeasure().RecoverObjects(ERecoverObjects.AllObjects, null).PwObjects.Select(o => o.Name), System.StringComparer.InvariantCultureIgnoreCase);
            var cmd = new Command();
            int created = 0;
            foreach (var o in _storage.PwObjects.OfType<PwParsedObject>())
            {
                if (existing.Contains(o.Name))
                {
                    var answer = action == PwObjAlreadyExistsAction.Ask ? form.Ask(o.Name) : action;
                    if (answer == PwObjAlreadyExistsAction.Skip)
                        continue;
                    cmd.Append(Command.TreeviewObjectSelectNone());
                    cmd.Append(Command.Custom($"TREEVIEW OBJECT SELECT FROM_NAME_PATTERN ( {MsclText.Literal(o.Name)} )"));
                    cmd.Append(Command.EditObjectDelete());
                }

                cmd.Append(Create(o, o.Position.Nominal, "Nominal"));
                foreach (var property in o.CustomProperties)
                    cmd.Append(Command.Custom($"TREEVIEW OBJECT PROPERTIES CUSTOM SET ( {MsclText.Literal(property.Key)}, {MsclText.Literal(property.Value)}, {MsclText.Literal(o.Name)} )"));
                if (CPolyWorksBase.ImportMeasured && o.Measured != null)
                    cmd.Append(Create(o, o.Measured, "Measured"));
                created++;
            }

            if (!cmd.Execute())
                Log.Error("Creating the imported objects in PolyWorks failed");
            Log.Info($"{created} of {_storage.PwObjects.Count} imported objects created");
        }

        private static Command Create(PwParsedObject o, Vec3D xyz, string kind)
        {
            string Num(Vec3D v) => string.Join(", ", new[] { v.x, v.y, v.z }.Select(d => d.ToString("R", CultureInfo.InvariantCulture)));
            string point = Num(xyz);
            return Command.Custom(o.Normal != null
                ? $"FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( {point}, {Num(o.Normal.Nominal)}, \"{kind}\", {MsclText.Literal(o.Name)} )"
                : $"FEATURE PRIMITIVE POINT CREATE ( {point}, \"{kind}\", {MsclText.Literal(o.Name)} )");
        }
    }
}
