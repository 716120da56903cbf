using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// PasswordSynchronization is produced by password sync rules, not by workflow steps.
    /// </summary>
    public enum QcOperationType
    {
        Provision,
        Update,
        Deprovision,
        PasswordSynchronization
    }

    /// <summary>
    /// PartialSuccess means the run finished but some operations failed.
    /// </summary>
    public enum QcRunStatus
    {
        Success,
        PartialSuccess,
        Failed
    }

    public enum QcExecutionStatus
    {
        /// <summary>
        /// Execution is in progress.
        /// </summary>
        InProgress,
        /// <summary>
        /// Execution finished in test mode and now ready to commit changes.
        /// </summary>
        ReadyToCommitChanges,
        /// <summary>
        /// Execution finished.
        /// </summary>
        Finished
    }
}
