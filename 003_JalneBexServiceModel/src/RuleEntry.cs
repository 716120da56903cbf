/*
 * Wraps one RuleEntryBase so that a rule entry can sit in configuration collections and be read
 * from or written to XML. The type tag, display views and typed accessors all forward to the
 * wrapped entry. The public parameterless constructor leaves no wrapped entry, so those members
 * need ReadXml to run first.
 */
using System;
using System.Xml;

namespace JalneBex.ServiceModel
{
    public class RuleEntry : ConfigurationObject<RuleEntry>
    {
        private RuleEntryBase innerEntry;

        public RuleEntry() { }


        /// <summary>
        /// The internal constructor refuses null, so entries built through it always have a wrapped
        /// entry.
        /// </summary>
        internal RuleEntry(RuleEntryBase ruleEntryImpl)
        {
            if (ruleEntryImpl == null)
            {
                throw new ArgumentNullException();
            }

            innerEntry = ruleEntryImpl;
        }
     

        public RuleEntryType Type
        {
            get
            {
                return innerEntry.Type;
            }
        }
     

        public string ShortDisplayView
        {
            get
            {
                return innerEntry.ShortDisplayView;
            }
        }
     

        public string LongDisplayView
        {
            get
            {
                return innerEntry.LongDisplayView;
            }
        }
     

        /// <summary>
        /// as returns null when the wrapped entry is the other kind, so callers should check Type
        /// or test the result for null.
        /// </summary>
        public TextRuleEntry AsTextRuleEntry
        {
            get
            {
                return innerEntry as TextRuleEntry;
            }
        }
     

        public AttributeRuleEntry AsAttributeRuleEntry
        {
            get
            {
                return innerEntry as AttributeRuleEntry;
            }
        }
     

        public override void ReadXml(XmlReader reader)
        {
            // Replaces the wrapped entry outright with the result of RuleEntrySerializer.ReadXml.
            innerEntry = RuleEntrySerializer.ReadXml(reader);
        }
     

        public override void WriteXml(XmlWriter writer)
        {
            RuleEntrySerializer.WriteXml(writer, innerEntry);
        }
     

        internal RuleEntryBase InnerEntry
        {
            get { return innerEntry; }
        }
    }
}
