/*
 * Macro command that returns the body of a client's last response as a string.
 */
using System.Net.Http;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientResponseAsStringCommand : SYBETROHttpClientCommand
    {
        protected StringParam Result = new StringParam("Return value", EParameterDirection.ecp_out);

        public SYBETROHttpClientResponseAsStringCommand() : base("SYBETRO HTTP_CLIENT LAST_RESPONSE AS_STRING", "Gets the last response as string (if the last request for this client is not finished it will wait for it)")
        {
            this.AddParameters(Result);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            HttpContent content = GetResponseMessageContent(client);
            if (content == null)
                return ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;
            // .Result blocks until the whole body has been read. ReadAsStringAsync decodes it
            // using the charset from the response Content-Type header when one is present.
            Result.Variable.Value = content.ReadAsStringAsync().Result;
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
