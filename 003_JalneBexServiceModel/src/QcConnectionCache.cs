/*
 * Exposes an IConnectionCache client as IQcConnectionCache. The three-argument GetObjects,
 * GetObjectsCount and AvailableObjectTypes pass straight through, while the two-argument
 * GetObjects streams entries page by page through a channel opened on the client.
 */
using System;
using System.Collections.Generic;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public class QcConnectionCache : IQcConnectionCache
    {
        private IConnectionCache connectionCacheClient;

        internal QcConnectionCache(IConnectionCache connectionCacheClient)
        {
            this.connectionCacheClient = connectionCacheClient;
        }

        public IEnumerable<SystemEntry> GetObjects(string objectType, QcEntryFilter filter)
        {
            // As an iterator, this method runs nothing until enumeration starts, so the channel
            // opens on the first MoveNext, and the finally block disposes it when the loop ends,
            // when it throws, or when the enumerator is disposed after an early break.
            Guid channelId = connectionCacheClient.CreateGetObjectsChannel(objectType, filter);
            try
            {
                IList<SystemEntry> entries;
                do
                {
                    // Pages of 10 are read until one comes back shorter: 25 entries take calls
                    // returning 10, 10 and 5, while exactly 20 take a third call that returns 0.
                    entries = connectionCacheClient.GetObjects(channelId, 10);
                    foreach (var entry in entries)
                    {
                        yield return entry;
                    }

                } while (entries.Count >= 10);
            }
            finally
            {
                connectionCacheClient.DisposeChannel(channelId);
            }
        }

        public IEnumerable<SystemEntry> GetObjects(string objectType, QcEntryFilter filter, int maxLimit)
        {
            return connectionCacheClient.GetObjects(objectType, filter, maxLimit);
        }

        public int GetObjectsCount(string objectType)
        {
            return connectionCacheClient.GetObjectsCount(objectType);
        }

        public IEnumerable<string> AvailableObjectTypes()
        {
            return connectionCacheClient.AvailableObjectTypes();
        }
    }
}
