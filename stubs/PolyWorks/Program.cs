// Stand-in for PolyWorks, not the real program: `PolyWorks.exe [script]` loads the registered plug-in,
// runs the script (or standard input) line by line, prints what happens, and unloads the plug-in.
using System;
using System.IO;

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
            using (var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    host.RunLine(line);
                    // Like the real program's message loop: callbacks queued for this (UI) thread run now.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            host.Unload();
            Console.Out.Flush();
            // Like the real program closing: threads the plug-in left running end with the process.
            Environment.Exit(0);
            return 0;
        }
    }
}
