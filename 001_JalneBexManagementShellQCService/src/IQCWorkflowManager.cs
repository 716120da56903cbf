/*
 * Contract for reading a named workflow's status and for starting a run of it, which returns a run
 * id.
 */
namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCWorkflowManager
    {
        string GetQCWorkflowStatus(string workflowName);
        long StartQCWorkflow(string workflowName);
    }
}
