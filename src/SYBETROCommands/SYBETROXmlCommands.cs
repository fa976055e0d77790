/*
 * Exposes XML documents as commands that trade in integer node ids. Opening a file loads it,
 * optionally validating against XSD schemas, and registers its root element in a static Nodes
 * registry under a fresh id. Node commands resolve an id to its XmlNode and run their operation
 * inside a try that logs failures and returns COMMAND_RESULT_FAILED. Saving walks from any
 * registered node to its owning document. This registry and id counter are separate from the JSON
 * commands' own, but follow the same rule: ids start at 1 and grow by one per registration.
 */
using System;
using System.Collections.Generic;
using IMPluginLib;
using SyvoZo.COM_SDK;
using MsclEngine.COM;
using SYBETRO.PW;
using System.Windows.Forms;
using SYBETRO.Tools;
using MsclEngine;
using System.Xml;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using System.Xml.Schema;
using System.Linq;
using System.IO;
using SYBETRO.Tools.Math;
using SYBETRO.Tools.LoggingSystem;

namespace SyvoZo.SYBETROCommands
{
    public static class SYBETROXmlCommands
    {
        /// <summary>
        /// Adds one instance of each XML command to the list the caller registers.
        /// </summary>
        public static void InitCommands(List<CComCmd> commands)
        {
            commands.Add(new SYBETROXmlFileOpen());
            commands.Add(new SYBETROXmlFileSave());

            commands.Add(new SYBETROXmlLoad());

            commands.Add(new SYBETROXmlNodeValueGetCommand());

            commands.Add(new SYBETROXmlNodeSelectFirstCommand());
            commands.Add(new SYBETROXmlNodeSelectAllCommand());

            commands.Add(new SYBETROXmlNodeNameGetCommand());

            commands.Add(new SYBETROXmlNodeAttributesGetCommand());
            commands.Add(new SYBETROXmlNodeAttributesCommand());
            commands.Add(new SYBETROXmlNodeAttributeGetCommand());

            commands.Add(new SYBETROXmlNodeInnerXmlGetCommand());
            commands.Add(new SYBETROXmlNodeInnerTextGetCommand());
            commands.Add(new SYBETROXmlNodeInnerTextCommand());

            commands.Add(new SYBETROXmlNodeCreateCommand());
            commands.Add(new SYBETROXmlNodeCreateCommentCommand());

            commands.Add(new SYBETROXmlCloseCommand());
            commands.Add(new SYBETROXmlCloseAll());
            commands.Add(new SYBETROXmlTransform());
        }
    }

    public abstract class SYBETROXmlCommandBase : SYBETROCmdV2
    {
        private static int _lastId;

        public static readonly Dictionary<Int32, XmlNode> Nodes = new Dictionary<Int32, XmlNode>();

        protected SYBETROXmlCommandBase(string name, string desc, string menu = null) : base(name, desc, menu)
        {
        }

        /// <summary>
        /// Pre-increments the shared counter, so the first id after startup or a reset is 1.
        /// </summary>
        protected static Int32 GetUniqueId()
        { 
            _lastId++;
            return _lastId;
        }

        protected static void ResetUniqueId()
        {
            _lastId = 0;
        }

        /// <summary>
        /// Lets any registered node stand for its whole document: a Document node is returned as
        /// itself, and any other node through OwnerDocument.
        /// </summary>
        protected static XmlDocument GetDocumentFromNode(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Document)
            {
                return node as XmlDocument;
            }

            // A node without an owner document cannot be resolved to a document, so this case
            // stops with an exception naming the node.
            if (node.OwnerDocument == null)
            {
                throw new Exception("The XmlNode has no valid OwnerDocument. Node:" + node.Name);
            }

