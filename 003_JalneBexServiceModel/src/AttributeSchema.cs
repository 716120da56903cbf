/*
 * Describes one attribute of a schema: its name and display name from SchemaObject, a value type,
 * whether it holds one value or many, whether it refers to another object, and a case-insensitive
 * metadata dictionary. Instances come either from an AttributeSchemaDefinition or from the empty
 * constructor followed by ReadXml. WriteXml emits an "a" element that leaves out each setting
 * still at its default. ReadXml starts from those same field defaults, so an omitted XML attribute
 * reads back as the value it had when written.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel {
    public class AttributeSchema : SchemaObject, IXmlSerializable {
        /// <summary>
        /// Keys compare ignoring case, so "Owner" and "owner" are one entry; the dictionary itself
        /// is handed out through MetaData, so callers can change it.
        /// </summary>
        private readonly IDictionary<string, string> metaData;
        private bool isObjectReference;
        /// <summary>
        /// These initial values are the defaults WriteXml omits; changing one here without changing
        /// WriteXml changes what an omitted XML attribute means on read.
        /// </summary>
        private bool isSingleValued = true;
        private QcAttributeType type = QcAttributeType.String;

        public AttributeSchema () {
            metaData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public AttributeSchema (AttributeSchemaDefinition definition)
            : base(definition.Name, definition.DisplayName) {
            type = definition.Type;
            isSingleValued = definition.IsSingleValued;
            isObjectReference = definition.IsObjectReference;
            // Copies the definition's entries into a new dictionary, so later changes to
            // definition.MetaData do not reach this schema; two source keys that differ only in
            // case make this copy throw.
            metaData = new Dictionary<string, string>(definition.MetaData, StringComparer.OrdinalIgnoreCase);
        }

        public QcAttributeType Type {
            get { return type; }
        }

        public bool IsSingleValued {
            get { return isSingleValued; }
        }

        public bool IsObjectReference {
            get { return isObjectReference; }
        }

        public IDictionary<string, string> MetaData {
            get { return metaData; }
        }

        public string XmlRepresentation {
            get { return XmlTools.GetXmlRepresentation(this); }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads until the reader has no more nodes, acting on every "a" or "data" element met;
            // the "metaData" wrapper that WriteXml emits has no case of its own and is passed
            // over.
            while (reader.Read()) {
                switch (reader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        switch (reader.Name) {
                            case "a": {
                                ReadXmlAttributes(reader);
                                if (reader.MoveToAttribute("type")) {
                                    string tstr = reader.ReadContentAsString();
                                    // Enum.Parse matches the name that type.ToString() writes and
                                    // throws on a name the enum does not define.
                                    type = (QcAttributeType) System.Enum.Parse(typeof (QcAttributeType), tstr);
                                }

                                if (reader.MoveToAttribute("isSingleValued")) {
                                    string sval = reader.ReadContentAsString();
                                    // bool.Parse accepts the "True"/"False" text that
                                    // bool.ToString writes.
                                    isSingleValued = bool.Parse(sval);
                                }

                                if (reader.MoveToAttribute("isObjectReference")) {
                                    string sval = reader.ReadContentAsString();
                                    isObjectReference = bool.Parse(sval);
                                }
                                break;
                            }
                            case "data": {
                                // A data element without a key attribute is stored under the empty
                                // key.
                                string key = string.Empty;
                                if (reader.MoveToAttribute("key")) {
                                    key = reader.ReadContentAsString();
                                }

                                string value = reader.ReadString();
                                // Indexer assignment, so a repeated key, compared ignoring case,
                                // keeps the last value read.
                                metaData[key] = value;
                                break;
                            }
                        }
                        break;
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("a");
            WriteXmlAttributes(writer);
            // Each check below writes a value only when it differs from its field default: String,
            // single-valued, not a reference.
            if (type != QcAttributeType.String) {
                writer.WriteAttributeString("type", type.ToString());
            }

            if (!isSingleValued) {
                writer.WriteAttributeString("isSingleValued", isSingleValued.ToString());
            }

            if (isObjectReference) {
                writer.WriteAttributeString("isObjectReference", isObjectReference.ToString());
            }

            if (metaData.Count != 0) {
                writer.WriteStartElement("metaData");
                foreach (var e in metaData) {
                    writer.WriteStartElement("data");
                    writer.WriteAttributeString("key", e.Key);
                    writer.WriteString(e.Value);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public override string ToString() {
            return Name;
        }
    }
}
