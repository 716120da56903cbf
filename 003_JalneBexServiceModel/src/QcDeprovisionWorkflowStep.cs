/*
 * Wraps a workflow step's deprovision sync settings in a typed object. The constructor accepts
 * only a step whose settings exist and are of the deprovision type, and keeps the settings object
 * it gets from them. Every property then reads from, or writes into, that one settings object.
 */
namespace JalneBex.ServiceModel
{
    using System;
    using JalneBex.ServiceModel.Internal;

    public class QcDeprovisionWorkflowStep : QcWorkflowStep, IQcDeprovisionWorkflowStep
    {
        private readonly DeprovisionSyncSettings syncSettings;

        internal QcDeprovisionWorkflowStep(QcService qcService, WorkflowStep workflowStepConfig)
            : base(qcService, workflowStepConfig)
        {
            // Missing settings, or settings of any other type such as provision, throw
            // InvalidOperationException with no message. This check must run first, because the
            // next step would otherwise dereference null or convert the wrong kind of settings.
            if ((workflowStepConfig.StepSyncSettings == null) || (workflowStepConfig.StepSyncSettings.Type != SyncSettingsType.Deprovision))
            {
                throw new InvalidOperationException();
            }
            this.syncSettings = workflowStepConfig.StepSyncSettings.AsDeprovisionSyncSettings;
        }

        public DeprovisionCriteria Criteria
        {
            get { return this.syncSettings.Criteria; }
            // Setters change the settings object held in the field, not a copy kept by this
            // wrapper.
            set { this.syncSettings.Criteria = value; }
        }

        public ContainerNodeCollection DeprovisionFromContainers
        {
            // Collection properties have no setter, so callers edit their contents in place.
            get { return syncSettings.DeprovisionFromContainers; }
        }

        public Filter DeprovisionCondition
        {
            get { return syncSettings.DeprovisionCondition; }
        }

        public DeprovisionAction Action
        {
            get { return syncSettings.Action; }
            set { syncSettings.Action = value; }
        }

        public AttributeGenerationRuleCollection DeprovisionRules
        {
            get { return syncSettings.DeprovisionRules; }
        }

        public ContainerRule TargetContainer
        {
            get { return this.syncSettings.TargetContainer; }
            set { this.syncSettings.TargetContainer = value; }
        }

        public ValueGenerationRuleCollection NameGenerationRules
        {
            get { return syncSettings.NameGenerationRules; }
        }
    }
}
