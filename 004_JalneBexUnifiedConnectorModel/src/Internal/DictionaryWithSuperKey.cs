namespace JalneBex.UnifiedConnectorModel.Internal
{
    using System.Collections.Generic;

    /// <summary>
    /// A dictionary in which the entry stored under the super key stands for every key that has no
    /// entry of its own: a lookup of such a key finds the super key's value. Adding, removing,
    /// counting and enumerating work on the stored entries alone. The lookups are re-implemented for
    /// IDictionary too, so callers that hold it through that interface get the same answers.
    /// </summary>
    public class DictionaryWithSuperKey<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>
    {
        private readonly TKey superKey;

        public DictionaryWithSuperKey(IEqualityComparer<TKey> comparer, TKey superKey)
            : base(comparer)
        {
            this.superKey = superKey;
        }

        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (TryGetValue(key, out value))
                    return value;
                throw new KeyNotFoundException(string.Format("The key '{0}' was not found and no value is stored under the super key.", key));
            }
            set { base[key] = value; }
        }

        public new bool ContainsKey(TKey key)
        {
            return base.ContainsKey(key) || base.ContainsKey(superKey);
        }

        public new bool TryGetValue(TKey key, out TValue value)
        {
            return base.TryGetValue(key, out value) || base.TryGetValue(superKey, out value);
        }
    }
}
