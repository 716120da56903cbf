using System.Collections.Generic;
using System.Linq;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// The attribute rules of a workflow step or a password rule, in the order they run. Null rules
    /// are refused.
    /// </summary>
    public class AttributeGenerationRuleCollection : ConfigurationObjectsCollection<AttributeGenerationRule>
    {
        public AttributeGenerationRuleCollection()
        {
        }

        /// <summary>
        /// A new collection holding the given rules; AttributeGenerationRuleUtils builds its
        /// filtered copies this way.
        /// </summary>
        public AttributeGenerationRuleCollection(IEnumerable<AttributeGenerationRule> rules)
            : base(rules.ToList())
        {
        }
    }
}
