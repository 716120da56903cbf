namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// Id of available parameters. Mostly these are the enum elements from service model objects like rule types, attributes names, etc...
    /// No values specified to separate generated/specified values
    /// </summary>
    public enum ParameterId
    {
        /// <summary>
        /// Members get compiler-assigned values in declaration order, so inserting or reordering
        /// shifts every later value; persisted or cast numbers would then map to different ids.
        /// </summary>
        Index,

        #region Management object

        Connections,
        Connection,
        ConnectionReference,
        ConnectorSingle,
        Connector,
        Workflows,
        Workflow,
        WorkflowName,
        Steps,
        StepsReferences,
        StepReference,
        Type,
        Name,

        // text manipulation
        CutValue,
        FromPosition,
        ToPosition,
        PadRight,
        PaddingChar,
        Trim,
        ChangeCapitalization,
        Capitalization,

        //Value generation
        SourceGenerationRule,
        NameGenerationRules,
        IsClear,
        NameGenerationRule,
        UniqueAttributes,

        // schema discovery
        Scope,
        Settings,
        Object,

        // filter
        Filter,
        ObjectType,

        SyncHistoryFilter,
        AttributeNames,

        SyncType,
        AllAttributes,

        RunId,
        Path,

        ForceUpdateWorkflow,
        ForceUpdateConnection,
        /// <summary>
        /// The member name is spelled as shown; renaming it changes the identifier any code refers
        /// to.
        /// </summary>
        ForceUpdateMappinPair,

        WorkflowHistory,
        Log,

        Last,

        FilterName,
        FilterType,
        /// <summary>
        /// Keep new members inside the region so the grouping stays consistent with the existing
        /// layout.
        /// </summary>
        StepRunId,
        ConnectionTarget
        #endregion
    }
}
