/*
 * Converts the seven value-generation rule kinds to and from XML: one element per kind, with
 * options as attributes and nested objects as child elements. Reading starts at
 * ReadXml(XmlReader), which hands each element to ReadRule. ReadRule matches the element name,
 * creates an empty rule and lets XmlTools.ReadInOuterScope drive the matching private ReadXml
 * overload. Writing starts at WriteXml(XmlWriter, rule), which switches on RuleType and calls the
 * typed writer. Reader and writer share the tag and attribute constants, so a saved rule loads
 * again only while both sides use the same names.
 */
namespace JalneBex.ServiceModel
{
    using System;
    using System.Xml;
    using JalneBex.ServiceModel.Internal;
    using JalneBex.UnifiedConnectorModel.Internal;

    internal class DefaultValueGenerationRuleSerializer : IValueGenerationRuleSerializer
    {
        private const string attributeValueRuleTag = "attributeValueRule";
        private const string nullValueRuleTag = "nullValueRule";
        private const string byRuleValueRuleTag = "byRuleValueRule";
        private const string extensionRuleTag = "extensionRule";
        private const string mergeRuleTag = "mergeRule";
        private const string stringValueRuleTag = "stringValueRule";
        private const string parentObjectRuleTag = "parentObjectRule";
        /// <summary>
        /// Names the child element that holds an attribute rule's ObjectRule, not a rule kind, so
        /// ReadRule has no case for it.
        /// </summary>
        private const string objectRuleTag = "objectRule";

        /// <summary>
        /// Attribute names on the rule elements; the cut, pad, trim and capitalization names are
        /// the same strings RuleEntrySerializer uses for attribute rule entries.
        /// </summary>
        private const string srcAttrNameAttributeName = "srcAttrName";
        private const string ruleEntriesTag = "ruleEntries";
        private const string valueAttributeName = "value";
        private const string useMVAttributeValuesAttributeName = "UseMVAttributeValues";
        private const string cutValueAttributeName = "cutValue";
        private const string fromPositionAttributeName = "fromPosition";
        private const string toPositionAttributeName = "toPosition";
        private const string padRightAttributeName = "padRight";
        private const string paddingCharAttributeName = "paddingChar";
        private const string trimAttributeName = "trim";
        private const string changeCapitalizationAttributeName = "changeCapitalization";
        private const string capitalizationAttributeName = "capitalization";
        private const string mergeMethodAttributeName = "mergeMethod";

