namespace SYBETRO.PW
{
    /// <summary>
    /// Gives the PolyWorks version to the wrappers (<see cref="CPolyWorksBase.VersionGetter"/>; Base.Init
    /// is it). Its members come with the code that reads them.
    /// </summary>
    public interface IVersionGetter
    {
    }

    /// <summary>Gives the plug-in's folders to the wrappers (<see cref="CPolyWorksBase.PathGetter"/>; Base.Init is it).</summary>
    public interface IPathGetter
    {
    }

    /// <summary>How measured values are taken: in a local coordinate system, or by the Valvivia PMP automation.</summary>
    public enum EInspectionMode
    {
        LocalCoordSystem,
        ValviviaPmpAutomation,
    }

    /// <summary>Alignments through PolyWorks (one per plug-in, Settings.PwAlign); its operations come with their commands.</summary>
    public class CPWAlign
    {
    }

    /// <summary>Inspections through PolyWorks (one per plug-in, Settings.PwInspect); its operations come with their commands.</summary>
    public class CpwInspect
    {
    }
}
