/*
 * A Condition pairs a source value-generation rule with a comparison operator and a comparison
 * string, and saves them as XML. WriteXml writes a "condition" element that carries the operator
 * and value as attributes. When a source rule is set, the element also holds a nested "sourceRule"
 * element that the rule writes itself. ReadXml rebuilds the same fields from that shape, so a
 * written Condition can be read back into a new instance.
 */
using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;


namespace JalneBex.ServiceModel
{
    public class Condition : ConfigurationObject<Condition>
    {
        const String conditionTag = "condition";
        const String sourceRuleTag = "sourceRule";
        const String operatorAttributeName = "operator";
        const String valueAttributeName = "value";

        ValueGenerationRule sourceRule;
        ConditionOperator conditionOperator;
        String value = String.Empty;

        #region Constructors
        /// <summary>
        /// Leaves sourceRule null and the operator at the enum's default, so a Condition built this
        /// way has no source rule until ReadXml finds one.
        /// </summary>
        public Condition()
        {
        }

        /// <summary>
        /// Defaults to Contains with an empty comparison value, and applies the same source-rule
        /// checks as the full constructor.
        /// </summary>
        public Condition(ValueGenerationRule sourceRule)
            : this(sourceRule, ConditionOperator.Contains, String.Empty)
        {
        }

        /// <summary>
        /// The source rule and its InnerRule must both be non-null. The value argument is stored as
        /// given, so null is accepted here.
        /// </summary>
        public Condition(ValueGenerationRule sourceRule, ConditionOperator conditionOperator, String value)
        {
            if (sourceRule == null)
                throw new ArgumentNullException("sourceRule");
            if (sourceRule.InnerRule == null)
                throw new ArgumentException("invalid sourceRule", "sourceRule.InnerRule");
            this.sourceRule = sourceRule;
            this.conditionOperator = conditionOperator;
            this.value = value;
        }
        #endregion

        public ConditionOperator Operator
        {
            get { return conditionOperator; }
            set { conditionOperator = value; }
        }

        /// <summary>
        /// Has no setter, so the source rule can only come from a constructor or from ReadXml.
        /// </summary>
        public ValueGenerationRule SourceRule
        {
            get { return sourceRule; }
        }

        public String Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads nodes until the reader reports no more. It acts only on element starts named
            // "condition" or "sourceRule", and every other node is passed over.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case conditionTag:
                            if (reader.MoveToAttribute(operatorAttributeName))
                            {
                                String val = reader.ReadContentAsString();
                                // Enum.Parse here is case-sensitive and throws ArgumentException
                                // for an unknown name, so "Contains" parses but "contains" does
                                // not.
                                conditionOperator = (ConditionOperator)Enum.Parse(typeof(ConditionOperator), val);
                            }
                            // A missing attribute leaves the field's current value in place.
                            if (reader.MoveToAttribute(valueAttributeName))
                                value = reader.ReadContentAsString();
                            break;
                        case sourceRuleTag:
                            // An empty <sourceRule/> leaves sourceRule unchanged. Otherwise the
                            // reader steps to the first child, and only a start element there is
                            // parsed. Unlike the constructor, nothing checks its InnerRule.
                            if (!reader.IsEmptyElement)
                            {
                                if (reader.Read())
                                {
                                    if (reader.IsStartElement())
                                    {
                                        sourceRule = XmlTools.CreateFromReader<ValueGenerationRule>(reader);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(conditionTag);
            // The operator is written by enum name, which is the form Enum.Parse reads back.
            writer.WriteAttributeString(operatorAttributeName, conditionOperator.ToString());
            writer.WriteAttributeString(valueAttributeName, value);
            // The sourceRule element is written only when a source rule is set, so a Condition
            // made with the parameterless constructor writes just the "condition" element.
            if (sourceRule != null)
            {
                writer.WriteStartElement(sourceRuleTag);
                sourceRule.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