        /// <summary>
        /// Scans every remaining node and keeps only the result for the last element this loop
        /// visits. ReadRule gives null for a name it does not match, and input with no element
        /// returns null. ValueGenerationRule.ReadXml turns a null result into
        /// ArgumentNullException.
        /// </summary>
        public ValueGenerationRuleBase ReadXml(XmlReader reader)
        {
            ValueGenerationRuleBase rule = null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    rule = ReadRule(reader);
                }
            }
            return rule;
        }

        /// <summary>
        /// Virtual so a derived serializer can handle more tags. It returns null for any name not
        /// listed here, objectRule included.
        /// </summary>
        protected virtual ValueGenerationRuleBase ReadRule(XmlReader reader)
        {
            ValueGenerationRuleBase rule = null;
            switch (reader.Name)
            {
                case attributeValueRuleTag:
                    // Each case passes a fresh rule holding its constructor defaults, and the
                    // ReadXml method group binds to the private overload taking that rule's type.
                    rule = XmlTools.ReadInOuterScope(reader, new AttributeValueRule(), ReadXml);
                    break;

                case nullValueRuleTag:
                    rule = XmlTools.ReadInOuterScope(reader, new NullValueRule(), ReadXml);
                    break;

                case byRuleValueRuleTag:
                    rule = XmlTools.ReadInOuterScope(reader, new ByRuleValueRule(), ReadXml);
                    break;

                case extensionRuleTag:
                    rule = XmlTools.ReadInOuterScope(reader, new ExtensionRule(), ReadXml);
                    break;

                case stringValueRuleTag:
                    rule = XmlTools.ReadInOuterScope(reader, new StringValueRule(), ReadXml);
                    break;

                case parentObjectRuleTag:
                    rule = XmlTools.ReadInOuterScope(reader, new ParentObjectRule(), ReadXml);
                    break;

                case mergeRuleTag:
                    rule = XmlTools.ReadInOuterScope(reader, new MergeValueRule(), ReadXml);
                    break;
            }
            return rule;
        }

        /// <summary>
        /// Reads the attributes of the attributeValueRule element and the optional objectRule
        /// child. Each option is set only when its attribute exists, so for example a missing
        /// toPosition keeps the constructor value -1.
        /// </summary>
        private static void ReadXml(XmlReader reader, AttributeValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case attributeValueRuleTag:
                            if (reader.MoveToAttribute(srcAttrNameAttributeName))
                            {
                                rule.SourceAttributeName = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(useMVAttributeValuesAttributeName))
                            {
                                var useMVAttributeValuesString = reader.ReadContentAsString();
                                // Enum.Parse is case-sensitive here and throws ArgumentException
                                // for a name that is not a member, which ends the whole read.
                                rule.UseMVAttributeValues = (UseMVAttributeValues)Enum.Parse(typeof(UseMVAttributeValues), 
                                                                                                useMVAttributeValuesString);
                            }

                            if (reader.MoveToAttribute(cutValueAttributeName))
                            {
                                // ReadContentAsBoolean takes the XML Schema forms true, false, 1
                                // and 0 and throws on other text; ReadContentAsInt below likewise
                                // throws on non-integer text.
                                rule.CutAttributeValue = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(fromPositionAttributeName))
                            {
                                rule.FromPosition = reader.ReadContentAsInt();
                            }

                            if (reader.MoveToAttribute(toPositionAttributeName))
                            {
                                rule.ToPosition = reader.ReadContentAsInt();
                            }

                            if (reader.MoveToAttribute(padRightAttributeName))
                            {
                                rule.PadRight = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(paddingCharAttributeName))
                            {
                                // XmlConvert.ToChar throws unless the text is exactly one
                                // character, so an empty paddingChar attribute fails the read.
                                rule.PaddingChar = XmlConvert.ToChar(reader.ReadContentAsString());
                            }

                            if (reader.MoveToAttribute(trimAttributeName))
                            {
                                rule.TrimAttributeValue = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(changeCapitalizationAttributeName))
                            {
                                rule.ChangeCapitalization = reader.ReadContentAsBoolean();
                            }

                            if (reader.MoveToAttribute(capitalizationAttributeName))
                            {
                                var capitalizationString = reader.ReadContentAsString();
                                rule.ChangeCapitalizationTo = (Case)Enum.Parse(typeof(Case), capitalizationString);
                            }
                            break;

                        case objectRuleTag:
                            // An empty objectRule element leaves ObjectRule as it was. Otherwise
                            // Read moves to the first child, and IsStartElement skips whitespace
                            // and checks that it reached an element.
                            if (!reader.IsEmptyElement)
                            {
                                if (reader.Read() && reader.IsStartElement())
                                {
                                    rule.ObjectRule = XmlTools.CreateFromReader<ObjectRule>(reader);
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A null value rule carries no data, so this loop only moves the reader through its
        /// element.
        /// </summary>
        private static void ReadXml(XmlReader reader, NullValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case nullValueRuleTag:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Entries are read in document order, so RuleEntries keeps the order they were saved in.
        /// </summary>
        private static void ReadXml(XmlReader reader, ByRuleValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case byRuleValueRuleTag:
                            break;

                        case ruleEntriesTag:
                            if (!reader.IsEmptyElement)
                            {
                                // Steps onto the first child. The loop ends only because each
                                // CreateFromReader call moves the reader past the entry it read,
                                // onto the next start element or the closing tag.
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

        /// <summary>
        /// An extensionRule element with no child element leaves Extension as the constructor set
        /// it.
        /// </summary>
        private static void ReadXml(XmlReader reader, ExtensionRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;

                    switch (name)
                    {
                        case extensionRuleTag:
                            // Read the first child element
                            if (!reader.IsEmptyElement &&
                                reader.Read() &&
                                reader.IsStartElement())
                            {
                                rule.Extension = ExtensionSerializer.ReadXml(reader);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Value keeps string.Empty when the value attribute is missing.
        /// </summary>
        private static void ReadXml(XmlReader reader, StringValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case stringValueRuleTag:
                            if (reader.MoveToAttribute(valueAttributeName))
                            {
                                rule.Value = reader.ReadContentAsString();
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A parent object rule has no settings, so the element is only passed over.
        /// </summary>
        private static void ReadXml(XmlReader reader, ParentObjectRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case parentObjectRuleTag:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// mergeMethod is written only for a non-default method, so when it is absent the
        /// constructor default DefaultMergeMethod stays.
        /// </summary>
        private static void ReadXml(XmlReader reader, MergeValueRule rule)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.Name;
                    switch (name)
                    {
                        case mergeRuleTag:
                            if (reader.MoveToAttribute(srcAttrNameAttributeName))
                            {
                                rule.SourceAttributeName = reader.ReadContentAsString();
                            }

                            if (reader.MoveToAttribute(mergeMethodAttributeName))
                            {
                                var mergeMethodString = reader.ReadContentAsString();
                                rule.MethodToMerge = (MergeMethod)Enum.Parse(typeof(MergeMethod), mergeMethodString);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Precondition: rule is not null and its RuleType matches its class. On a mismatch the as
        /// cast gives null and the typed writer then dereferences it. A RuleType outside the seven
        /// handled values throws InvalidOperationException.
        /// </summary>
        public void WriteXml(XmlWriter writer, ValueGenerationRuleBase rule)
        {
            switch (rule.RuleType)
            {
                case ValueGenerationRuleType.AttributeValue:
                    WriteXml(writer, rule as AttributeValueRule);
                    break;

                case ValueGenerationRuleType.NullValue:
                    WriteXml(writer, rule as NullValueRule);
                    break;

                case ValueGenerationRuleType.Rule:
                    WriteXml(writer, rule as ByRuleValueRule);
                    break;

                case ValueGenerationRuleType.Extension:
                    WriteXml(writer, rule as ExtensionRule);
                    break;

                case ValueGenerationRuleType.StringValue:
                    WriteXml(writer, rule as StringValueRule);
                    break;

                case ValueGenerationRuleType.ParentObject:
                    WriteXml(writer, rule as ParentObjectRule);
                    break;

                case ValueGenerationRuleType.MergeRule:
                    WriteXml(writer, rule as MergeValueRule);
                    break;

                default:
                    throw new InvalidOperationException("Unknown rule type");
            }
        }

        /// <summary>
        /// Writes every option, defaults included. Booleans and numbers go through XmlConvert,
        /// giving text the ReadContentAs calls accept, and enums are written by name for
        /// Enum.Parse.
        /// </summary>
        private static void WriteXml(XmlWriter writer, AttributeValueRule rule)
        {
            writer.WriteStartElement(attributeValueRuleTag);
            writer.WriteAttributeString(srcAttrNameAttributeName, rule.SourceAttributeName);
            writer.WriteAttributeString(useMVAttributeValuesAttributeName, rule.UseMVAttributeValues.ToString());
            writer.WriteAttributeString(cutValueAttributeName, XmlConvert.ToString(rule.CutAttributeValue));
            writer.WriteAttributeString(fromPositionAttributeName, XmlConvert.ToString(rule.FromPosition));
            writer.WriteAttributeString(toPositionAttributeName, XmlConvert.ToString(rule.ToPosition));
            writer.WriteAttributeString(padRightAttributeName, XmlConvert.ToString(rule.PadRight));
            writer.WriteAttributeString(paddingCharAttributeName, XmlConvert.ToString(rule.PaddingChar));
            writer.WriteAttributeString(trimAttributeName, XmlConvert.ToString(rule.TrimAttributeValue));
            writer.WriteAttributeString(changeCapitalizationAttributeName, XmlConvert.ToString(rule.ChangeCapitalization));
            writer.WriteAttributeString(capitalizationAttributeName, rule.ChangeCapitalizationTo.ToString());
            // objectRule is written only when set. Reading an attributeValueRule without it leaves
            // ObjectRule null, so a null object rule round-trips.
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
            // An empty element is enough: the reader picks NullValueRule from the tag name alone.
            writer.WriteStartElement(nullValueRuleTag);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, ByRuleValueRule rule)
        {
            writer.WriteStartElement(byRuleValueRuleTag);
            // ruleEntries is written even with no entries. XmlWriter then closes it as an empty
            // element, which the reader skips through its IsEmptyElement check.
            writer.WriteStartElement(ruleEntriesTag);
            foreach (var ruleEntry in rule.RuleEntries)
            {
                ruleEntry.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, ExtensionRule rule)
        {
            writer.WriteStartElement(extensionRuleTag);
            // The extension's XML becomes the first child, which is where the extension reader
            // looks for it.
            ExtensionSerializer.WriteXml(writer, rule.Extension);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, StringValueRule rule)
        {
            writer.WriteStartElement(stringValueRuleTag);
            writer.WriteAttributeString(valueAttributeName, rule.Value);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, ParentObjectRule rule)
        {
            writer.WriteStartElement(parentObjectRuleTag);
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, MergeValueRule rule)
        {
            writer.WriteStartElement(mergeRuleTag);
            writer.WriteAttributeString(srcAttrNameAttributeName, rule.SourceAttributeName);
            // Leaving out the default keeps output short; the MergeValueRule constructor restores
            // it on read.
            if (rule.MethodToMerge != MergeValueRule.DefaultMergeMethod)
            {
                writer.WriteAttributeString(mergeMethodAttributeName, rule.MethodToMerge.ToString());
            }
            writer.WriteEndElement();
        }
    }
}
