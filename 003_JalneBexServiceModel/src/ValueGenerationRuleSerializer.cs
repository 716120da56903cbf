/*
 * Converts value-generation rules to and from XML, one root element per rule kind. The public
 * WriteXml picks a private overload from the rule's RuleType. The public ReadXml picks a new rule
 * instance from the element name and hands it, with the matching private ReadXml overload, to
 * XmlTools.ReadInOuterScope, which fills it in. Each writer and its reader share the names held in
 * the constants, so a change on one side needs the same change on the other.
 */
using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Class ValueGenerationRuleSerializer
    /// </summary>
    internal static class ValueGenerationRuleSerializer
    {
        #region Constants

        /// <summary>
        /// Root element names, one per rule kind; the reader's switch matches these exact strings.
        /// </summary>
        private const string attributeValueRuleTag = "attributeValueRule";
        private const string nullValueRuleTag = "nullValueRule";
        private const string byRuleValueRuleTag = "byRuleValueRule";
        private const string scriptRuleTag = "scriptRule";
        private const string stringValueRuleTag = "stringValueRule";
        private const string parentObjectRuleTag = "parentObjectRule";
        /// <summary>
        /// objectRule appears only as a wrapper inside attributeValueRule, never as a top-level
        /// rule.
        /// </summary>
        private const string objectRuleTag = "objectRule";

        /// <summary>
        /// srcAttrName and value are XML attributes, while ruleEntries and script are child
        /// elements.
        /// </summary>
        private const string srcAttrNameAttributeName = "srcAttrName";
        private const string ruleEntriesTag = "ruleEntries";
        private const string scriptTag = "script";
        private const string valueAttributeName = "value";

        #endregion

        #region Methods

        /// <summary>
        /// Reads until the reader is exhausted and skips unknown elements. If several rule elements
        /// appear, the last one read is returned, and null comes back when none of the six names is
        /// found. The ReadXml method group passed below resolves, by the rule's type, to the
        /// matching private overload.
        /// </summary>
        public static ValueGenerationRuleBase ReadXml(XmlReader reader)
        {
            ValueGenerationRuleBase rule = null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case attributeValueRuleTag:
                            rule = XmlTools.ReadInOuterScope(reader, new AttributeValueRule(), ReadXml);
                            break;
                        case nullValueRuleTag:
                            rule = XmlTools.ReadInOuterScope(reader, new NullValueRule(), ReadXml);
                            break;
                        case byRuleValueRuleTag:
                            rule = XmlTools.ReadInOuterScope(reader, new ByRuleValueRule(), ReadXml);
                            break;
                        case scriptRuleTag:
                            rule = XmlTools.ReadInOuterScope(reader, new ScriptRule(), ReadXml);
                            break;
                        case stringValueRuleTag:
                            rule = XmlTools.ReadInOuterScope(reader, new StringValueRule(), ReadXml);
                            break;
                        case parentObjectRuleTag:
                            rule = XmlTools.ReadInOuterScope(reader, new ParentObjectRule(), ReadXml);
                            break;
                    }
                }
            }

            return rule;
        }

        /// <summary>
        /// Takes the source attribute name from the srcAttrName attribute of the root element and
        /// an optional nested ObjectRule.
        /// </summary>
        private static void ReadXml(XmlReader reader, AttributeValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case attributeValueRuleTag:
                            // Without srcAttrName the element is skipped and SourceAttributeName
                            // keeps its prior value.
                            if (!reader.MoveToAttribute(srcAttrNameAttributeName))
                                continue;
                            rule.SourceAttributeName = reader.ReadContentAsString();
                            break;
                        case objectRuleTag:
                            // An empty objectRule element has no child to read; otherwise the
                            // reader steps to the first child, and only a start element there
                            // becomes an ObjectRule.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                if (reader.IsStartElement())
                                    rule.ObjectRule = XmlTools.CreateFromReader<ObjectRule>(reader);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is stored for a null-value rule; the loop only consumes the reader.
        /// </summary>
        private static void ReadXml(XmlReader reader, NullValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case nullValueRuleTag:
                            break;
                    }
                }
            }
        }

        private static void ReadXml(XmlReader reader, ByRuleValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        // After stepping inside ruleEntries, each start element is read as one
                        // RuleEntry. The loop ends only once CreateFromReader leaves the reader on
                        // something other than a start element, such as the closing ruleEntries
                        // tag.
                        case ruleEntriesTag:
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                while (reader.IsStartElement())
                                {
                                    rule.RuleEntries.Add(XmlTools.CreateFromReader<RuleEntry>(reader));
                                }
                            }
                            break;

                    }
                }
            }
        }

        private static void ReadXml(XmlReader reader, ScriptRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case scriptRuleTag:
                            break;
                        case scriptTag:
                            // ReadString takes the text content of the script element as the
                            // script body.
                            rule.ScriptBody = reader.ReadString();
                            break;
                    }
                }
            }
        }

        private static void ReadXml(XmlReader reader, StringValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case stringValueRuleTag:
                            // A missing value attribute leaves rule.Value unchanged.
                            if (reader.MoveToAttribute(valueAttributeName))
                                rule.Value = reader.ReadContentAsString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Like the null-value reader, stores nothing.
        /// </summary>
        private static void ReadXml(XmlReader reader, ParentObjectRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case parentObjectRuleTag:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on RuleType, not on the runtime class, so the two must agree; any other
        /// RuleType value throws InvalidOperationException.
        /// </summary>
        public static void WriteXml(XmlWriter writer, ValueGenerationRuleBase rule)
        {
            switch (rule.RuleType)
            {
                case ValueGenerationRuleType.AttributeValue:
                    WriteXml(writer, rule as AttributeValueRule);
                    return;
                case ValueGenerationRuleType.NullValue:
                    WriteXml(writer, rule as NullValueRule);
                    return;
                case ValueGenerationRuleType.Rule:
                    WriteXml(writer, rule as ByRuleValueRule);
                    return;
                case ValueGenerationRuleType.Script:
                    WriteXml(writer, rule as ScriptRule);
                    return;
                case ValueGenerationRuleType.StringValue:
                    WriteXml(writer, rule as StringValueRule);
                    return;
                case ValueGenerationRuleType.ParentObject:
                    WriteXml(writer, rule as ParentObjectRule);
                    return;

            }

            throw new InvalidOperationException("Unknown rule type");
        }

        private static void WriteXml(XmlWriter writer, AttributeValueRule rule)
        {
            writer.WriteStartElement(attributeValueRuleTag);
            writer.WriteAttributeString(srcAttrNameAttributeName, rule.SourceAttributeName);
            // The objectRule wrapper is written only when an ObjectRule is set, which the reader
            // treats as optional.
            if (rule.ObjectRule != null)
            {
                writer.WriteStartElement(objectRuleTag);

                rule.ObjectRule.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, NullValueRule rule)
        {
            writer.WriteStartElement(nullValueRuleTag);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, ByRuleValueRule rule)
        {
            writer.WriteStartElement(byRuleValueRuleTag);
            {
                // An empty collection still produces the wrapper; the reader handles that through
                // its IsEmptyElement check.
                writer.WriteStartElement(ruleEntriesTag);
                {
                    foreach (var entry in rule.RuleEntries)
                    {
                        // Each entry writes its own element, which the reader reads back with
                        // CreateFromReader<RuleEntry>.
                        entry.WriteXml(writer);
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, ScriptRule rule)
        {
            writer.WriteStartElement(scriptRuleTag);
            // The script body goes out as the text of a script child element, which ReadString
            // reads back.
            writer.WriteElementString(scriptTag, rule.ScriptBody);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, StringValueRule rule)
        {
            writer.WriteStartElement(stringValueRuleTag);
            // The value is stored as an attribute, not as element text.
            writer.WriteAttributeString(valueAttributeName, rule.Value);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, ParentObjectRule rule)
        {
            // Parent-object and null-value rules carry no data, so only the empty element is
            // written.
            writer.WriteStartElement(parentObjectRuleTag);
            writer.WriteEndElement();
        }

        #endregion
    }
}
