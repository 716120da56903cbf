/*
 * Represents the link between two connections, identified by their Guids, and owns the collection
 * of object-type pairs defined between them. It saves and loads itself as a linkedConnectionsPair
 * element with a nested linkedObjectTypes list. The type-pair collection is created with this
 * object as its parent. On every insert or replace, that collection checks the item's connection
 * ids against Connection1Id and Connection2Id in either order, then stamps the item with this
 * pair's Id.
 */
using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class LinkedConnectionsPair : IdentifiedConfigurationObject<LinkedConnectionsPair>
    {
        #region Xml serialization members

        private const string linkedConnectionsPairTag = "linkedConnectionsPair";
        private const string linkedObjectTypesTag = "linkedObjectTypes";

        private const string idAttributeName = "id";
        private const string connection1AttributeName = "connection1";
        private const string connection2AttributeName = "connection2";

        #endregion

        private readonly LinkedObjectTypesPairCollection linkedObjectTypes;

        /// <summary>
        /// Used for deserialization. The instance gets a fresh random Id and Guid.Empty
        /// connections, which ReadXml then overwrites from the attributes.
        /// </summary>
        public LinkedConnectionsPair()
            : this(Guid.Empty, Guid.Empty)
        {
        }

        public LinkedConnectionsPair(Guid connection1Id, Guid connection2Id)
            : this(Guid.NewGuid(), connection1Id, connection2Id)
        {
        }

        private Guid connection1Id = Guid.Empty;
        private Guid connection2Id = Guid.Empty;

        /// <summary>
        /// Creates new instance of <see cref="LinkedConnectionsPair"/> class using specified 
        /// values for <see cref="LinkedConnectionsPair.Id"/>, <see cref="Connection1Id"/> and <see cref="Connection2Id"/> properties.
        /// </summary>
        public LinkedConnectionsPair(Guid id, Guid connection1Id, Guid connection2Id)
            : base(id)
        {
            this.connection1Id = connection1Id;
            this.connection2Id = connection2Id;

            this.linkedObjectTypes = new LinkedObjectTypesPairCollection(this);
        }

        public Guid Connection1Id
        {
            get { return this.connection1Id; }
        }

        public Guid Connection2Id
        {
            get { return this.connection2Id; }
        }

        public LinkedObjectTypesPairCollection LinkedObjectTypePairs
        {
            get { return this.linkedObjectTypes; }
        }

        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // These attributes sit on the start tag and are read before any child is
                        // visited. As a result, the connection ids are already set when type pairs
                        // are added below, and those pairs pass the collection's connection check.
                        // A missing attribute leaves the constructor value in place.
                        case linkedConnectionsPairTag:
                            if (reader.MoveToAttribute(idAttributeName))
                                this.Id = new Guid(reader.ReadContentAsString());

                            if (reader.MoveToAttribute(connection1AttributeName))
                                this.connection1Id = new Guid(reader.ReadContentAsString());

                            if (reader.MoveToAttribute(connection2AttributeName))
                                this.connection2Id = new Guid(reader.ReadContentAsString());

                            break;

                        case linkedObjectTypesTag:
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();

                                // Each CreateFromReader call must leave the reader after the child
                                // it consumed. The loop stops at the first node that is not a
                                // start element, normally the closing linkedObjectTypes tag.
                                while (reader.IsStartElement())
                                {
                                    // If the added pair's connections differ from this pair's in
                                    // both orders, the collection throws
                                    // InvalidOperationException. An accepted pair has its
                                    // LinkedConnectionsPairId replaced by this.Id.
                                    this.linkedObjectTypes.Add(XmlTools.CreateFromReader<LinkedObjectTypesPair>(reader));
                                }
                            }
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(linkedConnectionsPairTag);

            // Write out id attribute
            writer.WriteAttributeString(idAttributeName, this.Id.ToString("B"));
            // The B format wraps the Guid in braces, a form that new Guid(string) in ReadXml also
            // accepts.
            writer.WriteAttributeString(connection1AttributeName, this.connection1Id.ToString("B"));
            writer.WriteAttributeString(connection2AttributeName, this.connection2Id.ToString("B"));

            // Write mappings
            writer.WriteStartElement(linkedObjectTypesTag);
            foreach (LinkedObjectTypesPair ltPair in this.linkedObjectTypes)
            {
                ltPair.WriteXml(writer);
            }
            // The linkedObjectTypes element is always written, even with no pairs. ReadXml treats
            // an empty element as no pairs.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
