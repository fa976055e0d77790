// Stand-in for PolyWorks, not the real program: `PolyWorks.exe [script]` loads the registered plug-in,
// runs the script (or standard input) line by line, prints what happens (and the windows left open), and unloads the plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PolyWorks
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Host host;
            try
            {
                host = Host.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Cannot load the plug-in: " + ex.Message);
                return 1;
            }
            var windows = new HashSet<System.Windows.Forms.Form>();
            using (var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    host.RunLine(line);
                    Pump(windows);
                }
            }
            // Like a user closing the program a moment after the last line: timers that were due fire first.
            for (int i = 0; i < 20; i++)
            {
                System.Threading.Thread.Sleep(10);
                Pump(windows);
            }
            host.Unload();
            Console.Out.Flush();
            // Like the real program closing: threads the plug-in left running end with the process.
            Environment.Exit(0);
            return 0;
        }

        private static void Pump(HashSet<System.Windows.Forms.Form> windows)
        {
            // Like the real program's message loop: callbacks queued for this (UI) thread run now.
            System.Windows.Forms.Application.DoEvents();
            // What a user would see: each window that is left open, once.
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && windows.Add(f)).ToList())
                Console.WriteLine("[Window] " + form.Text);
        }
    }
}
