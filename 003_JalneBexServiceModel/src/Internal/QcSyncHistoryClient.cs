using System;
using System.Collections.Generic;
using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// WCF client proxy for the sync history service. Every call forwards to the channel unchanged,
	/// so faults and timeouts reach the caller, with the one exception of DisposeChannel.
	/// </summary>
	public class QcSyncHistoryClient : ClientBase<IQcSyncHistory>, IQcSyncHistory
	{
		public QcSyncHistoryClient()
		{
		}

#if NETFRAMEWORK
		public QcSyncHistoryClient(string endpointConfigurationName)
			: base(endpointConfigurationName)
		{
		}

		public QcSyncHistoryClient(string endpointConfigurationName, string remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
		}

		public QcSyncHistoryClient(string endpointConfigurationName, EndpointAddress remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
		}
#endif

		public QcSyncHistoryClient(Binding binding, EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
		}

		public IWorkflowSyncHistoryRun GetWorkflowRun(long workflowRunId)
		{
			return Channel.GetWorkflowRun(workflowRunId);
		}

		public IMappingSyncHistoryRun GetMappingRun(long mappingRunId)
		{
			return Channel.GetMappingRun(mappingRunId);
		}

		public IList<IWorkflowStepSyncHistoryRun> GetWorkflowStepRuns(long workflowRunId)
		{
			return Channel.GetWorkflowStepRuns(workflowRunId);
		}

		public Workflow GetWorkflowRunConfiguration(long runId)
		{
			return Channel.GetWorkflowRunConfiguration(runId);
		}

		public IWorkflowStepRunConfiguration GetWorkflowStepRunConfiguration(long workflowRunId, long stepRunId)
		{
			return Channel.GetWorkflowStepRunConfiguration(workflowRunId, stepRunId);
		}

		public IMappingRunConfiguration GetMappingRunConfiguration(long runId)
		{
			return Channel.GetMappingRunConfiguration(runId);
		}

		public IEnumerable<string> GetLoadedReferenceAttributes(long workflowRunId, long stepRunId, Guid connectionId, SystemEntry entry)
		{
			return Channel.GetLoadedReferenceAttributes(workflowRunId, stepRunId, connectionId, entry);
		}

		public IEnumerable<string> GetLoadedReferenceAttributes(long mappingRunId, Guid connectionId, SystemEntry entry)
		{
			return Channel.GetLoadedReferenceAttributes(mappingRunId, connectionId, entry);
		}

		public SystemEntry GetLoadedParent(long workflowRunId, long stepRunId, Guid connectionId, SystemEntry entry)
		{
			return Channel.GetLoadedParent(workflowRunId, stepRunId, connectionId, entry);
		}

		public SystemEntry GetLoadedParent(long mappingRunId, Guid connectionId, SystemEntry entry)
		{
			return Channel.GetLoadedParent(mappingRunId, connectionId, entry);
		}

		/// <summary>
		/// The Create*Channel methods open a result cursor on the server and return its cookie. The
		/// caller pages through it with the matching Get* method and releases it with
		/// DisposeChannel.
		/// </summary>
		public Guid CreateFinishedWorkflowRunsChannel()
		{
			return Channel.CreateFinishedWorkflowRunsChannel();
		}

		public Guid CreateFinishedWorkflowRunsChannelByFilter(WorkflowSyncHistoryQueryFilter filters)
		{
			return Channel.CreateFinishedWorkflowRunsChannelByFilter(filters);
		}

		public Guid CreateFinishedMappingRunsChannel()
		{
			return Channel.CreateFinishedMappingRunsChannel();
		}

		public Guid CreateFinishedMappingRunsChannelByFilter(MappingSyncHistoryQueryFilter filters)
		{
			return Channel.CreateFinishedMappingRunsChannelByFilter(filters);
		}

		/// <summary>
		/// The timeFrom, timeUpto and result-to-start arguments narrow the window and let paging
		/// resume after a result already seen. The shorter overloads leave these out.
		/// </summary>
		public Guid CreateCounterResultsChannel(long workflowRunId, long workflowStepRunId, ObjectsCounterDescriptor counterDescriptor, PropertyFilter[] filter, DateTime? timeFrom, DateTime? timeUpto, IMappingOperationResult mappingOperationResultToStart)
		{
			return Channel.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, filter, timeFrom, timeUpto, mappingOperationResultToStart);
		}

		public Guid CreateCounterResultsChannel(long workflowRunId, long workflowStepRunId, ObjectsCounterDescriptor counterDescriptor, PropertyFilter[] filter)
		{
			return Channel.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, filter);
		}

		public Guid CreateCounterResultsChannel(long workflowRunId, long workflowStepRunId, OperationsCounterDescriptor counterDescriptor, OperationPropertyFilter[] filter, DateTime? timeFrom, DateTime? timeUpto, IOperationResult operationResultToStart)
		{
			return Channel.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, filter, timeFrom, timeUpto, operationResultToStart);
		}

		public Guid CreateCounterResultsChannel(long workflowRunId, long workflowStepRunId, OperationsCounterDescriptor counterDescriptor, OperationPropertyFilter[] filter)
		{
			return Channel.CreateCounterResultsChannel(workflowRunId, workflowStepRunId, counterDescriptor, filter);
		}

		public Guid CreateCounterResultsChannel(long mappingRunId, ObjectsCounterDescriptor counterDescriptor, PropertyFilter[] filter)
		{
			return Channel.CreateCounterResultsChannel(mappingRunId, counterDescriptor, filter);
		}

		public Guid CreateCounterResultsChannel(long mappingRunId, ObjectsCounterDescriptor counterDescriptor, PropertyFilter[] filter, IMappingOperationResult operationResultToStart)
		{
			return Channel.CreateCounterResultsChannel(mappingRunId, counterDescriptor, filter, operationResultToStart);
		}

		public Guid CreateReferenceOperationValuesChannel(IOperation rootOperation, string attributeName, PropertyFilter[] filters)
		{
			return Channel.CreateReferenceOperationValuesChannel(rootOperation, attributeName, filters);
		}

		public Guid CreateBackSyncReferenceOperationValuesChannel(IOperation rootOperation, string attributeName, PropertyFilter[] filters)
		{
			return Channel.CreateBackSyncReferenceOperationValuesChannel(rootOperation, attributeName, filters);
		}

		public Guid CreateReferenceAttributeValuesChannel(long workflowRunId, long stepRunId, Guid connectionId, SystemEntry entry, string refAttrName, PropertyFilter[] filter)
		{
			return Channel.CreateReferenceAttributeValuesChannel(workflowRunId, stepRunId, connectionId, entry, refAttrName, filter);
		}

		public Guid CreateSourceNotMappedReferenceAttributeValuesChannel(long workflowRunId, long stepRunId, SystemEntry entry, string refAttrName, PropertyFilter[] filter)
		{
			return Channel.CreateSourceNotMappedReferenceAttributeValuesChannel(workflowRunId, stepRunId, entry, refAttrName, filter);
		}

		public Guid CreateReferenceAttributeValuesChannel(long mappingRunId, Guid connectionId, SystemEntry entry, string refAttrName, PropertyFilter[] filter)
		{
			return Channel.CreateReferenceAttributeValuesChannel(mappingRunId, connectionId, entry, refAttrName, filter);
		}

		/// <summary>
		/// The cookie names the parent channel that this nested channel reads from.
		/// </summary>
		public Guid CreateNestedOperationValuesChannel(IOperation rootOperation, string cookie, OperationPropertyFilter[] filters)
		{
			return Channel.CreateNestedOperationValuesChannel(rootOperation, cookie, filters);
		}

		public Guid CreateOperationResultsChannel(OperationResultsQueryFilter queryFilter)
		{
			return Channel.CreateOperationResultsChannel(queryFilter);
		}

		public Guid CreateDuplicateAnchorSourceValuesChannel(long workflowRunId, long workflowStepRunId, SystemEntry sourceEntry, Guid connectionId, PropertyFilter[] propertyFilters)
		{
			return Channel.CreateDuplicateAnchorSourceValuesChannel(workflowRunId, workflowStepRunId, sourceEntry, connectionId, propertyFilters);
		}

		public Guid CreateDuplicateAnchorSourceValuesChannel(long mappingRunId, SystemEntry sourceEntry, Guid connectionId, PropertyFilter[] propertyFilters)
		{
			return Channel.CreateDuplicateAnchorSourceValuesChannel(mappingRunId, sourceEntry, connectionId, propertyFilters);
		}

		public InfoObjectType GetInfoMessageType(long workflowRunId, long workflowStepRunId, SystemEntry sourceEntry, Guid connectionId)
		{
			return Channel.GetInfoMessageType(workflowRunId, workflowStepRunId, sourceEntry, connectionId);
		}

		public InfoObjectType GetInfoMessageType(long mappingRunId, SystemEntry sourceEntry, Guid connectionId)
		{
			return Channel.GetInfoMessageType(mappingRunId, sourceEntry, connectionId);
		}

		public Guid CreateOperationResultsChannel(string serviceName, Guid? sourceConnectionId, Guid? targetConnectionId, string sourceObjectType, string targetObjectType, DateTime? timeFrom, DateTime? timeUpto, OperationPropertyFilter[] filters)
		{
			return Channel.CreateOperationResultsChannel(serviceName, sourceConnectionId, targetConnectionId, sourceObjectType, targetObjectType, timeFrom, timeUpto, filters);
		}

		public Guid CreateRelatedObjectsChannel(long mappingRunId, Guid connectionId, SystemEntry entry)
		{
			return Channel.CreateRelatedObjectsChannel(mappingRunId, connectionId, entry);
		}

		public Guid CreateRelatedObjectsChannel(long workflowRunId, long workflowStepRunId, Guid connectionId, SystemEntry entry)
		{
			return Channel.CreateRelatedObjectsChannel(workflowRunId, workflowStepRunId, connectionId, entry);
		}

		/// <summary>
		/// Any failure returns false rather than throwing, including a faulted proxy or an unknown
		/// cookie. This lets cleanup in finally blocks or during shutdown run without masking the
		/// original exception.
		/// </summary>
		public bool DisposeChannel(Guid cookie)
		{
			try
			{
				return Channel.DisposeChannel(cookie);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// This sets a server-side cap on how many results later channels return. It is kept per
		/// session, so it only holds while the same proxy instance is used.
		/// </summary>
		public void SetResultsLimit(int topNumber)
		{
			Channel.SetResultsLimit(topNumber);
		}

		/// <summary>
		/// Each call returns at most pageSize items from the cursor named by cookie. Keep calling
		/// until a page comes back with fewer items or none, then dispose the cookie.
		/// </summary>
		public IList<IWorkflowSyncHistoryRun> GetWorkflowRuns(Guid cookie, int pageSize)
		{
			return Channel.GetWorkflowRuns(cookie, pageSize);
		}

		public IList<IMappingSyncHistoryRun> GetMappingRuns(Guid cookie, int pageSize)
		{
			return Channel.GetMappingRuns(cookie, pageSize);
		}

		public IList<SystemEntry> GetSystemEntries(Guid cookie, int pageSize)
		{
			return Channel.GetSystemEntries(cookie, pageSize);
		}

		public IList<IOperation> GetOperations(Guid cookie, int pageSize)
		{
			return Channel.GetOperations(cookie, pageSize);
		}

		public IList<IMappingOperation> GetMappingOperations(Guid cookie, int pageSize)
		{
			return Channel.GetMappingOperations(cookie, pageSize);
		}

		public IList<IOperationResult> GetOperationResults(Guid cookie, int pageSize)
		{
			return Channel.GetOperationResults(cookie, pageSize);
		}

		public IList<IMappingOperationResult> GetMappingOperationResults(Guid cookie, int pageSize)
		{
			return Channel.GetMappingOperationResults(cookie, pageSize);
		}

		public IList<IRefAttributeOperationValue> GetReferenceOperationValues(Guid cookie, int pageSize)
		{
			return Channel.GetReferenceOperationValues(cookie, pageSize);
		}

		public IList<IOperationResult> GetNestedOperationValues(Guid cookie, int pageSize)
		{
			return Channel.GetNestedOperationValues(cookie, pageSize);
		}

		public ClearSyncHistorySettings GetManualClearSyncHistorySettings()
		{
			return Channel.GetManualClearSyncHistorySettings();
		}

		/// <summary>
		/// When startClear is true, the settings are saved and a clear is also started in the same
		/// call.
		/// </summary>
		public void SaveManualClearSyncHistorySettings(ClearSyncHistorySettings settings, bool startClear)
		{
			Channel.SaveManualClearSyncHistorySettings(settings, startClear);
		}
	}
}
