/*
 * Builds a value from an ordered list of rule entries and labels itself from those entries.
 */
namespace JalneBex.ServiceModel
{
    using System.Text;

    public class ByRuleValueRule : ValueGenerationRuleBase
    {
        internal ByRuleValueRule()
        {
            this.RuleEntries = new RuleEntryCollection();
        }

        /// <summary>
        /// The setter is private, so the collection made in the constructor is the one the
        /// serializer fills.
        /// </summary>
        public RuleEntryCollection RuleEntries { get; private set; }

        public override ValueGenerationRuleType RuleType
        {
            get { return ValueGenerationRuleType.Rule; }
        }

        public override string DisplayView
        {
            get
            {
                var builder = new StringBuilder();

                foreach (var entry in this.RuleEntries)
                {
                    // Entries are joined in collection order with no separator, so no entries
                    // gives an empty string.
                    builder.Append(entry.ShortDisplayView);
                }

                return builder.ToString();
            }
        }
    }
}
