using System;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Parameter
{
    /// <summary>
    /// Identifies a workflow the way a user gives it: by name, by its Guid (typed or as text), or
    /// as a workflow that Get-QCWorkflow wrote. Value hands on the name, the Guid or the workflow,
    /// which WorkflowManager resolves.
    /// </summary>
    public class WorkflowIdParameter : IParameterType
    {
        private readonly object value;

        public WorkflowIdParameter(string identity)
        {
            Guid id;
            value = Guid.TryParse(identity, out id) ? (object)id : identity;
        }

        public WorkflowIdParameter(Guid id)
        {
            value = id;
        }

        public WorkflowIdParameter(QCWorkflow workflow)
        {
            value = workflow;
        }

        public object Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
