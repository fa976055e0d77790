/*
 * Opens a window that hosts the WinForms WebBrowser control on a URL and title given by the
 * caller. Modal and Maximized are both on by default. The modal flag decides whether the command
 * blocks until the window closes, or returns at once and shows the window shortly afterwards from
 * a timer tick.
 */
using System;
using System.Windows.Forms;
using SYBETRO.Forms;
using SYBETRO.Tools.LoggingSystem.DLog;
using IMPluginLib;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROWebBrowser : SYBETROCmdV2
    {
        /// <summary>Logger for this class</summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly StringParam Title = new StringParam("Title of the window", EParameterDirection.eParameterDirection_in);
        private readonly StringParam Url = new StringParam("Url to show", EParameterDirection.eParameterDirection_in);
        private readonly OffOnParam Modal = new OffOnParam("Show a modal dialog", EParameterDirection.eParameterDirection_in, OffOnEnum.On);
        private readonly OffOnParam Maximized = new OffOnParam("Show dialog maximized", EParameterDirection.eParameterDirection_in, OffOnEnum.On);


        public CmdSYBETROWebBrowser()
            : base("SYBETRO WEB_BROWSER SHOW", "Opens a new window to display the defined Url. This window is using the .NET integrated WebBrowser Control.")
        {
            AddParameters(Title, Url, Modal, Maximized);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            var webBrowserForm = new WebBrowserForm();
            webBrowserForm.Text = Title;

            // The Uri constructor throws for text that is not a valid absolute URI, and this
            // happens before any window is shown.
            webBrowserForm.webBrowser1.Url = new Uri(Url);

            if (Maximized)
            {
                webBrowserForm.WindowState = FormWindowState.Maximized;
            }

            if (Modal)
            {
                // ShowDialog blocks this command until the user closes the browser window.
                webBrowserForm.ShowDialog();
            }
            else
            {
                //With a small Timer out the new dialog will be shown correctly switched to foreground.
                Timer timer = new Timer { Interval = 10, Enabled = true };
                timer.Tick += (sender, args) =>
                    {
                        // Stopping first makes the tick run only once, so the form is shown a
                        // single time. Any failure to show it is logged rather than thrown out of
                        // the timer event.
                        timer.Stop();
                        try
                        {
                            webBrowserForm.Show();
                        }
                        catch (Exception e)
                        {
                            Log.Error(e, "OnExecute");
                        }
                    };
            }

            return ECommandReturnCodes.eCommandReturnCodes_success;
        }
    }
}
