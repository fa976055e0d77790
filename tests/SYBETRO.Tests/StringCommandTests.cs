/*
 * Runs the SYBETRO STRING, REGEX and EXPRESSION macro commands on a fresh host and checks the
 * return code and the values left in variable r. Run is the shared helper: it declares r, runs the
 * lines and parses the last printed return code. Answer drives dialogs that a command holds open:
 * its timer ticks on the test thread while the dialog's loop pumps messages. The FROM_MSCL test
 * pumps messages itself, because that dialog appears only after the command has returned.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PolyWorks;
using SYBETRO.Forms;
using SYBETRO.SYBETROControls;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The STRING, REGEX and EXPRESSION commands, run from macro lines on the stand-in host.</summary>
    public class StringCommandTests
    {
        /// <summary>
        /// Four items that differ in case. The expected indexes below are 1-based, so "alpha"
        /// matched regardless of case finds items 1 and 3.
        /// </summary>
        const string List = "{ \"Alpha\", \"beta\", \"ALPHA\", \"gamma\" }";

        /// <summary>Runs the lines; returns the return code of the last command and the values of r joined by "|".</summary>
        internal static (int rc, string r) Run(string lines)
        {
            var host = Host.Start();
            string printed = host.Run("DECLARE r\n" + lines);
            // Takes the last "-> NAME (code)" in the output, so DECLARE's own code and those of
            // earlier lines are skipped and only the final command's code counts.
            int rc = int.Parse(Regex.Matches(printed, @"-> \w+ \((\d+)\)").Cast<Match>().Last().Groups[1].Value);
            // A missing r gives an empty string, and several values are joined as in "1|3".
            return (rc, string.Join("|", host.Variable("r") ?? new string[0]));
        }

        /// <summary>Answers the first open form that matches, from a timer on the test thread: it ticks inside a modal dialog's loop.</summary>
        internal static Timer Answer(Func<Form, bool> match, Action<Form> answer)
        {
            // This is a Windows Forms timer, so Tick is raised on the thread that pumps messages,
            // which is the test thread inside the modal loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form != null)
                {
                    // Stops before answering, so a form that stays open while answer runs is not
                    // answered a second time.
                    timer.Stop();
                    answer(form);
                }
            };
            timer.Start();
            // The caller disposes the timer, which also stops the polling when no form ever
            // matched.
            return timer;
        }

        /// <summary>
        /// Traced through the cases: "alpha" finds items 1 and 3 regardless of case. With a fourth
        /// argument "Off", case counts and nothing matches, giving -1. With a fifth argument "On",
        /// "a" is found inside Alpha, beta and gamma but not ALPHA. An empty array returns code 3
        /// and leaves r unset. REGEX MATCH returns 1 with r empty both when nothing matches and
        /// when the named group took no part.
        /// </summary>
        [Theory]
        [InlineData("SYBETRO STRING FIND IN_ARRAY ( r, " + List + ", \"alpha\" )", 0, "1|3")]
        [InlineData("SYBETRO STRING FIND IN_ARRAY ( r, " + List + ", \"alpha\", \"Off\" )", 0, "-1")]
        [InlineData("SYBETRO STRING FIND IN_ARRAY ( r, " + List + ", \"a\", \"Off\", \"On\" )", 0, "1|2|4")]
        [InlineData("SYBETRO STRING FIND IN_ARRAY ( r, " + List + ", \"\" )", 0, "-1")]
        [InlineData("SYBETRO STRING FIND IN_ARRAY ( r, { }, \"a\" )", 3, "")]
        [InlineData("SYBETRO STRING EXISTS IN_ARRAY ( r, " + List + ", \"beta\" )", 0, "1")]
        [InlineData("SYBETRO STRING EXISTS IN_ARRAY ( r, " + List + ", \"BETA\" )", 0, "0")]
        [InlineData("SYBETRO STRING REGEX REPLACE ( \"a1b22c\", \"\\d+\", \"#\", r )", 0, "a#b#c")]
        [InlineData("SYBETRO STRING REGEX IS_MATCH ( \"a1b22c\", \"\\d{2}\", r )", 0, "1")]
        [InlineData("SYBETRO STRING REGEX MATCH ( \"k=v; k2=v2\", \"(?<k>\\w+)=(?<v>\\w+)\", \"v\", r )", 0, "v")]
        [InlineData("SYBETRO STRING REGEX MATCH ( \"abc\", \"x\", \"\", r )", 1, "")]
        [InlineData("SYBETRO STRING REGEX MATCH ( \"abc\", \"(?<w>[a-z]+)(?<d>\\d)?\", \"d\", r )", 1, "")]
        [InlineData("SYBETRO STRING REGEX MATCHES ( \"k=v; k2=v2\", \"(?<k>\\w+)=(?<v>\\w+)\", \"k\", r )", 0, "k|k2")]
        [InlineData("SYBETRO STRING REGEX MATCHES ( \"abc\", \"\\d\", \"\", r )", 1, "")]
        [InlineData("SYBETRO STRING LEFT ( r, \"SBK_1234_5\", 7 )", 0, "SBK_123")]
        [InlineData("SYBETRO STRING LEFT ( r, \"SBK\", 7 )", 0, "SBK")]
        [InlineData("SYBETRO STRING LENGTH ( r, \"SBK_1234_5\" )", 0, "10")]
        public void StringCommandsGiveTheirResult(string line, int rc, string r)
        {
            Assert.Equal((rc, r), Run(line));
        }

        [Fact]
        public void ExpressionResolveAsksTheHostForMsclTokens()
        {
            var host = Host.Start();
            // Sets the piece property that the host answers with when asked, so the MSCL token
            // resolves to "Door".
            host.Project.PieceProperties["Piece Name"] = "Door";

            var result = Run("SYBETRO STRING EXPRESSION RESOLVE ( \"{SYBETRO.DateTime:yyyy}_{MSCL.PiecePropStd:Piece Name}_{X.Y}\", r )");

            // The SYBETRO.DateTime token uses the text after ':' as its format. The MSCL token is
            // replaced by the host's answer. The unknown {X.Y} is left as it stands.
            Assert.Equal((0, $"{DateTime.Now:yyyy}_Door_{{X.Y}}"), result);
            Assert.Contains(host.Received, t => t.Text.Contains("PIECE PROPERTIES STANDARD GET ( , \"Piece Name\", "));
        }

        [Theory]
        [InlineData(true, 0, "{SYBETRO.DateTime:yyyy}.txt")]
        [InlineData(false, 2, "")]
        public void ExpressionConfigReturnsTheEditedExpression(bool ok, int rc, string r)
        {
            // The timer answers the dialog that CONFIG opens: it appends ".txt" to the only
            // editable box, then presses OK or Cancel. Cancel gives code 2 and leaves r empty.
            using (Answer(f => f is ExpressionTestForm, f =>
            {
                f.Controls.OfType<TextBox>().Single(t => !t.ReadOnly).AppendText(".txt");
                ((Button)(ok ? f.AcceptButton : f.CancelButton)).PerformClick();
            }))
            {
                Assert.Equal((rc, r), Run("SYBETRO STRING EXPRESSION CONFIG ( r, \"{SYBETRO.DateTime:yyyy}\" )"));
            }
        }

        [Fact]
        public void FromMsclDialogOpensTheConverterLater()
        {
            // The command returns code 0 before its dialog appears, so the loop below pumps
            // messages for up to 100 × 20 ms, about 2 s, to let it open.
            Assert.Equal(0, Run("SYBETRO STRING FROM_MSCL DIALOG ( )").rc);

            StringFromMacroDialog form = null;
            for (int i = 0; i < 100 && form == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
                form = Application.OpenForms.OfType<StringFromMacroDialog>().FirstOrDefault();
            }

            Assert.NotNull(form);
            var boxes = form.Controls.OfType<TextBox>().ToArray();
            // The read-only box shows the editable text as one quoted string. Quotes, the dollar
            // sign and the newline are replaced by ${_QUOTES}, ${_DOLLAR} and ${_NEWLINE}.
            boxes.Single(t => !t.ReadOnly).Text = "MACRO ECHO ( \"a$b\" )\nx";
            Assert.Equal("\"MACRO ECHO ( ${_QUOTES}a${_DOLLAR}b${_QUOTES} )${_NEWLINE}x\"", boxes.Single(t => t.ReadOnly).Text);
            // Closed here because nothing else answers this window.
            form.Close();
        }
    }
}
