using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// The steps of workflows for the step cmdlets.
    /// </summary>
    internal class SyncStepManager : BaseManager
    {
        public SyncStepManager(object connection, IParameterCollection parameteCollection) : base(connection, parameteCollection)
        {
        }

        /// <summary>
        /// True for a step, or for a list whose items are all steps.
        /// </summary>
        public static bool IsSyncStepList(object list)
        {
            var items = ConnectionManager.AsItems(list).ToList();
            return items.Count > 0 && items.All(x => x is QCSyncStep);
        }

        /// <summary>
        /// The workflows named by a cmdlet argument (names, Guids or workflows), or all of them
        /// when the argument was not given.
        /// </summary>
        internal List<QCWorkflow> GetWorkflows(ParameterValue workflows)
        {
            if (workflows.IsEmpty)
            {
                return QCWorkflow.GetWorkflowList(Service.GetWorkflows(), null);
            }
            List<QCWorkflow> result = null;
            foreach (object item in ConnectionManager.AsItems(workflows.Value))
            {
                QCWorkflow workflow;
                Guid guid;
                if (item is QCWorkflow)
                    workflow = WorkflowManager.GetWorkflow(item as QCWorkflow, Service);
                else if (item is Guid)
                    workflow = WorkflowManager.GetWorkflow((Guid)item, Service);
                else if (Guid.TryParse(item.ToString(), out guid))
                    workflow = WorkflowManager.GetWorkflow(guid, Service);
                else
                    workflow = WorkflowManager.GetWorkflow(item.ToString(), Service);
                AddToList(ref result, workflow, (x, y) => x.Id == y.Id);
            }
            return result ?? new List<QCWorkflow>();
        }

        /// <summary>
        /// The steps of the workflows given by Workflow (of all workflows when it is not given),
        /// kept to the ones that Identity names (by name, Guid or step) and to the positions that
        /// Index gives.
        /// </summary>
        public List<QCSyncStep> GetSynsSteps()
        {
            IEnumerable<QCSyncStep> steps = GetWorkflows(Parametes.Get(ParameterId.Workflows)).SelectMany(w => w.Steps);
            ParameterValue identity = Parametes.Get(ParameterId.Steps);
            if (!identity.IsEmpty)
            {
                var names = ConnectionManager.AsItems(identity.Value)
                    .Select(x => x is QCSyncStep ? (x as QCSyncStep).Id.ToString() : x.ToString()).ToList();
                steps = steps.Where(s => names.Any(n => string.Equals(n, s.Name, StringComparison.OrdinalIgnoreCase) || string.Equals(n, s.Id.ToString(), StringComparison.OrdinalIgnoreCase)));
            }
            int[] index = Parametes.Get<int[]>(ParameterId.Index);
            if (index != null)
            {
                steps = steps.Where(s => index.Contains(s.IndexInWorkflow));
            }
            return steps.ToList();
        }

        /// <summary>
        /// Adds a step of the given type to the workflow, named as given and from the source
        /// connection (Connection) to the target connection (ConnectionTarget), and saves the
        /// workflow.
        /// </summary>
        public List<QCSyncStep> NewSynsStep()
        {
            QCWorkflow workflow = GetWorkflows(Parametes.Get(ParameterId.Workflow)).SingleOrDefault();
            if (workflow == null)
            {
                throw new Exception("Workflow with the specified name not found. Specify an existing workflow.");
            }
            SyncStepType stepType;
            if (!Enum.TryParse(Parametes.Get<string>(ParameterId.SyncType), true, out stepType) || stepType == SyncStepType.Unknown)
            {
                throw new Exception("Type not found.");
            }
            QCConnection source = GetStepConnection(ParameterId.Connection);
            QCConnection target = GetStepConnection(ParameterId.ConnectionTarget);
            QCSyncStep step = QCSyncStep.AddStep(workflow, stepType);
            step.Source.Name = Parametes.Get<string>(ParameterId.Name);
            step.Source.SourceConnectionId = source.Id;
            step.Source.TargetConnectionId = target.Id;
            workflow.SaveConfiguration();
            return new List<QCSyncStep> { step };
        }

        private QCConnection GetStepConnection(ParameterId id)
        {
            object connectionValue = ConnectionManager.AsItems(Parametes.Get(id).Value).SingleOrDefault();
            QCConnection connection = connectionValue as QCConnection
                ?? ConnectionManager.GetConnection(connectionValue?.ToString(), Service);
            if (connection == null)
            {
                throw new Exception("Connection with the specified name not found. Specify an existing connection.");
            }
            return connection;
        }
    }
}
