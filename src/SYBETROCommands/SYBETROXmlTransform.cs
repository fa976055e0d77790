/*
 * Applies an XSL stylesheet to an XML source and writes the result to a file as indented UTF-8,
 * using XslTransform with no arguments or resolver.
 */
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using SyvoZo.COM_SDK;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class SYBETROXmlTransform : SYBETROCmdV2
    {
        private StringParam InputXml = new StringParam("Input xml", EParameterDirection.Input);
        private StringParam InputXsl = new StringParam("Input xsl(t)", EParameterDirection.Input);
        private StringParam OutputFile = new StringParam("Output file", EParameterDirection.Input);

        public SYBETROXmlTransform()
            : base("SYBETRO XML TRANSFORM", "Transforms xml file using xsl(t) transformation file")
        {
            AddParameters(this.InputXml, this.InputXsl, this.OutputFile);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // InputXsl and InputXml are both loaded as locations, not as markup, so they must be
            // file paths or URIs.
            var transform = new XslTransform();
            transform.Load(this.InputXsl);

            XPathDocument XPathDoc = new XPathDocument(this.InputXml);

            // The using block closes the output file even if Transform throws.
            using (var xtr = new XmlTextWriter(this.OutputFile, Encoding.UTF8))
            {
                xtr.Formatting = Formatting.Indented;
                transform.Transform(XPathDoc, null, xtr, null);
            }

            return ECommandReturnCodes.eccrOk;
        }
    }
}
