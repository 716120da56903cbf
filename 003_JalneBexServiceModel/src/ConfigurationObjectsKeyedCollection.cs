/*
 * Keyed collection whose key for each item comes from a converter the caller supplies, compared by
 * a given comparer or the default one. Inserts and replacements run ValidateItem first, so null
 * items are rejected before any key is computed. TryGetValue and AddRange add a guarded lookup and
 * bulk adding on top of the base behaviour.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JalneBex.ServiceModel
{
    public class ConfigurationObjectsKeyedCollection<Tkey, Tvalue> : KeyedCollection<Tkey, Tvalue>
    {
        /// <summary>
        /// The base calls this through GetKeyForItem on each insert, replace and remove. It must
        /// keep giving the same key for an item, because stored keys are not recomputed when an
        /// item changes.
        /// </summary>
        private Converter<Tvalue, Tkey> keyCoverter;

        public ConfigurationObjectsKeyedCollection(Converter<Tvalue, Tkey> keyCoverter, IEqualityComparer<Tkey> comparer)
            : base(comparer)
        {
            this.keyCoverter = keyCoverter;
        }

        public ConfigurationObjectsKeyedCollection(Converter<Tvalue, Tkey> keyCoverter)
            : this(keyCoverter, EqualityComparer<Tkey>.Default)
        {
        }

        /// <summary>
        /// The base Dictionary stays null until the first item is added, so that case answers false
        /// with a default value instead of dereferencing null.
        /// </summary>
        public bool TryGetValue(Tkey key, out Tvalue value)
        {
            IDictionary<Tkey, Tvalue> dictionary = Dictionary;
            if (dictionary == null)
            {
                value = default(Tvalue);
                return false;
            }
            return dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adds one item at a time, so a duplicate key or a null item throws part-way through and
        /// leaves the earlier items in place.
        /// </summary>
        public void AddRange(IEnumerable<Tvalue> source)
        {
            foreach (var item in source)
            {
                Add(item);
            }
        }

        protected override Tkey GetKeyForItem(Tvalue item)
        {
            return keyCoverter(item);
        }

        protected override void InsertItem(int index, Tvalue item)
        {
            // Checked before the base insert, because the base computes the item's key first and
            // would otherwise pass a null to the converter.
            ValidateItem(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Tvalue item)
        {
            ValidateItem(item);
            base.SetItem(index, item);
        }

        protected virtual void ValidateItem(Tvalue item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
        }
    }
}
