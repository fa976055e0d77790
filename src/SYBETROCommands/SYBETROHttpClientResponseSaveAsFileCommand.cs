/*
 * Macro command that writes the body of a client's last response to a file path.
 */
using System.Net.Http;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;
using File = System.IO.File;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientResponseSaveAsFileCommand : SYBETROHttpClientCommand
    {
        protected StringParam FilePath = new StringParam("File path to save");

        public SYBETROHttpClientResponseSaveAsFileCommand() : base("SYBETRO HTTP_CLIENT LAST_RESPONSE AS_FILE", "Gets the last response and saves as file (if the last request for this client is not finished it will wait for it)")
        {
            this.AddParameters(FilePath);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            HttpContent content = GetResponseMessageContent(client);
            if (content == null)
                return ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;

            // .Result blocks until the body stream is available.
            var stream = content.ReadAsStreamAsync().Result;

            // FileMode.Create replaces any existing file at the path. The using block closes the
            // file after the stream has been copied into it.
            using (var fileStream = new System.IO.FileStream(FilePath, System.IO.FileMode.Create))
                stream.CopyTo(fileStream);

            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
