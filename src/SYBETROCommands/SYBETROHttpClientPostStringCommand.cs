/*
 * Macro command that POSTs a string body to the Uri parameter. The media type defaults to
 * application/json.
 */
using System.Net.Http;
using System.Text;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientPostStringCommand : SYBETROHttpClientCommand
    {
        protected StringParam StringContent = new StringParam("Content to Post");
        protected StringParam MediaType = new StringParam("The media type to use for the content.", EParameterDirection.ecp_in, "application/json");

        public SYBETROHttpClientPostStringCommand() : base("SYBETRO HTTP_CLIENT POST STRING", "Send a POST request to the specified Uri (Method is running in background)")
        {
            this.AddParameters(Uri, StringContent, MediaType);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            // The content is built before Process runs, as UTF-8 text with the given media type in
            // Content-Type. An invalid media type throws FormatException here, before any request
            // starts.
            var content = new StringContent(
                StringContent,
                Encoding.UTF8,
                MediaType
            );

            return Process(client, () => client.PostAsync(Uri, content));
        }
    }
}
