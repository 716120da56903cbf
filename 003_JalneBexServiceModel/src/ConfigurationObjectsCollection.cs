/*
 * A Collection<T> that refuses null items. Each add or replace goes through the InsertItem and
 * SetItem hooks into ValidateItem, and so does the list-wrapping constructor. Subclasses can
 * override ValidateItem to add their own checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JalneBex.ServiceModel
{
    public class ConfigurationObjectsCollection<T> : Collection<T>
    {
        public ConfigurationObjectsCollection()
        {
        }

        /// <summary>
        /// Collection&lt;T&gt; wraps the given list instead of copying it, so items are checked
        /// after wrapping; a null anywhere in the list throws here.
        /// </summary>
        public ConfigurationObjectsCollection(IList<T> list): base(list)
        {
            foreach (var item in list)
            {
                ValidateItem(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            ValidateItem(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            ValidateItem(item);
            base.SetItem(index, item);
        }

        protected virtual void ValidateItem(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
        }
    }
}
