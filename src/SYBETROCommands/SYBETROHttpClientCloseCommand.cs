/*
 * Macro command that removes a client from the shared Clients table by its instance key, cancels
 * its pending requests and disposes it.
 */
using System;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROHttpClientCloseCommand : SYBETROHttpClientCommand
    {
        public SYBETROHttpClientCloseCommand() : base("SYBETRO HTTP_CLIENT CLOSE", "Cancel requests and close the\u00A0HttpClient. Optional, will be automatically closed with the application.")
        {

        }

        /// <summary>
        /// It overrides ExecuteInternal directly and reads only the instance key from the
        /// arguments. An unknown key is ignored and still returns OK.
        /// </summary>
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            InstanceKey.ReadFromCom(argEnum);

            string id = InstanceKey;
            if (Clients.TryGetValue(id, out SYBETROHttpClient client))
            {
                // The client is removed before cleanup, so the key is gone even if cleanup throws.
                // Exceptions from cancelling or disposing are swallowed.
                Clients.Remove(id);
                try
                {
                    client.CancelPendingRequests();
                    client.Dispose();
                }
                catch (Exception)
                {
                    
                }
            }

            return ECommandReturnCodes.ECRC_OK;
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            throw new InvalidOperationException();
        }
    }
}
