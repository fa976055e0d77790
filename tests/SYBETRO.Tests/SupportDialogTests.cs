/*
 * Opens the SYBETRO support, tips, configuration, user-configuration and library windows through
 * macro commands, then answers or inspects them from the test. Answer and ButtonOf come from
 * DialogCommandTests; answer.Wait is called after the command returns. Several tests change shared
 * static state: the Ralsaro flag and URL, saved settings, the configuration and the command-list
 * delegate. They put it back in finally blocks or at the end, since other tests read the same
 * objects. TipsAtStart instead starts a separate host process with a data folder of its own.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PolyWorks;
using SYBETRO.Forms;
using SYBETRO.PW;
using Xunit;
using static SYBETRO.Tests.DialogCommandTests;

namespace SYBETRO.Tests
{
    /// <summary>The support, tips, configuration, user-configuration and library windows.</summary>
    public class SupportDialogTests
    {
        [Fact]
        public void SupportShowsVersionAndFolders()
        {
            var host = Host.Start();
            string shown = null;
            // Reads the info window's single text box before pressing OK, so its content can be
            // checked after the command returns.
            var answer = Answer<CFormInfo>(f => true, f =>
            {
                shown = f.Controls.OfType<TextBox>().Single().Text;
                ButtonOf(f, "OK").PerformClick();
            });

            string printed = host.Run("SYBETRO SUPPORT ( 1 )");

            answer.Wait();
            Assert.Contains("SYBETRO SUPPORT -> ECRC_OK (0)", printed);
            // The text starts with the product name and the plug-in's version, and it includes the
            // data folder.
            Assert.StartsWith("SYBETRO++ " + Base.Init.SYBETRO.Version, shown);
            Assert.Contains(Base.Init.SYBETRODataDir, shown);
        }

        [Fact]
        public void SupportOfTheRalsaroVariantOpensItsSupportPage()
        {
            var host = Host.Start();
            bool modal = false;
            // Records whether the browser window was shown modally, then closes it so the command
            // can return.
            var answer = Answer<WebBrowserForm>(f => true, f =>
            {
                modal = f.Modal;
                f.Close();
            });
            // The flag and the URL are static and shared with other tests, so the finally block
            // resets them. about:blank gives the browser an empty page to load.
            CPolyWorksBase.RalsaroPlugin = true;
            Base.Init.SYBETRO.RalsaroSupportUrl = "about:blank";
            try
            {
                Assert.Contains("SYBETRO SUPPORT -> ECRC_OK (0)", host.Run("SYBETRO SUPPORT ( )"));
            }
            finally
            {
                CPolyWorksBase.RalsaroPlugin = false;
                Base.Init.SYBETRO.RalsaroSupportUrl = null;
            }

            answer.Wait();
            Assert.True(modal);
        }

        [Fact]
        public void TipsShowOneTipAtATimeAndRememberShowAtStart()
        {
            var host = Host.Start();
            // Lets the start-up tips window appear and be closed first, so that Single below finds
            // only the window that TIPS opens.
            System.Threading.Thread.Sleep(100);
            Application.DoEvents(); // the start shows its tips window on a timer
            foreach (var open in Application.OpenForms.OfType<TipsForm>().ToList())
                open.Close(); // e.g. the one of the plug-in's start

            Assert.Contains("SYBETRO TIPS -> ECRC_OK (0)", host.Run("SYBETRO TIPS"));

            var form = Application.OpenForms.OfType<TipsForm>().Single();
            var tip = form.Controls.OfType<Label>().Single();
            string first = tip.Text;
            // Next tip must change the same label's text, so one tip replaces the other in place.
            ButtonOf(form, "Next tip").PerformClick();
            Assert.NotEqual(first, tip.Text);
            // Unticking the box and closing stores ShowTips false in the saved settings. The value
            // is then set back to true for the tests that follow.
            form.Controls.OfType<CheckBox>().Single().Checked = false;
            ButtonOf(form, "Close").PerformClick();
            Assert.False(Properties.Settings.Default.ShowTips);
            Properties.Settings.Default.ShowTips = true;
        }

        /// <summary>Starts the stand-in PolyWorks with the user's files; true when it showed the tips window.</summary>
        static bool TipsAtStart(string file, string xml)
        {
            // A fresh data folder for each call. XDG_DATA_HOME points the started process at it,
            // so the file written under SYBETRO++ is the one it reads.
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string dir = Path.Combine(data, "SYBETRO++");
            Directory.CreateDirectory(dir);
            if (file != null)
                File.WriteAllText(Path.Combine(dir, file), xml);
            // The script passed on the command line. The process must run it and exit on its own
            // within 30 s.
            File.WriteAllText(Path.Combine(data, "start.mscl"), "MACRO ECHO ( \"started\" )\nMACRO ECHO ( \"started\" )\n");
            var start = new ProcessStartInfo("mono", "PolyWorks.exe " + Path.Combine(data, "start.mscl"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            };
            start.EnvironmentVariables["XDG_DATA_HOME"] = data;
            using (var polyWorks = Process.Start(start))
            {
                // Starts reading the output before waiting, so a full pipe cannot stall the child
                // while WaitForExit waits.
                var output = polyWorks.StandardOutput.ReadToEndAsync();
                Assert.True(polyWorks.WaitForExit(30000));
                // The run must reach the unload line with result 1 before the tips-window line is
                // looked for.
                Assert.Contains("Unload -> 1", output.Result);
                return output.Result.Contains("[Window] SYBETRO++ Tips");
            }
        }

        [Fact]
        public void TipsShowAtStartOnlyWhileSettingsAndConfigurationAllow()
        {
            // With neither file present, the tips show. Either UserSettings with ShowTips false or
            // a configuration with ShowTipsMode 1 turns them off.
            Assert.True(TipsAtStart(null, null));
            Assert.False(TipsAtStart("UserSettings.xml", "<UserSettings><ShowTips>false</ShowTips></UserSettings>"));
            Assert.False(TipsAtStart("SYBETROConfig.xml", "<SYBETROConfig><General><ShowTipsMode>1</ShowTipsMode></General></SYBETROConfig>"));
        }

        /// <summary>
        /// Opens the configuration window with CONFIG. The answer sets the XYZ equality tolerance
        /// on the object of the General tab's property grid, then presses the named button, which
        /// decides whether the value is kept.
        /// </summary>
        static void EditConfiguration(Host host, double tolerance, string button)
        {
            var answer = Answer<ConfigSYBETRO>(f => true, f =>
            {
                var page = f.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().First(p => p.Text == "General");
                ((SYBETROConfig.GeneralSection)page.Controls.OfType<PropertyGrid>().Single().SelectedObject).EqualityToleranceXyz = tolerance;
                ButtonOf(f, button).PerformClick();
            });
            Assert.Contains("SYBETRO CONFIG -> ECRC_OK (0)", host.Run("SYBETRO CONFIG"));
            answer.Wait();
        }

        [Fact]
        public void ConfigurationOkSavesCancelDrops()
        {
            var host = Host.Start();
            // Saved first, because OK writes the configuration file and other tests share
            // SYBETROConfig.Default.
            double saved = SYBETROConfig.Default.General.EqualityToleranceXyz;
            try
            {
                EditConfiguration(host, 0.125, "OK");
                Assert.Equal(0.125, SYBETROConfig.Default.General.EqualityToleranceXyz);
                // OK both updates the in-memory value and writes it to SYBETROConfig.xml in the
                // data folder.
                Assert.Contains("<EqualityToleranceXyz>0.125</EqualityToleranceXyz>", File.ReadAllText(Path.Combine(Base.Init.SYBETRODataDir, "SYBETROConfig.xml")));

                // Cancel after setting 9 leaves 0.125, so the value set in the grid is not kept.
                EditConfiguration(host, 9, "Cancel");
                Assert.Equal(0.125, SYBETROConfig.Default.General.EqualityToleranceXyz);
            }
            finally
            {
                SYBETROConfig.Default.General.EqualityToleranceXyz = saved;
                SYBETROConfig.Default.Save();
            }
        }

        [Theory]
        [InlineData("Yes", "SYBETRO LOAD_USERCONFIG -> ECRC_OK (0)", 1)]
        [InlineData("No", "SYBETRO LOAD_USERCONFIG -> ECRC_CANCEL (2)", 0)]
        public void LoadUserConfigRunsItInTheWorkspaceManagerOnlyWhenConfirmed(string button, string result, int loads)
        {
            var host = Host.Start();
            // Counts the commands received before this one, so that only those sent by
            // LOAD_USERCONFIG are compared.
            int before = host.Received.Count;
            // Answers the confirmation window whose title is the resource Warning text, pressing
            // Yes or No.
            var answer = Answer<Form>(f => f.Text == Properties.Res.Warning, f => ButtonOf(f, button).PerformClick());

            string printed = host.Run("SYBETRO LOAD_USERCONFIG");

            answer.Wait();
            Assert.Contains(result, printed);
            // The file in the all-users folder exists after either answer. Yes sends exactly one
            // MACRO EXEC of it to the workspace manager. No sends nothing and returns ECRC_CANCEL.
            string file = Base.Init.SYBETRO.AllUsersDir + "SYBETRO++_UserConfig";
            Assert.True(File.Exists(file));
            Assert.Equal(Enumerable.Repeat($"Workspace: MACRO EXEC ( \"{file}\" )", loads), host.Received.Skip(before).Select(r => r.ToString()));
        }

        [Fact]
        public void LibraryListsTheMacroCommandsOfTheManager()
        {
            var host = Host.Start();
            // GetBuildAndRunTimeCommands is a shared delegate that supplies the command list. It
            // is restored in finally because the test sets it to null.
            var previous = Base.GetBuildAndRunTimeCommands;
            try
            {
                string printed = host.Run("SYBETRO LIBRARY\nSYBETRO RUNTIME_MACROS_INFO");
                var form = Application.OpenForms.OfType<SYBETROLibraryForm>().Single(); // one window for both
                // Each row is its first two columns joined by "|": the command and its description
                // text.
                var rows = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text).ToList();
                form.Close();

                Assert.Equal(2, printed.Split('\n').Count(l => l.EndsWith("-> ECRC_OK (0)")));
                Assert.Contains("SYBETRO MCR PMP_BM| BM measure principle. ", rows);
                // The window shows one row for each command the delegate returns.
                Assert.Equal(previous().Count, rows.Count);

                // With no delegate, LIBRARY still opens the window, with an empty list, and
                // SingleInstance reaches that window directly.
                Base.GetBuildAndRunTimeCommands = null;
                host.Run("SYBETRO LIBRARY");
                Assert.Empty(SYBETROLibraryForm.SingleInstance.Controls.OfType<ListView>().Single().Items);
                SYBETROLibraryForm.SingleInstance.Close();
            }
            finally
            {
                Base.GetBuildAndRunTimeCommands = previous;
            }
        }
    }
}
