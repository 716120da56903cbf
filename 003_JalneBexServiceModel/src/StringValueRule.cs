/*
 * Supplies a fixed string; DisplayView shows it as is, so an empty Value gives an empty label.
 */
namespace JalneBex.ServiceModel
{
    public class StringValueRule : ValueGenerationRuleBase
    {
        internal StringValueRule()
        {
            this.Value = string.Empty;
        }

        public string Value { get; set; }

        public override ValueGenerationRuleType RuleType
        {
            get { return ValueGenerationRuleType.StringValue; }
        }

        public override string DisplayView
        {
            get { return this.Value; }
        }
    }
}
