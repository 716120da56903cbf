/*
 * Starts a workflow under the Start-QCWorkflow name given in its attribute: ProcessRecord builds a
 * workflow manager from the named connection and the Parameters holding the workflow identity or
 * name, calls StartWorkflow and prints the returned long values.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Parameter;

namespace JalneBex.ManagementShell.Commandlets
{
  [Cmdlet(VerbsLifecycle.Start, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Workflow, DefaultParameterSetName = "Id")]
  public class GetQCWorkflowStatusCmdlet : QCCmdletBase
  {
    private bool isIdentity;
    private bool isWorkflowName;


    [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "Id")]
    [Alias("Identity")]
    [ValidateNotNullOrEmpty]
    public WorkflowIdParameter Id
    {
      get
      {
        return Parameters.Get<WorkflowIdParameter>(ParameterId.Workflow);
      }
      set
      {
        // Both setters fill the same ParameterId.Workflow slot, so the last one to run wins; the
        // flag lets ValidateParameters detect that both were given.
        isIdentity = true;
        Parameters.Set(ParameterId.Workflow, value);
      }
    }

    [Parameter(Position = 0, Mandatory = true, ParameterSetName = "WorkflowName")]
    [ValidateNotNullOrEmpty]
    [Alias("Name")]
    public string WorkflowName
    {
      set
      {
        isWorkflowName = true;
        Parameters.Set(ParameterId.Workflow, value);
      }
    }

    protected override void ProcessRecord()
    {
      base.ProcessRecord();

      try
      {
        var manager = ManagersFactory.CreateWorkflowManager(GetConnection(GlobalConstants.ConnectionName), Parameters);

        PrintList<long>(manager.StartWorkflow());
      }
      catch (Exception exception)
      {
        // Errors are reported per record with category InvalidArgument and an empty error ID,
        // without stopping the pipeline.
        WriteError(new ErrorRecord(exception, string.Empty, ErrorCategory.InvalidArgument, null));
      }
    }

    protected override void ValidateParameters()
    {
      // Throwing here rejects a call that bound both Id and WorkflowName.
      if (isIdentity && isWorkflowName)
        throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
    }
  }
}
