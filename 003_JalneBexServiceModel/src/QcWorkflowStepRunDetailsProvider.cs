/*
 * Answers queries about the objects, mappings and operations recorded for one workflow step run by
 * forwarding each request to a sync-history manager. Most methods pass the run's workflow run id
 * and step run id from a stored run summary. Counter-based getters pick a counter from the summary
 * and hand it to a private helper. The helper returns an empty array when the counter is absent,
 * and otherwise sends the counter's descriptor to the history manager. Mapping getters that take a
 * filter may switch to an alternative counter whose descriptor's connection id matches the filter.
 * Source and target variants differ only in which of the summary's connection ids they pass.
 */
namespace JalneBex.ServiceModel
{
	using System;
	using System.Collections.Generic;
	using JalneBex.ServiceModel.Internal;
	using JalneBex.UnifiedConnectorModel;
	using JalneBex.UnifiedConnectorModel.Internal;

    /// <summary>
    /// Provides methods to get detailed information about a workflow step run.
    /// </summary>
    public class QcWorkflowStepRunDetailsProvider
    {
        /// <summary>
        /// Supplies the run ids, the source and target connection ids, and the counters that every
        /// counter-based getter reads; it is set once in the constructor and never replaced.
        /// </summary>
        private readonly QcWorkflowStepRunSummary _runSummary;
        /// <summary>
        /// Performs all actual lookups; this class only chooses arguments and guards against
        /// missing counters before delegating.
        /// </summary>
        private readonly QcSyncHistoryManager _syncHistory;

        /// <summary>
        /// Neither argument is checked for null here, so a null argument surfaces only when a
        /// getter first dereferences it.
        /// </summary>
        internal QcWorkflowStepRunDetailsProvider(QcSyncHistoryManager syncHistory, QcWorkflowStepRunSummary runSummary)
        {
            _syncHistory = syncHistory;
            _runSummary = runSummary;
        }

