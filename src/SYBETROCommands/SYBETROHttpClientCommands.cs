/*
 * Registers a family of HTTP commands and supplies the shared machinery they run on. Each command
 * looks up or creates a named SYBETROHttpClient in a static dictionary keyed by its InstanceKey
 * parameter, so settings and the last response persist between separate command calls. Request
 * commands go through Process, which stores the pending response task on the client and, when
 * logging is on, attaches a continuation that logs failures. Response commands later read that
 * stored task back and block until it completes, so a request must run on the same instance key
 * before any response command. The configure command is optional and only changes the logging
 * flags and the base address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYBETRO.Tools.LoggingSystem.DLog;
using SyvoZo.COM_SDK;
using IMPluginLib;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public static class SYBETROHttpClientCommands
    {
        /// <summary>
        /// Adds one new instance of each HTTP command to the given list, leaving existing entries
        /// in place.
        /// </summary>
        public static void InitCommands(List<CComCmd> commands)
        {
            commands.Add(new SYBETROHttpClientInitCommand());
            commands.Add(new SYBETROHttpClientDefaultRequestHeadersAddCommand());
            commands.Add(new SYBETROHttpClientPostStringCommand());
            commands.Add(new SYBETROHttpClientPutFileCommand());
            commands.Add(new SYBETROHttpClientGetCommand());
            commands.Add(new SYBETROHttpClientDeleteCommand());
            commands.Add(new SYBETROHttpClientResponseAsStringCommand());
            commands.Add(new SYBETROHttpClientResponseAsJsonCommand());
            commands.Add(new SYBETROHttpClientResponseIsFinishedCommand());
            commands.Add(new SYBETROHttpClientResponseIsSuccessCommand());
            commands.Add(new SYBETROHttpClientCloseCommand());
            commands.Add(new SYBETROHttpClientResponseSaveAsFileCommand());
        }
    }

    /// <summary>
    /// HttpClient subclass that carries per-instance logging switches and the task of the most
    /// recent request, so a later command can fetch the result.
    /// </summary>
    public class SYBETROHttpClient : HttpClient
    {
        /// <summary>
        /// One logger is shared by all instances; log lines are told apart by the instance key
        /// included in their text.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        
        public bool LogErrors { get; set; } = true;
        public bool LogInfos { get; set; } = true;
        public string InstanceKey { get; set; }
        /// <summary>
        /// Set by Process to the pending request task; it is null before any request and while a
        /// new request is being started.
        /// </summary>
        public Task<HttpResponseMessage> LastResponseMessageTask { get; set; }

        /// <summary>
        /// True if either switch is on; Process skips attaching its logging continuation when this
        /// is false.
        /// </summary>
        public bool LogActive => LogErrors || LogInfos;

        /// <summary>
        /// Logs at error level when LogErrors is on; with only LogInfos on, the same message is
        /// logged at info level, and with both off nothing is logged.
        /// </summary>
        public void LogErr(string message, Exception ex = null)
        {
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

        /// <summary>
        /// Logs only when LogInfos is on; the inner exception messages are folded into the text,
        /// but the exception object itself is not passed to the logger.
        /// </summary>
        public void LogInfo(string message, Exception ex = null)
        {
            message = ConcatInnerExceptions(message, ex);

            if (LogInfos)
            {
                Log.Info(message);
            }
        }

        /// <summary>
        /// Appends the messages of the inner-exception chain, not of ex itself, after a blank line,
        /// one per line. For example, 'Failed' with ex -&gt; A -&gt; B gives 'Failed\n\nA\nB\n'.
        /// With ex null or without an inner exception, the message is returned unchanged.
        /// </summary>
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

    /// <summary>
    /// Base for HTTP commands: resolves the client for the InstanceKey parameter, then passes it to
    /// the subclass's OnExecute overload.
    /// </summary>
    public abstract class SYBETROHttpClientCommand : SYBETROCmdV2
    {
        /// <summary>
        /// Static, so clients live as long as the process and are shared by all command instances;
        /// keys are compared with the default ordinal, case-sensitive string comparison.
        /// </summary>
        public static readonly Dictionary<string, SYBETROHttpClient> Clients = new Dictionary<string, SYBETROHttpClient>();

        /// <summary>
        /// Defaults to a fixed key, so all commands that omit it share one client.
        /// </summary>
        protected readonly StringParam InstanceKey = new StringParam("InstanceKey - Required if more than one WebService is used", EParameterDirection.Input, "SYBETRO Default HttpClient");
        /// <summary>
        /// Declared here, but only subclasses that take a URI, such as the configure command, add
        /// it as a parameter.
        /// </summary>
        protected readonly StringParam Uri = new StringParam("Uri - The Uri the request is sent to", EParameterDirection.Input);

        protected SYBETROHttpClientCommand(string name, string desc, string menu = null)
            : base(name, desc, menu)
        {
            AddParameters(this.InstanceKey);
            // Sets process-wide ServicePointManager settings each time a command is constructed:
            // it forces TLS 1.2 and installs a callback that accepts a server certificate only
            // when there are no SSL policy errors.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, error) =>
            {
                return error == System.Net.Security.SslPolicyErrors.None;
            };
        }

        /// <summary>
        /// Subclass hook that receives the resolved client; the caller logs any exception it throws
        /// and turns it into eccrFailed.
        /// </summary>
        protected abstract ECommandReturnCodes OnExecute(SYBETROHttpClient client);

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            string instanceKey = InstanceKey;

            // The first use of a key creates a client with default settings (both log switches on,
            // no base address); later uses reuse that client.
            if (!Clients.TryGetValue(instanceKey, out var client))
            {
                client = new SYBETROHttpClient { InstanceKey = instanceKey };
                Clients.Add(instanceKey, client);
            }

            // Any exception, including one raised when blocking on a failed response task, is
            // logged through the client's own switches and reported as eccrFailed instead of
            // propagating.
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

        /// <summary>
        /// Starts a request without waiting for it and returns eccrOk at once; whether the HTTP
        /// call succeeded is visible only later, through the stored task.
        /// </summary>
        protected ECommandReturnCodes Process(SYBETROHttpClient client, Func<Task<HttpResponseMessage>> requestFunc)
        {
            // Cleared before requestFunc runs so that, if it throws synchronously, no earlier
            // response is left for a response command to read.
            client.LastResponseMessageTask = null;
            var response = requestFunc();
            client.LastResponseMessageTask = response;

            // With both log switches off, no continuation is attached, and a request failure
            // surfaces only when a response command reads the task.
            if (!client.LogActive)
            {
                return ECommandReturnCodes.eccrOk;
            }

            // Runs once the request completes, after the command has already returned; the
            // continuation task itself is not kept.
            response.ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Exception exception = task.Exception;

                    // Each inner exception of the AggregateException is logged as its own entry.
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

        /// <summary>
        /// Throws if no request has been started on this client; the base OnExecute turns that into
        /// a logged eccrFailed.
        /// </summary>
        protected Task<HttpResponseMessage> GetResponseMessageTask(SYBETROHttpClient client)
        {
            if (client.LastResponseMessageTask == null)
            {
                throw new InvalidOperationException($"HttpClient '{client.InstanceKey}' has no LAST_RESPONSE. Call a POST or GET first.");
            }

            return client.LastResponseMessageTask;
        }

        /// <summary>
        /// Blocks the calling command until the stored request completes; a faulted or canceled
        /// request rethrows here as an AggregateException.
        /// </summary>
        protected HttpResponseMessage GetResponseMessage(SYBETROHttpClient client)
        {
            return GetResponseMessageTask(client).Result;
        }

        /// <summary>
        /// Returns the body only for a 2xx status; otherwise it logs at info level and returns
        /// null, so callers must handle null content.
        /// </summary>
        protected HttpContent GetResponseMessageContent(SYBETROHttpClient client)
        {
            var message = GetResponseMessage(client);

            if (message.IsSuccessStatusCode)
            {
                return message.Content;
            }

            client.LogInfo($"HttpClient request failed client '{client.InstanceKey}' Response: {message}");
            return null;
        }
    }

    /// <summary>
    /// Optional command that overwrites the client's log switches for its key and, when a non-blank
    /// Uri is given, sets the base address.
    /// </summary>
    public class SYBETROHttpClientInitCommand : SYBETROHttpClientCommand
    {
        protected OffOnParam LogErrors = new OffOnParam("LogErrors", EParameterDirection.Input, OffOnEnum.On);
        protected OffOnParam LogInfos = new OffOnParam("LogInfos", EParameterDirection.Input, OffOnEnum.On);

        public SYBETROHttpClientInitCommand()
            : base("SYBETRO HTTP_CLIENT CONFIGURE", "Configure HttpClient. This method is only required if you don't want to use default values.")
        {
            AddParameters(this.Uri, this.LogErrors, this.LogInfos);
        }

        protected override ECommandReturnCodes OnExecute(SYBETROHttpClient client)
        {
            // OffOnParam values are assigned directly to bool properties, which relies on a
            // conversion defined by the parameter type.
            client.LogErrors = LogErrors;
            client.LogInfos = LogInfos;

            // A blank Uri leaves any earlier base address in place. HttpClient rejects a
            // BaseAddress change after it has sent a request, and that error is returned here as
            // eccrFailed.
            if (!string.IsNullOrWhiteSpace(Uri))
            {
                client.BaseAddress = new Uri(Uri);
            }

            return ECommandReturnCodes.eccrOk;
        }
    }
}
