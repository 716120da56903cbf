/*
 * Configuration entry for a connection extension: a name, two handling-method enums, an enabled
 * flag and an optional extension command. It is saved as one XML element whose attributes hold the
 * simple values, with an optional extension child for the command. ReadXml and WriteXml must stay
 * in step, because the inherited Clone depends on a round trip through them.
 */
using System;
using System.Xml;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class ConnectionExtensionHandler : ConfigurationObject<ConnectionExtensionHandler>
    {
        #region Constants

        /// <summary>
        /// Tag and attribute names shared by ReadXml and WriteXml; renaming one changes the stored
        /// format for both reading and writing.
        /// </summary>
        private const string connectionExtensionHandlerTag = "connectionExtensionHandler";
        private const string nameName = "name";
        private const string handlingMethodName = "handlingMethod";
        private const string handlingMethodSeqName = "handlingMethodSeq";
        private const string isEnabledName = "isEnabled";
        
        #endregion // Constants

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private HandlingMethods _handlingMethod;

        public HandlingMethods HandlingMethod
        {
            get { return _handlingMethod; }
            set { _handlingMethod = value; }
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
        /// Defaults to true, so XML with no isEnabled attribute yields an enabled handler.
        /// </summary>
        private bool _isEnabled = true;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public ConnectionExtensionHandler()
        {
        }

        /// <summary>
        /// Reads every remaining node of the reader. Attributes are taken only from a
        /// connectionExtensionHandler element, and an extension element replaces the command. Other
        /// elements are skipped, and a missing attribute leaves the current field value.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    switch (reader.Name) {
                        case connectionExtensionHandlerTag:
                            if (reader.MoveToAttribute(nameName)) {
                                _name = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(handlingMethodName)) {
                                // Enum.Parse throws for text that is neither a HandlingMethods
                                // name nor a number; the ToString output written by WriteXml
                                // parses back.
                                _handlingMethod = (HandlingMethods)Enum.Parse(typeof(HandlingMethods), reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(handlingMethodSeqName)) {
                                _handlingMethodSeq = (HandlingMethodsSeq)Enum.Parse(typeof(HandlingMethodsSeq), reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(isEnabledName)) {
                                // bool.Parse accepts "True" or "False" in any letter case, which
                                // matches what WriteXml produces, and throws for other text such
                                // as "1".
                                _isEnabled = bool.Parse(reader.ReadContentAsString());
                            }

                            break;

                        case "extension":
                            // A null command writes no extension element, so in that case this
                            // line never runs and the field keeps its value.
                            _extensionCommand = ExtensionSerializer.ReadXml(reader);
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(connectionExtensionHandlerTag);
            writer.WriteAttributeString(nameName, _name);
            writer.WriteAttributeString(handlingMethodName, _handlingMethod.ToString());
            writer.WriteAttributeString(handlingMethodSeqName, _handlingMethodSeq.ToString());
            writer.WriteAttributeString(isEnabledName, _isEnabled.ToString());

            // The command is optional; leaving it out still gives XML that ReadXml accepts, since
            // the command is only set when an extension child appears.
            if (_extensionCommand != null) {
                ExtensionSerializer.WriteXml(writer, _extensionCommand);
            }
            
            writer.WriteEndElement();
        }
    }
}
