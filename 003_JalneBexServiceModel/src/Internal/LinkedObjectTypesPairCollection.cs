using System;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// The object type pairs of one LinkedConnectionsPair, keyed by pair Id. Every member must
    /// connect the parent's two connections, in either order.
    /// </summary>
    public class LinkedObjectTypesPairCollection : ConfigurationObjectsKeyedCollection<Guid, LinkedObjectTypesPair>
    {
        private readonly LinkedConnectionsPair parent;

        internal LinkedObjectTypesPairCollection(LinkedConnectionsPair parent)
            : base(pair => pair.Id)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Attemps to return <see cref="LinkedObjectTypesPair"/> with specified object for both specified connections.
        /// </summary>
        /// <param name="connection1Id">Id of source connection.</param>
        /// <param name="connection2Id">Id of target connection.</param>
        /// <param name="objectType1">Object type of source container.</param>
        /// <param name="objectType2">Object type of target container.</param>
        /// <param name="linkedObjectTypesPair">Found <see cref="LinkedObjectTypesPair"/> or null if not found.</param>
        /// <returns>True if pair was found, false otherwise</returns>
        public bool TryGetItem(Guid connection1Id, Guid connection2Id, string objectType1, string objectType2, out LinkedObjectTypesPair linkedObjectTypesPair)
        {
            foreach (var pair in this)
            {
                // A pair matches in either orientation, and object types are compared ignoring
                // case. For example, a search for (A, B, "User", "user") finds a pair stored as
                // (B, A) with B typed "USER" and A typed "User".
                if (pair.Connection1Id == connection1Id && pair.Connection2Id == connection2Id
                    && pair.ObjectType[pair.Connection1Id].Equals(objectType1, StringComparison.OrdinalIgnoreCase)
                    && pair.ObjectType[pair.Connection2Id].Equals(objectType2, StringComparison.OrdinalIgnoreCase)
                    || pair.Connection2Id == connection1Id && pair.Connection1Id == connection2Id
                    && pair.ObjectType[pair.Connection2Id].Equals(objectType1, StringComparison.OrdinalIgnoreCase)
                    && pair.ObjectType[pair.Connection1Id].Equals(objectType2, StringComparison.OrdinalIgnoreCase))
                {
                    linkedObjectTypesPair = pair;
                    return true;
                }
            }

            linkedObjectTypesPair = null;
            return false;
        }

        /// <summary>
        /// Returns pair with specified object types and connections id or create a new one if it not exsists.
        /// </summary>
        /// <param name="connection1Id">Id of source connection.</param>
        /// <param name="connection2Id">Id of target connection.</param>
        /// <param name="objectType1">Object type of source container.</param>
        /// <param name="objectType2">Object type of target container.</param>
        /// <param name="isNew">True if new pair was created.</param>
        /// <returns>Existed or a new pair.</returns>
        public LinkedObjectTypesPair GetExistingOrCreateNewItem(Guid connection1Id, Guid connection2Id, string objectType1, string objectType2, out bool isNew)
        {
            // Throws InvalidOperationException before any lookup if the ids are not the parent's
            // two connections.
            ValidateConnectionIds(connection1Id, connection2Id);

            LinkedObjectTypesPair result;
            if (TryGetItem(connection1Id, connection2Id, objectType1, objectType2, out result))
            {
                isNew = false;
                return result;
            }

            result = new LinkedObjectTypesPair(connection1Id, connection2Id);
            // Types are assigned by connection id, not by position. If the two ids are equal, the
            // second assignment overwrites the first.
            result.ObjectType[connection1Id] = objectType1;
            result.ObjectType[connection2Id] = objectType2;
            // Unlike the extension on connection pairs, the new pair is added here, so the caller
            // must not add it again.
            Add(result);
            isNew = true;
            return result;
        }

        protected override void InsertItem(int index, LinkedObjectTypesPair item)
        {
            ValidateConnectionIds(item.Connection1Id, item.Connection2Id);
            base.InsertItem(index, item);
            // The parent Id is stamped only after the base insert succeeds, so a rejected item
            // keeps its old link.
            item.LinkedConnectionsPairId = parent.Id;
        }

        protected override void SetItem(int index, LinkedObjectTypesPair item)
        {
            ValidateConnectionIds(item.Connection1Id, item.Connection2Id);
            base.SetItem(index, item);
            item.LinkedConnectionsPairId = parent.Id;
        }

        /// <summary>
        /// Accepts the parent's connection ids in either order and throws InvalidOperationException
        /// for anything else.
        /// </summary>
        private void ValidateConnectionIds(Guid connection1Id, Guid connection2Id)
        {
            bool isValid = false;
            if (connection1Id == parent.Connection1Id && connection2Id == parent.Connection2Id)
            {
                isValid = true;
            }
            else if (connection1Id == parent.Connection2Id && connection2Id == parent.Connection1Id)
            {
                isValid = true;
            }

            if (!isValid)
                throw new InvalidOperationException();
        }
    }
}
