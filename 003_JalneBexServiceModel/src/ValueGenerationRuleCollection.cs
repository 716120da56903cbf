/*
 * Keeps ValueGenerationRule wrappers in order and refuses any wrapper without an inner rule.
 */
namespace JalneBex.ServiceModel
{
    using System;

    public class ValueGenerationRuleCollection : ConfigurationObjectsCollection<ValueGenerationRule>
    {
        internal ValueGenerationRuleCollection()
        {
        }

        /// <summary>
        /// newIndex counts positions after the removal. For example, in [A, B, C] MoveRule(0, 2)
        /// removes A to get [B, C], then inserts at 2, giving [B, C, A].
        /// </summary>
        public void MoveRule(int oldIndex, int newIndex)
        {
            var item = this[oldIndex];
            this.RemoveItem(oldIndex);
            this.InsertItem(newIndex, item);
        }

        public void MoveRuleDown(int ruleIndex)
        {
            this.MoveRule(ruleIndex, ruleIndex + 1);
        }

        public void MoveRuleUp(int ruleIndex)
        {
            this.MoveRule(ruleIndex, ruleIndex - 1);
        }

        protected override void ValidateItem(ValueGenerationRule item)
        {
            base.ValidateItem(item);
            // Catches wrappers made by the public constructor that never had a rule read or
            // assigned.
            if (item.InnerRule == null)
            {
                throw new ArgumentException("invalid rule", "item.InnerRule");
            }
        }
    }
}
