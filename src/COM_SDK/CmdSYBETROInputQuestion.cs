/*
 * Shows a question dialog with buttons chosen by the caller and returns a value tied to the
 * pressed button. InitInternal declares seven parameters in a fixed order, and ExecuteInternal
 * reads them back by that same position, so both lists must change together. The message lines are
 * joined into one text. Each button gets either a value supplied by the caller or its one-based
 * position. Cancelling yields a cancel code and writes no output.
 */
using System;
using IMPluginLib;
using MsclEngine.COM;
using Logger = SYBETRO.Tools.LoggingSystem.DLog.Logger;
using LogManager = SYBETRO.Tools.LoggingSystem.DLog.LogManager;
using System.Linq;
using System.Collections.Generic;
using SYBETRO.Tools;
using MsclEngine;
using SYBETRO.Tools.Controls;
using static SYBETRO.Tools.Controls.MultiButtonMessageBox;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROInputQuestion : SYBETROSlimCmd
    {
        public CmdSYBETROInputQuestion()
            : base("SYBETRO INPUT QUESTION", "Question Dialog with multiple Buttons")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            base.InitInternal(cmdInfo);

            // Parameter positions are 0 message, 1 buttons, 2 return values, 3 output, 4 title, 5
            // left character and 6 columns, and ExecuteInternal uses exactly these indices.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
                  new CComCmdParamInfo(
                      "Message", EParameterDirection.eParameterDirection_in, EParameterType.STRING_ARRAY
                  )
              )
          );

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
             new CComCmdParamInfo(
                 "Buttons", EParameterDirection.eParameterDirection_in, EParameterType.STRING_ARRAY
             )
         )
     );

            // The empty default leaves the first entry blank, and ExecuteInternal then numbers the
            // buttons instead.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
             new CComCmdParamInfo(
                 "Return values for each button", EParameterDirection.eParameterDirection_in, EParameterType.STRING_ARRAY
             ) { StringDefaultValue = "" }
         )
     );

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
            new CComCmdParamInfo(
                "Return value of the pressed button", EParameterDirection.eParameterDirection_out, EParameterType.eParameterType_string
            )
        )
    );

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
                new CComCmdParamInfo(
                    "Title", EParameterDirection.eParameterDirection_in, EParameterType.eParameterType_string
                )
                { StringDefaultValue = "SYBETRO++" }
            )
        );

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
                new CComCmdParamInfo(
                    "Character on the left side", EParameterDirection.eParameterDirection_in, EParameterType.eParameterType_string
                ) 
                {StringDefaultValue = "?" }
                )
         );

            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(
                new CComCmdParamInfo(
                    "Number of Button Columns (Default: maximum 4)", EParameterDirection.eParameterDirection_in, EParameterType.eParameterType_int
                ) 
                {IntDefaultValue = 0
                }
                )
    );
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // Index 3 is skipped here because it is the output slot, which is written only after
            // the dialog closes.
            var message = ComIO.In<MStringList>(iIMComArgEnum, 0);
            var buttonList = ComIO.In<MStringList>(iIMComArgEnum, 1);
            var buttonListReturnValues = ComIO.In<MStringList>(iIMComArgEnum, 2);
            var title = ComIO.In<MString>(iIMComArgEnum, 4);
            var theChar = ComIO.In<MString>(iIMComArgEnum, 5);
            var columns = ComIO.In<MInt>(iIMComArgEnum, 6);

            // Each entry of the string array becomes its own line in the dialog text.
            var messageString = string.Join(Environment.NewLine, message.Value);

            var messageBoxButtons = new List<MessageBoxButton>();
            int i = 0;
            foreach (var buttonValue in buttonList.Value)
            {
                var messageButton = new MessageBoxButton();
                messageButton.Text = buttonValue;

                // A custom value is used only while the list still has an entry for this button
                // and its first entry is not empty. For example, buttons Yes, No, Maybe with
                // return values a, b give a, b and 3. If the first entry is empty, every button
                // falls back to 1, 2, 3.
                if (buttonListReturnValues.Value.Count > i && buttonListReturnValues.Value.First() != "")
                {
                    messageButton.ReturnValue = buttonListReturnValues.Value[i];
                }
                else
                {
                    messageButton.ReturnValue = i + 1;
                }

                messageBoxButtons.Add(messageButton);
                i++;
            }

            var result = MultiButtonMessageBox.ShowDialog(messageString, messageBoxButtons, (string)title, (int)columns, (string)theChar);

            // A null result means the dialog closed without a button choice, so nothing is written
            // to the output.
            if (result == null)
            {
                return ECommandReturnCodes.eCommandReturnCodes_userCanceled;
            }

            // ToString turns the numeric fallback into text, so the second button yields 2 when no
            // custom values were given.
            ComIO.OutStr(iIMComArgEnum, 3, result.ToString());
            return ECommandReturnCodes.eCommandReturnCodes_success;
        }

        /// <summary>Logger for this class</summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
    }
}
