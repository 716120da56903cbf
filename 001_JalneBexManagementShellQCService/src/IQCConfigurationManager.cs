/*
 * Contract for reading the QC workflows whose names match a filter, returned as a sequence of
 * lists.
 */
using System.Collections.Generic;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCConfigurationManager
    {
        IEnumerable<IList<QCWorkflow>> GetQCWorkflows(string workflowNameFilter);
    }
}
