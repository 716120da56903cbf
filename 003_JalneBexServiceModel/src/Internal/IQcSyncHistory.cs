using System.Collections.Generic;
using System.ServiceModel;
using System;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel.Internal
{
using JalneBex.UnifiedConnectorModel;

/// <summary>
/// Sync log service contract interface
/// </summary>
[ServiceKnownType(typeof(WorkflowStepRunConfigurationImpl))] //need for ISyncRunConfiguration and inherited object serialization/deserialization. Don't delete it.
[ServiceKnownType(typeof(WorkflowSyncHistoryRun))] //need for ISyncHistoryRun inherited object serialization/deserialization. Don't delete it.
[ServiceKnownType(typeof(TestModeOperation))] //need for response GetOperations() method
[ServiceKnownType(typeof(MappingRunConfigurationImpl))] //need for ISyncRunConfiguration and inherited object serialization/deserialization. Don't delete it.
[ServiceKnownType(typeof(WorkflowStepSyncHistoryRun))] //need for ISyncHistoryRun inherited object serialization/deserialization. Don't delete it.
[ServiceKnownType(typeof(MappingSyncHistoryRun))] //need for ISyncHistoryRun inherited object serialization/deserialization. Don't delete it.
[ServiceKnownType(typeof(RefAttributeOperationValue))] //need for GetReferenceOperationValues() method
[ServiceKnownType(typeof(TestModeMappingOperation))] //need for response GetOperations() method
[ServiceKnownType(typeof(SyncHistoryOperation))] //need for response GetOperations() method
[ServiceKnownType(typeof(SyncHistoryMappingOperation))] //need for response GetOperations() method
[ServiceKnownType(typeof(PasswordOperationHistoryEntry))] //need for response GetOperations() method
[ServiceContract(SessionMode = SessionMode.Required, Namespace = "JalneBex.ServiceModel.IQcSyncHistory")]
public interface IQcSyncHistory
{
    // get single sync log objects
    /// <summary>
    /// Get workflow run sync log object
    /// </summary>
    /// <param name="workflowRunId">Id of workflow run sync log object</param>
    /// <returns>Workflow run sync log object</returns>
[OperationContract]
IWorkflowSyncHistoryRun GetWorkflowRun(long workflowRunId);

    /// <summary>
    /// Get mapping run sync log object
    /// </summary>
    /// <param name="mappingRunId">Id of mapping run sync log object</param>
    /// <returns>Mapping run sync log object</returns>
    [OperationContract]
    IMappingSyncHistoryRun GetMappingRun(long mappingRunId);

    ///<summary>
    /// Get workflow step run sync log objects of parent workflow run
    ///</summary>
    ///<param name="workflowRunId">Id of parent workflow run</param>
    ///<returns>List of workflow step sync log objects ordered by step order</returns>
    [OperationContract]
    IList<IWorkflowStepSyncHistoryRun> GetWorkflowStepRuns(long workflowRunId);
    
    ///<summary>
    /// Get workflow configuration of workflow sync log object with input identifier
    ///</summary>
    ///<param name="runId">Id of workflow run sync log object</param>
    ///<returns>Workflow configuration which was used to perform this run</returns>
    [OperationContract]
    Workflow GetWorkflowRunConfiguration(long runId);

    /// <summary>
    /// Returns the configuration of one step inside a workflow run, so both identifiers are needed:
    /// the workflow run id picks the stored workflow and the step run id picks the step within it.
    /// Like the other overloads here, this is a contract operation, so renaming it or changing its
    /// parameter list changes the wire contract that existing clients bind to. Overloaded
    /// operations in this interface all carry distinct Name values because the service model
    /// requires every operation in a contract to have a unique name; a new overload of any method
    /// here needs its own Name or the host will fail to open.
    /// </summary>
    [OperationContract]
    IWorkflowStepRunConfiguration GetWorkflowStepRunConfiguration(long workflowRunId, long stepRunId);

    ///<summary>
    /// Get mapping configuration of mapping sync log object with input identifier
    ///</summary>
    ///<param name="runId">Id of mapping run sync log object</param>
    ///<returns>Mapping configuration which was used to perform this run</returns>
    [OperationContract]
    IMappingRunConfiguration GetMappingRunConfiguration(long runId);

    ///<summary>
    /// Get reference attributes of loaded ConnectorObject for WorkflowStepRun
    ///</summary>
    ///<param name="workflowRunId">Id of workflow run</param>
    ///<param name="connectionId">Connection Id</param>
    ///<param name="stepRunId">Workflow step run id</param>
    /// <param name="entry">Connector object</param>
    ///<returns>List of reference attributes</returns>
    [OperationContract(Name="GetLoadedRefAttrsForWorkflowStepRun")]
    IEnumerable<string> GetLoadedReferenceAttributes(long workflowRunId, long stepRunId, Guid connectionId, SystemEntry entry);

    ///<summary>
    /// Get reference attributes of loaded ConnectorObject for MappingRun
    ///</summary>
    ///<param name="mappingRunId">Id of mapping run</param>
    ///<param name="connectionId">Connection Id</param>
    /// <param name="entry">Connector object</param>
    ///<returns>List of reference attributes</returns>
    [OperationContract(Name="GetLoadedRefAttrsForMappingRun")]
    IEnumerable<string> GetLoadedReferenceAttributes(long mappingRunId, Guid connectionId, SystemEntry entry);

    ///<summary>
    /// Get parent ContainerEntry for ConnectorObject for WorkflowStepRun
    ///</summary> 
    ///<param name="workflowRunId">Id of workflow run</param>
    ///<param name="connectionId">Connection Id</param>
    ///<param name="stepRunId">Workflow step run id</param>
    ///<param name="entry">Connector object</param>
    ///<returns>Parent ContainerEntry object. Returns null if object is top in navigation path</returns>
    [OperationContract(Name = "GetLoadedParentForWorkflowStepRun")]
    SystemEntry GetLoadedParent(long workflowRunId, long stepRunId, Guid connectionId, SystemEntry entry);

    ///<summary>
    /// Get parent ContainerEntry for ConnectorObject for MappingRun
    ///</summary> 
    ///<param name="mappingRunId">Id of mapping run</param>
    ///<param name="connectionId">Connection Id</param>
    ///<param name="entry">Connector object</param>
    ///<returns>Parent ContainerEntry object. Returns null if object is top in navigation path</returns>
    [OperationContract(Name = "GetLoadedParentForMappingRun")]
    SystemEntry GetLoadedParent(long mappingRunId, Guid connectionId, SystemEntry entry);

    ///<summary>
    ///Open sync log channel for read all of Workflow logs objects
    ///</summary> 
    ///<returns>Channel identifier</returns>
    [OperationContract]
    Guid CreateFinishedWorkflowRunsChannel();

    ///<summary>
    ///Open sync log channel for read all of Workflow logs objects by filter
    ///</summary> 
    /// <param name="filters">Filters by workflow log objects are builded</param>
    ///<returns>Channel identifier</returns>
    [OperationContract]
    Guid CreateFinishedWorkflowRunsChannelByFilter(WorkflowSyncHistoryQueryFilter filters);

    ///<summary>
    ///Open sync log channel for read all of Mapping logs objects
    ///</summary> 
    ///<returns>Channel identifier</returns>
    [OperationContract]
    Guid CreateFinishedMappingRunsChannel();

    ///<summary>
    ///Open sync log channel for read all of Mapping logs objects by filter
    ///</summary> 
    ///<param name="filters">Filters by mapping log objects are builded</param>
    ///<returns>Channel identifier</returns>
    [OperationContract]
    Guid CreateFinishedMappingRunsChannelByFilter(MappingSyncHistoryQueryFilter filters);

    ///<summary>
    ///Create channel for opening perform operations results
    ///</summary>
    ///<param name="serviceName">
    ///The sync log object name. It can be Workflow or Mapping log object types name.
    ///</param>
    ///<param name="sourceConnectionId">
    ///Source Connection identifier. The left connection of linked connections pair.
    ///</param>
    ///<param name="targetConnectionId">
    ///Target Connection identifier. The right connection of linked connections pair.
    ///</param>
    ///<param name="sourceObjectType">
    ///Source connection object type name.
    ///</param>
    ///<param name="targetObjectType">
    ///Target connection object type name.
    ///</param>
    ///<param name="timeFrom">Minimun value of operation result end time. 
    ///Values what less this value won't be load. 
    ///Set <c>timeFrom</c> to null to define the lower edge in minimum.</param>
    ///<param name="timeUpto">Maximum value of operation result end time. 
    ///Values what greater this value won't be load.
    ///Set <c>timeUpto</c> to null to define the upper edge in maximum.</param>
    ///<param name="filters">
    ///Array of operation result filters. 
    ///It's available to build any composition for operation results filtering.
    ///</param>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract(Name = "CreateOperationResultsChannel1")]
    Guid CreateOperationResultsChannel(string serviceName, Guid? sourceConnectionId, Guid? targetConnectionId, string sourceObjectType, string targetObjectType, DateTime? timeFrom, DateTime? timeUpto, OperationPropertyFilter[] filters);

    #region GetCounterResults

    /// <summary>
    /// Open collector channel for gathered results of a workflow step.
    /// </summary>
    /// <param name="workflowRunId">Workflow run id.</param>
    /// <param name="workflowStepRunId">Workflow step run id.</param>
    /// <param name="counterDescriptor">Counter descriptor.</param>
    /// <param name="filter">Obejcts filter.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract(Name = "CreateWorkflowStepObjectsCounterResultsChannel")]
    Guid CreateCounterResultsChannel(long workflowRunId, long workflowStepRunId, ObjectsCounterDescriptor counterDescriptor, PropertyFilter[] filter);

    /// <summary>
    /// Open collector channel for gathered results of a workflow step.
    /// </summary>
    /// <param name="workflowRunId">Workflow run id.</param>
    /// <param name="workflowStepRunId">Workflow step run id.</param>
    /// <param name="counterDescriptor">Counter descriptor.</param>
    /// <param name="filter">Obejcts filter.</param>
    /// <param name="timeFrom">Minimum value of operation result end time. 
    ///Values what less than this value won't be load. 
    ///Set <c>timeFrom</c> to null to define the lower edge in minimum</param>
    /// <param name="timeUpto">Maximum value of operation result end time. 
    ///Values what greater than this value won't be load.
    ///Set <c>timeUpto</c> to null to define the upper edge in maximum.</param>
    /// <param name="mappingOperationResultToStart">Start objects from the given mapping operation result.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract(Name = "CreateWorkflowStepObjectsCounterResultsChannel1")]
    Guid CreateCounterResultsChannel(
        long workflowRunId,
        long workflowStepRunId,
        ObjectsCounterDescriptor counterDescriptor,
        PropertyFilter[] filter,
        DateTime? timeFrom,
        DateTime? timeUpto,
        IMappingOperationResult mappingOperationResultToStart);

    /// <summary>
    /// Open collector channel for gathered results of a workflow step.
    /// </summary>
    /// <param name="workflowRunId">Workflow run id.</param>
    /// <param name="workflowStepRunId">Workflow step run id.</param>
    /// <param name="counterDescriptor">Counter descriptor.</param>
    /// <param name="filter">Operations filter.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract(Name = "CreateWorkflowStepOperationsCounterResultsChannel")]
    Guid CreateCounterResultsChannel(long workflowRunId, long workflowStepRunId, OperationsCounterDescriptor counterDescriptor, OperationPropertyFilter[] filter);

    /// <summary>
    /// Open collector channel for gathered results of a workflow step.
    /// </summary>
    /// <param name="workflowRunId">Workflow run id.</param>
    /// <param name="workflowStepRunId">Workflow step run id.</param>
    /// <param name="counterDescriptor">Counter descriptor.</param>
    /// <param name="filter">Operations filter.</param>
    /// <param name="timeFrom">Minimum value of operation result end time. 
    ///Values what less than this value won't be load. 
    ///Set <c>timeFrom</c> to null to define the lower edge in minimum</param>
    /// <param name="timeUpto">Maximum value of operation result end time. 
    ///Values what greater than this value won't be load.
    ///Set <c>timeUpto</c> to null to define the upper edge in maximum.</param>
    /// <param name="operationResultToStart">Start operations from the given operation result.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract(Name = "CreateWorkflowStepOperationsCounterResultsChannel1")]
    Guid CreateCounterResultsChannel(
        long workflowRunId,
        long workflowStepRunId,
        OperationsCounterDescriptor counterDescriptor,
        OperationPropertyFilter[] filter,
        DateTime? timeFrom,
        DateTime? timeUpto,
        IOperationResult operationResultToStart);

    /// <summary>
    /// Open collector channel for gathered results of a mapping run.
    /// </summary>
    /// <param name="mappingRunId">Mapping run id.</param>
    /// <param name="counterDescriptor">Counter descriptor.</param>
    /// <param name="filter">Obejcts filter.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract(Name = "CreateMappingRunCounterResultsChannel")]
    Guid CreateCounterResultsChannel(long mappingRunId, ObjectsCounterDescriptor counterDescriptor, PropertyFilter[] filter);

    /// <summary>
    /// Open collector channel for gathered results of a mapping run.
    /// </summary>
    /// <param name="mappingRunId">Mapping run id.</param>
    /// <param name="counterDescriptor">Counter descriptor.</param>
    /// <param name="filter">Obejcts filter.</param>
    /// <param name="internalOperationResult">Start objects from the given mapping operation result.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract(Name = "CreateMappingRunCounterResultsChannel1")]
    Guid CreateCounterResultsChannel(
        long mappingRunId,
        ObjectsCounterDescriptor counterDescriptor,
        PropertyFilter[] filter,
        IMappingOperationResult internalOperationResult);

    #endregion

    ///<summary>
    ///Open channel for getting reference operation values
    ///</summary>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract]
    Guid CreateReferenceOperationValuesChannel(IOperation rootOperation, string attributeName, PropertyFilter[] filters);

    ///<summary>
    ///Open channel for getting BackSync reference operation values
    ///</summary>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract]
    Guid CreateBackSyncReferenceOperationValuesChannel(IOperation rootOperation, string attributeName, PropertyFilter[] filters);

    ///<summary>
    ///Create channel for opening not loaded reference attribute values
    ///</summary>
    ///<param name="workflowRunId">Id of workflow run</param>
    ///<param name="stepRunId">Id of workflow step run</param>
    ///<param name="connectionId">Connection identifier</param>
    /// <param name="entry">Entry of object which has not loaded reference attribute</param>
    ///<param name="refAttrName">Not loaded reference attribute</param>
    ///<param name="filter">Array of objects filters.</param>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract(Name = "CreateWorkflowStepRefAttrValuesChannel")]
    Guid CreateReferenceAttributeValuesChannel(long workflowRunId, long stepRunId, Guid connectionId, SystemEntry entry, string refAttrName, PropertyFilter[] filter);

    ///<summary>
    ///Create channel for opening not loaded source not mapped reference attribute values
    ///</summary>
    ///<param name="workflowRunId">Id of workflow run</param>
    ///<param name="stepRunId">Id of workflow step run</param>
    /// <param name="entry">Entry of object which has not loaded source not mapped reference attribute</param>
    ///<param name="refAttrName">Not loaded source not mapped reference attribute</param>
    ///<param name="filter">Array of objects filters.</param>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract]
    Guid CreateSourceNotMappedReferenceAttributeValuesChannel(long workflowRunId, long stepRunId, SystemEntry entry, string refAttrName, PropertyFilter[] filter);

    ///<summary>
    ///Create channel for opening not loaded reference attribute values
    ///</summary>
    ///<param name="mappingRunId">Id of mapping run</param>
    ///<param name="connectionId">Connection identifier</param>
    /// <param name="entry">Entry of object which has not loaded reference attribute</param>
    ///<param name="refAttrName">Not loaded reference attribute</param>
    ///<param name="filter">Array of objects filters.</param>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract(Name = "CreateMappingRunRefAttrValuesChannel")]
    Guid CreateReferenceAttributeValuesChannel(long mappingRunId, Guid connectionId, SystemEntry entry, string refAttrName, PropertyFilter[] filter);

    ///<summary>
    ///Create channel for opening nasted perform operation values
    ///</summary>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract]
    Guid CreateNestedOperationValuesChannel(IOperation rootOperation, string cookie, OperationPropertyFilter[] filters);

    ///<summary>
    ///Open impersonal channel for opening perform operations psudo-subresult results.
    ///</summary>
    ///<param name="queryFilter">
    ///Filter with scope for ugetting results.
    ///</param>
    ///<returns>
    ///Channel identifier
    ///</returns>
    [OperationContract]
    Guid CreateOperationResultsChannel(OperationResultsQueryFilter queryFilter);

    /// <summary>
    /// Create channel for opening duplicate anchor source mapped values
    /// </summary>
    /// <param name="workflowRunId">Id of workflow run</param>
    /// <param name="workflowStepRunId">Id of workflow step run</param>
    /// <param name="sourceEntry">Source object, to which for which we obtaining mapped source objects</param>
    /// <param name="connectionId">Source connection identifier.</param>
    /// <param name="propertyFilters">Source not mapped object filters.</param>
    /// <returns>Channel identifier</returns>
    [OperationContract(Name = "CreateWorkflowStepDuplicateAnchorSourceValuesChannel")]
    Guid CreateDuplicateAnchorSourceValuesChannel(long workflowRunId, long workflowStepRunId, SystemEntry sourceEntry, Guid connectionId, PropertyFilter[] propertyFilters);

    /// <summary>
    /// Create channel for opening duplicate anchor source mapped values
    /// </summary>
    /// <param name="mappingRunId">Id of mapping run</param>
    /// <param name="sourceEntry">Source object, to which for which we obtaining mapped source objects</param>
    /// <param name="connectionId">Source connection identifier.</param>
    /// <param name="propertyFilters">Source not mapped object filters.</param>
    /// <returns>Channel identifier</returns>
    [OperationContract(Name = "CreateMappingDuplicateAnchorSourceValuesChannel")]
    Guid CreateDuplicateAnchorSourceValuesChannel(long mappingRunId, SystemEntry sourceEntry, Guid connectionId, PropertyFilter[] propertyFilters);

    /// <summary>
    /// Get meta information result about a source or a target object.
    /// </summary>
    /// <param name="workflowRunId">Workflow run id.</param>
    /// <param name="workflowStepRunId">Workflow step run id.</param>
    [OperationContract(Name="GetWorkflowStepInfoMessageType")]
    InfoObjectType GetInfoMessageType(long workflowRunId, long workflowStepRunId, SystemEntry sourceEntry, Guid connectionId);

    /// <summary>
    /// Get meta information result about a source or a target object.
    /// </summary>
    [OperationContract(Name="GetMappingInfoMessageType")]
    InfoObjectType GetInfoMessageType(long mappingRunId, SystemEntry sourceEntry, Guid connectionId);

    /// <summary>
    /// Related objects channel for mapping run details.
    /// </summary>
    /// <param name="mappingRunId">Mapping run id.</param>
    /// <param name="connectionId"><c>SystemEntry</c> connection  id.</param>
    /// <param name="entry"><c>SystemEntry</c> object.</param>
    [OperationContract(Name = "CreateMappingRelatedObjectsChannel")]
    Guid CreateRelatedObjectsChannel(long mappingRunId, Guid connectionId, SystemEntry entry);

    /// <summary>
    /// Channel identifier for related objects for a workflow step run.
    /// </summary>
    /// <param name="workflowRunId">Workflow run id.</param>
    /// <param name="workflowStepRunId">Workflow step run id.</param>
    /// <param name="connectionId"><c>SystemEntry</c> connection  id.</param>
    /// <param name="entry"><c>SystemEntry</c> object.</param>
    [OperationContract(Name = "CreateWorkflowStepRelatedObjectsChannel")]
    Guid CreateRelatedObjectsChannel(long workflowRunId, long workflowStepRunId, Guid connectionId, SystemEntry entry);

    ///<summary>
    ///Close data channel with input identifier
    ///</summary>
    ///<param name="cookie">
    ///Open channel identifier
    ///</param>
    ///<returns>
    ///Result of operation. True if channel is closed successfully. False if fault is occured.
    ///</returns>
    [OperationContract]
    bool DisposeChannel(Guid cookie);

    ///<summary>
    ///Set payload server buffer size
    ///</summary>
    [OperationContract]
    void SetResultsLimit(int topNumber);

    ///<summary>
    ///Gets the workflow's sync log objects collection page of needed size from open channel
    ///</summary>
    ///<param name="cookie">Channel identifier</param>
    ///<param name="pageSize">Page size</param>
    ///<returns>List of workflow's sync log objects which had been got.</returns>
    [OperationContract]
    IList<IWorkflowSyncHistoryRun> GetWorkflowRuns(Guid cookie, int pageSize);

    ///<summary>
    ///Gets the mapping's sync log objects collection page of needed size from open channel
    ///</summary>
    ///<param name="cookie">Channel identifier</param>
    ///<param name="pageSize">Page size</param>
    ///<returns>List of mapping's sync log objects which had been got.</returns>
    [OperationContract]
    IList<IMappingSyncHistoryRun> GetMappingRuns(Guid cookie, int pageSize);

    ///<summary>
    ///Gets the System entries page of needed size from open channel
    ///</summary>
    ///<param name="cookie">
    ///Channel identifier
    ///</param>
    ///<param name="pageSize">
    ///Page size
    ///</param>
    ///<returns>
    ///List of System entries objects which had been got.
    ///</returns>
    [OperationContract]
    IList<SystemEntry> GetSystemEntries(Guid cookie, int pageSize);

    ///<summary>
    ///Gets the perform operation values page of needed size from open channel
    ///</summary>
    ///<param name="cookie">
    ///Channel identifier
    ///</param>
    ///<param name="pageSize">
    ///Page size
    ///</param>
    ///<returns>
    ///List of perform operations which had been got.
    ///</returns>
    [OperationContract]
    IList<IOperation> GetOperations(Guid cookie, int pageSize);
    
    ///<summary>
    ///Gets the mapping perform operation values page of needed size from open channel
    ///</summary>
    ///<param name="cookie">
    ///Channel identifier
    ///</param>
    ///<param name="pageSize">
    ///Page size
    ///</param>
    ///<returns>
    ///List of perform mapping operations which had been got.
    ///</returns>
    [OperationContract]
    IList<IMappingOperation> GetMappingOperations(Guid cookie, int pageSize);

    ///<summary>
    ///Gets the operation result values page of needed size from open channel.
    ///</summary>
    ///<param name="cookie">
    ///Channel identifier.
    ///</param>
    ///<param name="pageSize">
    ///Page size.
    ///</param>
    ///<returns>
    ///List of perform operation results which had been got.
    ///</returns>
    [OperationContract]
    IList<IOperationResult> GetOperationResults(Guid cookie, int pageSize);

    /// <summary>
    /// Get gathered results from the opened channel.
    /// </summary>
    /// <param name="cookie">Channel id.</param>
    /// <param name="pageSize">Page size.</param>
    /// <returns>Retrieved results.</returns>
    [OperationContract]
    IList<IMappingOperationResult> GetMappingOperationResults(Guid cookie, int pageSize);

    ///<summary>
    ///Gets the reference attribute values page of needed size from open channel
    ///</summary>
    ///<param name="cookie">
    ///Channel identifier
    ///</param>
    ///<param name="pageSize">
    ///Page size
    ///</param>
    ///<returns>
    ///List of reference attribute values which had been got.
    ///</returns>
    [OperationContract]
    IList<IRefAttributeOperationValue> GetReferenceOperationValues(Guid cookie, int pageSize);

    ///<summary>
    ///Gets the nested operation values page of needed size from open channel
    ///</summary>
    ///<param name="cookie">
    ///Channel identifier
    ///</param>
    ///<param name="pageSize">
    ///Page size
    ///</param>
    ///<returns>
    ///List of nested operation results which had been got.
    ///</returns>
    [OperationContract]
    IList<IOperationResult> GetNestedOperationValues(Guid cookie, int pageSize);

    ///<summary>
    ///Get clear sync history run settings
    ///</summary>
    ///<returns>
    ///Settings of manual clear sync history run
    ///</returns>
    [OperationContract]
    ClearSyncHistorySettings GetManualClearSyncHistorySettings();

    ///<summary>
    /// Save manual clear sync history run settings
    ///</summary>
    [OperationContract]
    void SaveManualClearSyncHistorySettings(ClearSyncHistorySettings settings, bool startClear);
}
}
