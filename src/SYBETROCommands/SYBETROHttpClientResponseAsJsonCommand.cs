/*
 * Macro command that reads the body of a client's last response, parses it as JSON and returns the
 * resulting integer as the JSON-ID.
 */
using System.Net.Http;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientResponseAsJsonCommand : SYBETROHttpClientCommand
    {
        protected IntParam Result = new IntParam("JSON-ID of the response", EParameterDirection.ecp_out);

        public SYBETROHttpClientResponseAsJsonCommand() : base("SYBETRO HTTP_CLIENT LAST_RESPONSE AS_JSON", "Gets the last response as JSON-ID (if the last request for this client is not finished it will wait for it)")
        {
            this.AddParameters(Result);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            HttpContent content = GetResponseMessageContent(client);
            if (content == null)
                return ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;

            // .Result blocks the macro until the whole body has been read. The integer returned by
            // ParseJsonStringAndAddToTokens becomes the out JSON-ID.
            string jsonStr = content.ReadAsStringAsync().Result;
            Result.Variable.Value = SYBETROJsonCommandBase.ParseJsonStringAndAddToTokens(jsonStr);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
