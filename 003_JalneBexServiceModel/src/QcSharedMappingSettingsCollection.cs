/*
 * Exposes the shared mapping settings of one mapping pair as a mutable collection of public
 * wrappers. Storage is the internal collection owned by the pair's linked object types pair. Every
 * read turns internal items into wrappers through the pair's SharedMappingSettingsHolder, and
 * every write stores the wrapper's internal Settings. Add is the only path that validates. It
 * requires the item to belong to the same pair and to have both shared connection IDs. An item
 * that matches an existing entry on all four shared IDs is silently ignored. The indexer setter,
 * Contains and Remove work on the internal Settings object directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcSharedMappingSettingsCollection : ICollection<QcSharedMappingSettings>
    {
        private QcMappingPair qcMappingPair;
        private SharedMappingSettingsCollection settings;

        internal QcSharedMappingSettingsCollection(QcMappingPair qcMappingPair)
        {
            this.qcMappingPair = qcMappingPair;
            // The collection is captured once here, so this wrapper keeps using it even if the
            // pair later points elsewhere.
            this.settings = qcMappingPair.LinkedObjectTypesPair.SharedMappingSettingsCollection;
        }

        public QcSharedMappingSettings this[int index]
        {
            get
            {
                // A null internal entry comes back as null and is not passed to the holder.
                return ExecuteOrNull(() => this.settings[index], o => this.ToQcSharedMappingSettings(o));
            }

            set
            {
                // The setter does no ownership, connection or duplicate checks, unlike Add.
                this.settings[index] = value.Settings;
            }
        }

        public void Add(QcSharedMappingSettings item)
        {
            CheckSharedMappingSettings(item);
            // Duplicates are dropped without error, so Count does not change.
            if (DuplicateCheck(item)) return;
            settings.Add(item.Settings);
        }

        public void Clear()
        {
            settings.Clear();
        }

        /// <summary>
        /// Matching depends on how the internal collection compares Settings objects, not on the
        /// wrapper.
        /// </summary>
        public bool Contains(QcSharedMappingSettings item)
        {
            return settings.Contains(item.Settings);
        }

        public void CopyTo(QcSharedMappingSettings[] array, int arrayIndex)
        {
            // Converts every item into a temporary array first, then copies it, so the target must
            // have Count free slots from arrayIndex.
            this.ToQcSharedMappingSettings(settings).ToArray().CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return settings.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(QcSharedMappingSettings item)
        {
            return settings.Remove(item.Settings);
        }

        /// <summary>
        /// The projection is lazy. Each enumeration asks the holder again for every item.
        /// </summary>
        public IEnumerator<QcSharedMappingSettings> GetEnumerator()
        {
            return this.ToQcSharedMappingSettings(settings).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.ToQcSharedMappingSettings(settings).GetEnumerator();
        }

        /// <summary>
        /// Runs f1 and passes its result to f2 only when that result is non-null; otherwise it
        /// returns null.
        /// </summary>
        private static T2 ExecuteOrNull<T1, T2>(Func<T1> f1, Func<T1, T2> f2)
            where T1 : class
            where T2 : class {
            var obj = f1();
            return obj != null ? f2(obj) : null;
        }

        private QcSharedMappingSettings ToQcSharedMappingSettings(SharedMappingSettings settings)
        {
            return qcMappingPair.SharedMappingSettingsHolder.GetSharedMappingSettingsForInternalSettings(settings);
        }

        private IEnumerable<QcSharedMappingSettings> ToQcSharedMappingSettings(SharedMappingSettingsCollection settings)
        {
            return settings.Select(o => this.ToQcSharedMappingSettings(o));
        }

        private void CheckSharedMappingSettings(QcSharedMappingSettings settings)
        {
            // The item must be the same pair object as this collection's, by reference, not just
            // an equal value.
            if (!ReferenceEquals(qcMappingPair, settings.MappingPair))
            {
                throw new InvalidOperationException("Invalid value specified in the Item parameter of the Add method.");
            }

            // Both shared connection IDs must be set. The message reports the regular connection
            // ID of the side that is missing its shared one.
            if (settings.Settings.SharedConnection1Id == Guid.Empty)
            {
                throw new InvalidOperationException(
                    string.Format(
                        "No associated connections specified for connection with ID {0}. To specify an associated connection, use the SetAssociatedConnection method.",
                        settings.Settings.Connection1Id));
            }

            if (settings.Settings.SharedConnection2Id == Guid.Empty)
            {
                throw new InvalidOperationException(
                    string.Format(
                        "No associated connections specified for connection with ID {0}. To specify an associated connection, use the SetAssociatedConnection method.",
                        settings.Settings.Connection2Id));
            }
        }

        /// <summary>
        /// Two settings count as the same when all four shared IDs match. For example, two items
        /// that differ only in SharedConnection2Id are both kept.
        /// </summary>
        private bool DuplicateCheck(QcSharedMappingSettings settings)
        {
            return this.settings.Any(o => o.SharedLinkedConnectionsPairId == settings.Settings.SharedLinkedConnectionsPairId && o.SharedLinkedObjectTypesPairId == settings.Settings.SharedLinkedObjectTypesPairId && o.SharedConnection1Id == settings.Settings.SharedConnection1Id && o.SharedConnection2Id == settings.Settings.SharedConnection2Id);
        }
    }
}
