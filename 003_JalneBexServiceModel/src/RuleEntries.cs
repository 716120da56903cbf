/*
 * Defines two kinds of rule entry behind a common base that exposes a type tag and two display
 * strings. One kind is fixed text; the other refers to an attribute value, with optional cutting,
 * padding, trimming and case change. Positions are stored zero-based but displayed one-based, and
 * a ToPosition of -1 means "up to the end of the value".
 */
namespace JalneBex.ServiceModel
{
    using System;

    using JalneBex.UnifiedConnectorModel;



    public abstract class RuleEntryBase
    {
        protected RuleEntryBase()
        { }


        public abstract RuleEntryType Type { get; }

        public abstract string ShortDisplayView { get; }

        public abstract string LongDisplayView { get; }
    }

    public class TextRuleEntry : RuleEntryBase
    {
        internal TextRuleEntry()
        {
            // Value starts empty rather than null, so ShortDisplayView is "" and LongDisplayView
            // is "<>".
            this.Value = string.Empty;
        }
     

        public string Value { get; set; }

        public override RuleEntryType Type
        {
            get
            {
                return RuleEntryType.Text;
            }
        }

        public override string ShortDisplayView
        {
            get { return this.Value; }
        }

        public override string LongDisplayView
        {
            get { return String.Format("<{0}>", this.Value); }
        }
    }



    public class AttributeRuleEntry : RuleEntryBase
    {
        internal AttributeRuleEntry()
        {
            this.AttributeName = string.Empty;
            this.CutAttributeValue = false;
            this.FromPosition = 0;
            // -1 means there is no upper bound. The display views show it as "end" or "last"
            // instead of a number.
            this.ToPosition = -1;
            this.PadRight = false;
            this.PaddingChar = '.';
            this.TrimAttributeValue = false;
            this.ChangeCapitalization = false;
            this.ChangeCapitalizationTo = Case.Uppercase;
        }
     

        public string AttributeName { get; set; }

        public bool CutAttributeValue { get; set; }

        public int FromPosition { get; set; }

        public int ToPosition { get; set; }

        public bool PadRight { get; set; }

        public char PaddingChar { get; set; }

        public bool TrimAttributeValue { get; set; }

        public bool ChangeCapitalization { get; set; }

        public Case ChangeCapitalizationTo { get; set; }

        public override RuleEntryType Type
        {
            get
            {
                return RuleEntryType.Attribute;
            }
        }

        public override string ShortDisplayView
        {
            get
            {
                if (!this.CutAttributeValue)
                {
                    return string.Format("%<{0}>", this.AttributeName);
                }

                // Shown one-based. For example, FromPosition 0 and ToPosition 4 on attribute "cn"
                // give "%1,5<cn>", and ToPosition -1 gives "%1,end<cn>". Without cutting, only
                // "%<cn>" is shown.
                string from = (FromPosition + 1).ToString();
                string to = this.ToPosition != -1 ? (ToPosition + 1).ToString() : "end";

                return string.Format("%{0},{1}<{2}>", from, to, this.AttributeName);
            }
        }

        public override string LongDisplayView
        {
            get
            {
                // There are exactly three optional instructions below, each added at most once, so
                // the array of three cannot overflow.
                var additionalInstructions = new string[3];
                int instructionsCount = 0;

                if (this.CutAttributeValue)
                {
                    var builder = new System.Text.StringBuilder();
                    builder.Append("includes characters from positions ").Append(this.FromPosition + 1);
                    builder.Append(" to ").Append(this.ToPosition == -1 ? "last" : (this.ToPosition + 1).ToString());

                    // Padding is described only inside the cut branch. With cutting off, PadRight
                    // has no effect on the text.
                    if (this.PadRight)
                    {
                        builder.Append("; filled with ").Append(this.PaddingChar);
                    }

                    additionalInstructions[instructionsCount++] = builder.ToString();
                }

                if (this.TrimAttributeValue)
                {
                    additionalInstructions[instructionsCount++] = "trimmed";
                }

                if (this.ChangeCapitalization)
                {
                    // The enum name is lowercased, so Case.Uppercase shows as "uppercase".
                    additionalInstructions[instructionsCount++] = string.Format("capitalization changed to {0}", this.ChangeCapitalizationTo.ToString().ToLower());
                }

                var returnValueBuilder = new System.Text.StringBuilder();
                returnValueBuilder.AppendFormat("<{0}>", this.AttributeName);

                if (instructionsCount != 0)
                {
                    // Only the filled slots are joined. For example, cutting from 0 to -1 plus
                    // trimming on "cn" gives "<cn>: includes characters from positions 1 to last;
                    // trimmed." With no instructions the result is just "<cn>".
                    returnValueBuilder.Append(": ").Append(string.Join("; ", additionalInstructions, 0, instructionsCount)).Append(".");
                }

                return returnValueBuilder.ToString();
            }
        }
    }
}
