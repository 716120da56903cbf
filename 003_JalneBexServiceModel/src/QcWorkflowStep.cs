/*
 * Wraps one workflow step's configuration object and exposes it as an IQcWorkflowStep. Most
 * properties read and write fields of the WorkflowStep passed to the constructor directly.
 * Connection properties and RunWithObject go through the QcService's client instead. The three
 * limit properties turn a single int into an on/off flag plus a count, where zero or less means
 * off. The two object-count limits share one flag and one count, so they cannot both be active.
 */
using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public abstract class QcWorkflowStep : IQcWorkflowStep
    {
        /// <summary>
        /// Setters change this object in place and do nothing else here, so anyone holding the same
        /// WorkflowStep sees the edits.
        /// </summary>
        private readonly WorkflowStep workflowStepConfig;
        /// <summary>
        /// Supplies the client used for connection lookups and step runs, and is handed on to each
        /// ApiQcConnection created here.
        /// </summary>
        private readonly QcService qcService;

        internal QcWorkflowStep(QcService qcService, WorkflowStep workflowStepConfig)
        {
            this.qcService = qcService;
            this.workflowStepConfig = workflowStepConfig;
        }

        public string Name
        {
            get { return workflowStepConfig.Name; }
            set { workflowStepConfig.Name = value; }
        }

        public Guid Id
        {
            get { return workflowStepConfig.Id; }
        }

        public int IndexInWorkflow
        {
            get { return workflowStepConfig.OrderInWorkflow; }
        }

        public Guid WorkflowId
        {
            get { return workflowStepConfig.WorkflowId; }
        }

        public QcConnection SourceConnection
        {
            get
            {
                // Each read does a fresh lookup by id and builds a new wrapper, so two reads
                // return distinct objects.
                var connection = qcService.QcServiceClient.GetConnectionById(workflowStepConfig.SourceConnectionId);
                if (connection == null)
                {
                    // An id the client does not resolve, for example one set through
                    // SourceConnectionId, only fails here, with no message.
                    throw new InvalidOperationException();
                }

                return new ApiQcConnection(qcService, connection);
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the public property, so interface callers get
        /// the same ApiQcConnection.
        /// </summary>
        IQcConnection IQcWorkflowStep.SourceConnection
        {
            get { return SourceConnection; }
        }

        public QcConnection TargetConnection
        {
            get
            {
                // Same lookup as SourceConnection but keyed on TargetConnectionId, with the same
                // failure on an unresolved id.
                var connection = qcService.QcServiceClient.GetConnectionById(workflowStepConfig.TargetConnectionId);
                if (connection == null)
                {
                    throw new InvalidOperationException();
                }

                return new ApiQcConnection(qcService, connection);
            }
        }

        IQcConnection IQcWorkflowStep.TargetConnection
        {
            get { return TargetConnection; }
        }

        public Guid SourceConnectionId
        {
            get { return workflowStepConfig.SourceConnectionId; }
            // No check against the client happens when the id is set.
            set { workflowStepConfig.SourceConnectionId = value; }
        }

        public Guid TargetConnectionId
        {
            get { return workflowStepConfig.TargetConnectionId; }
            set { workflowStepConfig.TargetConnectionId = value; }
        }

        public string SourceObjectType
        {
            get { return workflowStepConfig.SourceObjectType; }
            set { workflowStepConfig.SourceObjectType = value; }
        }

        public string TargetObjectType
        {
            get { return workflowStepConfig.TargetObjectType; }
            set { workflowStepConfig.TargetObjectType = value; }
        }

        public bool RunBySchedule
        {
            get { return workflowStepConfig.RunByScheduler; }
            set { workflowStepConfig.RunByScheduler = value; }
        }

        public bool RunPreSyncScript
        {
            get { return workflowStepConfig.RunPreSyncScript; }
            set { workflowStepConfig.RunPreSyncScript = value; }
        }

        public string PreSyncScript
        {
            get { return workflowStepConfig.PreSyncScript; }
            set { workflowStepConfig.PreSyncScript = value; }
        }

        public bool RunPostSyncScript
        {
            get { return workflowStepConfig.RunPostSyncScript; }
            set { workflowStepConfig.RunPostSyncScript = value; }
        }

        public string PostSyncScript
        {
            get { return workflowStepConfig.PostSyncScript; }
            set { workflowStepConfig.PostSyncScript = value; }
        }

        public WorkflowStepExtensionHandlers ExtensionHandlers
        {
            get { return workflowStepConfig.ExtensionHandlers; }
        }

        public bool SourceDeltaProcessing
        {
            // Reaches through SourceDeltaImportOptions, so a null options object on the config
            // throws NullReferenceException.
            get { return workflowStepConfig.SourceDeltaImportOptions.UseDeltaImport; }
            set { workflowStepConfig.SourceDeltaImportOptions.UseDeltaImport = value; }
        }

        public bool TargetDeltaProcessing
        {
            get { return workflowStepConfig.TargetDeltaImportOptions.UseDeltaImport; }
            set { workflowStepConfig.TargetDeltaImportOptions.UseDeltaImport = value; }
        }

        /// <summary>
        /// Zero means no error limit. Setting 5 stores StopOnError true and ErrorCount 5, and the
        /// getter returns 5. Setting -3 stores false and 0, and the getter returns 0.
        /// </summary>
        public int ErrorsLimit
        {
            get
            {
                // While StopOnError is false, any stored ErrorCount is hidden and 0 is reported.
                return workflowStepConfig.StepThresholdOptions.StopOnError
                           ? workflowStepConfig.StepThresholdOptions.ErrorCount
                           : 0;
            }
            set
            {
                if (value <= 0)
                {
                    workflowStepConfig.StepThresholdOptions.StopOnError = false;
                    workflowStepConfig.StepThresholdOptions.ErrorCount = 0;
                }
                else
                {
                    workflowStepConfig.StepThresholdOptions.StopOnError = true;
                    workflowStepConfig.StepThresholdOptions.ErrorCount = value;
                }
            }
        }

        /// <summary>
        /// Shares StopOnThreshold and ThresholdCount with SynchronizedObjectsPercentLimit, with
        /// Type deciding which of the two is active. For example, setting this to 100 and then the
        /// percent limit to 10 leaves Type PercentOfScope and count 10, so this getter then reads
        /// 0.
        /// </summary>
        public int SynchronizedObjectsLimit
        {
            get
            {
                // Both the flag and a matching Type are needed, otherwise the count belongs to the
                // percent limit and 0 is reported.
                return workflowStepConfig.StepThresholdOptions.StopOnThreshold &&
                       workflowStepConfig.StepThresholdOptions.Type == ThresholdType.NumberOfOperations
                           ? workflowStepConfig.StepThresholdOptions.ThresholdCount
                           : 0;
            }
            set
            {
                if (value <= 0)
                {
                    // Clears the shared flag whatever the Type is, so assigning zero here also
                    // switches off an active percent limit.
                    workflowStepConfig.StepThresholdOptions.StopOnThreshold = false;
                    workflowStepConfig.StepThresholdOptions.ThresholdCount = 0;
                }
                else
                {
                    workflowStepConfig.StepThresholdOptions.StopOnThreshold = true;
                    // Type is written with the count so that this getter, and not the percent
                    // getter, reports the value.
                    workflowStepConfig.StepThresholdOptions.Type = ThresholdType.NumberOfOperations;
                    workflowStepConfig.StepThresholdOptions.ThresholdCount = value;
                }
            }
        }

        public int SynchronizedObjectsPercentLimit
        {
            get
            {
                return workflowStepConfig.StepThresholdOptions.StopOnThreshold &&
                       workflowStepConfig.StepThresholdOptions.Type == ThresholdType.PercentOfScope
                           ? workflowStepConfig.StepThresholdOptions.ThresholdCount
                           : 0;
            }
            set
            {
                if (value <= 0)
                {
                    // As with the count limit, zero or less clears the shared flag and count,
                    // which also disables an active count limit.
                    workflowStepConfig.StepThresholdOptions.StopOnThreshold = false;
                    workflowStepConfig.StepThresholdOptions.ThresholdCount = 0;
                }
                else
                {
                    workflowStepConfig.StepThresholdOptions.StopOnThreshold = true;
                    // Setting PercentOfScope makes SynchronizedObjectsLimit read 0 from now on.
                    workflowStepConfig.StepThresholdOptions.Type = ThresholdType.PercentOfScope;
                    workflowStepConfig.StepThresholdOptions.ThresholdCount = value;
                }
            }
        }

        public SystemEntry RunWithObject(SystemEntry sourceObject)
        {
            // Passes only the workflow id and step id with the object. Settings changed through
            // this wrapper's setters are not sent by this call, and the client's result is
            // returned as is.
            return qcService.QcServiceClient.RunWorkflowStepWithObject(workflowStepConfig.WorkflowId,
                                                                        workflowStepConfig.Id, 
                                                                        sourceObject);
        }
    }
}
