namespace JalneBex.ServiceModel.Internal
{
/// <summary>
/// Workflow step sync log object interface
/// </summary>
public interface IWorkflowStepSyncHistoryRun : ISyncHistoryRun
{
    /// <summary>
    /// Parent workflow run identifier
    /// </summary>
    long WorkflowRunId { get; }
    /// <summary>
    /// Sync log object identifier
    /// </summary>
    long StepRunId { get; }
    /// <summary>
    /// Parent workflow name
    /// </summary>
    string WorkflowName { get; }
    /// <summary>
    /// Configuration of workflow step
    /// </summary>
    WorkflowStep StepConfig { get; }
    /// <summary>
    /// Source connection name
    /// </summary>
    string SourceConnectionName { get; }
    /// <summary>
    /// Target connection name
    /// </summary>
    string TargetConnectionName { get; }
    /// <summary>
    /// Collected counters
    /// </summary>
    QcCounterCollection Counters { get; }
}
}
