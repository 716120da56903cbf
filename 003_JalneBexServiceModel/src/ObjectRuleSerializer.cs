namespace JalneBex.ServiceModel
{
    using System.Xml;
    using System.Xml.Schema;

    using JalneBex.UnifiedConnectorModel.Internal;

    /// <summary>
    /// Utilities for serializing object rules.
    /// </summary>
    internal static class ObjectRuleSerializer
    {
        #region Constants

        /// <summary>
        /// Tag for <see cref="ReferencedObjectRule"/> element.
        /// </summary>
        private const string referencedObjectRuleTag = "referencedObjectRule";

        /// <summary>
        /// Tag for <see cref="ReferencedObjectRule.ReferencedObjectType"/> element.
        /// </summary>
        private const string referencedObjectTypeTag = "referencedObjectType";

        /// <summary>
        /// Tag for <see cref="ReferencedObjectRule.ReferenceAttribute"/> element.
        /// </summary>
        private const string referenceAttributeTag = "referenceAttribute";

        /// <summary>
        /// Tag for <see cref="ParentContainerRule"/> element.
        /// </summary>
        private const string parentContainerRuleTag = "parentContainerRule";

        /// <summary>
        /// Tag for <see cref="ParentContainerRule.ParentContainerType"/> element.
        /// </summary>
        private const string parentContainerTypeTag = "parentContainerType";

        #endregion

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        /// <returns> Read rule.</returns>
        public static ObjectRuleBase ReadXml(XmlReader reader)
        {
            ObjectRuleBase rule = null;

            // This reads to the end of the reader. If both rule elements appear the last one wins,
            // and if neither appears the result is null.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case referencedObjectRuleTag:
                            // The method group binds to the private overload that matches the new
                            // rule's type.
                            rule = XmlTools.ReadInOuterScope(
                                reader, new ReferencedObjectRule(), ReadXml);
                            break;
                        case parentContainerRuleTag:
                            rule = XmlTools.ReadInOuterScope(
                                reader, new ParentContainerRule(), ReadXml);
                            break;
                    }
                }
            }

            return rule;
        }

        /// <summary>
        /// Generates a referenced object rule from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the rule is deserialized.</param>
        /// <param name="rule">The rule.</param>
        private static void ReadXml(XmlReader reader, ReferencedObjectRule rule)
        {
            // Attribute names must match those WriteXml writes. A missing attribute leaves the
            // property null.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case referencedObjectRuleTag:
                            if (reader.MoveToAttribute(referencedObjectTypeTag))
                            {
                                rule.ReferencedObjectType = reader.ReadContentAsString();
                            }

                            if (reader.MoveToAttribute(referenceAttributeTag))
                            {
                                rule.ReferenceAttribute = reader.ReadContentAsString();
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Generates a parent container rule from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the rule is deserialized.</param>
        /// <param name="rule">The rule.</param>
        private static void ReadXml(XmlReader reader, ParentContainerRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case parentContainerRuleTag:
                            if (reader.MoveToAttribute(parentContainerTypeTag))
                            {
                                rule.ParentContainerType = reader.ReadContentAsString();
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
        /// <param name="rule">Rule to serialize.</param>
        public static void WriteXml(XmlWriter writer, ObjectRuleBase rule)
        {
            // Dispatch uses RuleType, not the runtime type, so each subclass must report the value
            // matching its class or the cast below yields null. A null rule throws
            // NullReferenceException.
            switch (rule.RuleType)
            {
                case ObjectRuleType.ReferencedObject:
                    WriteXml(writer, rule as ReferencedObjectRule);
                    break;
                case ObjectRuleType.ParentContainer:
                    WriteXml(writer, rule as ParentContainerRule);
                    break;
                default:
                    // Unknown types throw, so a rule is never silently dropped from the output.
                    throw new System.InvalidOperationException("Unknown rule type");
            }
        }

        /// <summary>
        /// Converts a referenced object rule to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        /// <param name="rule">The rule.</param>
        private static void WriteXml(XmlWriter writer, ReferencedObjectRule rule)
        {
            writer.WriteStartElement(referencedObjectRuleTag);
            // A null property is written as an empty attribute, so it reads back as an empty
            // string rather than null.
            writer.WriteAttributeString(referencedObjectTypeTag, rule.ReferencedObjectType);
            writer.WriteAttributeString(referenceAttributeTag, rule.ReferenceAttribute);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts a parent container rule to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        /// <param name="rule">The rule.</param>
        private static void WriteXml(XmlWriter writer, ParentContainerRule rule)
        {
            writer.WriteStartElement(parentContainerRuleTag);
            // A null ParentContainerType likewise reads back as an empty string.
            writer.WriteAttributeString(parentContainerTypeTag, rule.ParentContainerType);
            writer.WriteEndElement();
        }
    }
}
