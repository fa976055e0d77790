/*
 * Runs JSON and XML macro commands through the host and compares each run's return code and result
 * text with the expected pair. Every JSON case is appended to the parse line and every XML case to
 * the load line, so the handles j and d already exist when the case's own lines run. File-based
 * cases write their inputs into one temporary folder shared by the class, then check the files the
 * commands wrote or the validation message shown.
 */
using System.IO;
using Xunit;
using static SYBETRO.Tests.StringCommandTests;

namespace SYBETRO.Tests
{
    /// <summary>The JSON and XML commands, run from macro lines on the stand-in host.</summary>
    public class JsonXmlCommandTests
    {
        /// <summary>
        /// The keys are single-quoted, and the paths below are traced against this tree: $.a.b[1]
        /// picks the second array item, 2, and $.s picks x.
        /// </summary>
        const string Parse = "SYBETRO JSON PARSE ( \"{ 'a': { 'b': [1, 2, 3] }, 's': 'x' }\", j )\n";
        /// <summary>
        /// Root carries attribute a and two i children; the second holds an empty s element, which
        /// the expected inner XML writes as &lt;s /&gt; with a space.
        /// </summary>
        const string Load = "SYBETRO XML LOAD_XML ( \"<root a='1'><i>t1</i><i>t2<s/></i></root>\", d )\n";

        /// <summary>
        /// Created once, when the class is first used, and shared by all its tests; names passed to
        /// FileWith must differ between tests or one file overwrites the other.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        static string FileWith(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Passing Off as the last argument turns a path that matches nothing into return code 0
        /// with result 0 or empty text instead of return code 1. TO_STRING on a path matching
        /// several items, any command after CLOSE_ALL, and a parse of broken text each end in
        /// return code 1.
        /// </summary>
        [Theory]
        [InlineData("SYBETRO JSON TOKEN SELECT_FIRST ( $j, \"$.a.b[1]\", f )\nSYBETRO JSON TOKEN TO_STRING ( $f, \"\", r )", 0, "2")]
        [InlineData("SYBETRO JSON TOKEN SELECT_ALL ( $j, \"$.a.b[*]\", f )\nSYBETRO JSON TOKEN TO_STRING ( $f, \"\", r )", 0, "1")]
        [InlineData("SYBETRO JSON TOKEN TO_STRING ( $j, \"$.s\", r )", 0, "x")]
        [InlineData("SYBETRO JSON TOKEN TYPE_GET ( $j, r )", 0, "Object")]
        [InlineData("SYBETRO JSON TOKEN SELECT_FIRST ( $j, \"$.zz\", r, \"Off\" )", 0, "0")]
        [InlineData("SYBETRO JSON TOKEN SELECT_FIRST ( $j, \"$.zz\", r )", 1, "")]
        [InlineData("SYBETRO JSON TOKEN SELECT_ALL ( $j, \"$.zz[*]\", r, \"Off\" )", 0, "")]
        [InlineData("SYBETRO JSON TOKEN TO_STRING ( $j, \"$.a.b[*]\", r )", 1, "")]
        [InlineData("SYBETRO JSON CLOSE_ALL ( )\nSYBETRO JSON TOKEN TYPE_GET ( $j, r )", 1, "")]
        [InlineData("SYBETRO JSON PARSE ( \"{ bad\", r )", 1, "")]
        public void JsonCommandsWorkOnParsedTokens(string lines, int rc, string r)
        {
            Assert.Equal((rc, r), Run(Parse + lines));
        }

