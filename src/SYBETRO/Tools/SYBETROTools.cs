using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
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

        /// <summary>Logs the question and asks it; returns the button pressed, None when messages are off.</summary>
        public static DialogResult ShowQstMsg(string msg, string caption, MessageBoxButtons buttons = MessageBoxButtons.YesNo, MessageBoxIcon icon = MessageBoxIcon.Question)
        {
            Log.Info(msg);
            return EnableMessages ? MessageBox.Show(msg, caption, buttons, icon) : DialogResult.None;
        }

        /// <summary>
        /// The UNC form (\\server\share\...) of a path on a mapped network drive; a UNC path as it is;
        /// "" for any other path. Drives are mapped only on Windows: elsewhere only UNC paths give one.
        /// </summary>
        public static string PathToUNC(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            if (path.StartsWith(@"\\"))
            {
                return path;
            }

            if (Environment.OSVersion.Platform != PlatformID.Win32NT || path.Length < 2 || path[1] != ':')
            {
                return "";
            }

            var remote = new StringBuilder(1024);
            int length = remote.Capacity;
            try
            {
                if (WNetGetConnection(path.Substring(0, 2), remote, ref length) != 0)
                {
                    return "";
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return "";
            }

            return remote.ToString().TrimEnd('\\') + path.Substring(2);
        }

        /// <summary>True when <paramref name="path"/> is a well-formed folder path (whether or not it exists).</summary>
        public static bool CheckIfIsValidDir(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            try
            {
                Path.GetFullPath(path);
                return true;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException || ex is System.Security.SecurityException)
            {
                return false;
            }
        }

        /// <summary>True when the folder <paramref name="path"/> exists.</summary>
        public static bool CheckDirectoryExists(string path) => !string.IsNullOrEmpty(path) && Directory.Exists(path);

        /// <summary>
        /// The path without the extension of its file name, folder kept: "D:\parts\door.pwk" gives
        /// "D:\parts\door" (Path.GetFileNameWithoutExtension would drop the folder). A dot in a folder
        /// name is no extension.
        /// </summary>
        public static string GetPathWithoutExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path ?? "";
            }

            int dot = path.LastIndexOf('.');
            int separator = path.LastIndexOfAny(new[] { '\\', '/' });
            return dot > separator + 1 ? path.Substring(0, dot) : path;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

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

        /// <summary>
        /// Creates the folder (and its parents) unless it exists; an empty path does nothing. "\\" in
        /// the path separates folders on every platform (Mono would create one folder of that name).
        /// </summary>
        public static void CreateDirectoryIfNotExists(string path)
        {
            if (!string.IsNullOrEmpty(path) && !System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        /// <summary>Copies the file into the folder under its own name; false (logged) when that fails.</summary>
        public static bool TryCopyFileToDirectory(string file, string dir, bool overwrite)
        {
            try
            {
                CreateDirectoryIfNotExists(dir);
                System.IO.File.Copy(file, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(file)), overwrite);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error($"Could not copy {file} to {dir}", ex);
                return false;
            }
        }

        /// <summary>The text with each character a file name can't hold replaced by <paramref name="replacement"/>.</summary>
        public static string ToValidFileName(this string name, string replacement) =>
            string.Join(replacement, name.Split(System.IO.Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray()));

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
