/*
 * Sends one plain-text e-mail through System.Net.Mail and reports success as a bool; any
 * exception, from a malformed address to an unreachable server, is logged and turned into false
 * instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.Tools
{
    /// <summary>General helpers: e-mail.</summary>
    public static class General
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>Sends a plain-text e-mail through the SMTP server; credentials only when a user is given. False (logged) when it fails.</summary>
        public static bool SendEmailSmtp(string from, List<string> to, string subject, string body, string smtp, int port, string user, string password, string domain, bool enableSsl, List<string> cc, List<string> bcc, List<string> attachments)
        {
            try
            {
                using (var message = new MailMessage { From = new MailAddress(from), Subject = subject, Body = body })
                using (var client = new SmtpClient(smtp, port) { EnableSsl = enableSsl })
                {
                    // MailAddressCollection.Add parses each address string and throws on a bad
                    // format; that exception, like one from a null list, ends up in the catch
                    // below.
                    to.ForEach(message.To.Add);
                    cc.ForEach(message.CC.Add);
                    bcc.ForEach(message.Bcc.Add);
                    attachments.ForEach(file => message.Attachments.Add(new Attachment(file)));
                    if (!string.IsNullOrEmpty(user))
                    {
                        client.Credentials = new NetworkCredential(user, password, domain);
                    }

                    // Leaving the using blocks disposes the message, which also releases the
                    // attachment files opened above.
                    client.Send(message);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Sending the e-mail failed", ex);
                return false;
            }
        }
    }
}
