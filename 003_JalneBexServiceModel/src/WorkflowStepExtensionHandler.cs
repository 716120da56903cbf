/*
 * Configuration entry for a workflow step extension: a name, a handling-method-sequence enum, an
 * enabled flag and an optional extension command. It is saved as a single XML element with
 * attributes and an optional extension child. It uses the same read and write scheme as
 * ConnectionExtensionHandler but has its own tag and no handlingMethod attribute.
 */
using System;
using System.Xml;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class WorkflowStepExtensionHandler : ConfigurationObject<WorkflowStepExtensionHandler>
    {
        #region Constants

        private const string workflowStepExtensionHandlerTag = "workflowStepExtensionHandler";
        private const string nameName = "name";
        private const string handlingMethodSeqName = "handlingMethodSeq";
        private const string isEnabledName = "isEnabled";
        
        #endregion // Constants

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private HandlingMethodsSeq _handlingMethodSeq;

        public HandlingMethodsSeq HandlingMethodSeq
        {
            get { return _handlingMethodSeq; }
            set { _handlingMethodSeq = value; }
        }

        private ExtensionCommand _extensionCommand;

        public ExtensionCommand ExtensionCommand
        {
            get { return _extensionCommand; }
            set { _extensionCommand = value; }
        }

        /// <summary>
        /// Defaults to true, so a missing isEnabled attribute leaves the handler enabled.
        /// </summary>
        private bool _isEnabled = true;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public WorkflowStepExtensionHandler()
        {
        }

        /// <summary>
        /// Reads every remaining node. Attributes are taken only from a
        /// workflowStepExtensionHandler element, and an extension element replaces the command.
        /// Other elements are skipped, and missing attributes keep their current values.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    switch (reader.Name) {
                        case workflowStepExtensionHandlerTag:
                            if (reader.MoveToAttribute(nameName)) {
                                _name = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(handlingMethodSeqName)) {
                                // Enum.Parse throws for text that is neither a HandlingMethodsSeq
                                // name nor a number; the ToString output written by WriteXml
                                // parses back.
                                _handlingMethodSeq = (HandlingMethodsSeq)Enum.Parse(typeof(HandlingMethodsSeq), reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(isEnabledName)) {
                                // bool.Parse takes "True" or "False" in any letter case and throws
                                // for any other text.
                                _isEnabled = bool.Parse(reader.ReadContentAsString());
                            }

                            break;

                        case "extension":
                            _extensionCommand = ExtensionSerializer.ReadXml(reader);
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(workflowStepExtensionHandlerTag);
            writer.WriteAttributeString(nameName, _name);
            writer.WriteAttributeString(handlingMethodSeqName, _handlingMethodSeq.ToString());
            writer.WriteAttributeString(isEnabledName, _isEnabled.ToString());

            // A null command writes no extension element, and ReadXml then leaves the command
            // field as it was.
            if (_extensionCommand != null) {
                ExtensionSerializer.WriteXml(writer, _extensionCommand);
            }
            
            writer.WriteEndElement();
        }
    }
}
