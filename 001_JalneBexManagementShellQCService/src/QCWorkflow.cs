/*
 * Wraps a Workflow and exposes its name, id and steps. The constructor rejects null, so every
 * property can read the wrapped workflow.
 */
using System;

using JalneBex.ServiceModel.Internal;


namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCWorkflow
    {
        /// <summary>
        /// Readonly, so the wrapped workflow stays the one given at construction.
        /// </summary>
        private readonly Workflow Workflow;

        public string Name
        {
            get { return Workflow.Name; }
        }

        public Guid Id
        {
            get { return Workflow.Id; }
        }

        public WorkflowStepCollection WorkflowSteps
        {
            get { return Workflow.Steps; }
        }

        public QCWorkflow(Workflow workflow)
        {
            if (null == workflow)
            {
                throw new ArgumentNullException("workflow");
            }

            this.Workflow = workflow;
        }
    }
}
