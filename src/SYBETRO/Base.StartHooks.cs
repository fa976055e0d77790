using System;
using System.IO;
using System.Windows.Forms;
using MsclEngine;

namespace SYBETRO
{
    public static partial class Base
    {
        /// <summary>The plug-in's toolbar: a macro in its SYBETRO++ folder, run by the host after loading.</summary>
        public static string ToolbarMacroPath => Init.SYBETRO.AllUsersDir + "Toolbar.pwmacro";

        /// <summary>Runs the configured auto-start macro (SYBETROConfig AutoStart.MacroPath) once the plug-in has loaded.</summary>
        public static void InitAutoStartMacroDelayed()
        {
            string macro = SYBETROConfig.Default.AutoStart.MacroPath;
            if (!string.IsNullOrEmpty(macro))
                RunMacroDelayed(macro);
        }

        /// <summary>Sends the plug-in's toolbar (<see cref="ToolbarMacroPath"/>) to the host once the plug-in has loaded; none without that file.</summary>
        public static void InitToolbarDelayed()
        {
            if (File.Exists(ToolbarMacroPath))
                RunMacroDelayed(ToolbarMacroPath);
        }

        /// <summary>
        /// MACRO EXEC of the macro, AutoStart.Delay ms from now, from a one-shot WinForms timer: it fires
        /// on the host's thread once the host pumps its messages again, i.e. after loading.
        /// </summary>
        private static void RunMacroDelayed(string macro)
        {
            var timer = new Timer { Interval = Math.Max(1, SYBETROConfig.Default.AutoStart.Delay), Enabled = true };
            timer.Tick += (sender, args) =>
            {
                timer.Dispose();
                if (!Command.MacroExec(macro).Execute())
                    Log.Error($"The macro \"{macro}\" failed after loading");
            };
        }
    }
}
