/*
 * Implements XML commands that hand out integer ids for XmlNode objects. Loading a string parses a
 * new document and registers its root element, and every select or create command registers the
 * resulting nodes under fresh ids from GetUniqueId in the shared Nodes table. Node commands take
 * an id through UniqueNodeId and act on the live XmlNode passed to OnExecute, so a change made
 * through one id is visible through every other id in the same document. Close removes all ids of
 * one document, and CLOSE_ALL empties the table and restarts the id counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Xml;
using IMPluginLib;
using MsclEngine.COM;
using Newtonsoft.Json;

namespace SyvoZo.SYBETROCommands
{
    /// <summary>
    /// Parses XmlString into a new document and registers only its root element; other nodes must
    /// be reached through select commands using that id.
    /// </summary>
    public class SYBETROXmlLoad : SYBETROXmlCommandBase
    {
        protected StringParam XmlString = new StringParam("XML string", EParameterDirection.Input);
        protected IntParam OutNodeId = new IntParam("Returns the root node id of the XmlDocument", EParameterDirection.Output, null);

        public SYBETROXmlLoad() : base("SYBETRO XML LOAD_XML", "Loads the XmlDocument from the specified string for reading and modifying")
        {
            AddParameters(this.XmlString, this.OutNodeId);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            int key = GetUniqueId();
            var document = new XmlDocument();
            // LoadXml throws XmlException on malformed or empty input, and in that case nothing is
            // added to Nodes.
            document.LoadXml(XmlString);

            // The root element is stored rather than the document; commands that need the document
            // get it back from any node through GetDocumentFromNode.
            Nodes.Add(key, document.DocumentElement);

            OutNodeId.Variable.Value = key;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Registers the first XPath match under a new id. With no match it either throws or outputs 0,
    /// so 0 serves as the not-found marker and callers should test for it.
    /// </summary>
    public class SYBETROXmlNodeSelectFirstCommand : SYBETROXmlNodeCommand
    {
        protected IntParam OutNodeId = new IntParam("Returns the node id of the XmlNode", EParameterDirection.Output, null);

        public SYBETROXmlNodeSelectFirstCommand() : base("SYBETRO XML NODE SELECT_FIRST", "Returns the first XmlNode that matches the XPath expression. (Returns 0 if no Node was found)")
        {
            AddParameters(this.UniqueNodeId, this.XPath, this.OutNodeId, this.ErrorWhenNoMatch);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            // The XPath is evaluated relative to node, so 'item' finds a child while '//item'
            // searches the whole document.
            XmlNode outNode = node.SelectSingleNode(this.XPath);

            if (outNode == null)
            {
                if (ErrorWhenNoMatch.ValueBool)
                {
                    throw new Exception($"The XPath expression '{this.XPath.Variable.Value}' for node '{node.Name}' was not successful.");
                }

                OutNodeId.Variable.Value = 0;
                return ECommandReturnCodes.eccrOk;
            }

            // Selecting the same node twice registers it twice under different ids, because ids
            // are not reused per node.
            int key = GetUniqueId();
            Nodes.Add(key, outNode);

            OutNodeId.Variable.Value = key;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Outputs a text form of a node, optionally selected first by XPath: attributes and text nodes
    /// give their Value, and elements give their markup or text.
    /// </summary>
    public class SYBETROXmlNodeValueGetCommand : SYBETROXmlNodeCommand
    {
        protected StringParam OutValue = new StringParam("Returns the value of the XmlNode", EParameterDirection.Output);
        protected StringParam OptionalXPath = new StringParam("Optional XPath expression to select the first Xml(Sub)Node that matches the XPath expression", EParameterDirection.Input, "");

        public SYBETROXmlNodeValueGetCommand() : base("SYBETRO XML NODE VALUE GET", "Returns the value of the XmlNode. The Node can be also an Attribute. (Returns a empty string if no Node was found)")
        {
            AddParameters(this.UniqueNodeId, this.OptionalXPath, this.OutValue, this.ErrorWhenNoMatch);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            XmlNode outNode;

            // An empty OptionalXPath means the node itself is read.
            if (string.IsNullOrEmpty(OptionalXPath))
            {
                outNode = node;
            }
            else
            {
                outNode = node.SelectSingleNode(OptionalXPath);

                if (outNode == null)
                {
                    if (ErrorWhenNoMatch.ValueBool)
                    {
                        throw new Exception($"The XPath expression '{OptionalXPath.Variable.Value}' for node '{node.Name}' was not successful.");
                    }

                    // On a miss without ErrorWhenNoMatch, the output is an empty string, but the
                    // command returns eccrFailed, unlike the select commands, which return eccrOk.
                    OutValue.Variable.Value = "";
                    return ECommandReturnCodes.eccrFailed;
                }
            }

            // Any child counts, including a single text node, so <a>x</a> yields 'x' through
            // InnerXml, and <a><b>x</b></a> yields '<b>x</b>'. Text stays escaped, so
            // <a>a&amp;b</a> yields 'a&amp;b'. Only an element with no children takes the
            // InnerText branch, which gives an empty string.
            if (outNode.NodeType == XmlNodeType.Element)
            {
                OutValue.Variable.Value = outNode.HasChildNodes ? outNode.InnerXml : outNode.InnerText;
            }
            else
            {
                // Attributes, text and comments return Value; for the attribute id="5", that is
                // '5'.
                OutValue.Variable.Value = outNode.Value;
            }

            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Registers every XPath match under its own id and outputs the ids in document order; with no
    /// match, the output is an empty list unless ErrorWhenNoMatch throws.
    /// </summary>
    public class SYBETROXmlNodeSelectAllCommand : SYBETROXmlNodeCommand
    {
        protected IntArrayParam outNodeIds = new IntArrayParam("Returns all XmlNode ids", EParameterDirection.Output);

        public SYBETROXmlNodeSelectAllCommand() : base("SYBETRO XML NODE SELECT_ALL", "Returns a list of node ids matching the XPath expression (Returns 0 if no Node was found)")
        {
            AddParameters(this.UniqueNodeId, this.XPath, this.outNodeIds, this.ErrorWhenNoMatch);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            XmlNodeList list = node.SelectNodes(this.XPath);

            // SelectNodes gives an empty list, not null, when nothing matches, so an empty list
            // also counts as no match for ErrorWhenNoMatch.
            if (ErrorWhenNoMatch.ValueBool && (list == null || list.Count == 0))
            {
                throw new Exception($"The XPath expression '{this.XPath.Variable.Value}' for node '{node.Name}' was not successful.");
            }

            var idList = new List<int>();

            if (list != null)
            {
                foreach (XmlNode currentNode in list)
                {
                    // Each matching node gets a fresh id, even if an earlier select already
                    // registered it.
                    int key = GetUniqueId();
                    Nodes.Add(key, currentNode);

                    idList.Add(key);
                }
            }

            outNodeIds.Variable.Value = idList;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Outputs attribute names and values as two lists of equal length, paired by index; a node
    /// without an attribute collection, such as a text node, gives two empty lists.
    /// </summary>
    public class SYBETROXmlNodeAttributesGetCommand : SYBETROXmlNodeCommand
    {
        protected StringArrayParam OutNames = new StringArrayParam("Attribute names", EParameterDirection.Output);
        protected StringArrayParam OutValues = new StringArrayParam("Attribute values", EParameterDirection.Output);

        public SYBETROXmlNodeAttributesGetCommand() : base("SYBETRO XML NODE ATTRIBUTES GET", "Returns all attributes of the defined Node")
        {
            AddParameters(this.UniqueNodeId, this.OutNames, this.OutValues);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            var attributeNames = new List<string>();
            var attributeValue = new List<string>();

            if (node.Attributes != null)
            {
                foreach (XmlAttribute att in node.Attributes)
                {
                    attributeNames.Add(att.Name);
                    attributeValue.Add(att.Value);
                }
            }

            OutNames.Variable.Value = attributeNames;
            OutValues.Variable.Value = attributeValue;

            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Sets each named attribute to the value at the same index, creating the attribute when it is
    /// missing.
    /// </summary>
    public class SYBETROXmlNodeAttributesCommand : SYBETROXmlNodeCommand
    {
        protected StringArrayParam Names = new StringArrayParam("Attribute names", EParameterDirection.Input);
        protected StringArrayParam Values = new StringArrayParam("Attribute values", EParameterDirection.Input);

        public SYBETROXmlNodeAttributesCommand() : base("SYBETRO XML NODE ATTRIBUTES", "Creates or updates the defined attributes of the defined Node")
        {
            AddParameters(this.UniqueNodeId, this.Names, this.Values);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            List<string> names = Names.Variable.Value;
            List<string> values = Values.Variable.Value;

            // Names and values are paired by index, so their lengths must match; a mismatch throws
            // before any attribute is touched.
            if (names.Count != values.Count)
            {
                throw new Exception("The number of values doesn't fit to the number of names!");
            }

            if (!Names.Variable.IsValueProper())
            {
                return ECommandReturnCodes.eccrOk;
            }

            for (int i = 0; i < names.Count; i++)
            {
                string name = names[i];
                // Looks up an existing attribute by its qualified name, so an attribute that is
                // already present has its value updated in place.
                var attribute = node.Attributes[name];

                if (attribute == null)
                {
                    attribute = GetDocumentFromNode(node).CreateAttribute(name);
                }

                attribute.Value = values[i];
                // Append is called for updated attributes as well; newly created attributes become
                // part of the node only at this point.
                node.Attributes.Append(attribute);
            }

            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Reads one attribute. ErrorWhenNotExists defaults to On, so a missing attribute throws unless
    /// that switch is turned off, in which case DefaultValue is returned.
    /// </summary>
    public class SYBETROXmlNodeAttributeGetCommand : SYBETROXmlNodeCommand
    {
        protected StringParam AttributeName = new StringParam("Attribute name", EParameterDirection.Input);
        protected StringParam OutValue = new StringParam("Attribute value", EParameterDirection.Output);
        protected StringParam DefaultValue = new StringParam("Default value to return, when the Attribute could not be found", EParameterDirection.Input, "");
        protected readonly OffOnParam ErrorWhenNotExists = new OffOnParam("Error when the Attribute doesn't exist", EParameterDirection.Input, OffOnEnum.On);

        public SYBETROXmlNodeAttributeGetCommand() : base("SYBETRO XML NODE ATTRIBUTE GET", "Returns the attribute value of the defined attribute from the defined node.")
        {
            AddParameters(this.UniqueNodeId, this.AttributeName, this.OutValue, this.DefaultValue, this.ErrorWhenNotExists);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            string outValue = DefaultValue;
            // The null-conditional covers nodes without an attribute collection, which are then
            // handled as if the attribute were missing.
            var attribute = node.Attributes?[AttributeName];

            if (attribute != null)
            {
                outValue = attribute.Value;
            }
            else if (this.ErrorWhenNotExists.ValueBool)
            {
                throw new Exception($"The Attribute '{this.AttributeName.Variable.Value}' for node '{node.Name}' was not found.");
            }

            OutValue.Variable.Value = outValue;
            return ECommandReturnCodes.eccrOk;
        }
    }

    public class SYBETROXmlNodeNameGetCommand : SYBETROXmlNodeCommand
    {
        protected StringParam OutValue = new StringParam("Get the name of the defined node", EParameterDirection.Output);

        public SYBETROXmlNodeNameGetCommand() : base("SYBETRO XML NODE NAME GET", "Returns the name of the defined node.")
        {
            AddParameters(this.UniqueNodeId, this.OutValue);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            OutValue.Variable.Value = node.Name;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// InnerText concatenates all descendant text, so &lt;a&gt;x&lt;b&gt;y&lt;/b&gt;&lt;/a&gt;
    /// gives 'xy'.
    /// </summary>
    public class SYBETROXmlNodeInnerTextGetCommand : SYBETROXmlNodeCommand
    {
        protected StringParam OutValue = new StringParam("Returns the inner text", EParameterDirection.Output);

        public SYBETROXmlNodeInnerTextGetCommand() : base("SYBETRO XML NODE INNER_TEXT GET", "Returns the concatenated values of the defined node and all its child nodes.")
        {
            AddParameters(this.UniqueNodeId, this.OutValue);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            OutValue.Variable.Value = node.InnerText;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Returns the child markup without the node's own tags, so
    /// &lt;a&gt;x&lt;b&gt;y&lt;/b&gt;&lt;/a&gt; gives 'x&lt;b&gt;y&lt;/b&gt;'.
    /// </summary>
    public class SYBETROXmlNodeInnerXmlGetCommand : SYBETROXmlNodeCommand
    {
        protected StringParam OutValue = new StringParam("Returns the inner xml", EParameterDirection.Output);

        public SYBETROXmlNodeInnerXmlGetCommand() : base("SYBETRO XML NODE INNER_XML GET", "Gets the markup representing only the child nodes of this node.")
        {
            AddParameters(this.UniqueNodeId, this.OutValue);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            OutValue.Variable.Value = node.InnerXml;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Setting InnerText replaces all children of the node with one text node; ids already
    /// registered for removed children still refer to those removed nodes.
    /// </summary>
    public class SYBETROXmlNodeInnerTextCommand : SYBETROXmlNodeCommand
    {
        protected StringParam Value = new StringParam("Inner text", EParameterDirection.Input);

        public SYBETROXmlNodeInnerTextCommand() : base("SYBETRO XML NODE INNER_TEXT", "Sets the inner text values of the node")
        {
            AddParameters(this.UniqueNodeId, this.Value);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            // Special characters in Value are stored as text, so '<b>' becomes escaped text rather
            // than a child element.
            node.InnerText = Value;

            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Creates an element with the given name, appends it as the last child of the node and
    /// registers it under a new id.
    /// </summary>
    public class SYBETROXmlNodeCreateCommand : SYBETROXmlNodeCommand
    {
        protected StringParam Name = new StringParam("Element name", EParameterDirection.Input);
        protected IntParam OutNodeId = new IntParam("Returns the new XmlNode id", EParameterDirection.Output, null);

        public SYBETROXmlNodeCreateCommand()
            : base("SYBETRO XML NODE CREATE", "Creates a new XmlElement as a appended ChildNode of the defined ParentNode")
        {
            AddParameters(this.UniqueNodeId, this.Name, this.OutNodeId);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            // The element is created by the node's own document so that it can be appended; an
            // invalid name makes CreateElement throw.
            var childNode = GetDocumentFromNode(node).CreateElement(Name);
            node.AppendChild(childNode);

            int key = GetUniqueId();
            Nodes.Add(key, childNode);

            OutNodeId.Variable.Value = key;
            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Appends a comment as the last child; no id is returned, so the comment can only be reached
    /// afterwards through select commands.
    /// </summary>
    public class SYBETROXmlNodeCreateCommentCommand : SYBETROXmlNodeCommand
    {
        protected StringParam Comment = new StringParam("comment", EParameterDirection.Input);

        public SYBETROXmlNodeCreateCommentCommand()
            : base("SYBETRO XML NODE CREATE_COMMENT", "Creates a new XML Comment-Node as a appended ChildNode of the defined ParentNode")
        {
            AddParameters(this.UniqueNodeId, this.Comment);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            var childNode = GetDocumentFromNode(node).CreateComment(Comment);
            node.AppendChild(childNode);

            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Frees every id that belongs to the same document as the given node, including the given id
    /// itself.
    /// </summary>
    public class SYBETROXmlCloseCommand : SYBETROXmlNodeCommand
    {
        public SYBETROXmlCloseCommand() : base("SYBETRO XML Close", "Close the xmlDocument defined by any NodeId of the document to free up memory")
        {
            AddParameters(this.UniqueNodeId);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            var document = GetDocumentFromNode(node);

            // Collect all nodes of the given document and remove them from the Nodes list.
            foreach (var pair in Nodes.ToArray())
            {
                var currentDoc = GetDocumentFromNode(pair.Value);

                // Reference equality groups nodes by the exact document object, so two documents
                // parsed from the same string stay separate.
                if (Object.ReferenceEquals(currentDoc, document))
                {
                    Nodes.Remove(pair.Key);
                }
            }

            // The id counter restarts only when no document is left open, so new ids cannot
            // collide with ids of documents that are still open.
            if (Nodes.Count == 0)
            {
                ResetUniqueId();
            }

            return ECommandReturnCodes.eccrOk;
        }
    }

    /// <summary>
    /// Drops every registered node of every document at once and restarts the id counter, so all
    /// previously returned ids become invalid.
    /// </summary>
    public class SYBETROXmlCloseAll : SYBETROXmlCommandBase
    {
        public SYBETROXmlCloseAll() : base("SYBETRO XML CLOSE_ALL", "Close all documents and nodes to free up memory")
        {
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            Nodes.Clear();
            ResetUniqueId();

            return ECommandReturnCodes.eccrOk;
        }
    }
}
