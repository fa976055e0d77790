/*
 * Macro command that turns an integer character code into a one-character string.
 */
using SyvoZo.COM_SDK;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
  public  class CmdSYBETROStrFromDezAscii : SYBETROCmd
    {
        /// <summary>
        /// This command builds its CommandInfo here rather than in a constructor. Creation order
        /// makes index 0 the output string and index 1 the integer input.
        /// </summary>
        protected override void  InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO STRING FROM_DEZ_ASCII", "Retruns a String from its corresponding decimal value in the ASCII chart");
             
            CommandInfo.CreateParam("String", EParameterDirection.ecp_out, EParameterType.ept_string);
            CommandInfo.CreateParam("Integer", EParameterDirection.ecp_in, EParameterType.ept_int);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            MInt dezValue = ComIO.In<MInt>(iIMComArgEnum, 1);

            // The cast keeps only the low 16 bits. 65 gives "A", and 65601 (65536 + 65) also gives
            // "A". Codes above 127 give the matching UTF-16 unit.
            string returnStr = ((char)(int)dezValue).ToString();

            ComIO.OutStr(iIMComArgEnum, 0, returnStr);

            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
