/*
 * Wraps a service-model workflow step and exposes its settings to the shell as read-only
 * properties. Most are direct pass-throughs, some renamed: RunBySchedule appears as RunByScheduler
 * and the sync scripts as execute scripts. GetSynsStepType derives the step kind from the runtime
 * type of the wrapped step. The other Generic wrappers use it with the Conver helpers to reach
 * kind-specific collections such as conditions and name-generation rules. Wrappers for conditions,
 * rules and connections are rebuilt on every property read. AddStep and GetSyncStepList produce
 * step wrappers parented to a workflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Generic
{
    public class QCSyncStep : QCChildBase
    {
        private QcWorkflowStep source;
        /// <summary>
        /// The parent is expected to be the owning QCWorkflow. With any other parent, Workflow
        /// returns null and saving name-generation rules throws.
        /// </summary>
        internal QCSyncStep(QcWorkflowStep source, QCChildBase parent)
            : base(source)
        {
            this.source = source;
            this.parent = parent;
        }
        public Guid Id
        {
            get
            {
                return Source.Id;
            }
        }
        public string Name
        {
            get
            {
                return source.Name;
            }
        }
        public int IndexInWorkflow
        {
            get
            {
                return source.IndexInWorkflow;
            }
        }
        public Guid WorkflowId
        {
            get
            {
                return source.WorkflowId;
            }
        }
        public Guid SourceConnectionId
        {
            get
            {
                return source.SourceConnectionId;
            }
        }
        public Guid TargetConnectionId
        {
            get
            {
                return source.TargetConnectionId;
            }
        }
        public string SourceObjectType
        {
            get
            {
                return Source.SourceObjectType;
            }
        }
        public string TargetObjectType
        {
            get
            {
                return Source.TargetObjectType;
            }
        }
        public bool RunByScheduler
        {
            get
            {
                return Source.RunBySchedule;
            }
        }
        public bool RunPreExecuteScript
        {
            get
            {
                return Source.RunPreSyncScript;
            }
        }
        public string PreExecuteScript
        {
            get
            {
                return Source.PreSyncScript;
            }
        }
        public bool RunPostExecuteScript
        {
            get
            {
                return Source.RunPostSyncScript;
            }
        }
        public string PostExecuteScript
        {
            get
            {
                return Source.PostSyncScript;
            }
        }
        /// <summary>
        /// The name comes from the runtime step kind, so a step of an unrecognised class reports
        /// Unknown.
        /// </summary>
        public string Type
        {
            get
            {
                return GetSynsStepType().ToString();
            }
        }
        public bool SourceDeltaProcessing
        {
            get
            {
                return Source.SourceDeltaProcessing;
            }
        }
        public bool TargetDeltaProcessing
        {
            get
            {
                return Source.TargetDeltaProcessing;
            }
        }
        public int ErrorsLimit
        {
            get
            {
                return Source.ErrorsLimit;
            }
        }
        public int SynchronizedObjectsLimit
        {
            get
            {
                return Source.SynchronizedObjectsLimit;
            }
        }
        public int SynchronizedObjectsPercentLimit
        {
            get
            {
                return Source.SynchronizedObjectsPercentLimit;
            }
        }
        internal QCWorkflow Workflow
        {
            get
            {
                if (parent is QCWorkflow)
                    return parent as QCWorkflow;
                return null;
            }
        }
        /// <summary>
        /// Rebuilt from the wrapped step on each read, so adding or removing items in the returned
        /// lists does not change the step.
        /// </summary>
        internal List<List<QCCondition>> Conditions
        {
            get
            {
                return QCCondition.GetList(this).ToList();
            }
        }
        /// <summary>
        /// Returns fresh wrappers on each read. QCNameGenerationRule.Priority therefore compares
        /// their Source objects, not the wrappers.
        /// </summary>
        internal QCNameGenerationRule[] NameGenerationRules
        {
            get
            {
                return QCNameGenerationRule.GetList(this).ToArray();
            }
        }
        /// <summary>
        /// Creates a new QCConnection around the step's source connection on each read.
        /// </summary>
        internal QCConnection SourceConnection
        {
            get
            {
                return new QCConnection(Source.SourceConnection);
            }
        }
        internal QCConnection TargetConnection
        {
            get
            {
                return new QCConnection(Source.TargetConnection);
            }
        }
        internal QcWorkflowStep Source
        {
            get
            {
                return source;
            }
        }
        internal List<QCNameGenerationRule> NameGenerationRulesList
        {
            get
            {
                return QCNameGenerationRule.GetList(this);
            }
        }
        /// <summary>
        /// Checks run in the order provision, update, deprovision. A step that matches none gives
        /// Unknown, which the switches in the other wrappers treat as nothing to read or write.
        /// </summary>
        internal SyncStepType GetSynsStepType()
        {
            if (Source is QcProvisionWorkflowStep)
                return SyncStepType.Provision;
            if (Source is QcUpdateWorkflowStep)
                return SyncStepType.Update;
            if (Source is QcDeprovisionWorkflowStep)
                return SyncStepType.Deprovision;
            return SyncStepType.Unknown;
        }
        /// <summary>
        /// Wraps each step of the workflow, in its stored order, under the given parent.
        /// </summary>
        internal static List<QCSyncStep> GetSyncStepList(QcWorkflow workflow, QCChildBase parent)
        {
            var newList = new List<QCSyncStep>();
            foreach (var step in workflow.Steps)
            {
                newList.Add(new QCSyncStep(step, parent));
            }
            return newList;
        }
        /// <summary>
        /// Uses as, so a step of another kind yields null instead of throwing. Callers check for
        /// null before touching kind-specific collections.
        /// </summary>
        internal static QcProvisionWorkflowStep ConverStepToProvisonStep(QcWorkflowStep sourceStep)
        {
            return sourceStep as QcProvisionWorkflowStep;
        }
        internal static QcDeprovisionWorkflowStep ConverStepToDeprovisionStep(QcWorkflowStep sourceStep)
        {
            return sourceStep as QcDeprovisionWorkflowStep;
        }
        internal static QcUpdateWorkflowStep ConverStepToUpdateStep(QcWorkflowStep sourceStep)
        {
            return sourceStep as QcUpdateWorkflowStep;
        }
        /// <summary>
        /// Asks the workflow's source to create a step of the requested kind and wraps it with the
        /// workflow as parent. Unknown returns null.
        /// </summary>
        internal static QCSyncStep AddStep(QCWorkflow workflow, SyncStepType stepType)
        {
            switch (stepType)
            {
                case SyncStepType.Provision:
                    return new QCSyncStep(workflow.Source.CreateProvisionWorkflowStep(), workflow);
                case SyncStepType.Deprovision:
                    return new QCSyncStep(workflow.Source.CreateDeprovisionWorkflowStep(), workflow);
                case SyncStepType.Update:
                    return new QCSyncStep(workflow.Source.CreateUpdateWorkflowStep(), workflow);
            }
            return null;
        }
    }
}
