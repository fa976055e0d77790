/*
 * Macro command that reports, without waiting, whether the task for the client's last request is
 * still in progress.
 */
using System.Net.Http;
using System.Threading.Tasks;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientResponseIsFinishedCommand : SYBETROHttpClientCommand
    {
        protected NoYesParam IsRunning = new NoYesParam("Is Running", EParameterDirection.ecp_out);

        public SYBETROHttpClientResponseIsFinishedCommand() : base("SYBETRO HTTP_CLIENT LAST_RESPONSE IS_RUNNING", "Checks if the LAST_RESPONSE is RUNNING. This method can be used to poll for the status without blocking.")
        {
            this.AddParameters(IsRunning);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            Task<HttpResponseMessage> responseMessage = GetResponseMessageTask(client);
            // Faulted and Canceled count as finished, along with success, so Is Running reads No
            // once the task reaches any final state. Created, WaitingForActivation, WaitingToRun
            // and Running all read Yes.
            bool completed = responseMessage.Status == TaskStatus.RanToCompletion || responseMessage.Status == TaskStatus.Faulted || responseMessage.Status == TaskStatus.Canceled;
            IsRunning.ValueBool = !completed;
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
