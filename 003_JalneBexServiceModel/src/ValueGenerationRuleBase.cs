/*
 * Common contract for every rule kind: a fixed RuleType the serializer switches on, and a
 * DisplayView label.
 */
namespace JalneBex.ServiceModel
{
    public abstract class ValueGenerationRuleBase
    {
        protected ValueGenerationRuleBase()
        {
        }

        public abstract ValueGenerationRuleType RuleType { get; }

        public abstract string DisplayView { get; }
    }
}
