/*
 * Macro command that sends a GET request to the Uri parameter using the keyed client.
 */
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientGetCommand : SYBETROHttpClientCommand
    {
        public SYBETROHttpClientGetCommand() : base("SYBETRO HTTP_CLIENT GET", "Send a GET request to the specified Uri (Method is running in background)")
        {
            this.AddParameters(Uri);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            // The delegate starts the GET request, and the returned task is handed to Process.
            return Process(client, () =>
            {
                return client.GetAsync(Uri);
            });
        }
    }
}
