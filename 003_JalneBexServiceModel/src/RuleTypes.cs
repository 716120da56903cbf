/*
 * Shared enums for rule configuration and for run execution, plus the WCF contracts that clients
 * use to reach the service. IConnectionCache and IConnectorProxy read data through paged channels:
 * a Create call returns a Guid cookie, Get calls take that cookie and a page size, and
 * DisposeChannel takes the same cookie. The internal IQcService stores connections, workflows,
 * linked pairs, schedules and mail configs. It also starts, stops and commits workflow and mapping
 * runs, each of which is addressed by the Int64 run id its start call returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Reflection.Emit;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public enum RuleEntryType
    {
        Attribute,
        Text
    }

    /// <summary>
    /// Kinds of value source a generation rule can use. The members are numbered 0 to 7 in
    /// declaration order, so inserting or reordering members shifts those numbers, and any value
    /// kept as a number would read back as another member.
    /// </summary>
    public enum ValueGenerationRuleType
    {
        AttributeValue,
        Rule,
        StringValue,
        NullValue,
        ParentObject,
        Extension,
        MergeRule,
        Script
    }

    /// <summary>
    /// Chooses whether a rule takes all values of an attribute, only the first value or only the
    /// last value.
    /// </summary>
    public enum UseMVAttributeValues
    {
        AllValues,
        FirstValue,
        LastValue
    }

    public enum MergeMethod
    {
        OneWayMerge,
        TwoWayMerge
    }

    /// <summary>
    /// Configures action on not mapped reference attributes value during provisioning
    /// </summary>
    public enum NotMappedReferencesAction
    {
        /// <summary>
        /// Target system won't be updated with reference attribute value
        /// </summary>
        Remove = 1,
        /// <summary>
        /// Reference attribute won't be updated if corresponding reference value is not mapped
        /// </summary>
        Keep = 0
    }

    public enum ObjectRuleType
    {
        ReferencedObject,
        ParentContainer
    }

    /// <summary>
    /// Pairs XML reading and writing for value generation rules. ReadXml builds a
    /// ValueGenerationRuleBase from the reader and returns it, and WriteXml writes a given rule to
    /// the writer.
    /// </summary>
    internal interface IValueGenerationRuleSerializer
    {
        ValueGenerationRuleBase ReadXml(XmlReader reader);
        void WriteXml(XmlWriter writer, ValueGenerationRuleBase rule);
    }
}

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Run modes. Per QcExecutionStatus, a run that finishes in test mode waits as
    /// ReadyToCommitChanges until it is committed.
    /// </summary>
    public enum ExecutionMode
    {
        TestMode,
        ApplyChanges,
        Full
    };

    #region OperationExecutionStage

    /// <summary>
    /// Marked as a WCF data contract, so only members that carry EnumMember can be serialized. A
    /// new stage added without that attribute makes serialization fail whenever that value is sent.
    /// </summary>
    [DataContract]
    public enum ExecutionStage
    {
        [EnumMember]
        Started,
        [EnumMember]
        Initialized,
        [EnumMember]
        Stopped,
        [EnumMember]
        Finished,
        [EnumMember]
        InProgress,
        [EnumMember]
        Failed
    }
    #endregion

    public enum AnchorStrategy
    {
        Error,
        Merge,
        Last,
        MandatoryMerge
    }

    /// <summary>
    /// Session-bound WCF contract. Close is terminating, so the session ends when it returns and
    /// the same proxy cannot be used for further calls.
    /// </summary>
    [ServiceContract(Namespace = "QcService.IConnectionCache",
        SessionMode = SessionMode.Required)]
    public interface IConnectionCache
    {
        [OperationContract(IsInitiating = true)]
        void Open(Guid connectionId);
        [OperationContract(IsTerminating = true)]
        void Close();
        /// <summary>
        /// Returns a cookie for a result set built from objectType and filter. GetObjects reads it
        /// page by page with a page size, and DisposeChannel takes the same cookie.
        /// </summary>
        [OperationContract]
        Guid CreateGetObjectsChannel(string objectType, QcEntryFilter filter);
        [OperationContract]
        IList<SystemEntry> GetObjects(Guid cookie, int pageSize);
        /// <summary>
        /// WCF needs unique operation names within a contract, so this GetObjects overload is
        /// exposed as GetObjectsWithLimit. It takes a maxLimit instead of a cookie and page size.
        /// </summary>
        [OperationContract(Name = "GetObjectsWithLimit")]
        IList<SystemEntry> GetObjects(string objectType, QcEntryFilter filter, int maxLimit);
        [OperationContract]
        int GetObjectsCount(string objectType);
        [OperationContract]
        string[] AvailableObjectTypes();
        [OperationContract]
        bool DisposeChannel(Guid cookie);
    }

    /// <summary>
    /// Session-bound WCF contract to one connector, covering connect, browse, schema, import, write
    /// and database-listing calls. ServiceKnownType lets ConnectionParameterCollection be sent
    /// where the signatures declare only IConnectionParameterCollection.
    /// </summary>
    [ServiceContract(Namespace = "QcService.IConnectorProxy",
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(ConnectionParameterCollection))]
    public interface IConnectorProxy
    {
        /// <summary>
        /// Named ConnectByConnection because two operations cannot share the name Connect. The
        /// overload that takes connector id and parameters keeps the default name.
        /// </summary>
        [OperationContract(Name = "ConnectByConnection")]
        void Connect(Connection connConfig);

        [OperationContract]
        void Connect(string connectorId, IConnectionParameterCollection connectionParameters);

        [OperationContract]
        void Disconnect();

        /// <summary>
        /// Browsing is split across calls. BrowseInit takes the root container, and BrowseNext
        /// returns pages of count containers with an out flag for the last page, so the browse
        /// position is held in the session between calls.
        /// </summary>
        [OperationContract]
        bool BrowseInit(ContainerEntry rootContainer);
        [OperationContract]
        ContainerEntry LookupContainerById(string containerId);
        [OperationContract]
        ContainerEntry LookupContainerByPath(string path);

        /// <summary>
        /// The two IsParent overloads get distinct operation names, IsParentForSystemEntry and
        /// IsParentForContainer, for the same uniqueness reason.
        /// </summary>
        [OperationContract(Name = "IsParentForSystemEntry")]
        bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild);
        [OperationContract(Name = "IsParentForContainer")]
        bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer);
        [OperationContract]
        List<ContainerEntry> BrowseNext(int count, out bool isLastPage);

        [OperationContract]
        Schema GetSchema();

        [OperationContract]
        ClassSchemaCollection GetClasses();

        [OperationContract]
        AttributeSchemaCollection GetAttributes(string className);

        [OperationContract]
        List<SystemEntry> Preview(string objectType, List<string> attributesToLoad, int maxCount);

        [OperationContract]
        SystemEntry ReimportObject(SystemEntry objectToReimport, List<string> attributesToLoad);

        /// <summary>
        /// The older import signature stays reachable under its explicit name but is marked
        /// obsolete. The overload with uniqueIdAttributes is published as
        /// CreateImportChannelWithUniqueAttributes.
        /// </summary>
        [OperationContract(Name = "CreateImportChannel")]
        [Obsolete]
        Guid CreateImportChannel(string objectType, List<string> attributesToLoad, List<ScopeEntry> scope, Filter filter);

        [OperationContract(Name = "CreateImportChannelWithUniqueAttributes")]
        Guid CreateImportChannel(string objectType, List<string> attributesToLoad, List<ScopeEntry> scope, Filter filter, JalneBex.UnifiedConnectorModel.QcAttributeNameCollection uniqueIdAttributes);

        /// <summary>
        /// Reads pages of imported objects using the cookie from either CreateImportChannel
        /// overload.
        /// </summary>
        [OperationContract]
        IList<SystemEntry> GetImportedObjects(Guid cookie, int pageSize);

        /// <summary>
        /// Children are read the same way: this call returns a cookie, GetChildren pages through
        /// it, and DisposeChannel takes it at the end.
        /// </summary>
        [OperationContract]
        Guid CreateChildrenChannel(ContainerEntry rootContainer);

        [OperationContract]
        IList<ContainerEntry> GetChildren(Guid cookie, int pageSize);

        /// <summary>
        /// Each write call except DeleteObject takes the attribute names to load and returns a
        /// SystemEntry, so the caller gets the changed object back from the same call.
        /// </summary>
        [OperationContract]
        SystemEntry CreateObject(Request createRequest, List<string> attributesToLoad);

        [OperationContract]
        SystemEntry ModifyObject(SystemEntry targetObject, Request modifyRequest, List<string> attributesToLoad);

        [OperationContract]
        SystemEntry MoveObject(SystemEntry targetObject, Request moveRequest, List<string> attributesToLoad);

        [OperationContract]
        SystemEntry RenameObject(SystemEntry targetObject, Request renameRequest, List<string> attributesToLoad);

        [OperationContract]
        void DeleteObject(SystemEntry targetObject);

        [OperationContract]
        bool DisposeChannel(Guid cookie);

        [OperationContract]
        IEnumerable<string> GetServers();

        [OperationContract]
        IEnumerable<string> GetDatabases(IConnectionParameterCollection connectionParameters);

        [OperationContract]
        IEnumerable<string> GetTables(IConnectionParameterCollection connectionParameters);

        /// <summary>
        /// The rows are object arrays, so database null cells arrive as DBNull. It must be a known
        /// type for the serializer to send them.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(DBNull))]
        IEnumerable<object[]> PreviewQuery(string queryContainer, int limitCount);
    }

    /// <summary>
    /// Has an OperationContract method but no ServiceContract attribute of its own. Like the
    /// proxy's channel reads, it returns one page for a cookie and a page size.
    /// </summary>
    public interface IConnectorProxyReferenceAttributesCallback
    {
        [OperationContract]
        IList<SystemEntry> GetReferenceAttributeValuesToUpdate(Guid cookie, int pageSize);
    }

    /// <summary>
    /// Unlike the contracts above, it does not require a session.
    /// </summary>
    [ServiceContract(Namespace = "QcService.IQcServiceConfiguration")]
    public interface IQcServiceConfiguration
    {
        /// <summary>
        /// The four database setup calls each take the configuration and execution database
        /// settings. They carry distinct names instead of overloads, and differ in whether a shared
        /// key is passed and, for TakeExistingDbs, in an overrideSharedKey flag.
        /// </summary>
        [OperationContract]
        void CreateDbs(DbConfig configurationDbConfig, DbConfig executionDbConfig);

        [OperationContract]
        void CreateDbsWithSharedKey(DbConfig configurationDbConfig, DbConfig executionDbConfig, String sharedKey);

        [OperationContract]
        void ShareExistingDbs(DbConfig configurationDbConfig, DbConfig executionDbConfig, String sharedKey);

        [OperationContract]
        void TakeExistingDbs(DbConfig configurationDbConfig, DbConfig executionDbConfig, String sharedKey, Boolean overrideSharedKey);

        [OperationContract]
        DbConfig GetCurrentConfigurationDb();

        [OperationContract]
        DbConfig GetCurrentExecutionDb();

        [OperationContract]
        String GetCurrentSharedKey();

        [OperationContract]
        ServiceInstanceInfo GetServiceInstanceInfo();

        [OperationContract]
        ServiceLoggingConfigurationInfo GetServiceConfigurationInfo();

        [OperationContract]
        void SaveServiceConfigurationInfo(ServiceLoggingConfigurationInfo config);

        [OperationContract]
        ServiceInstanceInfo[] EnumerateServiceInstances();
    }

    /// <summary>
    /// The port is Int32?, so it may be absent both when read and when passed to
    /// ChangeNetTcpBindingPort.
    /// </summary>
    [ServiceContract(Namespace = "QcService.IQcServiceHostConfiguration")]
    public interface IQcServiceHostConfiguration
    {
        [OperationContract]
        Int32? GetNetTcpBindingPort();

        [OperationContract]
        ServiceHostOpeningStatus ChangeNetTcpBindingPort(Int32? port);

        [OperationContract]
        ServiceHostOpeningStatus GetServiceHostStatus();
    }
}

namespace JalneBex.ServiceModel.Internal
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using JalneBex.UnifiedConnectorModel;

    /// <summary>
    /// Shares its name with the public JalneBex.ServiceModel.IQcService but lives in a different
    /// namespace. This one is the wire contract and exchanges data objects such as Connection and
    /// Workflow, while the public one returns IQc interfaces. The known types let
    /// TestModeMappingOperation and ManualMappingOperation travel where IMappingOperation is
    /// declared.
    /// </summary>
    [ServiceContract(Namespace = "JalneBex.ServiceModel.IQcService", 
        SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(TestModeMappingOperation))]
    [ServiceKnownType(typeof(ManualMappingOperation))]
    public interface IQcService
    {
        [OperationContract]
        [Obsolete("Use method EnumerateConnectors of IQcConnectorsEnumeratorService")]
        List<QcConnectorInfo> EnumerateConnectors();
        [OperationContract]
        Connection[] EnumerateConnections();
        [OperationContract]
        Connection GetConnectionById(Guid id);
        /// <summary>
        /// Name-filter lookups return arrays, so a filter can match several connections or none.
        /// </summary>
        [OperationContract]
        Connection[] GetConnectionsByNameFilter(string nameFilter);
        [OperationContract]
        void SaveConnection(Connection connection);
        [OperationContract]
        void DeleteConnection(Guid id);
        [OperationContract]
        Workflow[] EnumerateWorkflows();
        [OperationContract]
        Workflow GetWorkflowById(Guid id);
        [OperationContract]
        Workflow[] GetWorkflowsByNameFilter(string nameFilter);
        [OperationContract]
        void SaveWorkflow(Workflow workflow);
        [OperationContract]
        void DeleteWorkflow(Guid id);
        [OperationContract]
        WorkflowScheduleConfiguration GetWorkflowSchedule(Guid workflowId);
        [OperationContract]
        void SaveWorkflowSchedule(WorkflowScheduleConfiguration scheduleConfig);
        [OperationContract]
        WorkflowScheduleConfiguration[] GetAllWorkflowSchedules();
        [OperationContract]
        LinkedConnectionsPair[] EnumerateLinkedConnectionsPairs();
        [OperationContract]
        LinkedConnectionsPair GetLinkedConnectionsPairById(Guid id);
        [OperationContract]
        void SaveLinkedConnectionsPair(LinkedConnectionsPair mappingConfig);
        [OperationContract]
        void DeleteLinkedConnectionsPair(Guid id);
        [OperationContract]
        MappingScheduleConfiguration GetMappingSchedule(Guid connectionsPairId, Guid typesPairId);
        [OperationContract]
        void SaveMappingSchedule(MappingScheduleConfiguration scheduleConfig);
        [OperationContract]
        MappingScheduleConfiguration[] GetAllMappingSchedules();
        [OperationContract]
        EmailConfig[] EnumerateMailConfigs();
        [OperationContract]
        void SaveMailConfig(EmailConfig config);
        [OperationContract]
        void DeleteMailConfig(Guid id);
        /// <summary>
        /// The commitChanges flag chooses whether the run applies changes. The returned Int64 is
        /// the run id that StopWorkflowRun and CommitWorkflowRun take, matching the long returned
        /// by the public Run and TestRun.
        /// </summary>
        [OperationContract]
        Int64 StartWorkflowRun(Guid workflowId, IList<Guid> stepsFilter, bool commitChanges);
        [OperationContract]
        Int64 StartWorkflowQuickRun(Guid workflowId, IList<Guid> stepsFilter, bool commitChanges);
        [OperationContract]
        void StopWorkflowRun(Int64 runId);
        [OperationContract]
        void CommitWorkflowRun(Int64 runId);
        /// <summary>
        /// Runs a single step against one given source object and returns a SystemEntry, whereas
        /// the run starters return only a run id.
        /// </summary>
        [OperationContract]
        SystemEntry RunWorkflowStepWithObject(Guid workflowId, Guid workflowStepId, SystemEntry sourceObject);
        /// <summary>
        /// Mapping runs are addressed by a connections pair id and a types pair id. Their run id
        /// goes to StopMappingRun, CommitMappingRun and the manual mapping calls, and
        /// StartUnmappingRun takes no commitChanges flag.
        /// </summary>
        [OperationContract]
        Int64 StartMappingRun(Guid connectionsPairId, Guid typesPairId, bool commitChanges);
        [OperationContract]
        Int64 StartQuickMappingRun(Guid connectionsPairId, Guid typesPairId, bool commitChanges);
        [OperationContract]
        Int64 StartUnmappingRun(Guid connectionsPairId, Guid typesPairId);
        [OperationContract]
        void StopMappingRun(Int64 runId);
        [OperationContract]
        void CommitMappingRun(Int64 runId);
        [OperationContract]
        void SaveManualMappingOperation(Int64 mappingRunId, IMappingOperation operation);
        [OperationContract]
        void UndoMappingOperation(Int64 mappingRunId, IMappingOperation operation);
        /// <summary>
        /// sourceConnectionId names which connection of the pair sourceObject comes from.
        /// </summary>
        [OperationContract]
        SystemEntry GetMappedObject(Guid connectionsPairId, Guid typesPairId, SystemEntry sourceObject, Guid sourceConnectionId);
        [OperationContract]
        ClearSyncHistoryConfiguration GetScheduleClearSyncHistoryConfig();
        [OperationContract]
        void SaveScheduleClearSyncHistoryConfig(ClearSyncHistoryConfiguration configuration);
        [OperationContract]
        IEnumerable<ConnectionLicenseInformation> GetLicenseInformation();
        /// <summary>
        /// Rules come back keyed by Guid, the same id type that DeletePasswordSynchronizationRule
        /// takes.
        /// </summary>
        [OperationContract]
        Dictionary<Guid, PasswordSynchronizationRule> GetPasswordSynchronizationRules();
        [OperationContract]
        void SavePasswordSynchronizationRule(PasswordSynchronizationRule rule);
        [OperationContract]
        void DeletePasswordSynchronizationRule(Guid ruleId);
        [OperationContract]
        ExtensionInfo[] EnumerateExtensions();
        [OperationContract]
        string CheckRemoteConnectorSettings(Connection connection);
    }
}
