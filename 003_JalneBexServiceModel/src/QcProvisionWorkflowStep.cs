/*
 * Wraps a workflow step's provision sync settings in a typed object. The constructor accepts only
 * a step whose settings exist and are of the provision type, and keeps the settings object it gets
 * from them. Every property reads from, or writes into, that settings object.
 */
namespace JalneBex.ServiceModel
{
    using System;
    using JalneBex.ServiceModel.Internal;

    public class QcProvisionWorkflowStep : QcWorkflowStep, IQcProvisionWorkflowStep
    {
        private readonly ProvisionSyncSettings syncSettings;

        internal QcProvisionWorkflowStep(QcService qcService, WorkflowStep workflowStepConfig)
            : base(qcService, workflowStepConfig)
        {
            // Missing settings, or deprovision-typed settings, throw InvalidOperationException
            // before any conversion is attempted. This keeps the field from ever holding null or
            // the wrong kind of settings.
            if ((workflowStepConfig.StepSyncSettings == null) || (workflowStepConfig.StepSyncSettings.Type != SyncSettingsType.Provision))
            {
                throw new InvalidOperationException();
            }
            this.syncSettings = workflowStepConfig.StepSyncSettings.AsProvisionSyncSettings;
        }

        public ContainerNodeCollection ProvisionFromContainers
        {
            get { return syncSettings.ProvisionFromContainers; }
        }

        public Filter ProvisionCondition
        {
            get { return syncSettings.ProvisionCondition; }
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

        public AttributeGenerationRuleCollection InitialAttributePopulationRules
        {
            // The public name differs from the underlying property, InitialPopulationRules, but
            // both refer to the same collection.
            get { return syncSettings.InitialPopulationRules; }
        }

        public ValueGenerationRule InitialPasswordRule
        {
            get { return this.syncSettings.InitialPasswordRule; }
            // Setting null here stores null in the settings, because no check is made.
            set { this.syncSettings.InitialPasswordRule = value; }
        }

        public AccountControlOptions UserAccountOptions
        {
            // Read-only: callers change account-control options through the returned object rather
            // than by replacing it.
            get { return this.syncSettings.AccountControl; }
        }
    }
}