        /// <summary>
        /// The entry getters from here down to the ambiguity getters share one shape: read a named
        /// counter from the summary's counters and pass it with the optional filter to the helper.
        /// A missing counter yields an empty sequence rather than an exception.
        /// </summary>
        public IEnumerable<SystemEntry> GetSourceProcessedObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.SourceProcessedObjects, filter);
        }

        public IEnumerable<SystemEntry> GetObjectsFormedFromDuplicatesInSrc(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.SrcObjectsFormedFromDuplicates,
                filter);
        }

        public IEnumerable<SystemEntry> GetSourceOutOfScopeObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.SourceOutOfScopeObjects, filter);
        }

        public IEnumerable<SystemEntry> GetSourceInScopeObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.SourceInScopeObjects, filter);
        }

        public IEnumerable<SystemEntry> GetSourceNotMappedObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.SourceNotMappedObjects, filter);
        }

        public IEnumerable<SystemEntry> GetSourceAmbiguities(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.SourceAmbiguities, filter);
        }

        public IEnumerable<SystemEntry> GetTargetProcessedObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.TargetProcessedObjects, filter);
        }

        public IEnumerable<SystemEntry> GetObjectsFormedFromDuplicatesInTgt(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(
                _runSummary.WorkflowStepRunCounters.TgtObjectsFormedFromDuplicates, filter);
        }

        public IEnumerable<SystemEntry> GetTargetOutOfScopeObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.TargetOutOfScopeObjects, filter);
        }

        public IEnumerable<SystemEntry> GetTargetInScopeObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.TargetInScopeObjects, filter);
        }

        public IEnumerable<SystemEntry> GetTargetNotMappedObjects(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.TargetNotMappedObjects, filter);
        }

        public IEnumerable<SystemEntry> GetTargetAmbiguities(QcEntryFilter filter = null)
        {
            return GetCounterResultsAsSystemEntry(_runSummary.WorkflowStepRunCounters.TargetAmbiguities, filter);
        }

        /// <summary>
        /// Chooses between two mapped-objects counters by connection id before querying. Example:
        /// MappedObjects has connection A and MappedObjects1 has connection B; a filter for B uses
        /// MappedObjects1, a filter for A or no filter uses MappedObjects.
        /// </summary>
        public IEnumerable<QcMappedObjectsPair> GetMappedObjects(QcMappedObjectsPairFilter filter = null)
        {
            var counter = _runSummary.WorkflowStepRunCounters.MappedObjects;
            // The switch is considered only with a filter and a primary counter that has an
            // internal counter; otherwise the primary counter is used, and the helper turns a
            // missing one into an empty result.
            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                var filterConnectionId = filter.ConnectionId;
                var counterDescriptor = counter.InternalCounter.Descriptor as ObjectsCounterDescriptor;
                // If the primary descriptor is not an ObjectsCounterDescriptor, the cast gives
                // null and no switch happens, even though the connection id was never compared.
                if (counterDescriptor != null && counterDescriptor.ConnectionId != filterConnectionId)
                {
                    var alternativeCounter = _runSummary.WorkflowStepRunCounters.MappedObjects1;
                    var alternativeCounterDescriptor = alternativeCounter != null && alternativeCounter.InternalCounter != null
                        ? alternativeCounter.InternalCounter.Descriptor as ObjectsCounterDescriptor : null;
                    // The alternative is taken only on an exact connection-id match. With primary
                    // A, alternative B and a filter for C, the primary counter stays in use
                    // despite its different connection id.
                    if (alternativeCounterDescriptor != null && alternativeCounterDescriptor.ConnectionId == filterConnectionId)
                    {
                        counter = alternativeCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperations(counter, filter);
        }

        /// <summary>
        /// Uses the same connection-id selection as GetMappedObjects, applied to ObjectsToMap and
        /// ObjectsToMap1.
        /// </summary>
        public IEnumerable<QcMappedObjectsPair> GetObjectsToMap(QcMappedObjectsPairFilter filter = null)
        {
            var counter = _runSummary.WorkflowStepRunCounters.ObjectsToMap;
            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                var filterConnectionId = filter.ConnectionId;
                var counterDescriptor = counter.InternalCounter.Descriptor as ObjectsCounterDescriptor;
                if (counterDescriptor != null && counterDescriptor.ConnectionId != filterConnectionId)
                {
                    var alternativeCounter = _runSummary.WorkflowStepRunCounters.ObjectsToMap1;
                    var alternativeCounterDescriptor = alternativeCounter != null && alternativeCounter.InternalCounter != null
                        ? alternativeCounter.InternalCounter.Descriptor as ObjectsCounterDescriptor : null;
                    if (alternativeCounterDescriptor != null && alternativeCounterDescriptor.ConnectionId == filterConnectionId)
                    {
                        counter = alternativeCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperations(counter, filter);
        }

        /// <summary>
        /// Uses the same connection-id selection over ObjectsMappedInThisRun and
        /// ObjectsMappedInThisRun1, then passes the start marker through unchanged to the helper.
        /// </summary>
        public IEnumerable<QcMappingOperationResult> GetObjectsMappedInThisRun(QcMappedObjectsPairFilter filter,
            QcMappingOperationResult qcMappingOperationResultToStart = null)
        {
            var counter = _runSummary.WorkflowStepRunCounters.ObjectsMappedInThisRun;
            if (filter != null && counter != null && counter.InternalCounter != null)
            {
                var filterConnectionId = filter.ConnectionId;
                var counterDescriptor = counter.InternalCounter.Descriptor as ObjectsCounterDescriptor;
                if (counterDescriptor != null && counterDescriptor.ConnectionId != filterConnectionId)
                {
                    var alternativeCounter = _runSummary.WorkflowStepRunCounters.ObjectsMappedInThisRun1;
                    var alternativeCounterDescriptor = alternativeCounter != null && alternativeCounter.InternalCounter != null
                        ? alternativeCounter.InternalCounter.Descriptor as ObjectsCounterDescriptor : null;
                    if (alternativeCounterDescriptor != null && alternativeCounterDescriptor.ConnectionId == filterConnectionId)
                    {
                        counter = alternativeCounter;
                    }
                }
            }

            return GetCounterResultsAsMappingOperationResults(counter, filter, qcMappingOperationResultToStart);
        }

        /// <summary>
        /// The filterless overload never considers the alternative counter; it always queries
        /// ObjectsMappedInThisRun with a null filter. A call with no arguments binds here, because
        /// the other overload requires a filter.
        /// </summary>
        public IEnumerable<QcMappingOperationResult> GetObjectsMappedInThisRun(
            QcMappingOperationResult qcMappingOperationResultToStart = null)
        {
            var counter = _runSummary.WorkflowStepRunCounters.ObjectsMappedInThisRun;
            return GetCounterResultsAsMappingOperationResults(counter, null, qcMappingOperationResultToStart);
        }

        /// <summary>
        /// Operation counters are read through an OperationsCounterDescriptor rather than an
        /// ObjectsCounterDescriptor; see the operations helper below.
        /// </summary>
        public IEnumerable<QcOperation> GetOperationsToExecute(QcOperationsFilter filter = null)
        {
            return GetCounterResultsAsOperations(_runSummary.WorkflowStepRunCounters.OperationsToExecute, filter);
        }

        /// <summary>
        /// Unlike the mapping getters, operation getters never swap counters by connection id; the
        /// filter goes to the history manager as given.
        /// </summary>
        public IEnumerable<QcOperationResult> GetOperationsToExecuteErrors(QcOperationsFilter filter,
            QcOperationResult qcOperationResultToStart = null)
        {
            return GetCounterResultsAsOperationResults(_runSummary.WorkflowStepRunCounters.OperationsToExecuteErrors,
                filter, qcOperationResultToStart);
        }

        /// <summary>
        /// Passes a null filter. A call with no arguments or with only a start result binds to this
        /// overload, since the filtered one has no default for its filter.
        /// </summary>
        public IEnumerable<QcOperationResult> GetOperationsToExecuteErrors(
            QcOperationResult qcOperationResultToStart = null)
        {
            return GetCounterResultsAsOperationResults(_runSummary.WorkflowStepRunCounters.OperationsToExecuteErrors,
                null, qcOperationResultToStart);
        }

        /// <summary>
        /// Same shape as the error getters, reading the SuccessOperations counter.
        /// </summary>
        public IEnumerable<QcOperationResult> GetSuccessOperations(QcOperationsFilter filter,
            QcOperationResult qcOperationResultToStart = null)
        {
            return GetCounterResultsAsOperationResults(_runSummary.WorkflowStepRunCounters.SuccessOperations, filter,
                qcOperationResultToStart);
        }

        public IEnumerable<QcOperationResult> GetSuccessOperations(
            QcOperationResult qcOperationResultToStart = null)
        {
            return GetCounterResultsAsOperationResults(_runSummary.WorkflowStepRunCounters.SuccessOperations, null,
                qcOperationResultToStart);
        }

        /// <summary>
        /// Same shape again, reading the FailedOperations counter.
        /// </summary>
        public IEnumerable<QcOperationResult> GetFailedOperations(QcOperationsFilter filter,
            QcOperationResult qcOperationResultToStart = null)
        {
            return GetCounterResultsAsOperationResults(_runSummary.WorkflowStepRunCounters.FailedOperations, filter,
                qcOperationResultToStart);
        }

        public IEnumerable<QcOperationResult> GetFailedOperations(
            QcOperationResult qcOperationResultToStart = null)
        {
            return GetCounterResultsAsOperationResults(_runSummary.WorkflowStepRunCounters.FailedOperations, null,
                qcOperationResultToStart);
        }

        /// <summary>
        /// Gets the duplicates in source.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public IEnumerable<SystemEntry> GetDuplicatesInSrc(SystemEntry systemEntry, QcEntryFilter filter)
        {
            // The null check runs before any history lookup, so a null entry fails fast with the
            // parameter name instead of failing inside the manager.
            if (systemEntry == null)
                throw new ArgumentNullException("systemEntry");
            // The source side is selected solely by passing the summary's SourceConnectionId; the
            // target variant below is identical apart from that argument.
            return _syncHistory.GetDuplicateAnchorEntries(_runSummary.WorkflowRunId, _runSummary.StepRunId, systemEntry,
                _runSummary.SourceConnectionId, filter);
        }

        /// <summary>
        /// Gets the duplicates in target.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public IEnumerable<SystemEntry> GetDuplicatesInTgt(SystemEntry systemEntry, QcEntryFilter filter)
        {
            if (systemEntry == null)
                throw new ArgumentNullException("systemEntry");
            // Passes TargetConnectionId, which is the only difference from GetDuplicatesInSrc.
            return _syncHistory.GetDuplicateAnchorEntries(_runSummary.WorkflowRunId, _runSummary.StepRunId, systemEntry,
                _runSummary.TargetConnectionId, filter);
        }

        /// <summary>
        /// Gets the related objects.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        public IEnumerable<SystemEntry> GetRelatedObjects(Guid connectionId, SystemEntry entry)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");
            // The connection id comes from the caller rather than the summary, so the caller
            // decides which side's related objects are returned.
            return _syncHistory.GetRealedObjects(_runSummary.WorkflowRunId, _runSummary.StepRunId, connectionId, entry);
        }

        /// <summary>
        /// Gets the reference attributes are fetched from the source.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <returns>List of attribute names</returns>
        public QcAttributeNameCollection GetAvailableSrcReferenceAttributes(SystemEntry systemEntry)
        {
            // Unlike the duplicate getters, this method does not check systemEntry for null;
            // whatever is given goes straight to the history manager.
            return _syncHistory.GetLoadedReferenceAttributes(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                _runSummary.SourceConnectionId, systemEntry);
        }

        /// <summary>
        /// Gets the reference attributes are fetched from the target.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <returns>List of attribute names</returns>
        public QcAttributeNameCollection GetAvailableTgtReferenceAttributes(SystemEntry systemEntry)
        {
            // Mirrors the source variant, scoped by the summary's TargetConnectionId.
            return _syncHistory.GetLoadedReferenceAttributes(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                _runSummary.TargetConnectionId, systemEntry);
        }

        /// <summary>
        /// Gets reference attribute values fetches from the source.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="filter">The filter. </param>
        /// <returns></returns>
        public IEnumerable<SystemEntry> GetSrcReferenceAttributeValues(SystemEntry systemEntry, string attributeName,
            QcEntryFilter filter = null)
        {
            // The attribute name and optional filter pass through unchanged; the side is fixed by
            // SourceConnectionId.
            return _syncHistory.GetReferenceAttributeValues(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                _runSummary.SourceConnectionId, systemEntry, attributeName, filter);
        }

        /// <summary>
        /// Gets reference attribute values fetches from the target.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="filter">The filter. </param>
        /// <returns></returns>
        public IEnumerable<SystemEntry> GetTgtReferenceAttributeValues(SystemEntry systemEntry, string attributeName,
            QcEntryFilter filter = null)
        {
            // Same as the source variant but scoped by TargetConnectionId.
            return _syncHistory.GetReferenceAttributeValues(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                _runSummary.TargetConnectionId, systemEntry, attributeName, filter);
        }

        /// <summary>
        /// Gets the operations that are coressponding to the reference attribute values fetches from the target.
        /// </summary>
        /// <param name="rootOperation">The root operation.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public IEnumerable<QcReferenceAttributeOperation> GetOperationsForTgtReferenceAttributeValues(
            QcOperation rootOperation, string attributeName, QcEntryFilter filter = null)
        {
            // This is the one lookup that passes no ids from the run summary; its scope comes
            // entirely from the root operation the caller supplies.
            return _syncHistory.GetOperationsForTgtReferenceAttributeValues(rootOperation, attributeName, filter);
        }

        /// <summary>
        /// Gets the reference attribute values fetched from the source which are not mapped.
        /// </summary>
        /// <param name="systemEntry">The system entry.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public IEnumerable<SystemEntry> GetValuesOfNotMappedSrcReferenceAttribute(SystemEntry systemEntry,
            string attributeName, QcEntryFilter filter = null)
        {
            // No connection id is passed; the source side is implied by the history-manager method
            // being called.
            return _syncHistory.GetSourceNotMappedReferenceAttributeValues(_runSummary.WorkflowRunId,
                _runSummary.StepRunId, systemEntry, attributeName, filter);
        }

        /// <summary>
        /// Shared guard for all entry getters: a counter that is null or lacks an internal counter
        /// returns the shared empty array and never reaches the history manager.
        /// </summary>
        private IEnumerable<SystemEntry> GetCounterResultsAsSystemEntry(QcCounter counter, QcEntryFilter filter)
        {
            if (counter == null || counter.InternalCounter == null)
                return EmptyArray<SystemEntry>.Instance;
            // The as-cast yields null when the descriptor is of another type, and that null
            // descriptor is still passed to the manager.
            return _syncHistory.GetCounterResultsAsSystemEntry(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                counter.InternalCounter.Descriptor as ObjectsCounterDescriptor, filter);
        }

        private IEnumerable<QcMappedObjectsPair> GetCounterResultsAsMappingOperations(QcCounter counter, QcMappedObjectsPairFilter filter)
        {
            if (counter == null || counter.InternalCounter == null)
                return EmptyArray<QcMappedObjectsPair>.Instance;

            // Behaves like the entry helper, but returns mapped pairs and takes the pair filter
            // whose ConnectionId drove counter selection in the callers.
            return _syncHistory.GetCounterResultsAsMappingOperations(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                counter.InternalCounter.Descriptor as ObjectsCounterDescriptor, filter);
        }

        private IEnumerable<QcMappingOperationResult> GetCounterResultsAsMappingOperationResults(QcCounter counter,
            QcMappedObjectsPairFilter filter, QcMappingOperationResult qcMappingOperationResultToStart)
        {
            if (counter == null || counter.InternalCounter == null)
                return EmptyArray<QcMappingOperationResult>.Instance;

            // The mapping start marker is forwarded as the wrapper object itself, whereas the
            // operations helper below unwraps its marker first.
            return _syncHistory.GetCounterResultsAsMappingOperationResults(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                counter.InternalCounter.Descriptor as ObjectsCounterDescriptor, filter, qcMappingOperationResultToStart);
        }

        private IEnumerable<QcOperation> GetCounterResultsAsOperations(QcCounter counter,
            QcOperationsFilter qcOperationsFilter)
        {
            if (counter == null || counter.InternalCounter == null)
                return EmptyArray<QcOperation>.Instance;

            // Casts to OperationsCounterDescriptor, so an objects counter passed here would reach
            // the manager as a null descriptor.
            return _syncHistory.GetCounterResultsAsOperations(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                counter.InternalCounter.Descriptor as OperationsCounterDescriptor, qcOperationsFilter);
        }

        private IEnumerable<QcOperationResult> GetCounterResultsAsOperationResults(QcCounter counter,
            QcOperationsFilter qcOperationsFilter, QcOperationResult qcOperationResult)
        {
            if (counter == null || counter.InternalCounter == null)
                return EmptyArray<QcOperationResult>.Instance;

            // The public start marker wraps an internal result, and the manager takes the internal
            // form; with no marker, null is forwarded.
            IOperationResult operationResult = null;
            if (qcOperationResult != null)
                operationResult = qcOperationResult.InternalOperationResult;

            // The filter may be null from the filterless overloads; it is passed on as is
            // alongside the unwrapped start result.
            return _syncHistory.GetCounterResultsAsOperationResults(_runSummary.WorkflowRunId, _runSummary.StepRunId,
                counter.InternalCounter.Descriptor as OperationsCounterDescriptor, qcOperationsFilter, operationResult);
        }
    }
}
