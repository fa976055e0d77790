// Stand-in for the PolyWorks workspace manager object, not the real program: the plug-in creates it
// with `new`, so it reaches the running stand-in host through its static current-host reference.
using System;

namespace IMWorkspaceManagerLib
{
    public class IMWorkspaceManagerClass : IIMWorkspaceManager
    {
        readonly PolyWorks.Host host;

        public IMWorkspaceManagerClass()
        {
            host = PolyWorks.Host.Current ?? throw new InvalidOperationException("PolyWorks is not running.");
        }

        public void CommandCenterCreate(out IIMCommandCenter commandCenter) => commandCenter = host.WorkspaceCentre;
    }
}
