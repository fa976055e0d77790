/*
 * Macro command that sends a DELETE request to the Uri parameter using the keyed client.
 */
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientDeleteCommand : SYBETROHttpClientCommand
    {
        public SYBETROHttpClientDeleteCommand() : base("SYBETRO HTTP_CLIENT DELETE", "Send a DELETE request to the specified Uri (Method is running in background)")
        {
            this.AddParameters(Uri);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            // The request is started inside the delegate, and Process takes charge of the task it
            // returns.
            return Process(client, () =>
            {
                return client.DeleteAsync(Uri);
            });
        }
    }
}
