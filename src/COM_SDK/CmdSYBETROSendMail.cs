/*
 * Registers a host command that sends an e-mail over SMTP through General.SendEmailSmtp. Every
 * input after the subject and message is optional. The caller's value is used when one is given,
 * and otherwise the matching application setting fills it in. The command's result follows the
 * boolean from SendEmailSmtp: true gives eSuccess and false gives eFail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYBETRO.Tools;
using SYBETRO.Tools.LoggingSystem;
using SYBETRO.Tools.LoggingSystem.DLog;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using Properties = SYBETRO.Properties;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROSendMail : SYBETROSlimCmd
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public CmdSYBETROSendMail() : base("SYBETRO SEND MAIL_SMTP", "Sends an e mail")
        {
        }

        /// <summary>
        /// Indices are 0 subject, 1 message, 2 to 5 the recipient, CC, BCC and attachment lists, 6
        /// SMTP host, 7 port, 8 user, 9 password, 10 domain and 11 sender. The empty-string and
        /// zero defaults are what the fallback checks in ExecuteInternal test for.
        /// </summary>
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam("Subject", EParameterDirection.eIn, EParameterType.eString));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam("Message", EParameterDirection.eIn, EParameterType.eString));

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("Recipient list", EParameterDirection.eIn, EParameterType.eStringList) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("CC list", EParameterDirection.eIn, EParameterType.eStringList) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("BCC list", EParameterDirection.eIn, EParameterType.eStringList) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("Attachment list", EParameterDirection.eIn, EParameterType.eStringList) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("SMTP", EParameterDirection.eIn, EParameterType.eString) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("Port", EParameterDirection.eIn, EParameterType.eInt) { IntDefaultValue = 0 });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("User", EParameterDirection.eIn, EParameterType.eString) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("Password", EParameterDirection.eIn, EParameterType.eString) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("Domain", EParameterDirection.eIn, EParameterType.eString) { StringDefaultValue = "" });
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParamInfo("From", EParameterDirection.eIn, EParameterType.eString) { StringDefaultValue = "" });
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            MString par_sbj = ComIO.In<MString>(argEnum, 0);
            MString par_msg = ComIO.In<MString>(argEnum, 1);

            List<string> recipientList = ((MStringList) ComIO.In<MStringList>(argEnum, 2)).Value;
            List<string> ccList = ((MStringList) ComIO.In<MStringList>(argEnum, 3)).Value;
            List<string> bccList = ((MStringList) ComIO.In<MStringList>(argEnum, 4)).Value;
            List<string> attachmentList = ((MStringList) ComIO.In<MStringList>(argEnum, 5)).Value;

            string SMTP = ComIO.In<MString>(argEnum, 6);
            int port = ComIO.In<MInt>(argEnum, 7);
            string user = ComIO.In<MString>(argEnum, 8);
            string password = ComIO.In<MString>(argEnum, 9);
            string domain = ComIO.In<MString>(argEnum, 10);
            string fromMail = ComIO.In<MString>(argEnum, 11);

            // Blank entries are dropped first, so a list holding only empty or whitespace strings
            // counts as empty and falls back to the settings. For example, a list holding one
            // empty string and one of two spaces becomes an empty list and takes
            // SendMailRecipientList.
            recipientList.RemoveAll(string.IsNullOrWhiteSpace);
            ccList.RemoveAll(string.IsNullOrWhiteSpace);
            bccList.RemoveAll(string.IsNullOrWhiteSpace);
            attachmentList.RemoveAll(string.IsNullOrWhiteSpace);

            // A list with any usable entry is kept as given. If the matching setting is null, the
            // empty list stays in place, so null is never passed on.
            if (recipientList.Count <= 0)
            {
                // The setting is copied into a new List<string>. Later changes to this list
                // therefore do not affect the stored setting.
                recipientList = Properties.Settings.Default.SendMailRecipientList != null ? new List<string>(Properties.Settings.Default.SendMailRecipientList.Cast<string>()) : recipientList;
            }

            if (ccList.Count <= 0)
            {
                ccList = Properties.Settings.Default.SendMailCcList != null ? new List<string>(Properties.Settings.Default.SendMailCcList.Cast<string>()) : ccList;
            }

            if (bccList.Count <= 0)
            {
                bccList = Properties.Settings.Default.SendMailBccList != null ? new List<string>(Properties.Settings.Default.SendMailBccList.Cast<string>()) : bccList;
            }

            if (attachmentList.Count <= 0)
            {
                attachmentList = Properties.Settings.Default.SendMailAttachmentList != null ? new List<string>(Properties.Settings.Default.SendMailAttachmentList.Cast<string>()) : attachmentList;
            }

            // The string fallbacks use IsNullOrEmpty, unlike the list filtering above. A host name
            // made only of spaces is kept as given and not replaced.
            if (string.IsNullOrEmpty(SMTP))
            {
                SMTP = Properties.Settings.Default.SendMailSMTP;
            }

            // The declared default of 0 and any negative port are replaced by SendMailPort. For
            // example, 25 is kept, while 0 or -1 becomes the configured value.
            if (port <= 0)
            {
                port = Properties.Settings.Default.SendMailPort;
            }

            if (string.IsNullOrEmpty(user))
            {
                user = Properties.Settings.Default.SendMailUser;
            }

            if (string.IsNullOrEmpty(password))
            {
                password = Properties.Settings.Default.SendMailPassword;
            }

            if (string.IsNullOrEmpty(domain))
            {
                domain = Properties.Settings.Default.SendMailDomain;
            }

            if (string.IsNullOrEmpty(fromMail))
            {
                fromMail = Properties.Settings.Default.SendMailFrom;
            }

            // The false argument sits by position between domain and the CC list, and its meaning
            // is defined inside SendEmailSmtp. The final lists and values from the steps above are
            // what get sent.
            if (General.SendEmailSmtp(fromMail, recipientList, (string) par_sbj, (string) par_msg, SMTP, port, user, password, domain, false, ccList, bccList, attachmentList))
            {
                return ECommandReturnCodes.eSuccess;
            }
            else
            {
                return ECommandReturnCodes.eFail;
            }
        }
    }
}
