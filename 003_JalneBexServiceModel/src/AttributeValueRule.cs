/*
 * Describes a value taken from a named source attribute, optionally reached through an ObjectRule,
 * with cut, pad, trim, capitalization and multi-valued options stored as plain properties.
 * DefaultValueGenerationRuleSerializer writes every option as an XML attribute. When reading, it
 * sets a property only if its attribute is present, so the constructor values below are the
 * defaults for missing attributes. DisplayView builds the short label from the source attribute
 * name and the object rule.
 */
namespace JalneBex.ServiceModel
{
    public class AttributeValueRule : ValueGenerationRuleBase
    {
        private ObjectRule objectRule;

        internal AttributeValueRule()
            : this(null)
        {
        }

        /// <summary>
        /// A null rule means the attribute is read with no object rule, and DisplayView then shows
        /// the bare attribute name.
        /// </summary>
        internal AttributeValueRule(ObjectRule rule)
        {
            this.SourceAttributeName = string.Empty;
            this.objectRule = rule;
            this.CutAttributeValue = false;
            this.FromPosition = 0;
            this.ToPosition = -1;
            this.PadRight = false;
            this.PaddingChar = '.';
            this.TrimAttributeValue = false;
            this.ChangeCapitalization = false;
            this.ChangeCapitalizationTo = Case.Uppercase;
            // These values stay in place for any attribute absent from the XML, since the reader
            // assigns a property only when it finds the matching attribute.
            this.UseMVAttributeValues = UseMVAttributeValues.AllValues;
        }

        public string SourceAttributeName { get; set; }

        /// <summary>
        /// Gets or sets the object rule.
        /// </summary>
        /// <value>
        /// The object rule.
        /// </value>
        public ObjectRule ObjectRule 
        {
            get { return this.objectRule; }
            set { this.objectRule = value; }
        }

        public bool CutAttributeValue { get; set; }

        public int FromPosition { get; set; }

        public int ToPosition { get; set; }

        public bool PadRight { get; set; }

        public char PaddingChar { get; set; }

        public bool TrimAttributeValue { get; set; }

        public bool ChangeCapitalization { get; set; }

        public Case ChangeCapitalizationTo { get; set; }

        public UseMVAttributeValues UseMVAttributeValues { get; set; }

        public override ValueGenerationRuleType RuleType
        {
            get { return ValueGenerationRuleType.AttributeValue; }
        }

        public override string DisplayView
        {
            // With a referenced-object rule whose ReferenceAttribute is "manager" and
            // SourceAttributeName "mail" this gives "manager.mail". A parent-container rule with a
            // container type gives "Parent.mail". Any object rule with a needed name left empty,
            // or of another kind, yields an empty string. Only a null object rule returns
            // SourceAttributeName as it is, even when that is empty.
            get
            {
                if (this.ObjectRule != null)
                {
                    if (this.ObjectRule.RuleType == ObjectRuleType.ReferencedObject)
                    {
                        if (!string.IsNullOrEmpty(this.ObjectRule.AsReferencedObjectRule.ReferenceAttribute) &&
                            !string.IsNullOrEmpty(this.SourceAttributeName))
                        {
                            return string.Format("{0}.{1}", this.ObjectRule.AsReferencedObjectRule.ReferenceAttribute, this.SourceAttributeName);
                        }
                    }
                    else if (this.ObjectRule.RuleType == ObjectRuleType.ParentContainer &&
                        !string.IsNullOrEmpty(this.ObjectRule.AsParentContainerRule.ParentContainerType) &&
                        !string.IsNullOrEmpty(this.SourceAttributeName))
                    {
                        // ParentContainerType must be non-empty for this label, but it does not
                        // appear in the text.
                        return string.Format("Parent.{0}", this.SourceAttributeName);
                    }
                    return string.Empty;
                }
                return this.SourceAttributeName;
            }
        }
    }
}
