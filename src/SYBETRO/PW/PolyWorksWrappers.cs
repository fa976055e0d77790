using System;
using System.Linq;
using MsclEngine;
using SYBETRO.PW.CustomProperties;

namespace SYBETRO.PW
{
    /// <summary>
    /// Gives the PolyWorks version to the wrappers (<see cref="CPolyWorksBase.VersionGetter"/>; Base.Init
    /// is it). Its members come with the code that reads them.
    /// </summary>
    public interface IVersionGetter
    {
        /// <summary>The version of the running PolyWorks.</summary>
        Version GetPolyWorksVersion();
    }

    /// <summary>Gives the plug-in's folders to the wrappers (<see cref="CPolyWorksBase.PathGetter"/>; Base.Init is it).</summary>
    public interface IPathGetter
    {
    }

    /// <summary>
    /// How measured values are taken: in a local coordinate system, by the Valvivia PMP automation,
    /// PMP (TTT: its files copied to the project), or as SYBETRO PMP_MEASURE ENABLE sets it (pmp/normal).
    /// </summary>
    public enum EInspectionMode
    {
        LocalCoordSystem,
        ValviviaPmpAutomation,
        PMP,
        PMP_TTT,
        pmp,
        normal,
    }

    /// <summary>Alignments through PolyWorks (one per plug-in, Settings.PwAlign).</summary>
    public class CPWAlign
    {
        /// <summary>
        /// Runs the RPS alignment macro (SYBETRO MCR ALIGN_PROCESS2018: iterates over the reference
        /// targets until each lies within its tolerance reduced by <paramref name="safetyFactor"/>;
        /// its iteration count is no longer used). Throws when PolyWorks reports a failure.
        /// </summary>
        public void Align(double safetyFactor, bool updateable)
        {
            var cmd = new CommandBuilder<Command>().Hdr(CPolyWorksBase.CmdNamePrefixMcr + "ALIGN_PROCESS2018( ")
                .Arg(0, " , ").Arg(safetyFactor, " , ").Arg(updateable ? 1 : 0, "").End().cmd;
            if (!cmd.Execute())
            {
                throw new InvalidOperationException("The RPS alignment failed");
            }
        }
    }

    /// <summary>Inspections through PolyWorks (one per plug-in, Settings.PwInspect).</summary>
    public class CpwInspect
    {
        /// <summary>
        /// Extracts the measured values of all features. In <see cref="EInspectionMode.LocalCoordSystem"/>
        /// each object is extracted in its local alignment (custom property
        /// <see cref="ObjectCustomProperties.LocaAlignGroup"/>, none: the "RPS-System" alignment) of the
        /// first alignment group; in the other modes all in the active alignment.
        /// </summary>
        public void Measure(EInspectionMode mode)
        {
            var objects = new CPWMeasure().RecoverObjects(ERecoverObjects.AllObjects, null).PwObjects;
            var cmd = new Command();
            foreach (var alignment in objects.GroupBy(o => mode == EInspectionMode.LocalCoordSystem ? o.GetCPVal(ObjectCustomProperties.LocaAlignGroup) : null))
            {
                if (alignment.Key != null)
                {
                    cmd.Append(new CommandBuilder<Command>().Hdr("TREEVIEW DATA_ALIGNMENT ALIGNMENT_GROUP NAME GET ( ").Arg(1, ", ").Arg(out MString group, " ").End().cmd);
                    cmd.Append(Command.Custom($"ALIGN DATA_ALIGNMENT ACTIVE ( ${group.Name}, {MsclText.Literal(alignment.Key == "" ? "RPS-System" : alignment.Key)}, \"On\" )"));
                }

                cmd.Append(new CommandBuilder<Command>().Hdr("MEASURE EXTRACT MEASURED ( ").Arg(alignment.Select(o => o.Name), " ").End().cmd);
            }

            cmd.Execute();
        }
    }
}
