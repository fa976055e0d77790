/*
 * Macro command that reports whether a client's last response finished with a success status.
 */
using System;
using System.Net.Http;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientResponseIsSuccessCommand : SYBETROHttpClientCommand
    {
        protected NoYesParam IsSuccess = new NoYesParam("Is success", EParameterDirection.ecp_out);
        public SYBETROHttpClientResponseIsSuccessCommand() : base("SYBETRO HTTP_CLIENT LAST_RESPONSE IS_SUCCESS", "Checks if the LAST_RESPONSE is successfully finished (if the last request for this client is not finished it will wait for it).")
        {
            this.AddParameters(IsSuccess);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            // Any exception while getting the response, such as a failed or cancelled request, is
            // caught and reported as No rather than as a command error.
            try
            {
                HttpResponseMessage responseMessage = GetResponseMessage(client);
                // IsSuccessStatusCode is true only for status codes 200 through 299.
                IsSuccess.ValueBool = responseMessage.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                IsSuccess.ValueBool = false;
            }
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
