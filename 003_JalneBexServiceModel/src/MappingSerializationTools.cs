/*
 * Extension methods that read and write mapping rules and their conditions as XML. A rule becomes
 * a mappingRule element holding an id attribute, its conditions, two container scopes and two
 * filters. Each scope and filter pair is keyed by the parent's Connection1Id and Connection2Id, so
 * rules and conditions need a Parent to resolve those ids. A condition becomes a mappingCondition
 * element holding one value rule per connection. The readers dispatch on element names as they
 * walk the input, so child order is not fixed, and unknown elements are skipped.
 */
using System;
using System.Xml;

using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    static class MappingSerializationTools
    {
        const string mappingRuleTag = "mappingRule";
        const string mappingConditionTag = "mappingCondition";
        const string system1RuleTag = "system1Rule";
        const string system2RuleTag = "system2Rule";

        const string idAttributeName = "id";

        const string containerTag = "container";
        const string scopeTag1 = "scope1";
        const string filterTag1 = "filter1";
        const string scopeTag2 = "scope2";
        const string filterTag2 = "filter2";

        internal static void ReadXml(this MappingRule rule, XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case mappingRuleTag:
                            // The id attribute is optional. MoveToElement returns from the
                            // attribute so the following Read continues into the rule's children.
                            if (reader.MoveToAttribute(idAttributeName))
                                rule.Id = new Guid(reader.ReadContentAsString());
                            reader.MoveToElement();
                            break;
                        case mappingConditionTag:
                            // The condition is created with the rule's Parent, which the
                            // MappingCondition reader below uses to resolve connection ids while
                            // filling it, and is then added to the rule.
                            var condition = reader.ReadInOuterScope<MappingCondition>(
                                new MappingCondition(rule.Parent),
                                (r, cond) => { cond.ReadXml(r); }, false);
                            rule.Add(condition);
                            break;
                        case scopeTag1:
                            // ReadSubtree limits the nested reader to this element, so the
                            // container reader cannot run past the end of scope1.
                            rule.Containers[rule.Parent.Connection1Id].ReadXml(reader.ReadSubtree());
                            break;
                        case scopeTag2:
                            rule.Containers[rule.Parent.Connection2Id].ReadXml(reader.ReadSubtree());
                            break;
                        case filterTag1:
                            // Filters are read into the filter objects already held for each
                            // connection; these objects are not replaced.
                            rule.Filter[rule.Parent.Connection1Id].ReadXml(reader.ReadSubtree());
                            break;
                        case filterTag2:
                            rule.Filter[rule.Parent.Connection2Id].ReadXml(reader.ReadSubtree());
                            break;
                        default: break;
                    }
                }
            }
        }

        internal static void ReadXml(this ContainerNodeCollection containers, XmlReader reader)
        {
            // The first Read lands on the scope element itself, which is skipped because it is not
            // a container. The method returns at the first node that is not a start element, such
            // as a closing tag or the end of the subtree. For example, <scope1 /> yields no
            // containers.
            while (reader.Read())
            {
                if (!(reader.IsStartElement()))
                    return;
                if (reader.NodeType == XmlNodeType.Element && reader.Name == containerTag)
                    containers.Add(reader.CreateFromReader<ContainerNode>());
            }
        }

        internal static void ReadXml(this MappingCondition condition, XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case mappingConditionTag:
                            // A missing id keeps the current Id; a malformed one makes the Guid
                            // constructor throw.
                            if (reader.MoveToAttribute(idAttributeName))
                                condition.Id = new Guid(reader.ReadContentAsString());
                            break;
                        case system1RuleTag:
                            // The writer always emits system1Rule, as an empty element when there
                            // is no rule, so an empty element leaves this connection's value rule
                            // untouched. Otherwise the first child start element becomes the rule.
                            if (!reader.IsEmptyElement &&
                                reader.Read() && reader.IsStartElement())
                            {
                                condition.ValueRule[condition.Parent.Connection1Id] =
                                    reader.CreateFromReader<ValueGenerationRule>();
                            }
                            break;
                        case system2RuleTag:
                            if (!reader.IsEmptyElement &&
                                reader.Read() && reader.IsStartElement())
                            {
                                condition.ValueRule[condition.Parent.Connection2Id] =
                                    reader.CreateFromReader<ValueGenerationRule>();
                            }
                            break;
                        default: break;
                    }
                }
            }
        }


        internal static void WriteXml(this MappingRule rule, XmlWriter writer)
        {
            writer.WriteStartElement(mappingRuleTag);
            writer.WriteAttributeString(idAttributeName, rule.Id.ToString("B"));
            // Conditions come first, then scope1, scope2, filter1 and filter2; the readers accept
            // these in any order.
            foreach (var condition in rule)
                condition.WriteXml(writer);

            writer.WriteStartElement(scopeTag1);
            foreach (var container in rule.Containers[rule.Parent.Connection1Id])
                container.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(scopeTag2);
            foreach (var container in rule.Containers[rule.Parent.Connection2Id])
                container.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(filterTag1);
            // Calls WriteXml on the filter held for each connection, so a filter must exist for
            // both connection ids.
            rule.Filter[rule.Parent.Connection1Id].WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(filterTag2);
            rule.Filter[rule.Parent.Connection2Id].WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteEndElement(); //mappingRuleTag
        }

        internal static void WriteXml(this MappingCondition condition, XmlWriter writer)
        {
            writer.WriteStartElement(mappingConditionTag);
            writer.WriteAttributeString(idAttributeName, condition.Id.ToString("B"));

            writer.WriteStartElement(system1RuleTag);
            var ruleForSys1 = condition.ValueRule[condition.Parent.Connection1Id];
            // A null value rule still produces the element, written empty, which ReadXml skips.
            if (ruleForSys1 != null)
                ruleForSys1.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(system2RuleTag);
            var ruleForSys2 = condition.ValueRule[condition.Parent.Connection2Id];
            if (ruleForSys2 != null)
                ruleForSys2.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteEndElement(); //mappingConditionTag
        }
    }
}
