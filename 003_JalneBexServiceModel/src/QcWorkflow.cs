/*
 * Wraps one workflow configuration and its service, letting callers edit steps in memory, persist
 * them, and start, stop or commit runs through the service client. Every step edit acts on
 * workflowConfig.Steps. The step objects handed out are fresh wrappers built by CreateWorkflowStep
 * around the stored step configurations. Nothing reaches the service until SaveConfiguration,
 * which fills in missing linked-pair ids, saves the workflow and then, if the schedule was ever
 * read, saves the schedule too. The run methods pass only the workflow id, not the in-memory
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary> Represents the workflow </summary>
    public class QcWorkflow : IQcWorkflow
    {
        /// <summary>
        /// Every property, step edit and save reads or changes this configuration; step wrappers
        /// receive its individual step entries.
        /// </summary>
        private readonly Workflow workflowConfig;
        private readonly QcService qcService;
        /// <summary>
        /// Created on the first read of ScheduleSettings and null until then. SaveConfiguration
        /// relies on that null to skip saving the schedule.
        /// </summary>
        private QcScheduleSettings qcScheduleSettings;

        internal QcWorkflow(QcService qcService, Workflow workflowConfig)
        {
            this.qcService = qcService;
            this.workflowConfig = workflowConfig;
        }

        /// <summary> Indicates the workflow name </summary>
        public String Name
        {
            get
            {
                return workflowConfig.Name;
            }

            set
            {
                workflowConfig.Name = value;
            }
        }

        /// <summary> Indicates the workflow id </summary>
        public Guid Id
        {
            get
            {
                return workflowConfig.Id;
            }
        }

        /// <summary> Indicates the workflow steps. Read-only collection. </summary>
        public IEnumerable<QcWorkflowStep> Steps
        {
            get
            {
                // This is an iterator, so steps are wrapped only as the caller enumerates, and
                // each enumeration builds new wrapper objects. A step with missing or unknown sync
                // settings throws only when enumeration reaches it.
                foreach (WorkflowStep stepConfig in workflowConfig.Steps)
                {
                    yield return CreateWorkflowStep(stepConfig);
                }
            }
        }

        /// <summary> Indicates the workflow schedule settings </summary>
        public QcScheduleSettings ScheduleSettings
        {
            get
            {
                // Built lazily, once per QcWorkflow instance, for this workflow's id.
                if (this.qcScheduleSettings == null)
                {
                    this.qcScheduleSettings = new QcScheduleSettings(this.qcService, this.workflowConfig.Id);
                }

                return this.qcScheduleSettings;
            }
        }

        #region Explicit interface implementations

        IEnumerable<IQcWorkflowStep> IQcWorkflow.Steps
        {
            get
            {
                // Cast is applied lazily, element by element, as the caller enumerates.
                return this.Steps.Cast<IQcWorkflowStep>();
            }
        }

        IQcScheduleSettings IQcWorkflow.ScheduleSettings
        {
            get
            {
                return this.ScheduleSettings;
            }
        }

        #endregion

        /// <summary> Creates provision workflow step within workflow </summary>
        public QcProvisionWorkflowStep CreateProvisionWorkflowStep()
        {
            WorkflowStep workflowStepConfig = new WorkflowStep();
            // Sync settings are attached before the step is appended and wrapped, so the wrapper's
            // type check sees them. The step exists only in memory until SaveConfiguration runs.
            workflowStepConfig.StepSyncSettings = SyncSettingsFactory.CreateProvisionSyncSettings();
            this.workflowConfig.Steps.Add(workflowStepConfig);
            return new QcProvisionWorkflowStep(qcService, workflowStepConfig);
        }

        IQcProvisionWorkflowStep IQcWorkflow.CreateProvisionWorkflowStep()
        {
            return this.CreateProvisionWorkflowStep();
        }

        /// <summary> Creates update workflow step within workflow </summary>
        public QcUpdateWorkflowStep CreateUpdateWorkflowStep()
        {
            WorkflowStep workflowStepConfig = new WorkflowStep();
            // Same pattern as CreateProvisionWorkflowStep, with update settings, so the
            // QcUpdateWorkflowStep constructor accepts the step.
            workflowStepConfig.StepSyncSettings = SyncSettingsFactory.CreateUpdateSyncSettings();
            this.workflowConfig.Steps.Add(workflowStepConfig);
            return new QcUpdateWorkflowStep(this.qcService, workflowStepConfig);
        }

        IQcUpdateWorkflowStep IQcWorkflow.CreateUpdateWorkflowStep()
        {
            return this.CreateUpdateWorkflowStep();
        }

        /// <summary> Creates deprovision workflow step within workflow </summary>
        public QcDeprovisionWorkflowStep CreateDeprovisionWorkflowStep()
        {
            WorkflowStep workflowStepConfig = new WorkflowStep();
            workflowStepConfig.StepSyncSettings = SyncSettingsFactory.CreateDeprovisionSyncSettings();
            this.workflowConfig.Steps.Add(workflowStepConfig);
            return new QcDeprovisionWorkflowStep(this.qcService, workflowStepConfig);
        }

        IQcDeprovisionWorkflowStep IQcWorkflow.CreateDeprovisionWorkflowStep()
        {
            return this.CreateDeprovisionWorkflowStep();
        }

        /// <summary> Deletes the step with the specified index </summary>
        public void DeleteWorkflowStep(Int32 stepIndex)
        {
            this.workflowConfig.Steps.RemoveAt(stepIndex);
        }

        /// <summary> Deletes the step with the specified id </summary>
        public void DeleteWorkflowStep(Guid stepId)
        {
            this.workflowConfig.Steps.Remove(stepId);
        }

        /// <summary> Moves step in workflow </summary>
        public void MoveStep(Int32 stepIndex, Int32 newStepIndex)
        {
            this.workflowConfig.Steps.MoveStep(stepIndex, newStepIndex);
        }

        /// <summary> Moves step down in workflow </summary>
        public void MoveStepDown(Int32 stepIndex)
        {
            this.workflowConfig.Steps.MoveStepDown(stepIndex);
        }

        /// <summary> Moves step up in workflow </summary>
        public void MoveStepUp(Int32 stepIndex)
        {
            this.workflowConfig.Steps.MoveStepUp(stepIndex);
        }

        /// <summary> Returns step by step id </summary>
        public QcWorkflowStep GetStep(Guid stepId)
        {
            // Each call builds a new wrapper, so two calls with the same id return objects that
            // are not reference-equal.
            return CreateWorkflowStep(this.workflowConfig.Steps[stepId]);
        }

        IQcWorkflowStep IQcWorkflow.GetStep(Guid stepId)
        {
            return this.GetStep(stepId);
        }

        /// <summary> Returns step by step index </summary>
        public QcWorkflowStep GetStep(Int32 stepIndex)
        {
            return CreateWorkflowStep(this.workflowConfig.Steps[stepIndex]);
        }

        IQcWorkflowStep IQcWorkflow.GetStep(Int32 stepIndex)
        {
            return this.GetStep(stepIndex);
        }

        /// <summary> Starts workflow execution </summary>
        public Int64 Run()
        {
            // The third argument is true here and false in TestRun, which is the only difference
            // between the two. These overloads pass a null filter; the others forward the caller's
            // list of ids.
            return this.qcService.QcServiceClient.StartWorkflowRun(this.workflowConfig.Id, null, true);
        }

        public Int64 Run(IList<Guid> filter)
        {
            return this.qcService.QcServiceClient.StartWorkflowRun(this.workflowConfig.Id, filter, true);
        }

        /// <summary> Starts workflow test execution. Changes will not be persisted </summary>
        public Int64 TestRun()
        {
            // Passing false is all that separates this from Run; CommitRun is the method that
            // commits a test run.
            return this.qcService.QcServiceClient.StartWorkflowRun(this.workflowConfig.Id, null, false);
        }

        public Int64 TestRun(IList<Guid> filter)
        {
            return this.qcService.QcServiceClient.StartWorkflowRun(this.workflowConfig.Id, filter, false);
        }

        /// <summary> Stops already exising workflow execution </summary>
        public void StopRun(Int64 runId)
        {
            this.qcService.QcServiceClient.StopWorkflowRun(runId);
        }

        /// <summary> Commits test run of workflow </summary>
        public void CommitRun(Int64 runId)
        {
            this.qcService.QcServiceClient.CommitWorkflowRun(runId);
        }

        /// <summary> Saves changes of the Workflow  </summary>
        public void SaveConfiguration()
        {
            // Serves as the out target of both lookups below. After them it holds the object-type
            // pair result, not the connection-pair result.
            Boolean isNewPair;

            // Validation and linking run step by step. If a later step fails, earlier steps may
            // already be linked and their pairs saved, while the workflow itself is not saved.
            foreach (WorkflowStep step in workflowConfig.Steps)
            {
                // Each check throws InvalidOperationException naming the field and the step's
                // OrderInWorkflow. An empty Guid, or a null or empty string, counts as missing.
                if (step.SourceConnectionId == Guid.Empty)
                {
                    throw new InvalidOperationException(String.Format("SourceConnectionId is not specified. Step index: {0}", step.OrderInWorkflow));
                }

                if (step.TargetConnectionId == Guid.Empty)
                {
                    throw new InvalidOperationException(String.Format("TargetConnectionId is not specified. Step index: {0}", step.OrderInWorkflow));
                }

                if (String.IsNullOrEmpty(step.SourceObjectType))
                {
                    throw new InvalidOperationException(String.Format("SourceObjectType is not specified. Step index: {0}", step.OrderInWorkflow));
                }

                if (String.IsNullOrEmpty(step.TargetObjectType))
                {
                    throw new InvalidOperationException(String.Format("TargetObjectType is not specified. Step index: {0}", step.OrderInWorkflow));
                }

                // Only steps with no linked object types pair are linked here; steps that already
                // have one keep their ids.
                if (step.LinkedObjectTypesPairId == Guid.Empty)
                {
                    // The full list of pairs is fetched for each such step, so three unlinked
                    // steps cause three calls to the service.
                    LinkedConnectionsPair[] linkedConncetionsPairs = this.qcService.QcServiceClient.EnumerateLinkedConnectionsPairs();
                    LinkedConnectionsPair linkedConnectionPair = linkedConncetionsPairs.GetExistingOrCreateNewItem(step.SourceConnectionId, step.TargetConnectionId, out isNewPair);
                    LinkedObjectTypesPair objectTypePair = linkedConnectionPair.LinkedObjectTypePairs.GetExistingOrCreateNewItem(step.SourceConnectionId, step.TargetConnectionId, step.SourceObjectType, step.TargetObjectType, out isNewPair);

                    // The connections pair, which holds the object-type pairs, is saved when the
                    // object-type lookup reported a new item.
                    if (isNewPair)
                    {
                        this.qcService.QcServiceClient.SaveLinkedConnectionsPair(linkedConnectionPair);
                    }

                    // Both ids come from the object-type pair. They are set before SaveWorkflow
                    // below so the saved workflow carries them.
                    step.LinkedConnectionsPairId = objectTypePair.LinkedConnectionsPairId;
                    step.LinkedObjectTypesPairId = objectTypePair.Id;
                }
            }

            // Reached only after every step has passed validation and linking.
            this.qcService.QcServiceClient.SaveWorkflow(this.workflowConfig);

            // The schedule is saved only if ScheduleSettings was read on this instance, because
            // that read is what creates qcScheduleSettings.
            if (this.qcScheduleSettings != null)
            {
                this.qcService.QcServiceClient.SaveWorkflowSchedule(this.qcScheduleSettings.GetWorkflowScheduleConfiguration(this.Id));
            }
        }

        /// <summary> Converts configuration step  </summary>
        private QcWorkflowStep CreateWorkflowStep(WorkflowStep workflowStepConfig)
        {
            // A missing sync settings object and an unrecognized Type both throw
            // InvalidOperationException with no message. QcUpdateWorkflowStep's constructor checks
            // its type again.
            if (workflowStepConfig.StepSyncSettings == null)
            {
                throw new InvalidOperationException();
            }

            switch (workflowStepConfig.StepSyncSettings.Type)
            {
                case SyncSettingsType.Provision:
                    return new QcProvisionWorkflowStep(this.qcService, workflowStepConfig);

                case SyncSettingsType.Update:
                    return new QcUpdateWorkflowStep(this.qcService, workflowStepConfig);

                case SyncSettingsType.Deprovision:
                    return new QcDeprovisionWorkflowStep(this.qcService, workflowStepConfig);

                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
