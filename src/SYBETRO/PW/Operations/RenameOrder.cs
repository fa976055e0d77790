using MsclEngine;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.PW.Operations
{
    /// <summary>A renaming of a PolyWorks object, to be done in the order of <see cref="SortWeight"/>.</summary>
    public class RenameOrder
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        public RenameOrder(string objectName, string newName)
        {
            ObjectName = objectName;
            NewName = newName;
        }

        public string ObjectName { get; }

        public string NewName { get; set; }

        /// <summary>The renaming has been checked against the other names.</summary>
        public bool RenameOk { get; set; }

        public int SortWeight { get; set; }

        /// <summary>Renames the object in PolyWorks; a refused renaming is logged as an error.</summary>
        public void Do()
        {
            if (!new CommandBuilder<Command>().Hdr("TREEVIEW OBJECT PROPERTIES NAME ( ").Arg(NewName, ", ").Arg(ObjectName, " ").End().cmd.Execute())
            {
                Log.Error($"Could not rename object \"{ObjectName}\" to \"{NewName}\"");
            }
        }
    }
}
