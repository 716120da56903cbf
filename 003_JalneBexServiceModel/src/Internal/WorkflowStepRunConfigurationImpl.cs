/*
 * Holds everything one workflow step run needs from both sides of a sync: the step and connections
 * pair configuration, the source and target connections and connector settings, and, per object
 * type, the used attribute schemas and the attributes to import. The per-connection accessors pick
 * the source or target member by matching a connection id against the step's source and target
 * connection ids. IXmlSerializable lets the whole set be written as one element and read back.
 * ReadXml relies on the element order produced by WriteXml, since keyed elements without an
 * objectType attribute fall back to object types from StepConfig.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class WorkflowStepRunConfigurationImpl : IWorkflowStepRunConfiguration, ISyncRunConfiguration, IXmlSerializable
    {
        /// <summary>
        /// Creates only the four dictionaries, with case-insensitive keys. StepConfig, the pair
        /// configuration, the connections and the connector settings stay null until set or read
        /// from XML. Members that go through StepConfig, such as IsSourceSide and
        /// LinkedTypesPairConfiguration, fail until StepConfig is set.
        /// </summary>
        public WorkflowStepRunConfigurationImpl()
        {
            SourceUsedAttributes = new Dictionary<string, AttributeSchemaCollection>(StringComparer.OrdinalIgnoreCase);
            TargetUsedAttributes = new Dictionary<string, AttributeSchemaCollection>(StringComparer.OrdinalIgnoreCase);
            SourceAttributesForImport = new Dictionary<string, QcAttributeNameCollection>(StringComparer.OrdinalIgnoreCase);
            TargetAttributesForImport = new Dictionary<string, QcAttributeNameCollection>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies the references of the configuration objects and builds new dictionaries from the
        /// entries of the source. Adding or removing keys on the copy does not touch the source's
        /// dictionaries, but the collections stored as values are shared. If the source dictionary
        /// holds two keys that differ only in case, the new case-insensitive dictionary throws
        /// ArgumentException.
        /// </summary>
        public WorkflowStepRunConfigurationImpl(IWorkflowStepRunConfiguration from)
        {
            StepConfig = from.StepConfig;
            ConnectionsPairConfiguration = from.ConnectionsPairConfiguration;
            SourceConnection = from.SourceConnection;
            TargetConnection = from.TargetConnection;
            SourceConnectorConfig = from.SourceConnectorConfig;
            TargetConnectorConfig = from.TargetConnectorConfig;
            SourceUsedAttributes = new Dictionary<string, AttributeSchemaCollection>(from.SourceUsedAttributes, StringComparer.OrdinalIgnoreCase);
            TargetUsedAttributes = new Dictionary<string, AttributeSchemaCollection>(from.TargetUsedAttributes, StringComparer.OrdinalIgnoreCase);
            SourceAttributesForImport = new Dictionary<string, QcAttributeNameCollection>(from.SourceAttributesForImport, StringComparer.OrdinalIgnoreCase);
            TargetAttributesForImport = new Dictionary<string, QcAttributeNameCollection>(from.TargetAttributesForImport, StringComparer.OrdinalIgnoreCase);
        }
        public WorkflowStep StepConfig { get; set; }
        public LinkedConnectionsPair ConnectionsPairConfiguration { get; set; }

        /// <summary>
        /// Looks up the pair in ConnectionsPairConfiguration by StepConfig.LinkedObjectTypesPairId,
        /// so both must be set before reading it.
        /// </summary>
        public LinkedObjectTypesPair LinkedTypesPairConfiguration
        {
            get
            {
                return ConnectionsPairConfiguration.LinkedObjectTypePairs[StepConfig.LinkedObjectTypesPairId];
            }
        }

        public Connection SourceConnection { get; set; }
        public Connection TargetConnection { get; set; }
        public QcConnectorInfo SourceConnectorConfig { get; set; }
        public QcConnectorInfo TargetConnectorConfig { get; set; }
        public IDictionary<string, AttributeSchemaCollection> SourceUsedAttributes { get; private set; }
        public IDictionary<string, AttributeSchemaCollection> TargetUsedAttributes { get; private set; }
        public IDictionary<string, QcAttributeNameCollection> SourceAttributesForImport { get; private set; }
        public IDictionary<string, QcAttributeNameCollection> TargetAttributesForImport { get; private set; }

        /// <summary>
        /// Picks a side through IsSourceSide, so an id that is neither the step's source nor target
        /// connection throws ArgumentException. ConnectorConfig, UsedAttributes and
        /// AttributesForImport route the same way.
        /// </summary>
        public Connection Connection(Guid connectionId)
        {
            return IsSourceSide(connectionId) ? SourceConnection : TargetConnection;
        }

        public QcConnectorInfo ConnectorConfig(Guid connectionId)
        {
            return IsSourceSide(connectionId) ? SourceConnectorConfig : TargetConnectorConfig;
        }

        public IDictionary<string, AttributeSchemaCollection> UsedAttributes(Guid connectionId)
        {
            return IsSourceSide(connectionId) ? SourceUsedAttributes : TargetUsedAttributes;
        }

        public IDictionary<string, QcAttributeNameCollection> AttributesForImport(Guid connectionId)
        {
            return IsSourceSide(connectionId) ? SourceAttributesForImport : TargetAttributesForImport;
        }

        /// <summary>
        /// IXmlSerializable allows null here; no schema is offered for this format.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Walks the nodes with reader.Read and acts only on element nodes. The root element is
        /// passed over, and its children are matched by name. A name matching no case is ignored by
        /// the switch, and the loop moves on.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                switch (reader.Name)
                {
                    case workflowStepRunConfigTag:
                        continue;
                    case stepConfigTag:
                        // An empty wrapper element, or one whose next node is not a start element,
                        // leaves the property unchanged. Otherwise the reader is moved onto the
                        // child element, which CreateFromReader then deserializes.
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            StepConfig = XmlTools.CreateFromReader<WorkflowStep>(reader);
                        }

                        continue;
                    case connectionsPairTag:
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            ConnectionsPairConfiguration = XmlTools.CreateFromReader<LinkedConnectionsPair>(reader);
                        }

                        continue;
                    case sourceConnectionTag:
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            SourceConnection = XmlTools.CreateFromReader<Connection>(reader);
                        }

                        continue;
                    case targetConnectionTag:
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            TargetConnection = XmlTools.CreateFromReader<Connection>(reader);
                        }

                        continue;
                    case sourceConnectorConfigTag:
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            SourceConnectorConfig = XmlTools.CreateFromReader<QcConnectorInfo>(reader);
                        }

                        continue;
                    case targetConnectorConfigTag:
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            TargetConnectorConfig = XmlTools.CreateFromReader<QcConnectorInfo>(reader);
                        }

                        continue;
                    // The objectType attribute supplies the dictionary key. Without it, the key
                    // falls back to StepConfig.SourceObjectType, which needs the stepConfig
                    // element to have been read first or StepConfig to be set already. WriteXml
                    // always writes the attribute and writes stepConfig first.
                    case sourceUsedAttrsTag:
                        string objectType = reader.MoveToAttribute(objectTypeAttrName)
                            ? reader.ReadContentAsString()
                            : StepConfig.SourceObjectType;
                        // Reading the attribute left the reader positioned on it. This returns to
                        // the element so that IsEmptyElement and the following Read act on the
                        // element itself.
                        reader.MoveToElement();
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            // Indexer assignment, so a repeated object type, including one
                            // differing only in case, replaces the earlier entry instead of
                            // throwing.
                            SourceUsedAttributes[objectType] = XmlTools.CreateFromReader<AttributeSchemaCollection>(reader);
                        }

                        continue;
                    case targetUsedAttrsTag:
                        var targetType = reader.MoveToAttribute(objectTypeAttrName)
                            ? reader.ReadContentAsString()
                            : StepConfig.TargetObjectType;
                        reader.MoveToElement();
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            TargetUsedAttributes[targetType] = XmlTools.CreateFromReader<AttributeSchemaCollection>(reader);
                        }

                        continue;
                    case sourceAttrsForImportTag:
                        objectType = reader.MoveToAttribute(objectTypeAttrName)
                            ? reader.ReadContentAsString()
                            : StepConfig.SourceObjectType;
                        reader.MoveToElement();
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            // Import name lists go through SerializationHelper rather than
                            // CreateFromReader, matching the SerializationHelper.WriteXml calls in
                            // WriteXml.
                            SourceAttributesForImport[objectType] = XmlTools.ReadInOuterScope(reader, new QcAttributeNameCollection(), (r, col) => SerializationHelper.ReadXml(col, r));
                        }

                        continue;
                    case targetAttrsForImportTag:
                        targetType = reader.MoveToAttribute(objectTypeAttrName)
                            ? reader.ReadContentAsString()
                            : StepConfig.TargetObjectType;
                        reader.MoveToElement();
                        if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
                        {
                            TargetAttributesForImport[targetType] = XmlTools.ReadInOuterScope(reader, new QcAttributeNameCollection(), (r, col) => SerializationHelper.ReadXml(col, r));
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Writes a workflowStepRunConfig root element of its own, with one wrapper element per
        /// non-null configuration object and one element per dictionary entry. StepConfig comes
        /// first so that ReadXml has it available for the object type fallbacks.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(workflowStepRunConfigTag);
            // Null members are left out entirely, so ReadXml leaves them at null on the way back.
            if (StepConfig != null)
            {
                writer.WriteStartElement(stepConfigTag);
                StepConfig.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (ConnectionsPairConfiguration != null)
            {
                writer.WriteStartElement(connectionsPairTag);
                ConnectionsPairConfiguration.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (SourceConnection != null)
            {
                writer.WriteStartElement(sourceConnectionTag);
                SourceConnection.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (TargetConnection != null)
            {
                writer.WriteStartElement(targetConnectionTag);
                TargetConnection.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (SourceConnectorConfig != null)
            {
                writer.WriteStartElement(sourceConnectorConfigTag);
                SourceConnectorConfig.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (TargetConnectorConfig != null)
            {
                writer.WriteStartElement(targetConnectorConfigTag);
                TargetConnectorConfig.WriteXml(writer);
                writer.WriteEndElement();
            }

            // Each entry becomes its own element keyed by an attribute. For example, a source
            // entry "Account" produces a sourceUsedAttrs element with objectType="Account" that
            // wraps the schema collection. An empty dictionary writes nothing.
            foreach (var entry in SourceUsedAttributes)
            {
                writer.WriteStartElement(sourceUsedAttrsTag);
                writer.WriteAttributeString(objectTypeAttrName, entry.Key);
                entry.Value.WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (var entry in TargetUsedAttributes)
            {
                writer.WriteStartElement(targetUsedAttrsTag);
                writer.WriteAttributeString(objectTypeAttrName, entry.Key);
                entry.Value.WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (var entry in SourceAttributesForImport)
            {
                writer.WriteStartElement(sourceAttrsForImportTag);
                writer.WriteAttributeString(objectTypeAttrName, entry.Key);
                SerializationHelper.WriteXml(entry.Value, writer);
                writer.WriteEndElement();
            }

            foreach (var entry in TargetAttributesForImport)
            {
                writer.WriteStartElement(targetAttrsForImportTag);
                writer.WriteAttributeString(objectTypeAttrName, entry.Key);
                SerializationHelper.WriteXml(entry.Value, writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); // workflowStepRunConfigTag
        }

        /// <summary>
        /// The source side is checked first, so a step whose source and target ids are equal always
        /// resolves to the source. An id matching neither side throws ArgumentException, and a null
        /// StepConfig throws before any comparison.
        /// </summary>
        private bool IsSourceSide(Guid connectionId)
        {
            if (StepConfig.SourceConnectionId == connectionId)
            {
                return true;
            }

            if (StepConfig.TargetConnectionId == connectionId)
            {
                return false;
            }

            throw new ArgumentException("connectionId");
        }

        /// <summary>
        /// These element and attribute names are shared by ReadXml and WriteXml. Renaming one
        /// changes the format on both sides, and XML written with the old name is then silently
        /// skipped when read.
        /// </summary>
        private const string workflowStepRunConfigTag = "workflowStepRunConfig";
        private const string stepConfigTag = "stepConfig";
        private const string connectionsPairTag = "connectionsPair";
        private const string sourceConnectionTag = "sourceConnection";
        private const string targetConnectionTag = "targetConnection";
        private const string sourceConnectorConfigTag = "sourceConnectorConfig";
        private const string targetConnectorConfigTag = "targetConnectorConfig";
        private const string sourceUsedAttrsTag = "sourceUsedAttrs";
        private const string targetUsedAttrsTag = "targetUsedAttrs";
        private const string sourceAttrsForImportTag = "sourceAttrsForImport";
        private const string targetAttrsForImportTag = "targetAttrsForImport";
        private const string objectTypeAttrName = "objectType";
    }
}
