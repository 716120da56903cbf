using System;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents workflow step.
    /// </summary>
    public interface IQcWorkflowStep
    {
        /// <summary>
        /// Gets worfklow step identifier.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets or sets workflow step name.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Gets step index in the parent workflow.
        /// </summary>
        int IndexInWorkflow { get; }

        /// <summary>
        /// Gets parent workflow identifier.
        /// </summary>
        Guid WorkflowId { get; }

        /// <summary>
        /// Gets source connection.
        /// </summary>
        IQcConnection SourceConnection { get; }

        /// <summary>
        /// Gets target connection.
        /// </summary>
        IQcConnection TargetConnection { get; }

        /// <summary>
        /// Gets or sets source connection identifier.
        /// </summary>
        Guid SourceConnectionId { get; set; }

        /// <summary>
        /// Gets target connection identifier.
        /// </summary>
        Guid TargetConnectionId { get; }

        /// <summary>
        /// Gets or sets source object type.
        /// </summary>
        String SourceObjectType { get; set; }

        /// <summary>
        /// Gets or sets target object type.
        /// </summary>
        String TargetObjectType { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether the step runs when the workflow is started by its
        /// schedule. Only the setter's presence and the name are shown; the effect on manual runs
        /// is decided by the service.
        /// </summary>
        bool RunBySchedule { get; set; }

        /// <summary>
        /// Source delta processing 
        /// </summary>
        bool SourceDeltaProcessing { get; set; }
        /// <summary>
        /// Gets or sets value indicating whether target delta processing should be enabled.
        /// </summary>
        bool TargetDeltaProcessing { get; set; }

        /// <summary>
        /// Gets or sets upper limit for the amount of errors.
        /// </summary>
        int ErrorsLimit { get; set; }

        /// <summary>
        /// Gets or sets upper limit for the amount of synchronized objects.
        /// </summary>
        int SynchronizedObjectsLimit { get; set; }

        /// <summary>
        /// Gets or sets upper limit for the percentage of the amount of synchronized objects.
        /// </summary>
        int SynchronizedObjectsPercentLimit { get; set; }

        /// <summary>
        /// Gets step extensions handlers.
        /// </summary>
        WorkflowStepExtensionHandlers ExtensionHandlers { get; }
    }
}
