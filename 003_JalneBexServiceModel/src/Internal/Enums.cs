using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// RunStatus enumerator
    /// </summary>
    public enum RunStatus
    {
        /// <summary>
        /// Performing a process has been finished succeessfully
        /// </summary>
        Success,
        /// <summary>
        /// Performing a process has been finished partially successfully
        /// </summary>
        PartialSuccess,
        /// <summary>
        /// Performing a process has been finished fail
        /// </summary>
        Failed
    }

    /// <summary>
    /// SyncSettingsType enumerator
    /// </summary>
    public enum SyncSettingsType
    {
        /// <summary>
        /// New object insertion
        /// </summary>
        Provision,
        /// <summary>
        /// Changing object data
        /// </summary>
        Update,
        /// <summary>
        /// Delete object
        /// </summary>
        Deprovision
    }

    /// <summary>
    /// RequestType enumerator
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// New object insertion request
        /// </summary>
        Provision,
        /// <summary>
        /// Delete object request
        /// </summary>
        Deprovision,
        /// <summary>
        /// Changing object request
        /// </summary>
        Update
    }

    /// <summary>
    /// Service host opening result enum
    /// </summary>
    public enum ServiceHostOpeningResult
    {
        /// <summary>
        /// Opening is success
        /// </summary>
        Success,
        /// <summary>
        /// Should change<c>ServiceModel</c> -> <c>Behaviors</c>-> <c>Binding</c>-> <c>Address section in RemoteConnector.config file</c>
        /// </summary>
        AddressAlreadyInUse,
        /// <summary>
        /// Check stacktrace in NLog log file
        /// </summary>
        OtherError
    }

    /// <summary>
    /// ScheduleType enumerator
    /// </summary>
    [System.SerializableAttribute()]
    public enum ScheduleType
    {
        /// <summary>
        /// Execution every day
        /// </summary>
        Daily,
        /// <summary>
        /// Execution every hour
        /// </summary>
        Hourly,
        /// <summary>
        /// Execution every week
        /// </summary>
        Weekly
    }

    /// <summary>
    /// SyncHistoryRunType enumerator
    /// </summary>
    public enum SyncHistoryRunType
    {
        /// <summary>
        /// Main workflow sync log
        /// </summary>
        WorkflowRun,
        /// <summary>
        /// Workflow step sync log
        /// </summary>
        WorkflowStepRun,
        /// <summary>
        /// Mapping task sync log
        /// </summary>
        MappingRun
    }

    /// <summary>
    /// ThresholdType enumerator
    /// </summary>
    public enum ThresholdType
    {
        /// <summary>
        /// Threshold as a number of operations
        /// </summary>
        NumberOfOperations,
        /// <summary>
        /// Threshold as a percent of scope
        /// </summary>
        PercentOfScope
    }

    /// <summary>
    /// QC Counter Type enumeration
    /// </summary>
    [DataContract]
    public enum QcCounterType
    {
        /// <summary>
        /// An import of corresponding objects.
        /// </summary>
        [EnumMember]
        ImportedObjects = 0,

        /// <summary>
        /// Number of objects arranged from duplicates.
        /// </summary>
        [EnumMember]
        ImportObjectsArrangedFromDuplicates,

        /// <summary>
        /// The filtered objects.
        /// </summary>
        [EnumMember]
        FilteredObjects,

        /// <summary>
        /// The not filtered object.
        /// </summary>
        [EnumMember]
        NotFilteredObjects,

        /// <summary>
        /// The not mapped objects.
        /// </summary>
        [EnumMember]
        NotMappedObjects,

        /// <summary>
        /// The ambiguity objects.
        /// </summary>
        [EnumMember]
        AmbiguityObjects,

        /// <summary>
        /// The not mapped and ambiguity objects.
        /// </summary>
        [EnumMember]
        NotMappedAndAmbiguityObjects,

        /// <summary>
        /// The already mapped objects.
        /// </summary>
        [EnumMember]
        AlreadyMappedObjects,

        /// <summary>
        /// The objects to map.
        /// </summary>
        [EnumMember]
        ObjectsToMap,

        /// <summary>
        /// The objects to unmap.
        /// </summary>
        [EnumMember]
        ObjectsToUnmap,

        /// <summary>
        /// Number of mapping test mode operations.
        /// </summary>
        [EnumMember]
        TestModeOperations,

        /// <summary>
        /// Number of mapped objects.
        /// </summary>
        [EnumMember]
        MappedObjects,

        /// <summary>
        /// Number of unmapped objects.
        /// </summary>
        [EnumMember]
        UnmappedObjects,

        /// <summary>
        /// Number of operation creation errors.
        /// </summary>
        [EnumMember]
        OperationCreationErrors,

        /// <summary>
        /// Number of successfully done operations.
        /// </summary>
        [EnumMember]
        SuccessOperations,

        /// <summary>
        /// Number of unsuccessfully done operations.
        /// </summary>
        [EnumMember]
        FailedOperations,
    }

    /// <summary>
    /// QC Mapping Type enumeration
    /// </summary>
    [DataContract]
    public enum QcMappingType
    {
        /// <summary>
        /// Unknown mapping type.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Mapped by rule.
        /// </summary>
        [EnumMember]
        ByRule = 1,

        /// <summary>
        /// Mapped manually.
        /// </summary>
        [EnumMember]
        ManualMapping = 2,

        /// <summary>
        /// Mapped by provision.
        /// </summary>
        [EnumMember]
        Provisioning = 3,

        /// <summary>
        /// Clear mapping.
        /// </summary>
        [EnumMember]
        ClearMapping = 4,

        /// <summary>
        /// Objects are directly mapped by references to their parents.
        /// </summary>
        [EnumMember]
        SharedMapping = 5,
    }

    /// <summary>
    /// QC Perform Operation Type enumeration.
    /// </summary>
    [DataContract]
    public enum OperationType
    {
        /// <summary>
        /// Unknown type.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Provisioning.
        /// </summary>
        [EnumMember]
        Provisioning = 1,

        /// <summary>
        /// Updating.
        /// </summary>
        [EnumMember]
        Updating = 2,

        /// <summary>
        /// Deprovisioning.
        /// </summary>
        [EnumMember]
        Deprovisioning = 3,

        /// <summary>
        /// Password synchronization.
        /// </summary>
        [EnumMember]
        PasswordSynchronization = 4,
    }

    /// <summary>
    /// Perform Operation Data Property Source.
    /// </summary>
    [DataContract]
    public enum QcPropertySource
    {
        /// <summary>
        /// Operation property.
        /// </summary>
        [EnumMember]
        Property = 0,

        /// <summary>
        /// Operation connector object attribute.
        /// </summary>
        [EnumMember]
        Attribute = 1,

        /// <summary>
        /// Property defined as the combination of attribute and user-defined logic.
        /// </summary>
        [EnumMember]
        CustomProperty = 2,

        /// <summary>
        /// A set of data temp files.
        /// </summary>
        [EnumMember]
        Image = 3,

        /// <summary>
        /// Contains several individual values.
        /// </summary>
        [EnumMember]
        Multiple = 4,

        /// <summary>
        /// Contains nested perform operations.
        /// </summary>
        [EnumMember]
        NestedOperations = 5,

        /// <summary>
        /// Property that has parent Object.
        /// </summary>
        [EnumMember]
        ParentObject = 6
    }

    /// <summary>
    /// Sync operation filter side.
    /// </summary>
    [System.FlagsAttribute()]
    [DataContract]
    public enum OperationSide
    {
        /// <summary>
        /// Object is not defined.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// Source object.
        /// </summary>
        [EnumMember]
        SourceObject = 1,

        /// <summary>
        /// Target object.
        /// </summary>
        [EnumMember]
        TargetObject = 2,

        /// <summary>
        /// Request to source connection.
        /// </summary>
        [EnumMember]
        Request = 4,

        /// <summary>
        /// Request to target connection.
        /// </summary>
        [EnumMember]
        BackSyncRequest = 8,
    }

    /// <summary>
    /// Describes the types of additional information that may be html embedded into operation result 
    /// </summary>
    [DataContract]
    public enum InfoObjectType
    {
        /// <summary>
        /// Object is not defined.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// Duplicate anchor
        /// </summary>
        [EnumMember]
        DuplicateAnchor = 1,
    }
}
