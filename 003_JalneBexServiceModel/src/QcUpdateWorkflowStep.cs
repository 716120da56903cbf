/*
 * Exposes the update-specific settings of one workflow step as properties that read from the
 * step's update sync settings; TargetContainer can also be written.
 */
using System;

using JalneBex.ServiceModel.Internal;


namespace JalneBex.ServiceModel
{
    /// <summary> Represents Update step of workflow </summary>
    public class QcUpdateWorkflowStep : QcWorkflowStep, IQcUpdateWorkflowStep
    {
        private readonly UpdateSyncSettings syncSettings;

        internal QcUpdateWorkflowStep(QcService qcService, WorkflowStep workflowStepConfig)
            : base(qcService, workflowStepConfig)
        {
            // Rejects a step with no sync settings, or with settings of another type, by throwing
            // InvalidOperationException with no message. QcWorkflow builds this wrapper only for
            // steps whose type is Update.
            if (workflowStepConfig.StepSyncSettings == null || workflowStepConfig.StepSyncSettings.Type != SyncSettingsType.Update)
            {
                throw new InvalidOperationException();
            }

            this.syncSettings = workflowStepConfig.StepSyncSettings.AsUpdateSyncSettings;
        }

        /// <summary> Indicates the update from containers </summary>
        public ContainerNodeCollection UpdateFromContainers
        {
            get
            {
                return syncSettings.UpdateFromContainers;
            }
        }

        /// <summary> Indicates the update condition </summary>
        public Filter UpdateCondition
        {
            get
            {
                return syncSettings.UpdateCondition;
            }
        }

        /// <summary> Indicates the update attribute rules </summary>
        public AttributeGenerationRuleCollection UpdateAttributeRules
        {
            get
            {
                return syncSettings.UpdateRules;
            }
        }

        /// <summary> Indicates the target container  </summary>
        public ContainerRule TargetContainer
        {
            get
            {
                return syncSettings.TargetContainer;
            }
            // The only setter in this class; it assigns through the syncSettings view taken in the
            // constructor.
            set
            {
                syncSettings.TargetContainer = value;
            }
        }

        public ValueGenerationRuleCollection NameGenerationRules
        {
            get
            {
                return syncSettings.NameGenerationRules;
            }
        }
    }
}
