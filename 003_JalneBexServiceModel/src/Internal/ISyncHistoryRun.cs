using System;

namespace JalneBex.ServiceModel.Internal
{

using JalneBex.UnifiedConnectorModel;

/// <summary>
/// General sync log object interface
/// </summary>
public interface ISyncHistoryRun
{
    /// <summary>
    /// Sync log object name
    /// </summary>
    string RunName { get; }
    /// <summary>
    /// Service identifier
    /// </summary>
    Guid ServiceId { get; }
    /// <summary>
    /// Service name 
    /// </summary>
    string ServiceName { get; }
    /// <summary>
    /// Run type
    /// </summary>
    SyncHistoryRunType RunType { get; }
    /// <summary>
    /// Perform operation status
    /// </summary>
    RunStatus Status { get; }

    /// <summary>
    /// Sync log object start time.
    /// </summary>
    /// <value>
    /// The time when the run starts.
    /// </value>
    DateTime StartTime { get; }

    /// <summary>
    /// Sync log object end time.
    /// </summary>
    /// <value>
    /// The time when the run finishes.
    /// </value>
    DateTime EndTime { get; }

    /// <summary>
    /// Property indicating that sync log object was performed and finished at least somehow(success, error in failed state, etc...)
    /// </summary>
    bool IsFinished { get; }
    /// <summary>
    /// Error message
    /// </summary>
    string ErrorMessage { get; }
}
}
