/*
 * A rule with no settings, of kind NullValue, labeled with the fixed text [null value].
 */
namespace JalneBex.ServiceModel
{
    public class NullValueRule : ValueGenerationRuleBase
    {
        internal NullValueRule()
        {
        }

        public override ValueGenerationRuleType RuleType
        {
            get { return ValueGenerationRuleType.NullValue; }
        }

        public override string DisplayView
        {
            get { return "[null value]"; }
        }
    }
}