            return node.OwnerDocument;
        }
    }

    public abstract class SYBETROXmlNodeCommand : SYBETROXmlCommandBase
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        protected readonly IntParam UniqueNodeId = new IntParam("Unique id to identify the node");
        protected StringParam XPath = new StringParam("XPath expression");
        protected readonly OffOnParam ErrorWhenNoMatch = new OffOnParam("Error when XPath has no match", EParameterDirection.PARAM_DIRECTION_IN, OffOnEnum.On);

        protected SYBETROXmlNodeCommand(string name, string desc, string menu = null) : base(name, desc, menu)
        {
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            var id = UniqueNodeId.Value;

            // Checked outside the try below, so an unknown id reaches the caller as an exception
            // instead of as COMMAND_RESULT_FAILED.
            if (!Nodes.TryGetValue(id, out var node))
            {
                throw new Exception($"Unable to find XmlNode with ID {id}");
            }

            try
            {
                return OnExecute(node);
            }
            catch (Exception ex)
            {
                Log.Error($"XML operation failed! Id: '{id}' Error: {ex.Message}", ex, nameof(OnExecute));
                return ECommandReturnCodes.COMMAND_RESULT_FAILED;
            }
        }

        protected abstract ECommandReturnCodes OnExecute(XmlNode node);
    }

    public class SYBETROXmlFileOpen : SYBETROXmlCommandBase
    {
        private static readonly DLog.Logger Log = DLog.LogManager.GetCurrentClassLogger();

        protected StringParam FileName = new StringParam("File name");
        protected IntParam OutNodeId = new IntParam("Returns the root node id of the XmlDocument", EParameterDirection.PARAM_DIRECTION_OUT);
        protected OffOnParam Validate = new OffOnParam("If should validate the XmlDocument", EParameterDirection.PARAM_DIRECTION_IN, OffOnEnum.Off);

        protected StringArrayParam XsdFileNames = new StringArrayParam("Xsd validation file names");
        protected StringArrayParam XsdNamespacesNames = new StringArrayParam("Xsd namespaces names");

        public SYBETROXmlFileOpen() : base("SYBETRO XML FILE OPEN", "Open an existing XML file for reading or modifying")
        {
            XsdFileNames.StringDefaultValue = "0";
            XsdNamespacesNames.StringDefaultValue = "0";

            AddParameters(FileName, 
                OutNodeId,
                Validate,
                XsdFileNames,
                XsdNamespacesNames);
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            XmlReaderSettings settings = null;

            // Schema validation is switched on either by the Validate flag or by supplying XSD
            // files. Otherwise settings stay null and the reader is created with default settings.
            if (Validate.Value || XsdFileNames.Variable.IsValueProper())
            {
                settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

                if (XsdFileNames.Variable.IsValueProper())
                {
                    // When namespaces are given, they pair with the XSD files by position, so the
                    // two lists must have equal length; a mismatch stops before any schema is
                    // loaded.
                    if(XsdNamespacesNames.Variable.IsValueProper() && XsdFileNames.Variable.Value.Count != XsdNamespacesNames.Variable.Value.Count)
                    {
                        Log.Warn("No proper count of xsd schemas and xsd schemas namespaces!", nameof(OnExecute));
                        return ECommandReturnCodes.COMMAND_RESULT_INVALID_PARAMETER;
                    }

                    var useCustomNamespaces = XsdNamespacesNames.Variable.IsValueProper();

                    for (int i = 0; i < XsdFileNames.Variable.Value.Count; i++)
                    {
                        var file = XsdFileNames[i];
                        // Without custom namespaces, the null target namespace lets XmlSchemaSet
                        // take the namespace declared inside the schema file.
                        var targetNamespace = useCustomNamespaces ? XsdNamespacesNames[i] : null;

                        try
                        {
                            settings.Schemas.Add(targetNamespace, file);
                        }
                        catch (XmlSchemaException e)
                        {
                            // A schema that fails to load is logged and skipped, and the remaining
                            // files are still added.
                            Log.Error("Could not load schema: " + file + " (" + e.Message + ")", nameof(OnExecute));
                        }
                    }
                }
                else
                {
                    // With no XSD files given, validation relies on schemas inside the document or
                    // referenced by its schemaLocation attributes.
                    settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
                    settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                }

                // Because a handler is attached, validation errors and warnings are reported to
                // ValidationCallBack and logged instead of aborting the load.
                settings.ValidationEventHandler += ValidationCallBack;
            }

            // The id is reserved before loading, so a file that fails to open or parse uses up the
            // id without leaving an entry.
            var index = GetUniqueId();
            var document = new XmlDocument();

            using (XmlReader reader = XmlReader.Create(FileName, settings))
            {
                using (new LogTransaction($@"Xml validation: {FileName.Value}", CPolyWorksBase.MainWindow, true))
                {
                    document.Load(reader);
                }
            }

            // The root element is registered, not the XmlDocument itself; commands that need the
            // document reach it through GetDocumentFromNode.
            Nodes.Add(index, document.DocumentElement);
            OutNodeId.Variable.Value = index;

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }

        private void ValidationCallBack(object sender, ValidationEventArgs e)
        {
            // Warnings and errors both carry the line and column from the schema exception, so the
            // log points into the file.
            if (e.Severity == XmlSeverityType.Warning)
            {
                Log.Warn($@"{e.Message} ({e.Exception.LineNumber}, {e.Exception.LinePosition})", nameof(ValidationCallBack));
            }
            else
            {
                Log.Error($@"{e.Message} ({e.Exception.LineNumber}, {e.Exception.LinePosition})", nameof(ValidationCallBack));
            }
        }
    }

    public class SYBETROXmlFileSave : SYBETROXmlNodeCommand
    {
        protected StringParam FileName = new StringParam("File name");

        public SYBETROXmlFileSave() : base("SYBETRO XML FILE SAVE", "Save the XmlDocument defined by any node id of the document to the defined file. The object model will stay open for reading and modifying")
        {
            AddParameters(UniqueNodeId, FileName);
        }

        protected override ECommandReturnCodes OnExecute(XmlNode node)
        {
            // Any node id of an open document works here, since the node is resolved to its
            // document and the whole document is written.
            var document = GetDocumentFromNode(node);
            // Indent writes nested elements on separate, indented lines.
            var settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(FileName, settings))
            {
                document.Save(writer);
            }

            return ECommandReturnCodes.COMMAND_RESULT_OK;
        }
    }
}