        /// <summary>
        /// The expected values show how the handles relate: node ids from SELECT_FIRST or CREATE
        /// share d's document, so closing n leaves d unusable too. ATTRIBUTES needs name and value
        /// arrays of equal length, and a missing attribute gives the default only with Off.
        /// </summary>
        [Theory]
        [InlineData("SYBETRO XML NODE SELECT_FIRST ( $d, \"i[2]\", n )\nSYBETRO XML NODE NAME GET ( $n, r )", 0, "i")]
        [InlineData("SYBETRO XML NODE SELECT_FIRST ( $d, \"zz\", r, \"Off\" )", 0, "0")]
        [InlineData("SYBETRO XML NODE SELECT_FIRST ( $d, \"zz\", r )", 1, "")]
        [InlineData("SYBETRO XML NODE VALUE GET ( $d, \"i[2]\", r )", 0, "t2<s />")]
        [InlineData("SYBETRO XML NODE VALUE GET ( $d, \"zz\", r, \"Off\" )", 1, "")]
        [InlineData("SYBETRO XML NODE SELECT_ALL ( $d, \"i\", n )\nSYBETRO XML NODE INNER_TEXT GET ( $n, r )", 0, "t1")]
        [InlineData("SYBETRO XML NODE SELECT_ALL ( $d, \"zz\", r )", 1, "")]
        [InlineData("SYBETRO XML NODE ATTRIBUTES GET ( $d, r, v )", 0, "a")]
        [InlineData("SYBETRO XML NODE ATTRIBUTES ( $d, { \"b\" }, { \"2\" } )\nSYBETRO XML NODE ATTRIBUTE GET ( $d, \"b\", r )", 0, "2")]
        [InlineData("SYBETRO XML NODE ATTRIBUTES ( $d, { \"b\", \"c\" }, { \"2\" } )", 1, "")]
        [InlineData("SYBETRO XML NODE ATTRIBUTE GET ( $d, \"zz\", r, \"def\", \"Off\" )", 0, "def")]
        [InlineData("SYBETRO XML NODE ATTRIBUTE GET ( $d, \"zz\", r )", 1, "")]
        [InlineData("SYBETRO XML NODE INNER_XML GET ( $d, r )", 0, "<i>t1</i><i>t2<s /></i>")]
        [InlineData("SYBETRO XML NODE INNER_TEXT ( $d, \"x\" )\nSYBETRO XML NODE INNER_TEXT GET ( $d, r )", 0, "x")]
        [InlineData("SYBETRO XML NODE CREATE ( $d, \"new\", n )\nSYBETRO XML NODE NAME GET ( $n, r )", 0, "new")]
        [InlineData("SYBETRO XML NODE CREATE_COMMENT ( $d, \"note\" )\nSYBETRO XML NODE INNER_XML GET ( $d, r )", 0, "<i>t1</i><i>t2<s /></i><!--note-->")]
        [InlineData("SYBETRO XML NODE SELECT_FIRST ( $d, \"i\", n )\nSYBETRO XML Close ( $n )\nSYBETRO XML NODE NAME GET ( $d, r )", 1, "")]
        [InlineData("SYBETRO XML CLOSE_ALL ( )\nSYBETRO XML NODE NAME GET ( $d, r )", 1, "")]
        public void XmlNodeCommandsWorkOnLoadedNodes(string lines, int rc, string r)
        {
            Assert.Equal((rc, r), Run(Load + lines));
        }

        [Fact]
        public void FileOpenIdsServeTheNodeCommandsUntilClose()
        {
            string input = FileWith("in.xml", "<root><i /></root>"), output = Path.Combine(Dir, "out.xml");

            var result = Run($"SYBETRO XML FILE OPEN ( \"{input}\", d )\nSYBETRO XML LOAD_XML ( \"<x/>\", x )\n" +
                             $"SYBETRO XML NODE CREATE ( $d, \"new\", c )\nSYBETRO XML FILE SAVE ( $c, \"{output}\" )\n" +
                             "SYBETRO XML Close ( $c )\nSYBETRO XML NODE NAME GET ( $x, r )");

            Assert.Equal((0, "x"), result);
            Assert.Contains("<new />", File.ReadAllText(output));
            Assert.Equal(1, Run("SYBETRO XML NODE NAME GET ( $d, r )").rc);
        }

        [Fact]
        public void XsdValidationProblemsAreShownButTheDocumentLoads()
        {
            // The schema types root as an integer, so the text x fails validation.
            string xsd = FileWith("s.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='root' type='xs:int'/></xs:schema>");
            string xml = FileWith("bad.xml", "<root>x</root>");
            string shown = null;

            // Answer catches the form whose text starts with Xml validation, keeps its text and
            // closes it so the run can go on.
            using (Answer(f => f.Text.StartsWith("Xml validation"), f => { shown = f.Text; f.Close(); }))
            {
                Assert.Equal((0, "root"), Run($"SYBETRO XML FILE OPEN ( \"{xml}\", d, \"Off\", {{ \"{xsd}\" }} )\nSYBETRO XML NODE NAME GET ( $d, r )"));
            }

            Assert.Equal("Xml validation: " + xml, shown);
            Assert.Equal(3, Run($"SYBETRO XML FILE OPEN ( \"{xml}\", r, \"On\", {{ \"{xsd}\" }}, {{ \"a\", \"b\" }} )").rc);
        }

        [Fact]
        public void TransformWritesTheResultFile()
        {
            string xml = FileWith("t.xml", "<r><i/><i/></r>"), output = Path.Combine(Dir, "o.xml");
            // The stylesheet counts the i elements of the input, two here, so the output holds
            // <o>2</o>.
            string xsl = FileWith("t.xsl", "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
                                           "<xsl:template match='/'><o><xsl:value-of select='count(//i)'/></o></xsl:template></xsl:stylesheet>");

            Assert.Equal(0, Run($"SYBETRO XML TRANSFORM ( \"{xml}\", \"{xsl}\", \"{output}\" )").rc);
            Assert.Contains("<o>2</o>", File.ReadAllText(output));
        }
    }
}
