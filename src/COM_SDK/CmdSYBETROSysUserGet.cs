/*
 * Reports the Windows account name of the running process through the command's only output
 * parameter. It falls back to "unknown" when no identity is returned.
 */
using MsclEngine.COM;
using System;
using System.Security.Principal;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSysUserGet : SYBETROCmd
    {
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO SYSTEM USER_NAME GET",
                "Gets the current user name from system.\\r\\n" +
                "Replaces \\ with . character.\\r\\n" +
                "Use $userName:e to get username extracted");
            CommandInfo.CreateParam("User name", IMPluginLib.EParameterDirection.PARAM_OUT, IMPluginLib.EParameterType.VT_BSTR);
        }

        protected override IMPluginLib.ECommandReturnCodes ExecuteInternal(IMPluginLib.IIMCommandArgumentEnum iIMComArgEnum)
        {
            string userString = "unknown";

            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
            if (currentUser != null)
            {
                userString = currentUser.Name;
            }

            userString = userString.Replace("\\", ".");

            ComIO.OutStr(iIMComArgEnum, 0, userString);


            return IMPluginLib.ECommandReturnCodes.RC_OK;
        }
    }
}
