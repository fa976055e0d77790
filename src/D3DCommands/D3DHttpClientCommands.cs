using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using D3D;
using D3D.IO;
using D3D.Tools.LoggingSystem.DLog;
using SyvoZo.COM_SDK;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.D3DCommands
{
    /// <summary>
    /// Registers every HTTP client command; a command missing from this list is never available to
    /// the host.
    /// </summary>
    public static class D3DHttpClientCommands
    {
        public static void InitCommands(List<CComCmd> commands)
        {
            commands.Add(new D3DHttpClientInitCommand());
            commands.Add(new D3DHttpClientDefaultRequestHeadersAddCommand());
            commands.Add(new D3DHttpClientPostStringCommand());
            commands.Add(new D3DHttpClientPutFileCommand());
            commands.Add(new D3DHttpClientGetCommand());
            commands.Add(new D3DHttpClientDeleteCommand());
            commands.Add(new D3DHttpClientResponseAsStringCommand());
            commands.Add(new D3DHttpClientResponseAsJsonCommand());
            commands.Add(new D3DHttpClientResponseIsFinishedCommand());
            commands.Add(new D3DHttpClientResponseIsSuccessCommand());
            commands.Add(new D3DHttpClientCloseCommand());
            commands.Add(new D3DHttpClientResponseSaveAsFileCommand());
        }
    }

    public class D3DHttpClient : HttpClient
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        
        public bool LogErrors { get; set; } = true;
        public bool LogInfos { get; set; } = true;
        public string InstanceKey { get; set; }
        public Task<HttpResponseMessage> LastResponseMessageTask { get; set; }

        /// <summary>
        /// With both flags off, Process skips its failure logging continuation entirely.
        /// </summary>
        public bool LogActive => LogErrors || LogInfos;

        public void LogErr(string message, Exception ex = null)
        {
            // Inner exception messages are appended first, e.g. "Failed" becomes
            // "Failed\n\ninner1\ninner2\n".
            message = ConcatInnerExceptions(message, ex);

            if (LogErrors)
            {
                Log.Error(message, ex);
            }
            else if(LogInfos)
            {
                Log.Info(message, ex);
            }
        }

        public void LogInfo(string message, Exception ex = null)
        {
            message = ConcatInnerExceptions(message, ex);

            if (LogInfos)
            {
                Log.Info(message);
            }
        }

        public string ConcatInnerExceptions(string message, Exception ex)
        {
            if (ex != null)
            {
                if (ex.InnerException != null)
                {
                    message += "\n\n";
                    var iex = ex.InnerException;

                    while (iex != null)
                    {
                        message += iex.Message + "\n";

                        iex = iex.InnerException;
                    }
                }
            }

            return message;
        }
    }

    public abstract class D3DHttpClientCommand : D3DCmdV2
    {
        /// <summary>
        /// Clients are kept per InstanceKey for the life of the process and are shared by all
        /// commands.
        /// </summary>
        public static readonly Dictionary<string, D3DHttpClient> Clients = new Dictionary<string, D3DHttpClient>();

        protected readonly StringParam InstanceKey = new StringParam("InstanceKey - Required if more than one WebService is used", EParameterDirection.Input, "D3D Default HttpClient");
        protected readonly StringParam Uri = new StringParam("Uri - The Uri the request is sent to", EParameterDirection.Input);

        protected D3DHttpClientCommand(string name, string desc, string menu = null)
            : base(name, desc, menu)
        {
            AddParameters(this.InstanceKey);
            // These settings are process-wide and are set again each time any HTTP command is
            // constructed, so they apply to every connection made through ServicePointManager, not
            // only these clients.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, error) =>
            {
                // A certificate is accepted only when validation reports no errors.
                return error == System.Net.Security.SslPolicyErrors.None;
            };
        }

        protected abstract ECommandReturnCodes OnExecute(D3DHttpClient client);

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            string instanceKey = InstanceKey;

            // The first use of a key creates a client with default settings, so CONFIGURE is
            // optional.
            if (!Clients.TryGetValue(instanceKey, out var client))
            {
                client = new D3DHttpClient { InstanceKey = instanceKey };
                Clients.Add(instanceKey, client);
            }

            try
            {
                return OnExecute(client);
            }
            catch (Exception ex)
            {
                client.LogErr($"HttpClient operation failed! Client: '{client.InstanceKey}' Error: {ex.Message}", ex);
                return ECommandReturnCodes.eccrFailed;
            }
        }

        protected ECommandReturnCodes Process(D3DHttpClient client, Func<Task<HttpResponseMessage>> requestFunc)
        {
            // The last response is cleared first, so if requestFunc throws synchronously, later
            // reads fail instead of returning a stale response.
            client.LastResponseMessageTask = null;
            var response = requestFunc();
            client.LastResponseMessageTask = response;

            // The request is not awaited; the command returns eccrOk at once, and response
            // commands block on the stored task later.
            if (!client.LogActive)
            {
                return ECommandReturnCodes.eccrOk;
            }

            response.ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Exception exception = task.Exception;

                    if (exception is AggregateException aggregateException)
                    {
                        foreach (var innerException in aggregateException.InnerExceptions)
                        {
                            client.LogErr($"HttpClient request exception client '{client.InstanceKey}' Exception: {innerException.Message}", innerException);
                        }
                    }
                    else if (exception != null)
                    {
                        client.LogErr($"HttpClient request exception client '{client.InstanceKey}' Exception: {exception.Message}", exception);
                    }
                }
                else if (task.IsCanceled)
                {
                    client.LogInfo($"HttpClient request canceled client '{client.InstanceKey}'");
                }
                else if (!response.Result.IsSuccessStatusCode)
                {
                    client.LogErr($"HttpClient request failed client '{client.InstanceKey}' Result: {response.Result}");
                }
            });

            return ECommandReturnCodes.eccrOk;
        }

        protected Task<HttpResponseMessage> GetResponseMessageTask(D3DHttpClient client)
        {
            if (client.LastResponseMessageTask == null)
            {
                throw new InvalidOperationException($"HttpClient '{client.InstanceKey}' has no LAST_RESPONSE. Call a POST or GET first.");
            }

            return client.LastResponseMessageTask;
        }

        protected HttpResponseMessage GetResponseMessage(D3DHttpClient client)
        {
            // Blocks until the request has finished; a faulted request rethrows here, wrapped in
            // an AggregateException.
            return GetResponseMessageTask(client).Result;
        }

        protected HttpContent GetResponseMessageContent(D3DHttpClient client)
        {
            var message = GetResponseMessage(client);

            // Content is returned only for success codes; otherwise null comes back after an info
            // log entry.
            if (message.IsSuccessStatusCode)
            {
                return message.Content;
            }

            client.LogInfo($"HttpClient request failed client '{client.InstanceKey}' Response: {message}");
            return null;
        }
    }

    public class D3DHttpClientInitCommand : D3DHttpClientCommand
    {
        protected OffOnParam LogErrors = new OffOnParam("LogErrors", EParameterDirection.Input, OffOnEnum.On);
        protected OffOnParam LogInfos = new OffOnParam("LogInfos", EParameterDirection.Input, OffOnEnum.On);

        public D3DHttpClientInitCommand()
            : base("D3D HTTP_CLIENT CONFIGURE", "Configure HttpClient. This method is only required if you don't want to use default values.")
        {
            AddParameters(this.Uri, this.LogErrors, this.LogInfos);
        }

        protected override ECommandReturnCodes OnExecute(D3DHttpClient client)
        {
            client.LogErrors = LogErrors;
            client.LogInfos = LogInfos;

            if (!string.IsNullOrWhiteSpace(Uri))
            {
                // BaseAddress is only replaced by a non-blank Uri, so calling CONFIGURE without a
                // Uri keeps any earlier base address.
                client.BaseAddress = new Uri(Uri);
            }

            return ECommandReturnCodes.eccrOk;
        }
    }
}
