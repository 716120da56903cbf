/*
 * Answers queries about one mapping run by picking a counter from the run summary's
 * MappingRunCounters and passing that counter's ObjectsCounterDescriptor, with the run's RunId, to
 * QcSyncHistoryManager, which produces the result sequences. Both collaborators are fixed at
 * construction, and each call reads the counters again from the summary. Per-connection queries
 * pick the counter by the connection id they are given. The pair and operation-result queries
 * start from one counter and switch to its "1"-suffixed partner when the filter's connection id
 * matches the partner's descriptor. A missing counter yields an empty array instead of a call to
 * the history manager.
 */
using System;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcMappingRunDetailsProvider
    {
        /// <summary>
        /// Supplies the RunId that scopes every query and the counters that choose what is queried.
        /// </summary>
        private readonly QcMappingRunSummary runSummary;
        /// <summary>
        /// Performs every lookup; this class only selects a counter descriptor and forwards to it.
        /// </summary>
        private readonly QcSyncHistoryManager syncHistory;

        /// <summary>
        /// Neither argument is checked here, and every public method dereferences runSummary.
        /// </summary>
        internal QcMappingRunDetailsProvider(QcSyncHistoryManager syncHistory, QcMappingRunSummary runSummary)
        {
            this.syncHistory = syncHistory;
            this.runSummary = runSummary;
        }

        /// <summary>
        /// The connection id picks which connection's counter is read; the filter is passed through
        /// unchanged, and a missing counter gives an empty sequence.
        /// </summary>
        public IEnumerable<SystemEntry> GetProcessedObjects(Guid connectionId, QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(this.runSummary.MappingRunCounters.GetProcessedObjectsCounter(connectionId), filter);
        }

        /// <summary>
        /// Same path as GetProcessedObjects, reading the duplicates counter for the connection.
        /// </summary>
        public IEnumerable<SystemEntry> GetObjectsFormedFromDuplicates(Guid connectionId, QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(this.runSummary.MappingRunCounters.GetObjectsFormedFromDuplicates(connectionId), filter);
        }

        public IEnumerable<SystemEntry> GetOutOfScopeObjects(Guid connectionId, QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(this.runSummary.MappingRunCounters.GetOutOfScopeObjectsCounter(connectionId), filter);
        }

        public IEnumerable<SystemEntry> GetInScopeObjects(Guid connectionId, QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(this.runSummary.MappingRunCounters.GetInScopeObjectsCounter(connectionId), filter);
        }

        /// <summary>
        /// Like the other per-connection queries, this differs only in which counter getter it
        /// calls.
        /// </summary>
        public IEnumerable<SystemEntry> GetNotMappedObjects(Guid connectionId, QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(this.runSummary.MappingRunCounters.GetNotMappedObjectsCounter(connectionId), filter);
        }

        public IEnumerable<SystemEntry> GetAmbiguities(Guid connectionId, QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(this.runSummary.MappingRunCounters.GetAmbiguitiesCounter(connectionId), filter);
        }

        /// <summary>
        /// Here the connection comes from the filter, not a parameter. MappedObjects is kept unless
        /// its descriptor names a different connection and MappedObjects1's descriptor names the
        /// filter's one. Example: MappedObjects for connection A, MappedObjects1 for B; a filter
        /// for B selects MappedObjects1, a filter for C keeps MappedObjects.
        /// </summary>
        public IEnumerable<QcMappedObjectsPair> GetMappedObjects(QcMappedObjectsPairFilter filter = null)
        {
            QcCounter counter = this.runSummary.MappingRunCounters.MappedObjects;

            // Without a filter, or when the first counter has no internal counter, no switch is
            // tried and the helper returns empty for a missing counter.
            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                Guid connectionIdFromFilter = filter.ConnectionId;
                // A descriptor of another type casts to null, and the first counter is then kept.
                Internal.ObjectsCounterDescriptor counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

                if ((counterDescriptor != null) && (counterDescriptor.ConnectionId != connectionIdFromFilter))
                {
                    // filter specifies another set of operation results
                    // so we must look it

                    QcCounter secondCounter = this.runSummary.MappingRunCounters.MappedObjects1;
                    // The partner may be absent, so both it and its InternalCounter are checked
                    // before its descriptor is read.
                    Internal.ObjectsCounterDescriptor secondCounterDescriptor = (secondCounter != null && secondCounter.InternalCounter != null) ? secondCounter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor : null;

                    if ((secondCounterDescriptor != null) && (secondCounterDescriptor.ConnectionId == connectionIdFromFilter))
                    {
                        // The switch happens only on an exact id match; otherwise the first
                        // counter stays even though it names another connection.
                        counter = secondCounter;
                    }
                }
            }
            
            // The filter is forwarded as well as being used for the counter choice.
            return GetCounterResultsAsMappingOperations(counter, filter);
        }

        /// <summary>
        /// Same selection as GetMappedObjects, between ObjectsToMap and ObjectsToMap1.
        /// </summary>
        public IEnumerable<QcMappedObjectsPair> GetObjectsToMap(QcMappedObjectsPairFilter filter = null)
        {
            QcCounter counter = this.runSummary.MappingRunCounters.ObjectsToMap;

            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                Guid connectionIdFromFilter = filter.ConnectionId;
                Internal.ObjectsCounterDescriptor counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

                if ((counterDescriptor != null) && (counterDescriptor.ConnectionId != connectionIdFromFilter))
                {
                    // filter specifies another set of operation results
                    // so we must look it

                    QcCounter secondCounter = this.runSummary.MappingRunCounters.ObjectsToMap1;
                    Internal.ObjectsCounterDescriptor secondCounterDescriptor = (secondCounter != null && secondCounter.InternalCounter != null) ? secondCounter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor : null;

                    if ((secondCounterDescriptor != null) && (secondCounterDescriptor.ConnectionId == connectionIdFromFilter))
                    {
                        counter = secondCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperations(counter, filter);
        }

        /// <summary>
        /// Same selection as GetMappedObjects, between ObjectsToUnmap and ObjectsToUnmap1.
        /// </summary>
        public IEnumerable<QcMappedObjectsPair> GetObjectsToUnmap(QcMappedObjectsPairFilter filter = null)
        {
            QcCounter counter = this.runSummary.MappingRunCounters.ObjectsToUnmap;

            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                Guid connectionIdFromFilter = filter.ConnectionId;
                Internal.ObjectsCounterDescriptor counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

                if ((counterDescriptor != null) && (counterDescriptor.ConnectionId != connectionIdFromFilter))
                {
                    // filter specifies another set of operation results
                    // so we must look it

                    QcCounter secondCounter = this.runSummary.MappingRunCounters.ObjectsToUnmap1;
                    Internal.ObjectsCounterDescriptor secondCounterDescriptor = (secondCounter != null && secondCounter.InternalCounter != null) ? secondCounter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor : null;

                    if ((secondCounterDescriptor != null) && (secondCounterDescriptor.ConnectionId == connectionIdFromFilter))
                    {
                        counter = secondCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperations(counter, filter);
        }

        /// <summary>
        /// With no filter there is no counter switch: ObjectsMappedInThisRun is always used, and a
        /// null filter plus the optional start result go to the history manager.
        /// </summary>
        public IEnumerable<QcMappingOperationResult> GetObjectsMappedInThisRun(QcMappingOperationResult qcMappingOperationResultToStart = null)
        {
            return GetCounterResultsAsMappingOperationResults(this.runSummary.MappingRunCounters.ObjectsMappedInThisRun, null, qcMappingOperationResultToStart);
        }

        /// <summary>
        /// Filtered overload: chooses between ObjectsMappedInThisRun and ObjectsMappedInThisRun1 as
        /// GetMappedObjects does, then forwards both the filter and the start result.
        /// </summary>
        public IEnumerable<QcMappingOperationResult> GetObjectsMappedInThisRun(QcMappedObjectsPairFilter filter,
            QcMappingOperationResult qcMappingOperationResultToStart = null)
        {
            QcCounter counter = this.runSummary.MappingRunCounters.ObjectsMappedInThisRun;

            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                Guid connectionIdFromFilter = filter.ConnectionId;
                Internal.ObjectsCounterDescriptor counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

                if ((counterDescriptor != null) && (counterDescriptor.ConnectionId != connectionIdFromFilter))
                {
                    // filter specifies another set of operation results
                    // so we must look it

                    QcCounter secondCounter = this.runSummary.MappingRunCounters.ObjectsMappedInThisRun1;
                    Internal.ObjectsCounterDescriptor secondCounterDescriptor = (secondCounter != null && secondCounter.InternalCounter != null) ? secondCounter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor : null;

                    if ((secondCounterDescriptor != null) && (secondCounterDescriptor.ConnectionId == connectionIdFromFilter))
                    {
                        counter = secondCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperationResults(counter, filter, qcMappingOperationResultToStart);
        }

        /// <summary>
        /// Unfiltered form, always using ObjectsUnmappedInThisRun with a null filter.
        /// </summary>
        public IEnumerable<QcMappingOperationResult> GetObjectsUnmappedInThisRun(QcMappingOperationResult qcMappingOperationResultToStart = null)
        {
            return GetCounterResultsAsMappingOperationResults(this.runSummary.MappingRunCounters.ObjectsUnmappedInThisRun, null, qcMappingOperationResultToStart);
        }

        /// <summary>
        /// Chooses between ObjectsUnmappedInThisRun and ObjectsUnmappedInThisRun1 by the filter's
        /// connection id, as the other filtered queries do.
        /// </summary>
        public IEnumerable<QcMappingOperationResult> GetObjectsUnmappedInThisRun(QcMappedObjectsPairFilter filter,
            QcMappingOperationResult qcMappingOperationResultToStart = null)
        {
            QcCounter counter = this.runSummary.MappingRunCounters.ObjectsUnmappedInThisRun;

            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                Guid connectionIdFromFilter = filter.ConnectionId;
                Internal.ObjectsCounterDescriptor counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

                if ((counterDescriptor != null) && (counterDescriptor.ConnectionId != connectionIdFromFilter))
                {
                    // filter specifies another set of operation results
                    // so we must look it

                    QcCounter secondCounter = this.runSummary.MappingRunCounters.ObjectsUnmappedInThisRun1;
                    Internal.ObjectsCounterDescriptor secondCounterDescriptor = (secondCounter != null && secondCounter.InternalCounter != null) ? secondCounter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor : null;

                    if ((secondCounterDescriptor != null) && (secondCounterDescriptor.ConnectionId == connectionIdFromFilter))
                    {
                        counter = secondCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperationResults(counter, filter, qcMappingOperationResultToStart);
        }

        /// <summary>
        /// Not counter based: the run id, entry, connection and filter go straight to the history
        /// manager. Only systemEntry is required; connectionId and filter are not checked here.
        /// </summary>
        public IEnumerable<SystemEntry> GetDuplicates(Guid connectionId, SystemEntry systemEntry, QcEntryFilter filter)
        {
            if (systemEntry == null)
            {
                throw new ArgumentNullException("systemEntry");
            }

            return this.syncHistory.GetDuplicateAnchorEntries(this.runSummary.RunId, systemEntry, connectionId, filter);
        }

        /// <summary>
        /// Looks up objects related to one entry within this run; only entry is checked for null.
        /// </summary>
        public IEnumerable<SystemEntry> GetRelatedObjects(Guid connectionId, SystemEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            return this.syncHistory.GetRealedObjects(this.runSummary.RunId, connectionId, entry);
        }

        /// <summary>
        /// Shared tail of the per-connection queries. A null counter, or one without an
        /// InternalCounter, returns EmptyArray&lt;SystemEntry&gt;.Instance without touching the
        /// history manager.
        /// </summary>
        private IEnumerable<SystemEntry> GetCounterResultsAsSystemEntry(QcCounter counter, QcEntryFilter filter)
        {
            if ((counter == null) || (counter.InternalCounter == null))
            {
                return EmptyArray<SystemEntry>.Instance;
            }

            // The as-cast passes a descriptor of any other type on as null, rather than throwing.
            var counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

            return this.syncHistory.GetCounterResultsAsSystemEntry(this.runSummary.RunId, counterDescriptor, filter);
        }

        /// <summary>
        /// Same guard and descriptor cast as GetCounterResultsAsSystemEntry, for the mapped-pair
        /// queries.
        /// </summary>
        private IEnumerable<QcMappedObjectsPair> GetCounterResultsAsMappingOperations(QcCounter counter, QcMappedObjectsPairFilter filter)
        {
            if ((counter == null) || (counter.InternalCounter == null))
            {
                return EmptyArray<QcMappedObjectsPair>.Instance;
            }

            var counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

            return this.syncHistory.GetCounterResultsAsMappingOperations(this.runSummary.RunId, counterDescriptor, filter);
        }

        /// <summary>
        /// Same guard and descriptor cast, for the operation-result queries.
        /// </summary>
        private IEnumerable<QcMappingOperationResult> GetCounterResultsAsMappingOperationResults(QcCounter counter,
            QcMappedObjectsPairFilter filter, QcMappingOperationResult qcMappingOperationResultToStart)
        {
            if ((counter == null) || (counter.InternalCounter == null))
            {
                return EmptyArray<QcMappingOperationResult>.Instance;
            }

            var counterDescriptor = counter.InternalCounter.Descriptor as Internal.ObjectsCounterDescriptor;

            // The start result is forwarded unchanged; this class never inspects it.
            return this.syncHistory.GetCounterResultsAsMappingOperationResults(this.runSummary.RunId, counterDescriptor, filter,
                qcMappingOperationResultToStart);
        }
    }
}
