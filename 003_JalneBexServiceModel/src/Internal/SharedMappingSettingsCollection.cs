using System;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents collection of shared mapping settings configuration objects.
    /// </summary>
    public class SharedMappingSettingsCollection : ConfigurationObjectsKeyedCollection<Guid, SharedMappingSettings>
    {
        /// <summary>
        /// Parent object pair.
        /// </summary>
        private readonly LinkedObjectTypesPair parent;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedMappingSettingsCollection" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal SharedMappingSettingsCollection(LinkedObjectTypesPair parent)
            : base(settings => settings.Id)
        {
            // The parent is matched by its ids, not by reference, in both lookup and validation.
            this.parent = parent;
        }

        #endregion

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="sharedLinkedConnectionsPairId">The shared linked connections pair id.</param>
        /// <param name="sharedLinkedObjectTypesPairId">The shared linked object types pair id.</param>
        /// <param name="sharedConnection1Id">The shared connection1 id.</param>
        /// <param name="sharedConnection2Id">The shared connection2 id.</param>
        /// <param name="settings">The settings.</param>
        /// <returns><c>true</c> if a matching item was found; otherwise <c>false</c>.</returns>
        public bool TryGetItem(
            Guid sharedLinkedConnectionsPairId,
            Guid sharedLinkedObjectTypesPairId,
            Guid sharedConnection1Id,
            Guid sharedConnection2Id,
            out SharedMappingSettings settings)
        {
            // This is a linear scan, and the first item matching all eight ids wins. The first
            // four repeat ValidateRule's check, since each item reads those ids live from its own
            // parent.
            foreach (var item in this)
            {
                if (item.LinkedConnectionsPairId == parent.LinkedConnectionsPairId &&
                    item.Connection1Id == parent.Connection1Id &&
                    item.Connection2Id == parent.Connection2Id &&
                    item.LinkedObjectTypesPairId == parent.Id &&
                    item.SharedLinkedConnectionsPairId == sharedLinkedConnectionsPairId &&
                    item.SharedConnection1Id == sharedConnection1Id &&
                    item.SharedConnection2Id == sharedConnection2Id &&
                    item.SharedLinkedObjectTypesPairId == sharedLinkedObjectTypesPairId)
                {
                    settings = item;
                    return true;
                }
            }
            settings = null;
            return false;
        }

        /// <summary>
        /// Gets the existing or create new item.
        /// </summary>
        /// <param name="sharedLinkedConnectionPairId">The shared linked connection pair id.</param>
        /// <param name="sharedLinkedObjectTypesPairId">The shared linked object types pair id.</param>
        /// <param name="sharedConnection1Id">The shared connection1 id.</param>
        /// <param name="sharedConnection2Id">The shared connection2 id.</param>
        /// <param name="isNew">if set to <c>true</c> [is new].</param>
        /// <returns>The existing or the newly created item.</returns>
        public SharedMappingSettings GetExistingOrCreateNewItem(
            Guid sharedLinkedConnectionPairId,
            Guid sharedLinkedObjectTypesPairId,
            Guid sharedConnection1Id,
            Guid sharedConnection2Id,
            out bool isNew)
        {
            SharedMappingSettings settings;
            if (TryGetItem(
                sharedLinkedConnectionPairId,
                sharedLinkedObjectTypesPairId,
                sharedConnection1Id,
                sharedConnection2Id,
                out settings))
            {
                isNew = false;
                return settings;
            }

            // The item is built from this collection's parent, so ValidateRule passes. The
            // constructor gives it a new random Id, which becomes its key.
            settings = new SharedMappingSettings(parent)
            {
                SharedLinkedConnectionsPairId = sharedLinkedConnectionPairId,
                SharedConnection1Id = sharedConnection1Id,
                SharedConnection2Id = sharedConnection2Id,
                SharedLinkedObjectTypesPairId = sharedLinkedObjectTypesPairId,
            };

            // Adding goes through InsertItem, so validation applies here too.
            Add(settings);

            isNew = true;
            return settings;
        }

        /// <summary>
        /// Inserts an element into the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="settings"/> should be inserted.</param>
        /// <param name="settings">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        protected override void InsertItem(int index, SharedMappingSettings settings)
        {
            // Validation runs before the base insert, so a rejected item never reaches the list or
            // the key lookup.
            ValidateRule(settings);

            base.InsertItem(index, settings);
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="settings">The new value for the element at the specified index.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        protected override void SetItem(int index, SharedMappingSettings settings)
        {
            ValidateRule(settings);

            base.SetItem(index, settings);
        }

        /// <summary>
        /// Validates the rule.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.InvalidOperationException">The settings do not belong to the parent pair.</exception>
        private void ValidateRule(SharedMappingSettings settings)
        {
            // All four parent ids must match. Settings that have no parent throw
            // NullReferenceException from their getters instead of InvalidOperationException.
            bool isValid = false;
            if (parent.LinkedConnectionsPairId == settings.LinkedConnectionsPairId &&
                parent.Id == settings.LinkedObjectTypesPairId &&
                parent.Connection1Id == settings.Connection1Id &&
                parent.Connection2Id == settings.Connection2Id)
            {
                isValid = true;
            }

            if (!isValid)
            {
                throw new InvalidOperationException();
            }
        }
    }
}
