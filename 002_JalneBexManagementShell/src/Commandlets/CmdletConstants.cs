/*
 * Holds the compile-time names the cmdlets are built from: each cmdlet noun is the "QC" prefix
 * plus a noun from NamesQCCommandlets, and a verb goes in front, so Get with Workflow gives
 * Get-QCWorkflow.
 */
namespace JalneBex.ManagementShell.Commandlets
{

  internal static class GlobalConstants
  {
    /// <summary>
    /// Prepended to the noun in each [Cmdlet] attribute and each snap-in entry name.
    /// </summary>
    public const string QCCmdletsPrefix = "QC";
    /// <summary>
    /// Key the workflow cmdlets pass to GetConnection to find the stored connection.
    /// </summary>
    public const string ConnectionName = "DefaultQCConnection";
  }

  /// <summary>
  /// These nouns are concatenated into [Cmdlet] attribute arguments, which must be constant
  /// expressions, so they stay const; changing a value renames the cmdlet in both its attribute and
  /// its snap-in entry.
  /// </summary>
  internal static class NamesQCCommandlets
  {
    public const string Service = "Service";
    public const string ServiceGroup = "ServiceGroup";
    //Workflow
    public const string Workflow = "Workflow";
    public const string WorkflowStatus = "WorkflowStatus";
    public const string SyncHistorySummaryRun = "SyncHistorySummaryRun";
    public const string SyncHistorySummaryStep = "SyncHistorySummaryStep";
    public const string SyncHistoryObjectCategory = "SyncHistoryObjectCategory";
    public const string SyncHistoryDetails = "SyncHistoryDetails";

    public const string Object = "Object";
    public const string ObjectMap = "ObjectMap";
    public const string ObjectUnmap = "ObjectUnmap";
    public const string MappedObjects = "MappedObjects";
    public const string ObjectPassword = "ObjectPassword";
    public const string Connection = "Connection";

    public const string WorkflowStep = "WorkflowStep";

    public const string ConnectionXML = "ConnectionXML";
    public const string WorkflowXML = "WorkflowXML";
    public const string PwdSyncRuleXML = "PwdSyncRuleXML";
    public const string MappingRuleXML = "MappingRuleXML";

    public const string SyncStep = "SyncStep";
    public const string Connector = "Connector";
    public const string ObjectAttribute = "ObjectAttribute";

    public const string NameGenerationRule = "NameGenerationRule";
    public const string RuleEntry = "RuleEntry";

    public const string SyncHistoryStep = "SyncHistoryStep";
    public const string SyncHistoryWorkflow = "SyncHistoryWorkflow";
  }

}
