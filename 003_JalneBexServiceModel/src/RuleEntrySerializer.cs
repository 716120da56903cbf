/*
 * Converts the two rule-entry kinds used inside a by-rule value rule, literal text and attribute
 * entries, to and from XML. ReadXml(XmlReader) picks the entry type from the element name and lets
 * XmlTools.ReadInOuterScope run the matching private reader. WriteXml switches on RuleEntryType
 * and calls the typed writer. The attribute entry uses the same cut, pad, trim and capitalization
 * attribute names as an attributeValueRule, but has no multi-valued option.
 */
namespace JalneBex.ServiceModel
{
    using System.Xml;
    using JalneBex.UnifiedConnectorModel.Internal;

    internal static class RuleEntrySerializer
    {
        /// <summary>
        /// Element names for the two entry kinds; ReadXml ignores elements with any other name.
        /// </summary>
        private const string textRuleEntryTag = "textRuleEntry";
        private const string attributeRuleEntryTag = "attributeRuleEntry";

        private const string valueAttributeName = "value";
        private const string attributeAttributeName = "attribute";
        private const string cutValueAttributeName = "cutValue";
        private const string fromPositionAttributeName = "fromPosition";
        private const string toPositionAttributeName = "toPosition";
        private const string padRightAttributeName = "padRight";
        private const string paddingCharAttributeName = "paddingChar";
        private const string trimAttributeName = "trim";
        private const string changeCapitalizationAttributeName = "changeCapitalization";
        private const string capitalizationAttributeName = "capitalization";

        /// <summary>
        /// Visits every remaining node and returns the entry from the last element it matched. An
        /// element with another name leaves the result unchanged, and if no element matches it
        /// returns null.
        /// </summary>
        public static RuleEntryBase ReadXml(XmlReader reader)
        {
            RuleEntryBase rule = null;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case textRuleEntryTag:
                            // The ReadXml method group binds to the private overload taking the
                            // new entry's type.
                            rule = XmlTools.ReadInOuterScope(reader, new TextRuleEntry(), ReadXml);
                            break;

                        case attributeRuleEntryTag:
                            rule = XmlTools.ReadInOuterScope(reader, new AttributeRuleEntry(), ReadXml);
                            break;
                    }
                }
            }
            return rule;
        }

        /// <summary>
        /// Value is assigned only when the value attribute exists; otherwise the entry keeps
        /// whatever its constructor set.
        /// </summary>
        private static void ReadXml(XmlReader reader, TextRuleEntry ruleEntry)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case textRuleEntryTag:
                            if (reader.MoveToAttribute(valueAttributeName))
                            {
                                ruleEntry.Value = reader.ReadContentAsString();
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each option is read only when present, so missing attributes keep the AttributeRuleEntry
        /// defaults. Malformed text fails the read: ReadContentAsBoolean and ReadContentAsInt throw
        /// on bad values, XmlConvert.ToChar needs exactly one character, and Enum.Parse throws for
        /// a name that is not a Case member.
        /// </summary>
        private static void ReadXml(XmlReader reader, AttributeRuleEntry ruleEntry)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case attributeRuleEntryTag:
                            if (reader.MoveToAttribute(attributeAttributeName))
                            {
                                ruleEntry.AttributeName = reader.ReadContentAsString();
                            }

                            if (reader.MoveToAttribute(cutValueAttributeName))
                            {
                                ruleEntry.CutAttributeValue = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(fromPositionAttributeName))
                            {
                                ruleEntry.FromPosition = reader.ReadContentAsInt();
                            }

                            if (reader.MoveToAttribute(toPositionAttributeName))
                            {
                                ruleEntry.ToPosition = reader.ReadContentAsInt();
                            }

                            if (reader.MoveToAttribute(padRightAttributeName))
                            {
                                ruleEntry.PadRight = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(paddingCharAttributeName))
                            {
                                ruleEntry.PaddingChar = XmlConvert.ToChar(reader.ReadContentAsString());
                            }

                            if (reader.MoveToAttribute(trimAttributeName))
                            {
                                ruleEntry.TrimAttributeValue = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(changeCapitalizationAttributeName))
                            {
                                ruleEntry.ChangeCapitalization = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(capitalizationAttributeName))
                            {
                                var capitalizationString = reader.ReadContentAsString();
                                ruleEntry.ChangeCapitalizationTo =
                                    (Case)System.Enum.Parse(typeof(Case), capitalizationString);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ruleEntry must not be null and its Type must match its class. On a mismatch the as cast
        /// gives null and the typed writer then dereferences it. Any other type throws
        /// InvalidOperationException.
        /// </summary>
        public static void WriteXml(XmlWriter writer, RuleEntryBase ruleEntry)
        {
            switch (ruleEntry.Type)
            {
                case RuleEntryType.Text:
                    WriteXml(writer, ruleEntry as TextRuleEntry);
                    break;

                case RuleEntryType.Attribute:
                    WriteXml(writer, ruleEntry as AttributeRuleEntry);
                    break;

                default:
                    throw new System.InvalidOperationException("Unknown rule entry type");
            }
        }

        /// <summary>
        /// A single empty element with a value attribute, which is exactly what the text entry
        /// reader looks for.
        /// </summary>
        private static void WriteXml(XmlWriter writer, TextRuleEntry ruleEntry)
        {
            writer.WriteStartElement(textRuleEntryTag);
            writer.WriteAttributeString(valueAttributeName, ruleEntry.Value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// All options are written, defaults included, in forms the reader parses back. Booleans,
        /// numbers and the padding character use XmlConvert text, and the capitalization uses its
        /// enum name.
        /// </summary>
        private static void WriteXml(XmlWriter writer, AttributeRuleEntry ruleEntry)
        {
            writer.WriteStartElement(attributeRuleEntryTag);
            writer.WriteAttributeString(attributeAttributeName, ruleEntry.AttributeName);
            writer.WriteAttributeString(cutValueAttributeName, XmlConvert.ToString(ruleEntry.CutAttributeValue));
            writer.WriteAttributeString(fromPositionAttributeName, XmlConvert.ToString(ruleEntry.FromPosition));
            writer.WriteAttributeString(toPositionAttributeName, XmlConvert.ToString(ruleEntry.ToPosition));
            writer.WriteAttributeString(padRightAttributeName, XmlConvert.ToString(ruleEntry.PadRight));
            writer.WriteAttributeString(paddingCharAttributeName, XmlConvert.ToString(ruleEntry.PaddingChar));
            writer.WriteAttributeString(trimAttributeName, XmlConvert.ToString(ruleEntry.TrimAttributeValue));
            writer.WriteAttributeString(
                changeCapitalizationAttributeName,
                XmlConvert.ToString(ruleEntry.ChangeCapitalization));
            writer.WriteAttributeString(capitalizationAttributeName, ruleEntry.ChangeCapitalizationTo.ToString());
            writer.WriteEndElement();
        }
    }
}
