/*
 * Extension lookups over a set of linked connection pairs. A pair matches two connection ids in
 * either order, so a pair (A, B) is found by a query for (B, A).
 */
using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
    public static class LinkedConnectionsPairUtils
    {
        public static bool TryGetItem(this IEnumerable<LinkedConnectionsPair> source, Guid connectionId1, Guid connectionId2, out LinkedConnectionsPair connectionsPair)
        {
            foreach (LinkedConnectionsPair pair in source)
            {
                if (pair.Connection1Id == connectionId1 && pair.Connection2Id == connectionId2 ||
                    pair.Connection1Id == connectionId2 && pair.Connection2Id == connectionId1)
                {
                    connectionsPair = pair;
                    return true;
                }
            }

            connectionsPair = null;
            return false;
        }

        /// <summary>
        /// The created pair is only returned, not added to source. When isNew is true the caller
        /// must add it, or a later lookup will not find it.
        /// </summary>
        public static LinkedConnectionsPair GetExistingOrCreateNewItem(this IEnumerable<LinkedConnectionsPair> source, Guid connectionId1, Guid connectionId2, out bool isNew)
        {
            LinkedConnectionsPair result;
            if (TryGetItem(source, connectionId1, connectionId2, out result))
            {
                isNew = false;
                return result;
            }

            result = new LinkedConnectionsPair(connectionId1, connectionId2);
            isNew = true;
            return result;
        }

        /// <summary>
        /// When no connection pair matches, both outputs are null. When one matches but holds no
        /// type pair with those ids and object types (compared ignoring case), connectionsPair is
        /// still set, so the caller can create the missing type pair in it.
        /// </summary>
        public static bool TryGetTypesPair(this IEnumerable<LinkedConnectionsPair> source, Guid connectionId1, Guid connectionId2, string objectType1, string objectType2, out LinkedObjectTypesPair typesPair, out LinkedConnectionsPair connectionsPair)
        {
            if (TryGetItem(source, connectionId1, connectionId2, out connectionsPair))
            {
                return connectionsPair.LinkedObjectTypePairs.TryGetItem(connectionId1, connectionId2, objectType1, objectType2, out typesPair);
            }

        	typesPair = null;
        	return false;
        }
    }
}
