/*
 * Macro command that PUTs the raw bytes of a local file to the Uri parameter.
 */
using System.Net.Http;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;
using File = System.IO.File;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientPutFileCommand : SYBETROHttpClientCommand
    {
        protected StringParam FilePath = new StringParam("File path to post");

        public SYBETROHttpClientPutFileCommand() : base("SYBETRO HTTP_CLIENT PUT FILE", "Send a PUT request to the specified Uri - post file (Method is running in background)")
        {
            this.AddParameters(Uri, FilePath);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            return Process(client, () =>
            {
                // Process calls this delegate at once, so a missing file fails this command and
                // leaves no LAST_RESPONSE.
                var content = new ByteArrayContent(File.ReadAllBytes(FilePath));
                // The whole file is read into memory and sent as ByteArrayContent, which sets no
                // Content-Type header of its own.
                return client.PutAsync(Uri, content);
            });
        }
    }
}
