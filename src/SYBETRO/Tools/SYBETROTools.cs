using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.Tools
{
    /// <summary>
    /// Message boxes, checks and small helpers of the plug-in.
    /// </summary>
    public static class SYBETROTools
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>False: messages are not shown, only logged (macro command SYBETRO MESSAGEBOX ENABLE).</summary>
        public static bool EnableMessages { get; set; } = true;

        /// <summary>Logs the message and shows it; returns the button pressed, None when messages are off.</summary>
        public static DialogResult ShowInfoMsg(string msg, string caption = "Information", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            Log.Info(msg);
            return EnableMessages ? MessageBox.Show(msg, caption, buttons, icon) : DialogResult.None;
        }

        /// <summary>Logs the message as an error and shows it; returns the button pressed, None when messages are off.</summary>
        public static DialogResult ShowErrMsg(string msg, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Error)
        {
            Log.Error(msg);
            return EnableMessages ? MessageBox.Show(msg, caption, buttons, icon) : DialogResult.None;
        }

        /// <summary>A failed check is logged as an error; the host goes on.</summary>
        public static void Assert(bool condition, string msg)
        {
            if (!condition)
            {
                Log.Error("Assertion failed: " + msg);
            }
        }

        /// <summary>The names of an enum as the possible values of a string parameter: "A", "B", "C".</summary>
        public static string ToPossibleValuesString<T>() where T : Enum =>
            string.Join(", ", Enum.GetNames(typeof(T)).Select(name => $"\"{name}\""));

        /// <summary>Texts as the possible values of a string parameter: "A", "B", "C".</summary>
        public static string ToPossibleValuesString(IEnumerable<string> values) =>
            string.Join(", ", values.Select(value => $"\"{value}\""));

        /// <summary>Numbers as the possible values of an int parameter: 1, 2, 3.</summary>
        public static string ToPossibleValuesString(this int[] values) => string.Join(", ", values);

        /// <summary>The file name of a path, with or without its extension.</summary>
        public static string ExtractFileName(this string path, bool withExtension = true) =>
            withExtension ? System.IO.Path.GetFileName(path) : System.IO.Path.GetFileNameWithoutExtension(path);

        /// <summary>Adds the items that are not null; a null sequence adds nothing.</summary>
        public static void AddNotNull<T>(this List<T> list, IEnumerable<T> items)
        {
            if (items != null)
            {
                list.AddRange(items.Where(item => item != null));
            }
        }
    }
}
