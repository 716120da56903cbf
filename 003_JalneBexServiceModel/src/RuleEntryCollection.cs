/*
 * Ordered collection of rule entries. It refuses entries that have no wrapped entry and lets
 * callers move an entry to a new index.
 */
using System;

namespace JalneBex.ServiceModel
{
    public class RuleEntryCollection : ConfigurationObjectsCollection<RuleEntry>
    {
        internal RuleEntryCollection()
        { }


        /// <summary>
        /// Removes the entry and then reinserts it. For example, moving index 2 to 0 in [a, b, c]
        /// gives [c, a, b]. If the insert throws, the entry goes back to oldIndex and the exception
        /// is rethrown, so the order is unchanged.
        /// </summary>
        public void MoveRuleEntry(int oldIndex, int newIndex)
        {
            RuleEntry entry = this[oldIndex];
            base.RemoveItem(oldIndex);
            try
            {
                base.InsertItem(newIndex, entry);
            }
            catch
            {
                base.InsertItem(oldIndex, entry);
                throw;
            }
        }


        public void MoveRuleEntryDown(int ruleEntryIndex)
        {
            this.MoveRuleEntry(ruleEntryIndex, ruleEntryIndex + 1);
        }

        public void MoveRuleEntryUp(int ruleEntryIndex)
        {
            this.MoveRuleEntry(ruleEntryIndex, ruleEntryIndex - 1);
        }
     

        protected override void ValidateItem(RuleEntry item)
        {
            base.ValidateItem(item);
     
            // Blocks entries made with the public parameterless RuleEntry constructor that have
            // not yet been read from XML.
            if (item.InnerEntry == null)
            {
                throw new ArgumentException("invalid RuleEntry", "item.InnerEntry");
            }
        }
    }
}
