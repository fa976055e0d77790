/*
 * Runs dialog and desktop commands as macro lines through Host, then checks the printed return
 * codes, output variables, commands sent, sounds played and the windows that opened. A modal
 * dialog blocks the command that opens it. So each dialog test first starts Answer, which polls
 * Application.OpenForms from a worker thread and handles the matching form through Invoke. The
 * test then runs the command and waits on Answer's task, so a timeout or a failing answer surfaces
 * there. ButtonOf finds a button by caption so an answer can click it. The mail test points the
 * send settings at a one-connection SMTP responder on a loopback port and restores them
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MsclEngine.COM;
using PolyWorks;
using SYBETRO.Forms;
using SYBETRO.PWConfig;
using SYBETRO.Tools.Controls;
using SYBETRO.Tools.LoggingSystem;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The dialog and desktop commands: progress bar, question, web browser, messages, PolyWorks configuration, sound, mail.</summary>
    public class DialogCommandTests
    {
        /// <summary>Waits (at most 5 s) for a visible open form that matches, and answers it on its UI thread.</summary>
        internal static Task Answer<T>(Func<T, bool> match, Action<T> answer) where T : Form => Task.Run(() =>
        {
            // The stopwatch bounds the polling to 5000 ms. After that the task throws
            // TimeoutException, which reaches the test when it calls Wait.
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 5000)
            {
                T form = null;
                try
                {
                    // Only visible forms count, so a form that is still being built or is already
                    // hidden is skipped until a later round.
                    form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && match(f));
                }
                catch (InvalidOperationException)
                {
                    // the UI thread changed the list meanwhile
                }
                if (form != null)
                {
                    // Invoke runs the answer on the thread that owns the form and blocks this
                    // worker until it returns. An exception thrown in answer therefore comes out
                    // of Invoke and faults the task.
                    form.Invoke((Action)(() =>
                    {
                        try
                        {
                            answer(form);
                        }
                        catch
                        {
                            // Closing the form on failure releases the command waiting on the
                            // modal dialog, so host.Run returns instead of hanging while the
                            // exception travels on.
                            form.Close();
                            throw;
                        }
                    }));
                    // Only the first matching form is handled. The task then completes.
                    return;
                }
                // With 50 ms between rounds, the loop makes at most about a hundred attempts.
                Thread.Sleep(50);
            }
            throw new TimeoutException(typeof(T).Name + " did not open");
        });

        /// <summary>
        /// Searches depth-first: first the direct children for a Button whose Text equals the
        /// caption exactly, then each child control in order, returning the first hit or null if
        /// none is found.
        /// </summary>
        internal static Button ButtonOf(Control parent, string text) =>
            parent.Controls.Cast<Control>().SelectMany(c => c is Button b && b.Text == text ? new[] { b } : new Button[0]).FirstOrDefault()
            ?? parent.Controls.Cast<Control>().Select(c => ButtonOf(c, text)).FirstOrDefault(b => b != null);

        [Fact]
        public void PlaySoundPlaysTheNamedSoundOrProbingEnd()
        {
            var host = Host.Start();
            // Only the sounds added after this count are compared, so sounds played earlier on the
            // same host don't matter.
            int before = host.Played.Count;

            // The second call has no argument, and the expected list shows it plays ProbingEnd.
            host.Run("SYBETRO PLAY_SOUND ( \"Warning\" )\nSYBETRO PLAY_SOUND ( )");

            Assert.Equal(new[] { "Warning", "ProbingEnd" }, host.Played.Skip(before));
            // Parameter 0 of the registered command lists its allowed values as one
            // comma-separated string. Sorting makes the check independent of the listing order.
            var cmd = (CComCmd)host.Commands.First(c => c.CmdNameGet() == "SYBETRO PLAY_SOUND");
            cmd.CommandInfo.ParamEnumGet().ParamGet(0, out var param);
            // the sound files of the install folder
            Assert.Equal(new[] { "ProbingEnd", "Warning" }, ((CComCmdParam)param).ParamInfo.PossibleValues.Split(',').OrderBy(n => n));
        }

        /// <summary>SYBETRO INPUT TOLERANCE (WPF, not run here) returns an entry of the shipped tables as the ISO tolerance-zones macro V2 splits it.</summary>
        [Fact]
        public void ToleranceTableEntriesGiveTheCategoryPairsAndControlsTheIsoMacroSplits()
        {
            // Keys each entry by its path joined with "|", as in norm|table|grade. ToDictionary
            // throws on a repeated path, so two entries sharing one path also fail here.
            var entries = SYBETRO.Norms.ToleranceNorm.GetAllToleranceNorms(null).Values.SelectMany(n => n.Entries).ToDictionary(e => string.Join("|", e.Path));

            // the category (1 lengths, 2 angles, 3 form and position), then nominal limit / tolerance pairs split at " "; the controls split at "."
            Assert.StartsWith("1 0.5 0 3 0.1 ", entries["ISO 2768-1|Grenzabmaße für Längenmaße|-m (mittel)"].Values);
            Assert.Contains("Diameter", entries["ISO 2768-1|Grenzabmaße für Längenmaße|-m (mittel)"].Controls.Split('.'));
            // A full angle entry: category 2, then five limit/tolerance pairs (10, 3), (50, 2),
            // (120, 1), (400, 0.5) and (4000, 0.16666), giving 11 tokens.
            Assert.Equal("2 10 3 50 2 120 1 400 0.5 4000 0.16666", entries["ISO 2768-1|Grenzabmaße für Winkelmaße|-v (sehr grob)"].Values);
            Assert.Contains("X Angle", entries["ISO 2768-1|Grenzabmaße für Winkelmaße|-v (sehr grob)"].Controls.Split('.'));
            Assert.StartsWith("3 10 0.02 ", entries["ISO 2768-2|Allgemeintoleranzen für Geradheit und Ebenheit|H"].Values);
            Assert.Contains("Straightness 1", entries["ISO 2768-2|Allgemeintoleranzen für Geradheit und Ebenheit|H"].Controls.Split('.'));
            // a casting grade's tolerance grows with the nominal size
            Assert.All(entries.Where(e => e.Key.StartsWith("DIN ISO 8062|")), e =>
            {
                // Skip(2) drops the category and the first limit, and the even indexes then hit
                // every tolerance. For "c l1 t1 l2 t2" this yields t1, t2. Parsing uses the
                // invariant culture because the values use "." as the decimal point.
                var tolerances = e.Value.Values.Split(' ').Skip(2).Where((v, i) => i % 2 == 0).Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                // Zip against Skip(1) compares each neighbouring pair. An entry with a single pair
                // has nothing to compare and passes. e.Key names the failing entry in the message.
                Assert.True(tolerances.Zip(tolerances.Skip(1), (a, b) => a <= b).All(grows => grows), e.Key);
            });
            // the macro takes at most 21 pairs, and keeps the path split at ","
            Assert.All(entries, e => Assert.True(e.Value.Values.Split(' ').Length % 2 == 1 && e.Value.Values.Split(' ').Length <= 43 && !e.Key.Contains(","), e.Key));
            var cmd = (CComCmd)Host.Start().Commands.First(c => c.CmdNameGet() == "SYBETRO INPUT TOLERANCE");
            // The quotes and the ", " separators are compared exactly, so a change in quoting or
            // spacing of parameter 4's values fails.
            cmd.CommandInfo.ParamEnumGet().ParamGet(4, out var action);
            // the dialog's outcomes, as the macro compares them
            Assert.Equal("\"Cancel\", \"Apply\", \"ApplyAuto\"", ((CComCmdParam)action).ParamInfo.PossibleValues);
        }

        [Fact]
        public void ProgressBarShowsUpdatesOnlyWhatIsGivenAndHides()
        {
            var host = Host.Start();
            // The commands drive this one shared form, so its controls are read directly.
            var form = FormProgressBar.SingleInstance;
            var bar = form.Controls.OfType<ProgressBar>().Single();
            // The query is lazy and is evaluated again at each assert, so it always shows the
            // labels' current text.
            var texts = form.Controls.OfType<Label>();

            string printed = host.Run("SYBETRO PROGRESSBAR START ( \"Measuring\", 10 )\nSYBETRO PROGRESSBAR UPDATE ( 4, \"4 / 10\" )");
            Assert.True(form.Visible);
            Assert.Equal(new[] { 4, 10 }, new[] { bar.Value, bar.Maximum });
            // Empty labels are dropped because not every label has text yet. Sorting removes the
            // dependence on control order.
            Assert.Equal(new[] { "4 / 10", "Measuring" }, texts.Select(l => l.Text).Where(t => t != "").OrderBy(t => t));

            // Value and first text are left out and only the third argument is given. The bar
            // stays at 4 of 10, and "Second pass" replaces "Measuring" while "4 / 10" is kept.
            printed += host.Run("SYBETRO PROGRESSBAR UPDATE ( , , \"Second pass\" )");
            Assert.Equal(new[] { 4, 10 }, new[] { bar.Value, bar.Maximum });
            Assert.Equal(new[] { "4 / 10", "Second pass" }, texts.Select(l => l.Text).OrderBy(t => t));

            printed += host.Run("SYBETRO PROGRESSBAR END ( )");
            Assert.False(form.Visible);
            // Four commands ran (START, two UPDATEs, END), and each prints one success line.
            Assert.Equal(4, printed.Split('\n').Count(l => l.EndsWith("-> ECRC_OK (0)")));
            // Mono's window belongs to the thread that made it: the next test makes its own
            form.Dispose();
        }

        [Fact]
        public void InputQuestionReturnsThePressedButtonsValue()
        {
            var host = Host.Start();
            string title = null, message = null;
            // Started before host.Run because the question dialog is modal and Run returns only
            // once the dialog closes.
            var answer = Answer<MultiButtonMessageBox>(f => true, f =>
            {
                title = f.Text;
                // The second label holds the message, whose given lines are joined with
                // Environment.NewLine (see the last assert).
                message = f.Controls.OfType<Label>().ElementAt(1).Text;
                // "No" is the second caption, so the second return value "N" is stored in
                // iq_value. The third caption has no value listed.
                ButtonOf(f, "No").PerformClick();
            });

            string printed = host.Run(@"SYBETRO INPUT QUESTION ( { ""Measure again?"", ""Part 2"" }, { ""Yes"", ""No"", ""Skip"" }, { ""Y"", ""N"" }, iq_value, ""Question"", ""?"", 0 )");

            // Wait rethrows a failed or timed-out answer, wrapped in an AggregateException.
            answer.Wait();
            Assert.Contains("SYBETRO INPUT QUESTION -> ECRC_OK (0)", printed);
            Assert.Equal("N", host.Variable("iq_value").Single());
            Assert.Equal("Question", title);
            Assert.Equal("Measure again?" + Environment.NewLine + "Part 2", message);
        }

        [Fact]
        public void InputQuestionClosedWithoutAButtonIsCancelled()
        {
            var host = Host.Start();
            var answer = Answer<MultiButtonMessageBox>(f => true, f => f.Close());

            // Here the message is a single string rather than a list, and the value list is empty.
            string printed = host.Run(@"SYBETRO INPUT QUESTION ( ""Go on?"", { ""Yes"", ""No"" }, """", iq_none )");

            answer.Wait();
            Assert.Contains("SYBETRO INPUT QUESTION -> ECRC_CANCEL (2)", printed);
            // A dialog closed without a button yields ECRC_CANCEL (2) and leaves the output
            // variable empty.
            Assert.Empty(host.Variable("iq_none"));
        }

        [Fact]
        public void WebBrowserShowsModalOrModelessWindows()
        {
            var host = Host.Start();
            string seen = null;
            // Only the form titled "Help" is handled here. The modeless window is looked up after
            // the run.
            var answer = Answer<WebBrowserForm>(f => f.Text == "Help", f =>
            {
                // (WindowState and Url can't be seen here: no window manager, no browser engine)
                seen = f.Modal + " " + f.Controls.Contains(f.webBrowser1);
                f.Close();
            });

            // The first SHOW blocks until the answer closes its modal window. The second passes
            // two "Off" flags and returns without waiting.
            string printed = host.Run(@"SYBETRO WEB_BROWSER SHOW ( ""Help"", ""about:blank"" )
SYBETRO WEB_BROWSER SHOW ( ""Modeless"", ""about:blank"", ""Off"", ""Off"" )");

            answer.Wait();
            Assert.Equal("True True", seen);
            Assert.Equal(2, printed.Split('\n').Count(l => l.EndsWith("-> ECRC_OK (0)")));
            // The modeless window opens after the command, once messages are pumped.
            var watch = Stopwatch.StartNew();
            WebBrowserForm modeless = null;
            // Pumps messages on this thread until the modeless form shows, for at most 5 s.
            while (modeless == null && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                modeless = Application.OpenForms.OfType<WebBrowserForm>().FirstOrDefault(f => f.Text == "Modeless" && f.Visible);
            }
            // "?? true" makes a missing form fail the assert instead of throwing.
            Assert.False(modeless?.Modal ?? true);
            modeless.Close();
        }

        [Fact]
        public void ShowLastMessagesShowsWhatTheLastTransactionLogged()
        {
            var host = Host.Start();
            // Disposing at the end of the using block ends the transaction whose messages the
            // later command shows.
            using (new LogTransaction("Quiet import", null, false))
            {
                Tools.LoggingSystem.DLog.LogManager.GetCurrentClassLogger().Warn("part 7 has no nominal");
            }
            string shown = null;
            // Answer<Form> accepts any form type, so the match relies on the title alone.
            var answer = Answer<Form>(f => f.Text == "Quiet import", f =>
            {
                shown = f.Controls.OfType<TextBox>().Single().Text;
                f.Close();
            });

            string printed = host.Run("SYBETRO SHOW LAST_MESSAGES ( )");

            answer.Wait();
            Assert.Contains("SYBETRO SHOW LAST_MESSAGES -> ECRC_OK (0)", printed);
            // The shown line holds level, class and method of the logging call, and message,
            // separated by tabs.
            Assert.Contains("WARN\tDialogCommandTests.ShowLastMessagesShowsWhatTheLastTransactionLogged\tpart 7 has no nominal", shown);
        }

        [Fact]
        public void TransactionShowsItsMessagesOnlyAfterErrorsOrWarnings()
        {
            var log = Tools.LoggingSystem.DLog.LogManager.GetCurrentClassLogger();
            var quiet = new LogTransaction("Clean run", null);
            log.Info("all fine");
            quiet.Dispose(); // no window: it would block here

            string shown = null;
            // Started before the failing transaction because its Dispose opens the window and
            // blocks until it closes.
            var answer = Answer<Form>(f => f.Text == "Failing run", f =>
            {
                shown = f.Controls.OfType<TextBox>().Single().Text;
                f.Close();
            });
            var failing = new LogTransaction("Failing run", null);
            log.Error("file not found");
            // An Error was logged, so this Dispose shows the transaction's messages.
            failing.Dispose();

            answer.Wait();
            Assert.False(quiet.ErrorsOccurred);
            Assert.True(failing.ErrorsOccurred);
            Assert.Contains("file not found", shown);
            // Only the failing transaction's own messages appear, not the Info line from the
            // earlier one.
            Assert.DoesNotContain("all fine", shown);
        }

        [Fact]
        public void PwConfigLoadSendsTheCheckedOptionsOfTheSet()
        {
            var host = Host.Start();
            // Checked first, so a disallowed configuration fails here rather than inside the
            // command.
            Assert.True(ConfigurationSet.IsAllowed());
            var answer = Answer<UpdateConfigWindow>(f => true, f =>
            {
                // Unchecks the second option of the set before OK. The asserts show that the
                // MEASURE OBJECT OPTIONS line is then not sent.
                f.Controls.OfType<CheckedListBox>().Single().SetItemChecked(1, false);
                ButtonOf(f, "OK").PerformClick();
            });
            // Commands received before this point are skipped below.
            int before = host.Received.Count;

            // A known set, an unknown name and an empty name: only the first opens the window, and
            // the other two return ECRC_INPUTERROR (3).
            string printed = host.Run("SYBETRO PW_CONFIG LOAD ( \"MEASUREMENT\" )\nSYBETRO PW_CONFIG LOAD ( \"Unknown\" )\nSYBETRO PW_CONFIG LOAD ( \"\" )");

            answer.Wait();
            var received = host.Received.Skip(before).Select(r => r.Text);
            Assert.Contains("PROJECT UPDATE AUTO_UPDATE ( \"Off\" )", received);
            Assert.DoesNotContain(received, t => t.StartsWith("MEASURE OBJECT OPTIONS")); // unchecked
            Assert.Equal("Off", host.Project.AutoUpdate);
            // Puts AutoUpdate back to "On" after the check.
            host.Project.AutoUpdate = "On";
            // The prefix "SYBETRO PW_CONFIG LOAD ->" is 25 characters. Substring(26) also drops
            // the following space, and Trim removes what is left.
            Assert.Equal(new[] { "ECRC_OK (0)", "ECRC_INPUTERROR (3)", "ECRC_INPUTERROR (3)" },
                printed.Split('\n').Where(l => l.StartsWith("SYBETRO PW_CONFIG LOAD ->")).Select(l => l.Substring(26).Trim()));
        }

        /// <summary>A one-mail SMTP server on 127.0.0.1: returns the transcript of what the client sent.</summary>
        static Task<string> SmtpServer(TcpListener listener) => Task.Run(() =>
        {
            // Accepts exactly one client. Disposing it closes the connection once the transcript
            // is built.
            using (var client = listener.AcceptTcpClient())
            {
                // A client that stops sending ends the read with an exception after 5 s instead of
                // blocking forever.
                client.ReceiveTimeout = 5000;
                var reader = new StreamReader(client.GetStream());
                // AutoFlush sends each reply at once, which the client waits for. SMTP lines end
                // in CRLF.
                var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                var transcript = new System.Text.StringBuilder();
                // The 220 greeting has to come first, because the client sends nothing before it.
                writer.WriteLine("220 localhost");
                bool data = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    transcript.AppendLine(line);
                    // Inside DATA every line is message content. Only a lone "." ends it, answered
                    // with 250.
                    if (data)
                    {
                        if (line == ".")
                        {
                            data = false;
                            writer.WriteLine("250 queued");
                        }
                        continue;
                    }
                    // The verb is the text before the first space or colon, so "MAIL FROM:<…>"
                    // gives MAIL and "RCPT TO:<…>" gives RCPT.
                    string verb = line.Split(' ', ':')[0].ToUpperInvariant();
                    // DATA gets 354, QUIT gets 221 and ends the loop, and every other command,
                    // EHLO included, gets 250.
                    writer.WriteLine(verb == "DATA" ? "354 go on" : verb == "QUIT" ? "221 bye" : "250 ok");
                    data = verb == "DATA";
                    if (verb == "QUIT")
                        break;
                }
                return transcript.ToString();
            }
        });

        [Fact]
        public void SendMailSendsThroughSmtpWithTheSettingsAsFallbacks()
        {
            var host = Host.Start();
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
            // below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var settings = Properties.Settings.Default;
            // Boxed here and cast back to their types in finally.
            var saved = new object[] { settings.SendMailSMTP, settings.SendMailPort, settings.SendMailFrom };
            try
            {
                settings.SendMailSMTP = "127.0.0.1";
                settings.SendMailPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                settings.SendMailFrom = "cmm@example.org";
                // The listener is started before the command runs, so the client's connect is
                // queued until AcceptTcpClient takes it.
                var server = SmtpServer(listener);

                // The macro gives no sender, so the From setting supplies it. The last list is the
                // one kept out of the headers.
                string printed = host.Run(@"SYBETRO SEND MAIL_SMTP ( ""Report ready"", ""Part 7 measured"", { ""qa@example.org"", "" "" }, """", { ""boss@example.org"" } )");

                // Waits at most 10 s, so a server that never finishes fails the assert instead of
                // blocking on Result.
                Assert.Same(server, Task.WhenAny(server, Task.Delay(10000)).Result);
                string mail = server.Result;
                Assert.Contains("SYBETRO SEND MAIL_SMTP -> ECRC_OK (0)", printed);
                Assert.Contains("MAIL FROM:<cmm@example.org>", mail);
                Assert.Contains("RCPT TO:<qa@example.org>", mail);
                Assert.Contains("RCPT TO:<boss@example.org>", mail);
                Assert.Contains("Subject: Report ready", mail);
                Assert.Contains("Part 7 measured", mail);
                // From "Subject:" on, the headers and body must not carry that address. It reaches
                // the server only as a RCPT.
                Assert.DoesNotContain("boss@example.org", mail.Substring(mail.IndexOf("Subject:"))); // BCC: not in the headers
            }
            finally
            {
                // Frees the port and restores the settings even when an assert failed.
                listener.Stop();
                settings.SendMailSMTP = (string)saved[0];
                settings.SendMailPort = (int)saved[1];
                settings.SendMailFrom = (string)saved[2];
            }
        }
    }
}
