/*
 * Describes one password synchronization rule between a source and a target connection and object
 * type, with a retry limit, attribute rules and an optional transformation extension, and
 * round-trips it through a pwd-sync-rule XML element. WriteXml emits the scalar fields in a fixed
 * order. It adds the attributeRules and passwordTransformationExtension children only when they
 * have content. ReadXml matches child elements by name, so their order does not matter, and leaves
 * any field without an element unchanged. Guid fields are written in the braced "B" form, which
 * the Guid string constructor accepts on read.
 */
using System;
using System.Xml;

using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class PasswordSynchronizationRule : IdentifiedConfigurationObject<PasswordSynchronizationRule>
    {
        /// <summary>
        /// RetryCount holds this value to mean no limit, and ReadXml falls back to it when the
        /// retry-count text does not parse.
        /// </summary>
        public const int InfiniteRetryCount = 0;

        /// <summary>
        /// Each rule built this way gets a fresh Guid as its Id; ReadXml replaces it when a rule-id
        /// element is present.
        /// </summary>
        public PasswordSynchronizationRule() : this(System.Guid.NewGuid()) { }

        /// <summary>
        /// Created once and exposed without a setter, so callers change the contents, not the
        /// instance; ReadXml appends to it rather than clearing it.
        /// </summary>
        readonly AttributeGenerationRuleCollection attributeRules = new AttributeGenerationRuleCollection();

        public PasswordSynchronizationRule(System.Guid id)
            : base(id)
        {
        }

        public Guid SourceConnectionId { get; set; }
        public Guid TargetConnectionId { get; set; }

        public string SourceObjectType { get; set; }
        public string TargetObjectType { get; set; }

        public Guid LinkedConnectionsPairId { get; set; }
        public Guid LinkedObjectTypesPairId { get; set; }

        //in case of failure, retry sync maximum n attempts, 0 -retry infinite
        public int RetryCount { get; set; }

        public ExtensionCommand PasswordTransformationExtension { get; set; }

        public AttributeGenerationRuleCollection AttributeRules
        {
            get { return attributeRules; }
        }

        public override void ReadXml(XmlReader reader)
        {
            // Skips forward to the first pwd-sync-rule element, and leaves the rule unchanged if
            // there is none. The loop below then runs until Read returns false, handling every
            // element it passes by name.
            if (reader.ReadToFollowing("pwd-sync-rule"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // A malformed Guid in any of the id elements makes the Guid constructor
                        // throw FormatException.
                        if (reader.Name == "rule-id")
                            Id = new Guid(reader.ReadString());
                        else if (reader.Name == "source-connection-id")
                            SourceConnectionId = new Guid(reader.ReadString());
                        else if (reader.Name == "target-connection-id")
                            TargetConnectionId = new Guid(reader.ReadString());
                        else if (reader.Name == "source-object-type")
                            SourceObjectType = reader.ReadString();
                        else if (reader.Name == "target-object-type")
                            TargetObjectType = reader.ReadString();
                        else if (reader.Name == "linked-connection-pair-id")
                            LinkedConnectionsPairId = new Guid(reader.ReadString());
                        else if (reader.Name == "linked-types-pair-id")
                            LinkedObjectTypesPairId = new Guid(reader.ReadString());
                        else if (reader.Name == "retry-count")
                        {
                            // Unparsable text such as "abc" leaves RetryCount at 0, which means
                            // infinite retries; "3" gives 3.
                            RetryCount = 0;
                            int count = 0;
                            if (Int32.TryParse(reader.ReadString(), out count))
                                RetryCount = count;
                        }
                        else if (reader.Name == "attributeRules")
                        {
                            // An empty attributeRules element has no children to read. Otherwise
                            // Read moves onto the first child, and each start element becomes one
                            // rule. The loop ends at the first non-start node, so it relies on
                            // CreateFromReader moving past the element it consumed.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                while (reader.IsStartElement())
                                {
                                    attributeRules.Add(
                                        reader.CreateFromReader<AttributeGenerationRule>());
                                }
                            }
                        }
                        else if (reader.Name == "passwordTransformationExtension")
                        {
                            PasswordTransformationExtension = ExtensionSerializer.ReadXml(reader);
                        }
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("pwd-sync-rule");
            writer.WriteElementString("rule-id", Id.ToString("B"));
            writer.WriteElementString("source-connection-id", SourceConnectionId.ToString("B"));
            writer.WriteElementString("target-connection-id", TargetConnectionId.ToString("B"));
            writer.WriteElementString("source-object-type", SourceObjectType);
            writer.WriteElementString("target-object-type", TargetObjectType);
            writer.WriteElementString("linked-connection-pair-id", LinkedConnectionsPairId.ToString("B"));
            writer.WriteElementString("linked-types-pair-id", LinkedObjectTypesPairId.ToString("B"));
            writer.WriteElementString("retry-count", RetryCount.ToString());
            if (attributeRules.Count != 0)
            {
                writer.WriteStartElement("attributeRules");
                foreach (var rule in attributeRules)
                    rule.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (PasswordTransformationExtension != null)
            {
                writer.WriteStartElement("passwordTransformationExtension");
                ExtensionSerializer.WriteXml(writer, PasswordTransformationExtension);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
