/*
 * Macro command that adds a header with one or more values to the default headers that a client
 * sends on every later request.
 */
using System.Net.Http.Headers;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientDefaultRequestHeadersAddCommand : SYBETROHttpClientCommand
    {
        protected StringParam Name = new StringParam("Header Name");
        protected StringArrayParam Values = new StringArrayParam("Header Values");

        public SYBETROHttpClientDefaultRequestHeadersAddCommand() : base("SYBETRO HTTP_CLIENT DEFAULT_REQUEST_HEADERS ADD", "Configure HttpClient. This method is only required if you don't want to use default values.")
        {
            this.AddParameters(Name, Values);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            // HttpHeaders.Add appends to any existing values of the same name. It throws for an
            // invalid name or for a content header such as Content-Type, which belongs on the
            // request content.
            client.DefaultRequestHeaders.Add(Name, Values.Variable.Value);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
