/*
 * Links one object type on each of two connections and owns the mapping rules and shared mapping
 * settings defined for that pairing, along with the id of the connection pair that holds it.
 * Connection ids are fixed at construction or by ReadXml. The object type for each side is read
 * and written through the ObjectType accessor, indexed by connection id. The collections, and each
 * rule, condition or settings item made by the factory methods, take this instance as parent.
 * MappingRuleCollection and MappingRule check that parent by reference when items are added.
 */
using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class LinkedObjectTypesPair : IdentifiedConfigurationObject<LinkedObjectTypesPair>
    {
        #region Xml serialization members

        private const string linkedObjectTypesPairTag = "linkedObjectTypesPair";
        private const string mappingRulesTag = "mappingRules";

        private const string linkedConnectionsPairIdAttributeName = "linkedConnectionsPairId";
        private const string idAttributeName = "id";
        private const string connection1AttributeName = "connection1";
        private const string connection2AttributeName = "connection2";
        private const string objectType1AttributeName = "objectType1";
        private const string objectType2AttributeName = "objectType2";
        
        private const string sharedMappingSettingsItemsTag = "sharedMappingSettingsItems";
        
        #endregion

        /// <summary>
        /// All three members are bound to this instance in the constructor. The accessor reads and
        /// writes this object's private type fields directly.
        /// </summary>
        private readonly IObjectTypeAccessor objectTypeAccessor;
        private readonly MappingRuleCollection mappingRules;
        private readonly SharedMappingSettingsCollection sharedMappingSettingsCollection;

        /// <summary>
        /// Parameterless form for deserialization. The instance has a random Id, Guid.Empty
        /// connections and empty object types until ReadXml fills them.
        /// </summary>
        public LinkedObjectTypesPair()
            :this(Guid.Empty, Guid.Empty)
        {
            
        }

        public LinkedObjectTypesPair(Guid connection1Id, Guid connection2Id)
            : this(Guid.NewGuid(), connection1Id, connection2Id)
        {
            
        }

        /// <summary>
        /// Set from the XML attribute on read. The owning LinkedObjectTypesPairCollection also
        /// overwrites it with its parent pair's Id on every insert or replace.
        /// </summary>
        private Guid linkedConnectionsPairId = Guid.Empty;
        private Guid connection1Id = Guid.Empty;
        private Guid connection2Id = Guid.Empty;
        /// <summary>
        /// These start as empty strings, so a pair whose types were never set returns "" from
        /// ObjectType and writes empty attributes.
        /// </summary>
        private string connection1ObjectType = String.Empty;
        private string connection2ObjectType = String.Empty;

        /// <summary>
        /// Creates new instance of <see cref="LinkedObjectTypesPair"/> class using specified 
        /// values for <see cref="LinkedObjectTypesPair.Id"/>, <see cref="Connection1Id"/> and <see cref="Connection2Id"/> properties.
        /// </summary>
        public LinkedObjectTypesPair(Guid id, Guid connection1Id, Guid connection2Id)
            : base(id)
        {
            this.connection1Id = connection1Id;
            this.connection2Id = connection2Id;

            this.objectTypeAccessor = new ObjectTypeAccessor(this);
            this.mappingRules = new MappingRuleCollection(this);
            this.sharedMappingSettingsCollection = new SharedMappingSettingsCollection(this);
        }

        /// <summary>
        /// The factories bind each new object to this pair. A rule or condition built for another
        /// pair fails the reference check in MappingRuleCollection or MappingRule.ValidateItem.
        /// </summary>
        public MappingRule CreateNewMappingRule()
        {
            return new MappingRule(this);
        }

        public MappingCondition CreateNewMappingCondition()
        {
            return new MappingCondition(this);
        }

        public SharedMappingSettings CreateNewSharedMappingRule()
        {
            return new SharedMappingSettings(this);
        }

        public Guid LinkedConnectionsPairId
        {
            get
            {
                return linkedConnectionsPairId;
            }
            internal set
            {
                linkedConnectionsPairId = value;
            }
        }

        public Guid Connection1Id
        {
            get { return this.connection1Id; }
        }

        public Guid Connection2Id
        {
            get { return this.connection2Id; }
        }

        public IObjectTypeAccessor ObjectType
        {
            get { return objectTypeAccessor; }
        }

        public MappingRuleCollection MappingRules
        {
            get
            {
                return mappingRules;
            }
        }

        public SharedMappingSettingsCollection SharedMappingSettingsCollection
        {
            get
            {
                return sharedMappingSettingsCollection;
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // All attributes come from the start tag. A missing attribute keeps its
                        // current value, and an id attribute that is not Guid text throws
                        // FormatException.
                        case linkedObjectTypesPairTag:
                            if (reader.MoveToAttribute(idAttributeName))
                                Id = new Guid(reader.ReadContentAsString());

                            if(reader.MoveToAttribute(linkedConnectionsPairIdAttributeName))
                                linkedConnectionsPairId = new Guid(reader.ReadContentAsString());

                            if (reader.MoveToAttribute(connection1AttributeName))
                                connection1Id = new Guid(reader.ReadContentAsString());

                            if (reader.MoveToAttribute(connection2AttributeName))
                                connection2Id = new Guid(reader.ReadContentAsString());

                            if (reader.MoveToAttribute(objectType1AttributeName))
                                connection1ObjectType = reader.ReadContentAsString();

                            if (reader.MoveToAttribute(objectType2AttributeName))
                                connection2ObjectType = reader.ReadContentAsString();


                            break;

                        case mappingRulesTag:
                            if (!reader.IsEmptyElement)
                            {
                                if (reader.Read())
                                {
                                    while (reader.IsStartElement())
                                    {
                                        // The rule is constructed only here, after the attributes
                                        // above have set the connection ids. That way, the
                                        // containers and filters its constructor creates are keyed
                                        // by the loaded ids rather than by Guid.Empty.
                                        var newRule = XmlTools.ReadInOuterScope<MappingRule>(reader, new MappingRule(this), (r, mr) => MappingSerializationTools.ReadXml(mr, r));
                                        // Add runs MappingRuleCollection's parent check, which
                                        // passes because the rule was built with this as its
                                        // parent.
                                        mappingRules.Add(newRule);
                                    }
                                }
                            }
                            break;

                        case sharedMappingSettingsItemsTag:
                            if (!reader.IsEmptyElement)
                            {
                                if (reader.Read())
                                {
                                    while (reader.IsStartElement())
                                    {
                                        var newRule = XmlTools.ReadInOuterScope<SharedMappingSettings>(reader, new SharedMappingSettings(this), (r, mr) => mr.ReadXml(r));
                                        sharedMappingSettingsCollection.Add(newRule);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the attributes, then an always-present mappingRules element, then
        /// sharedMappingSettingsItems only when at least one setting exists. ReadXml handles the
        /// settings list being empty or absent.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(linkedObjectTypesPairTag);

            // Write out id attribute
            writer.WriteAttributeString(idAttributeName, Id.ToString("B"));
            writer.WriteAttributeString(linkedConnectionsPairIdAttributeName, linkedConnectionsPairId.ToString("B"));
            writer.WriteAttributeString(connection1AttributeName, connection1Id.ToString("B"));
            writer.WriteAttributeString(connection2AttributeName, connection2Id.ToString("B"));
            // Object types are written as plain text, so case is kept as given, while type-pair
            // lookups compare them ignoring case.
            writer.WriteAttributeString(objectType1AttributeName, connection1ObjectType);
            writer.WriteAttributeString(objectType2AttributeName, connection2ObjectType);

            writer.WriteStartElement(mappingRulesTag);
            foreach (var mappingRule in mappingRules)
            {
                MappingSerializationTools.WriteXml(mappingRule, writer);
            }
            writer.WriteEndElement();

            if (sharedMappingSettingsCollection.Count > 0)
            {
                writer.WriteStartElement(sharedMappingSettingsItemsTag);
                foreach (var sharedMappingSetting in sharedMappingSettingsCollection)
                {
                    sharedMappingSetting.WriteXml(writer);
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #region ObjectType Accessor
        /// <summary>
        /// Resolves a connection id to the object type of the matching side. Any id other than the
        /// two connection ids throws ArgumentOutOfRangeException in both the getter and the setter.
        /// If both connection ids are equal, the first side wins, and the second type cannot be
        /// reached through the accessor.
        /// </summary>
        private class ObjectTypeAccessor: IObjectTypeAccessor
        {
            private readonly LinkedObjectTypesPair parent;

            public ObjectTypeAccessor(LinkedObjectTypesPair parent)
            {
                this.parent = parent;
            }

            public string this[Guid connectionId]
            {
                get
                {
                    if (Equals(parent.connection1Id, connectionId))
                        return parent.connection1ObjectType;
                    if(Equals(parent.connection2Id, connectionId))
                        return parent.connection2ObjectType;
                    throw new ArgumentOutOfRangeException("connectionId");
                }
                set
                {
                    if (Equals(parent.connection1Id, connectionId))
                        parent.connection1ObjectType = value;
                    else if (Equals(parent.connection2Id, connectionId))
                        parent.connection2ObjectType = value;
                    else
                        throw new ArgumentOutOfRangeException("connectionId");
                }
            }
        }

        public interface IObjectTypeAccessor
        {
            string this[Guid connectionId] { get; set; }
        }
        #endregion
    }
}
