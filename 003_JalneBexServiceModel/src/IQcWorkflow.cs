using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents workflow.
    /// </summary>
    public interface IQcWorkflow
    {
        /// <summary>
        /// Gets workflow identifier.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets or sets workflow name.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Gets collection of workflow steps.
        /// </summary>
        IEnumerable<IQcWorkflowStep> Steps { get; }

        /// <summary>
        /// Gets workflow schedule settings.
        /// </summary>
        IQcScheduleSettings ScheduleSettings { get; }

        /// <summary>
        /// Creates new provision workflow step.
        /// </summary>
        IQcProvisionWorkflowStep CreateProvisionWorkflowStep();

        /// <summary>
        /// Creates new update workflow step.
        /// </summary>
        IQcUpdateWorkflowStep CreateUpdateWorkflowStep();

        /// <summary>
        /// Creates new deprovision workflow step.
        /// </summary>
        IQcDeprovisionWorkflowStep CreateDeprovisionWorkflowStep();

        /// <summary>
        /// Deletes workflow step by index.
        /// </summary>
        /// <param name="stepIndex">Workflow step index.</param>
        void DeleteWorkflowStep(int stepIndex);

        /// <summary>
        /// Deletes workflow step by identifier.
        /// </summary>
        /// <param name="stepId">Workflow step identifier.</param>
        void DeleteWorkflowStep(Guid stepId);

        /// <summary>
        /// Moves a step to the specified index in the sequence of steps.
        /// </summary>
        /// <param name="stepIndex">The index in the sequence of steps of the step to move.</param>
        /// <param name="newStepIndex">New index in the sequence of steps.</param>
        void MoveStep(int stepIndex, int newStepIndex);

        /// <summary>
        /// Moves down a step in the sequence of steps.
        /// Does nothing if the step is the last one in the sequence.
        /// </summary>
        /// <param name="stepIndex">The index of the step to move down.</param>
        void MoveStepDown(int stepIndex);

        /// <summary>
        /// Moves up a step in the sequence of steps.
        /// Does nothing if the step is the first one in the sequence.
        /// </summary>
        /// <param name="stepIndex">The index of the step to move up.</param>
        void MoveStepUp(int stepIndex);

        /// <summary>
        /// Gets specific worfklow step by its ID.
        /// </summary>
        /// <param name="stepId">Worfklow step ID.</param>
        IQcWorkflowStep GetStep(Guid stepId);

        /// <summary>
        /// Gets specific worfklow step by its index.
        /// </summary>
        /// <param name="stepIndex">Worfklow step index.</param>
        IQcWorkflowStep GetStep(int stepIndex);

        /// <summary>
        /// Starts workflow execution.
        /// </summary>
        long Run();

        /// <summary>
        /// Runs workflow (quick run).
        /// </summary>
        long Run(IList<Guid> filter);

        /// <summary>
        /// Starts workflow test execution.
        /// </summary>
        long TestRun();

        /// <summary>
        /// Starts workflow test execution (quick run)
        /// </summary>
        long TestRun(IList<Guid> filter);

        /// <summary>
        /// Stops worfklow execution.
        /// </summary>
        /// <param name="runId">Worfklow run identifier.</param>
        void StopRun(long runId);

        /// <summary>
        /// Commits workflow execution.
        /// </summary>
        /// <param name="runId">Worfklow run identifier.</param>
        void CommitRun(long runId);

        /// <summary>
        /// Saves workflow configuration.
        /// </summary>
        void SaveConfiguration();
    }
}
