/*
 * Describes one class: its attribute schemas, a metadata dictionary that ignores case, and the
 * name fields of the base schema object. It can be built from definitions or read and written as a
 * "class" XML element. MakeReadOnly freezes the attribute collection, while the metadata
 * dictionary stays writable through MetaData.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class ClassSchema : SchemaObject, IXmlSerializable
    {
        /// <summary>
        /// ReadXml replaces this collection outright when it meets an "attrs" element, so
        /// references taken before reading still point to the old collection.
        /// </summary>
        private AttributeSchemaCollection attributes = new AttributeSchemaCollection();

        /// <summary>
        /// ctor.
        /// </summary>
        public ClassSchema()
        {
            metaData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        public ClassSchema(ClassSchemaDefinition definition, IEnumerable<AttributeSchemaDefinition> attributes)
            : base(definition.Name, definition.DisplayName)
        {
            foreach (var attributeSchemaDefinition in attributes)
            {
                // Attributes are added in definition order; two definitions whose names differ
                // only in case make Add throw.
                this.attributes.Add(new AttributeSchema(attributeSchemaDefinition));
            }

            // Copying into a dictionary that ignores case throws if the source holds keys
            // differing only in case, such as "Color" and "color".
            metaData = new Dictionary<string, string>(definition.MetaData, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the attributes that are available to this schema.
        /// </summary>
        public AttributeSchemaCollection Attributes
        {
            get { return attributes; }
        }

        public IDictionary<string, string> MetaData
        {
            get { return metaData; }
        }

        private readonly IDictionary<string, string> metaData;

        /// <summary>
        /// Gets the XmlSerializable representation of this object.
        /// </summary>
        public string XmlRepresentation
        {
            get { return XmlTools.GetXmlRepresentation(this); }
        }

        /// <summary>
        /// Internal; reached through ClassSchemaCollection.MakeReadOnly when a whole schema is
        /// frozen.
        /// </summary>
        internal void MakeReadOnly()
        {
            attributes.MakeReadOnly();
        }

        #region Implementation of IXmlSerializable
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "class":
                                ReadXmlAttributes(reader);
                                break;

                            case "attrs":
                                attributes = XmlTools.CreateFromReader<AttributeSchemaCollection>(reader);
                                break;

                            case "data":
                                {
                                    // A "data" element without a key attribute is stored under the
                                    // empty string, and a repeated key keeps the last value. The
                                    // enclosing "metaData" element has no case here, so the loop
                                    // passes through it and reaches each "data" child directly.
                                    var key = string.Empty;
                                    if (reader.MoveToAttribute("key"))
                                    {
                                        key = reader.ReadContentAsString();
                                    }
                                    var val = reader.ReadString();
                                    metaData[key] = val;
                                }
                                break;
                        }
                        break;
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("class");

            WriteXmlAttributes(writer);

            // Empty attribute and metadata sets produce no element at all, and ReadXml then leaves
            // the constructor's defaults in place.
            if (attributes.Count != 0)
            {
                attributes.WriteXml(writer);
            }

            if (metaData.Count != 0)
            {
                writer.WriteStartElement("metaData");

                foreach (var entry in metaData)
                {
                    writer.WriteStartElement("data");
                    writer.WriteAttributeString("key", entry.Key);
                    writer.WriteString(entry.Value);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }


            writer.WriteEndElement();
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
