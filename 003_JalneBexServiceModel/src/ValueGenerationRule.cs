/*
 * Wraps one ValueGenerationRuleBase so it can sit in configuration collections and be read from
 * and written to XML. RuleType, DisplayView and ToString forward to the wrapped rule. The As
 * properties expose that rule as a concrete type and return null when it is a different kind. All
 * XML work goes through one static serializer shared by every instance.
 */
namespace JalneBex.ServiceModel
{
    using System;
    using System.Xml;

    public class ValueGenerationRule : ConfigurationObject<ValueGenerationRule>
    {
        private static IValueGenerationRuleSerializer valueGenerationRuleSerializer = new DefaultValueGenerationRuleSerializer();

        /// <summary>
        /// Gets or sets the value generation rule serializer.
        /// </summary>
        /// <value>
        /// The value generation rule serializer.
        /// </value>
        internal static IValueGenerationRuleSerializer ValueGenerationRuleSerializer
        {
            // Setting the serializer to null does not leave it null: the next get creates a new
            // DefaultValueGenerationRuleSerializer and stores it. Because the field is static, a
            // replacement affects every ValueGenerationRule.
            get
            {
                var result = valueGenerationRuleSerializer;

                if (result == null)
                {
                    result = new DefaultValueGenerationRuleSerializer();
                    valueGenerationRuleSerializer = result;
                }

                return result;
            }
            set
            {
                valueGenerationRuleSerializer = value;
            }
        }

        private ValueGenerationRuleBase innerRule;

        /// <summary>
        /// Leaves innerRule null, so RuleType, DisplayView and ToString throw
        /// NullReferenceException until ReadXml or InnerRule supplies a rule.
        /// ValueGenerationRuleCollection also rejects such an item.
        /// </summary>
        public ValueGenerationRule()
        {
        }

        /// <summary>
        /// Rejects null, so a wrapper built in code always holds a rule.
        /// </summary>
        internal ValueGenerationRule(ValueGenerationRuleBase rule)
        {
            if (rule == null)
            {
                throw new ArgumentNullException();
            }
            this.innerRule = rule;
        }

        public ValueGenerationRuleType RuleType
        {
            get { return this.innerRule.RuleType; }
        }

        public string DisplayView
        {
            get { return this.innerRule.DisplayView; }
        }

        public StringValueRule AsStringValueRule
        {
            get { return this.innerRule as StringValueRule; }
        }

        public NullValueRule AsNullValueRule
        {
            get { return this.innerRule as NullValueRule; }
        }

        public AttributeValueRule AsAttributeValueRule
        {
            get { return this.innerRule as AttributeValueRule; }
        }

        public MergeValueRule AsMergeValueRule
        {
            get { return this.innerRule as MergeValueRule; }
        }

        public ExtensionRule AsExtensionRule
        {
            get { return this.innerRule as ExtensionRule; }
        }

        public ByRuleValueRule AsByRuleValueRule
        {
            get { return this.innerRule as ByRuleValueRule; }
        }

        public ParentObjectRule AsParentObjectRule
        {
            get { return this.innerRule as ParentObjectRule; }
        }

        public ScriptRule AsScriptRule
        {
            get { return this.innerRule as ScriptRule; }
        }

        public static ValueGenerationRule CreateStringValueRule()
        {
            return new ValueGenerationRule(new StringValueRule());
        }

        public static ValueGenerationRule CreateNullValueRule()
        {
            return new ValueGenerationRule(new NullValueRule());
        }

        public static ValueGenerationRule CreateAttributeValueRule()
        {
            return new ValueGenerationRule(new AttributeValueRule());
        }

        public static ValueGenerationRule CreateByRuleValueRule()
        {
            return new ValueGenerationRule(new ByRuleValueRule());
        }

        public static ValueGenerationRule CreateParentObjectRule()
        {
            return new ValueGenerationRule(new ParentObjectRule());
        }

        public override void ReadXml(XmlReader reader)
        {
            // The serializer returns null when it finds no element with a rule name it handles.
            // That case is reported as ArgumentNullException, with innerRule left null.
            this.innerRule = ValueGenerationRuleSerializer.ReadXml(reader);
            if (this.innerRule == null)
            {
                throw new ArgumentNullException();
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Writes the inner rule's element directly, with no element of the wrapper's own
            // around it.
            ValueGenerationRuleSerializer.WriteXml(writer, this.innerRule);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        public override string ToString()
        {
            // Gives the kind's enum name, for example StringValue, not the rule's settings.
            return this.RuleType.ToString();
        }

        /// <summary>
        /// Lets the collection check for a missing rule without calling RuleType, which would throw
        /// on null.
        /// </summary>
        internal ValueGenerationRuleBase InnerRule
        {
            get { return this.innerRule; }
            set { this.innerRule = value; }
        }
    }
}
