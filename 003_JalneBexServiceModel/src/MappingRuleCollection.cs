/*
 * A keyed collection of mapping rules, keyed by rule Id and bound to one type pair. A rule whose
 * Parent is not that same pair object is refused with ArgumentException.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class MappingRuleCollection : ConfigurationObjectsKeyedCollection<Guid, MappingRule>
    {
        private readonly LinkedObjectTypesPair parent;

        internal MappingRuleCollection(LinkedObjectTypesPair parent)
            : base(rule => rule.Id)
        {
            this.parent = parent;
        }

        protected override  void ValidateItem(MappingRule item)
        {
            base.ValidateItem(item);

            if (!ReferenceEquals(parent, item.Parent))
                throw new ArgumentException("invalid mapping rule", "item.Parent");
        }
    }
}
