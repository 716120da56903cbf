using System;

namespace JalneBex.ServiceModel.Internal
{
/// <summary>
/// Main workflow sync log object interface
/// </summary>
public interface IWorkflowSyncHistoryRun : ISyncHistoryRun
{
    /// <summary>
    /// Sync log object identifier
    /// </summary>
    long RunId { get; }
    /// <summary>
    /// Property indicating that Workflow was scheduled or started by user
    /// </summary>
    bool IsScheduled { get; }
    /// <summary>
    /// Property indicating that Workflow was quick run or not
    /// </summary>
    bool IsQuickRun { get; }
    /// <summary>
    /// Workflow identifier
    /// </summary>
    Guid WorkflowId { get; }
}
}
