using System;
using System.Xml;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents shared mapping settings. Used to refer to the mapping settings from child objects.
    /// </summary>
    public class SharedMappingSettings : IdentifiedConfigurationObject<SharedMappingSettings>
    {
        #region Constants

        /// <summary>
        /// XML element tag representing the shared mapping settings.
        /// </summary>
        private const string sharedMappingSettingsTag = "sharedMappingSettings";

        /// <summary>
        /// XML attribute that stores item identifier.
        /// </summary>
        private const string idAttributeName = "id";

        /// <summary>
        /// XML attribute that stores shared linked connections pair id.
        /// </summary>
        private const string sharedLinkedConnectionsPairIdAttributeName = "sharedLinkedConnectionsPairId";

        /// <summary>
        /// XML attribute that stores shared connection.1 id.
        /// </summary>
        private const string sharedConnection1IdAttributeName = "sharedConnection1Id";

        /// <summary>
        /// XML attribute that stores shared connection.2 id.
        /// </summary>
        private const string sharedConnection2IdAttributeName = "sharedConnection2Id";

        /// <summary>
        /// XML attribute that stores shared linked object types pair id.
        /// </summary>
        private const string sharedLinkedObjectTypesPairIdAttributeName = "sharedLinkedObjectTypesPairId";

        #endregion

        /// <summary>
        /// Parent linked object types pair.
        /// </summary>
        private LinkedObjectTypesPair parent;

        /// <summary>
        /// Identifier of the shared linked connections pair.
        /// </summary>
        private Guid sharedLinkedConnectionsPairId;

        /// <summary>
        /// Idnetifier of the shared connection 1.
        /// </summary>
        private Guid sharedConnection1Id;

        /// <summary>
        /// Idnetifier of the shared connection 2.
        /// </summary>
        private Guid sharedConnection2Id;

        /// <summary>
        /// Idnetifier of the shared linked object types pair.
        /// </summary>
        private Guid sharedLinkedObjectTypesPairId;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedMappingSettings" /> class.
        /// </summary>
        public SharedMappingSettings()
            : this(null, Guid.Empty)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SharedMappingSettings" /> class.
        /// </summary>
        /// <param name="parent">Parent linked object types pair.</param>
        public SharedMappingSettings(LinkedObjectTypesPair parent)
            : this(parent, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedMappingSettings" /> class.
        /// </summary>
        /// <param name="parent">Parent linked object types pair.</param>
        /// <param name="id">The identifier.</param>
        internal SharedMappingSettings(LinkedObjectTypesPair parent, Guid id)
            : base(id)
        {
            // With the parameterless constructor the parent is null and the id is Guid.Empty until
            // ReadXml sets it. While the parent is null, the parent-derived getters throw
            // NullReferenceException.
            this.parent = parent;
        }

        #endregion
       
        /// <summary>
        /// Gets the parent linked connections pair id.
        /// </summary>
        public Guid LinkedConnectionsPairId
        {
            get
            {
                // These ids are read through the parent on every call and are never stored or
                // serialized, so they always reflect the parent's current ids.
                return parent.LinkedConnectionsPairId;
            }
        }
        
        /// <summary>
        /// Gets the parent connection 1 id.
        /// </summary>
        public Guid Connection1Id
        {
            get
            {
                return parent.Connection1Id;
            }
        }
        
        /// <summary>
        /// Gets the parent connection 2 id.
        /// </summary>
        public Guid Connection2Id
        {
            get
            {
                return parent.Connection2Id;
            }
        }

        /// <summary>
        /// Gets the parent id.
        /// </summary>
        public Guid LinkedObjectTypesPairId
        {
            get
            {
                return parent.Id;
            }
        }

        /// <summary>
        /// Gets or sets the shared linked connections pair id.
        /// </summary>
        /// <value>
        /// The shared linked connections pair id.
        /// </value>
        public Guid SharedLinkedConnectionsPairId
        {
            get
            {
                return sharedLinkedConnectionsPairId;
            }

            // No validation is done here. The collection key is Id, so changing a shared id after
            // the item is added changes what TryGetItem matches while the key stays the same.
            set
            {
                sharedLinkedConnectionsPairId = value;
            }
        }

        /// <summary>
        /// Gets or sets the shared connection.1 id.
        /// </summary>
        /// <value>
        /// The shared connection.1 id.
        /// </value>
        public Guid SharedConnection1Id
        {
            get
            {
                return sharedConnection1Id;
            }

            set
            {
                sharedConnection1Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the shared connection.2 id.
        /// </summary>
        /// <value>
        /// The shared connection.2 id.
        /// </value>
        public Guid SharedConnection2Id
        {
            get
            {
                return sharedConnection2Id;
            }

            set
            {
                sharedConnection2Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the shared linked object types pair id.
        /// </summary>
        /// <value>
        /// The shared linked object types pair id.
        /// </value>
        public Guid SharedLinkedObjectTypesPairId
        {
            get
            {
                return sharedLinkedObjectTypesPairId;
            }

            set
            {
                sharedLinkedObjectTypesPairId = value;
            }
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public override void ReadXml(XmlReader reader)
        {
            // This reads to the end of the reader. A missing attribute keeps the current value,
            // and malformed text makes the Guid constructor throw FormatException.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case sharedMappingSettingsTag:
                            if (reader.MoveToAttribute(idAttributeName))
                            {
                                // The protected Id setter is reachable from this derived class.
                                Id = new Guid(reader.ReadContentAsString());
                            }

                            if (reader.MoveToAttribute(sharedLinkedConnectionsPairIdAttributeName))
                            {
                                sharedLinkedConnectionsPairId = new Guid(reader.ReadContentAsString());
                            }

                            if (reader.MoveToAttribute(sharedConnection1IdAttributeName))
                            {
                                sharedConnection1Id = new Guid(reader.ReadContentAsString());
                            }

                            if (reader.MoveToAttribute(sharedConnection2IdAttributeName))
                            {
                                sharedConnection2Id = new Guid(reader.ReadContentAsString());
                            }

                            if (reader.MoveToAttribute(sharedLinkedObjectTypesPairIdAttributeName))
                            {
                                sharedLinkedObjectTypesPairId = new Guid(reader.ReadContentAsString());
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Converts an item of this configuration object to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(sharedMappingSettingsTag);

            // Format "B" gives 38 characters: 32 hex digits, 4 hyphens and surrounding braces, as
            // in {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}. The Guid string constructor accepts this
            // form on read.
            writer.WriteAttributeString(idAttributeName, Id.ToString("B"));
            // Only the four shared ids are written. The parent-derived ids come from the parent
            // after loading.
            writer.WriteAttributeString(sharedLinkedConnectionsPairIdAttributeName, SharedLinkedConnectionsPairId.ToString("B"));
            writer.WriteAttributeString(sharedConnection1IdAttributeName, SharedConnection1Id.ToString("B"));
            writer.WriteAttributeString(sharedConnection2IdAttributeName, SharedConnection2Id.ToString("B"));
            writer.WriteAttributeString(sharedLinkedObjectTypesPairIdAttributeName, SharedLinkedObjectTypesPairId.ToString("B"));

            writer.WriteEndElement();
        }
    }
}
