/*
 * Reads sync-history data from a remote service and hands it back as Qc summaries, operations and
 * system entries. Each method that reaches the service builds its own client from the stored
 * connection parameters and disposes it when done. List queries turn the caller's filter into
 * property-filter arrays, ask the service for a channel, and pull pages of ten until a page comes
 * back short, disposing the channel in a finally block. Results are converted one by one and
 * yielded lazily, so the client and channel stay open only while the caller is enumerating.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using IMappingSyncHistoryRun=JalneBex.ServiceModel.Internal.IMappingSyncHistoryRun;
using PropertyFilter=JalneBex.ServiceModel.Internal.PropertyFilter;
using OperationsCounterDescriptor = JalneBex.ServiceModel.Internal.OperationsCounterDescriptor;
using OperationPropertyFilter = JalneBex.ServiceModel.Internal.OperationPropertyFilter;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Holds no client between calls, so calls do not share connection state; only the connection
    /// parameters persist for the instance's lifetime.
    /// </summary>
    public class QcSyncHistoryManager : IQcSyncHistoryManager
    {
        /// <summary>
        /// Item count asked for in every paged request, and also the test for the last page: a page
        /// with fewer items than this ends the loop in GetSyncHistoryObjects.
        /// </summary>
        private const int pageSize = 10;
        /// <summary>
        /// Set once by the constructor and read by CreateQcSyncHistoryClient each time a new client
        /// is built.
        /// </summary>
        private readonly QcServiceConnectionParameters connectionParameters;

        internal QcSyncHistoryManager(QcServiceConnectionParameters parameters)
        {
            this.connectionParameters = parameters;
        }

        public QcWorkflowRunSummary GetWorkflowRunSummary(long workflowRunId)
        {
            // The client lives only for this call; the summary is converted before the using block
            // disposes it, so the returned object does not depend on an open client.
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var qcWorkflowRunSummary = syncHistoryClient.GetWorkflowRun(workflowRunId);
                var qcSummary = Converters.ConverterForSyncHistoryObjects.Convert(qcWorkflowRunSummary);
                return qcSummary;
            }
        }

        public QcMappingRunSummary GetMappingRunSummary(long mappingRunId)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var qcMappingRunSummary = syncHistoryClient.GetMappingRun(mappingRunId);
                var qcSummary = Converters.ConverterForSyncHistoryObjects.Convert(qcMappingRunSummary);
                return qcSummary;
            }
        }

        /// <summary>
        /// An iterator method: filter conversion, client creation and channel creation all wait
        /// until the first MoveNext. The client stays open until enumeration ends or the enumerator
        /// is disposed.
        /// </summary>
        public IEnumerable<QcMappingRunSummary> GetMappingRunSummaries(QcMappingSyncHistoryQueryFilter qcFilter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var filters = Converters.ConverterForSyncHistoryFilters.Convert(qcFilter);
                // The channel holds the server-side result set of finished mapping runs matching
                // the converted filters; GetMappingRuns then reads it page by page through the
                // shared paging helper.
                var mappingRuns = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateFinishedMappingRunsChannelByFilter(filters),
                    (sh, channelId, pageSize) => sh.GetMappingRuns(channelId, pageSize));
                // The inner paged enumerator is disposed when this foreach ends, so the channel is
                // disposed before the using block disposes the client.
                foreach (var mappingRun in mappingRuns)
                {
                    var qcMappingRunSummary = Converters.ConverterForSyncHistoryObjects.Convert(mappingRun);
                    yield return qcMappingRunSummary;
                }
            }
        }

        /// <summary>
        /// Follows the same lazy, channel-paged pattern as GetMappingRunSummaries, but reads
        /// finished workflow runs.
        /// </summary>
        public IEnumerable<QcWorkflowRunSummary> GetWorkflowRunSummaries(QcWorkflowSyncHistoryQueryFilter qcFilter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var filters = Converters.ConverterForSyncHistoryFilters.Convert(qcFilter);
                var workflowRuns = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateFinishedWorkflowRunsChannelByFilter(filters),
                    (sh, channelId, pageSize) => sh.GetWorkflowRuns(channelId, pageSize));
                foreach (var workflowRun in workflowRuns)
                {
                    var qcWorkflowRunSummary = Converters.ConverterForSyncHistoryObjects.Convert(workflowRun);
                    yield return qcWorkflowRunSummary;
                }
            }
        }

        public IEnumerable<QcWorkflowStepRunSummary> GetWorkflowStepRunSummaries(long workflowRunId)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                // Step runs come back from a single service call with no channel or paging; they
                // are converted as the caller enumerates.
                var stepRuns = syncHistoryClient.GetWorkflowStepRuns(workflowRunId);
                foreach (var stepRun in stepRuns)
                {
                    var qcStepRunSummary = Converters.ConverterForSyncHistoryObjects.Convert(stepRun);
                    yield return qcStepRunSummary;
                }
            }
        }

        /// <summary>
        /// Not an iterator, so runSummary.RunId is read at call time and a null runSummary throws
        /// NullReferenceException right away; the service work itself stays deferred.
        /// </summary>
        public IEnumerable<QcWorkflowStepRunSummary> GetWorkflowStepRunSummaries(QcWorkflowRunSummary runSummary)
        {
            return this.GetWorkflowStepRunSummaries(runSummary.RunId);
        }

        /// <summary>
        /// Makes no service call here; the provider keeps this manager and the summary so it can
        /// query details later.
        /// </summary>
        public QcWorkflowStepRunDetailsProvider GetWorkflowStepRunDetails(QcWorkflowStepRunSummary runSummary)
        {
            return new QcWorkflowStepRunDetailsProvider(this, runSummary);
        }

        /// <summary>
        /// Like GetWorkflowStepRunDetails, this only builds a provider around this manager and the
        /// mapping run summary.
        /// </summary>
        public QcMappingRunDetailsProvider GetMappingRunDetails(QcMappingRunSummary runSummary)
        {
            return new QcMappingRunDetailsProvider(this, runSummary);
        }

        /// <summary>
        /// Passes the filter through unchanged; the internal overload accepts null and then leaves
        /// every query value null.
        /// </summary>
        public IEnumerable<QcOperationResult> GetOperationResults(QcOperationResultsFilter qcOperationResultsFilter)
        {
            return this.GetCounterResultsAsOperationResults(qcOperationResultsFilter);
        }

        /// <summary>
        /// Because this is an iterator, these argument checks run on the first MoveNext, not when
        /// the method is called.
        /// </summary>
        public IEnumerable<QcReferenceAttributeOperation> GetOperationsForTgtReferenceAttributeValues(QcOperation rootOperation, string attributeName, QcEntryFilter filter)
        {
            if (rootOperation == null)
            {
                throw new ArgumentNullException("rootOperation");
            }
            if (String.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentNullException("attributeName");
            }
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                // A null filter gives an empty property-filter array rather than null.
                var propFilters = this.GetPropertyFilters(filter);
                var refAttributeOperationValues = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateReferenceOperationValuesChannel(rootOperation.InternalOperation, attributeName, propFilters),
                    (sh, channelId, pageSize) => sh.GetReferenceOperationValues(channelId, pageSize));
                foreach (var rscTgtValue in refAttributeOperationValues)
                {
                    // Each raw reference value from the channel is wrapped in its own
                    // QcReferenceAttributeOperation as it is read.
                    var rscTgtReferenceAttributeOperation = new QcReferenceAttributeOperation(rscTgtValue);
                    yield return rscTgtReferenceAttributeOperation;
                }
            }
        }

        /// <summary>
        /// Pages counter results for one workflow step run and yields the SystemEntry objects as
        /// the service returns them, with no conversion.
        /// </summary>
        internal IEnumerable<SystemEntry> GetCounterResultsAsSystemEntry(long workflowRunId, long workflowStepRunId, ObjectsCounterDescriptor counterDescriptor, QcEntryFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var pFilters = this.GetPropertyFilters(filter);
                var entries = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, pFilters),
                    (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize));

                foreach (var entry in entries)
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// Mapping-run counterpart of the workflow-step overload: one mapping run id takes the
        /// place of the workflow and step run ids.
        /// </summary>
        internal IEnumerable<SystemEntry> GetCounterResultsAsSystemEntry(long mappingRunId, ObjectsCounterDescriptor counterDescriptor, QcEntryFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var pFilters = this.GetPropertyFilters(filter);
                var entries = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(mappingRunId, counterDescriptor, pFilters),
                    (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize));

                foreach (var entry in entries)
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// Reads the same counter-results channel as the SystemEntry overload, but pages it as
        /// mapping operations and builds a QcMappedObjectsPair from each.
        /// </summary>
        internal IEnumerable<QcMappedObjectsPair> GetCounterResultsAsMappingOperations(long workflowRunId, long workflowStepRunId, ObjectsCounterDescriptor counterDescriptor, QcMappedObjectsPairFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                // Only the filter's ObjectFilter is used; the pair filter is reduced to plain
                // property filters.
                var pFilters = this.GetPropertyFilters(filter);
                var operations = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, pFilters),
                    (sh, channelId, pageSize) => sh.GetMappingOperations(channelId, pageSize));

                foreach (var operation in operations)
                {
                    var qcOperation = QcOperationFactory.CreateMappedObjectsPair(operation);
                    yield return qcOperation;
                }
            }
        }

        internal IEnumerable<QcMappedObjectsPair> GetCounterResultsAsMappingOperations(long mappingRunId, ObjectsCounterDescriptor counterDescriptor, QcMappedObjectsPairFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var pFilters = this.GetPropertyFilters(filter);
                var operations = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(mappingRunId, counterDescriptor, pFilters),
                    (sh, channelId, pageSize) => sh.GetMappingOperations(channelId, pageSize));

                foreach (var operation in operations)
                {
                    var qcOperation = QcOperationFactory.CreateMappedObjectsPair(operation);
                    yield return qcOperation;
                }
            }
        }

        /// <summary>
        /// qcMappingOperationResultToStart, when given, is passed to channel creation so the
        /// results are read relative to that operation result.
        /// </summary>
        internal IEnumerable<QcMappingOperationResult> GetCounterResultsAsMappingOperationResults(long workflowRunId, long workflowStepRunId, ObjectsCounterDescriptor counterDescriptor, QcMappedObjectsPairFilter filter, QcMappingOperationResult qcMappingOperationResultToStart)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var pFilters = this.GetPropertyFilters(filter);
                // A null start result sends null to the service instead of dereferencing it.
                var internalOperationResult = qcMappingOperationResultToStart != null
                    ? qcMappingOperationResultToStart.InternalOperationResult
                    : null;
                // The two nulls fill positional parameters of this CreateCounterResultsChannel
                // overload so the start result lands in its slot.
                var operationResults = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, pFilters,
                        null, null, internalOperationResult),
                    (sh, channelId, pageSize) => sh.GetMappingOperationResults(channelId, pageSize));

                foreach (var operationResult in operationResults)
                {
                    var qcOperation = QcOperationFactory.CreateMappingOperationResult(operationResult);
                    yield return qcOperation;
                }
            }
        }

        /// <summary>
        /// Mapping-run form of the start-point query; here the start result directly follows the
        /// property filters in the channel call.
        /// </summary>
        internal IEnumerable<QcMappingOperationResult> GetCounterResultsAsMappingOperationResults(long mappingRunId, ObjectsCounterDescriptor counterDescriptor, QcMappedObjectsPairFilter filter, QcMappingOperationResult qcMappingOperationResultToStart)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var pFilters = this.GetPropertyFilters(filter);
                var internalOperationResult = qcMappingOperationResultToStart != null
                    ? qcMappingOperationResultToStart.InternalOperationResult
                    : null;
                var operationResults = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(mappingRunId, counterDescriptor, pFilters,
                        internalOperationResult),
                    (sh, channelId, pageSize) => sh.GetMappingOperationResults(channelId, pageSize));

                foreach (var operationResult in operationResults)
                {
                    var qcOperation = QcOperationFactory.CreateMappingOperationResult(operationResult);
                    yield return qcOperation;
                }
            }
        }

        /// <summary>
        /// Uses operation property filters, which carry side flags, instead of plain property
        /// filters, and builds a QcOperation from each item.
        /// </summary>
        internal IEnumerable<QcOperation> GetCounterResultsAsOperations(long workflowRunId, long workflowStepRunId, OperationsCounterDescriptor counterDescriptor, QcOperationsFilter qcOperationsFilter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var opFilters = this.GetOperationPropertyFilters(qcOperationsFilter);
                var operations = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, opFilters),
                    (sh, channelId, pageSize) => sh.GetOperations(channelId, pageSize));

                foreach (var operation in operations)
                {
                    var qcOperation = QcOperationFactory.CreateOperation(operation);
                    yield return qcOperation;
                }
            }
        }

        /// <summary>
        /// The start result is already an internal IOperationResult, so it goes to the service with
        /// no unwrapping.
        /// </summary>
        internal IEnumerable<QcOperationResult> GetCounterResultsAsOperationResults(long workflowRunId, long workflowStepRunId, OperationsCounterDescriptor counterDescriptor, QcOperationsFilter qcOperationsFilter, IOperationResult operationResultToStart)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var opFilters = this.GetOperationPropertyFilters(qcOperationsFilter);
                var operationResults = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor,
                        opFilters, null, null, operationResultToStart),
                    (sh, channelId, pageSize) => sh.GetOperationResults(channelId, pageSize));

                foreach (var operationResult in operationResults)
                {
                    var qcOperationResult = QcOperationFactory.CreateOperationResult(operationResult);
                    yield return qcOperationResult;
                }
            }
        }

        /// <summary>
        /// Reads operation results across runs, selected by service, connections, object types and
        /// a time window rather than by run ids.
        /// </summary>
        internal IEnumerable<QcOperationResult> GetCounterResultsAsOperationResults(QcOperationResultsFilter qcOperationResultsFilter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                // Locals start null so that a null filter sends null for every criterion; the
                // lambda below captures these locals.
                String serviceName = null;
                Guid? sourceConnectionId = null;
                Guid? targetConnectionId = null;
                String sourceObjectType = null;
                String targetObjectType = null;
                DateTime? timeFrom = null;
                DateTime? timeUpto = null;
                // Each criterion is copied from the filter as it stands, including any null
                // members.
                if (qcOperationResultsFilter != null)
                {
                    serviceName = qcOperationResultsFilter.ServiceName;
                    sourceConnectionId = qcOperationResultsFilter.SourceConnectionId;
                    targetConnectionId = qcOperationResultsFilter.TargetConnectionId;
                    sourceObjectType = qcOperationResultsFilter.SourceObjectType;
                    targetObjectType = qcOperationResultsFilter.TargetObjectType;
                    timeFrom = qcOperationResultsFilter.TimeFrom;
                    timeUpto = qcOperationResultsFilter.TimeUpto;
                }
                // Property filters come from the filter's QcOperationsFilter; a missing filter or
                // sub-filter gives an empty array.
                var opFilters = this.GetOperationPropertyFilters(qcOperationResultsFilter);
                var operationResults = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateOperationResultsChannel(serviceName, sourceConnectionId, targetConnectionId, sourceObjectType, targetObjectType, timeFrom, timeUpto, opFilters),
                    (sh, channelId, pageSize) => sh.GetOperationResults(channelId, pageSize));

                foreach (var operationResult in operationResults)
                {
                    var qcOperationResult = QcOperationFactory.CreateOperationResult(operationResult);
                    yield return qcOperationResult;
                }
            }
        }

        /// <summary>
        /// Pages the entries that the service reports as sharing the given entry's anchor value on
        /// the given connection within a workflow step run.
        /// </summary>
        internal IEnumerable<SystemEntry> GetDuplicateAnchorEntries(long workflowRunId, long workflowStepRunId, SystemEntry entry, Guid connectionId, QcEntryFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var propFilters = this.GetPropertyFilters(filter);
                var duplicateEntries = QcSyncHistoryManager.GetSyncHistoryObjects(
                        syncHistoryClient,
                        (sh) => sh.CreateDuplicateAnchorSourceValuesChannel(workflowRunId, workflowStepRunId, entry, connectionId, propFilters),
                        (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize)
                        );
                foreach (var systemEntry in duplicateEntries)
                {
                    yield return systemEntry;
                }
            }
        }

        /// <summary>
        /// Mapping-run counterpart of the duplicate-anchor query above.
        /// </summary>
        internal IEnumerable<SystemEntry> GetDuplicateAnchorEntries(long mappingRunId, SystemEntry entry, Guid connectionId, QcEntryFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var propFilters = this.GetPropertyFilters(filter);
                var duplicateEntries = QcSyncHistoryManager.GetSyncHistoryObjects(
                        syncHistoryClient,
                        (sh) => sh.CreateDuplicateAnchorSourceValuesChannel(mappingRunId, entry, connectionId, propFilters),
                        (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize)
                        );
                foreach (var systemEntry in duplicateEntries)
                {
                    yield return systemEntry;
                }
            }
        }

        /// <summary>
        /// Pages the entries related to sourceEntry on the given connection within a mapping run.
        /// </summary>
        internal IEnumerable<SystemEntry> GetRealedObjects(long mappingRunId, Guid connectionId, SystemEntry sourceEntry)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                // The cast gives the channel-creation lambda an explicit delegate type, as the
                // other calls get by inference.
                var relaitonedObjects = QcSyncHistoryManager.GetSyncHistoryObjects(
                        syncHistoryClient,
                        (Func<IQcSyncHistory, Guid>)(sh => sh.CreateRelatedObjectsChannel(mappingRunId, connectionId, sourceEntry)),
                        (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize)
                        );
                foreach (var systemEntry in relaitonedObjects)
                {
                    yield return systemEntry;
                }
            }
        }

        /// <summary>
        /// Workflow step run counterpart of the related-objects query above.
        /// </summary>
        internal IEnumerable<SystemEntry> GetRealedObjects(long workflowRunId, long workflowStepRunId, Guid connectionId, SystemEntry sourceEntry)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var relatedObjects = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (Func<IQcSyncHistory, Guid>)(sh => sh.CreateRelatedObjectsChannel(workflowRunId, workflowStepRunId, connectionId, sourceEntry)),
                    (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize)
                    );
                foreach (var systemEntry in relatedObjects)
                {
                    yield return systemEntry;
                }
            }
        }

        /// <summary>
        /// Not paged and not lazy: the names come back from one call and are copied into a new
        /// collection before the client is disposed.
        /// </summary>
        internal QcAttributeNameCollection GetLoadedReferenceAttributes(long workflowRunId, long workflowStepRunId, Guid connectionId, SystemEntry entry)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var attributeNames = new QcAttributeNameCollection();
                attributeNames.AddRange(syncHistoryClient.GetLoadedReferenceAttributes(workflowRunId, workflowStepRunId, connectionId, entry));

                return attributeNames;
            }
        }

        /// <summary>
        /// As in GetOperationsForTgtReferenceAttributeValues, these checks run only when
        /// enumeration starts; connectionId and filter are not checked.
        /// </summary>
        internal IEnumerable<SystemEntry> GetReferenceAttributeValues(long workflowRunId, long workflowStepRunId, Guid connectionId, SystemEntry entry, String attributeName, QcEntryFilter filter)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            if (String.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentNullException("attributeName");
            }
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var propFilters = this.GetPropertyFilters(filter);
                var refAttributeValues = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateReferenceAttributeValuesChannel(workflowRunId, workflowStepRunId, connectionId, entry, attributeName, propFilters),
                    (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize));
                foreach (var rscValue in refAttributeValues)
                {
                    yield return rscValue;
                }
            }
        }

        /// <summary>
        /// Same channel pattern as GetReferenceAttributeValues, but it takes no connection id and
        /// does no argument checks before the service call.
        /// </summary>
        internal IEnumerable<SystemEntry> GetSourceNotMappedReferenceAttributeValues(long workflowRunId, long workflowStepRunId, SystemEntry entry, String attributeName, QcEntryFilter filter)
        {
            using (var syncHistoryClient = this.CreateQcSyncHistoryClient())
            {
                var propFilters = this.GetPropertyFilters(filter);
                var srcValues = QcSyncHistoryManager.GetSyncHistoryObjects(
                    syncHistoryClient,
                    (sh) => sh.CreateSourceNotMappedReferenceAttributeValuesChannel(workflowRunId, workflowStepRunId, entry, attributeName, propFilters),
                    (sh, channelId, pageSize) => sh.GetSystemEntries(channelId, pageSize));
                foreach (var srcValue in srcValues)
                {
                    yield return srcValue;
                }
            }
        }

        /// <summary>
        /// Narrows a pair filter to its object filter; a null pair filter and a null object filter
        /// both end in the empty array.
        /// </summary>
        private PropertyFilter[] GetPropertyFilters(QcMappedObjectsPairFilter filter)
        {
            if (filter == null)
            {
                return EmptyArray<PropertyFilter>.Instance;
            }
            var propFilters = this.GetPropertyFilters(filter.ObjectFilter);
            return propFilters;
        }

        /// <summary>
        /// The single place where an entry filter becomes PropertyFilter[] for the service, with
        /// null mapped to empty.
        /// </summary>
        private PropertyFilter[] GetPropertyFilters(QcEntryFilter filter)
        {
            if (filter == null)
            {
                return EmptyArray<PropertyFilter>.Instance;
            }
            // ToolsForPropertyFilters builds the array from the entry filter.
            var propFilters = ToolsForPropertyFilters.GetPropertyFilters(filter);
            return propFilters;
        }

        /// <summary>
        /// Guards both the outer filter and its QcOperationsFilter, so either being null gives an
        /// empty array.
        /// </summary>
        private OperationPropertyFilter[] GetOperationPropertyFilters(QcOperationResultsFilter filter)
        {
            if (filter == null || filter.QcOperationsFilter == null)
            {
                return EmptyArray<OperationPropertyFilter>.Instance;
            }
            return this.GetOperationPropertyFilters(filter.QcOperationsFilter);
        }

        /// <summary>
        /// Builds one flat array in which each property filter is tagged with the operation sides
        /// it applies to; source-side filters come first, then destination-side.
        /// </summary>
        private OperationPropertyFilter[] GetOperationPropertyFilters(QcOperationsFilter filter)
        {
            if (filter == null)
            {
                return EmptyArray<OperationPropertyFilter>.Instance;
            }
            // Each braced block has its own scope so entryFilter and filteredSide can be declared
            // twice.
            var result = new List<OperationPropertyFilter>();
            {
                var entryFilter = filter.SrcFilter;
                // The source filter is applied to both the source object and the back-sync request
                // sides; dropping a flag would stop filtering on that side.
                var filteredSide = OperationSide.SourceObject | OperationSide.BackSyncRequest;
                FillOperationPropertyFilterList(entryFilter, filteredSide, result);
            }
            {
                var entryFilter = filter.DstFilter;
                // The destination filter covers the target object and request sides. For example,
                // a SrcFilter giving two property filters and a null DstFilter yields two entries,
                // both with the source flags.
                var filteredSide = OperationSide.TargetObject | OperationSide.Request;
                FillOperationPropertyFilterList(entryFilter, filteredSide, result);
            }
            var arrayResult = result.ToArray();
            return arrayResult;
        }

        /// <summary>
        /// Appends to the caller's list rather than returning a new one, so both sides end up in
        /// one list in call order.
        /// </summary>
        private static void FillOperationPropertyFilterList(QcEntryFilter entryFilter, OperationSide filteredSide, IList<OperationPropertyFilter> listToFill)
        {
            // A null entry filter adds nothing and returns before the list is checked, so a null
            // list is only an error when there is something to add.
            if (entryFilter == null)
            {
                return;
            }
            if (listToFill == null)
            {
                throw new ArgumentNullException("listToFill");
            }
            // Each PropertyFilter becomes one OperationPropertyFilter that carries the same side
            // flags.
            var propFilters = ToolsForPropertyFilters.GetPropertyFilters(entryFilter);
            foreach(var propFilter in propFilters)
            {
                var opFilter = new OperationPropertyFilter(propFilter, filteredSide);
                listToFill.Add(opFilter);
            }
        }

        /// <summary>
        /// Shared paging engine: it creates a channel, yields every item page by page and disposes
        /// the channel however enumeration ends. Callers supply only the channel-creation and
        /// page-reading calls.
        /// </summary>
        private static IEnumerable<TOut> GetSyncHistoryObjects<TOut>(IQcSyncHistory syncHistoryClient, Func<IQcSyncHistory, Guid> createChannelMethod, GetPageDelegate<TOut> methodToGetPage)
        {
            // The channel is created before the try block, so if creation throws there is no
            // channel id and disposal is not attempted.
            var channelId = createChannelMethod(syncHistoryClient);
            try
            {
                bool isNotEnd;
                do
                {
                    // Each request passes the same channel id with the fixed page size; the
                    // service tracks the read position in the channel.
                    var pageList = methodToGetPage(syncHistoryClient, channelId, pageSize);
                    foreach (var item in pageList)
                    {
                        yield return item;
                    }
                    // A full page means more may follow. With 23 results the pages are 10, 10 and
                    // 3 and the loop stops after the third request. With exactly 20, a third
                    // request returns 0 items and ends it.
                    isNotEnd = pageList.Count == pageSize;
                } while (isNotEnd);
            }
            finally
            {
                // An iterator's finally runs on normal completion, on an exception, and when the
                // enumerator is disposed early, such as by a break in foreach.
                syncHistoryClient.DisposeChannel(channelId);
            }
        }

        /// <summary>
        /// Builds a new provider, binding, endpoint address and client factory on every call, all
        /// from the stored connection parameters.
        /// </summary>
        private QcSyncHistoryClient CreateQcSyncHistoryClient()
        {
            QcServiceConnectionParameters parameters = this.connectionParameters;
            QcCommunicationProvider provider = new QcCommunicationProvider(parameters);
            QcCommunicationManager communicationManager = provider.GetCommunicationManager();

            Binding binding = communicationManager.CreateBinding();
            // The endpoint is built from two fixed string arguments that the communication manager
            // turns into an address.
            EndpointAddress deliveryAddress = communicationManager.CreateEndpointAddress("QcSyncHistory", "JalneBex.Server");
            QcServiceClientFactory clientFactory = provider.GetClientFactory();
            return clientFactory.CreateQcSyncHistoryClient(binding, deliveryAddress);
        }

        /// <summary>
        /// Signature of the page readers passed to GetSyncHistoryObjects; it must return an IList
        /// so that Count can decide whether another page follows.
        /// </summary>
        private delegate IList<TOut> GetPageDelegate<TOut>(IQcSyncHistory syncHistoryClient, Guid channelId, int pageSize);
    }
}
