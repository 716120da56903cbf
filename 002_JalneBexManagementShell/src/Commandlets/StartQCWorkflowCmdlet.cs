/*
 * Reports workflow status under the Get-QCWorkflowStatus name given in its attribute:
 * ProcessRecord builds a workflow manager from the named connection and the Parameters holding the
 * workflow identity or name, calls GetWorkflowStatus and prints the returned strings.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Parameter;

namespace JalneBex.ManagementShell.Commandlets
{
  [Cmdlet(VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.WorkflowStatus, DefaultParameterSetName = "Id")]
  public class StartQCWorkflowCmdlet : QCCmdletBase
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
        // Id and WorkflowName write the same ParameterId.Workflow slot, so whichever setter runs
        // last wins; the flags let ValidateParameters throw when both were given.
        isIdentity = true;
        Parameters.Set(ParameterId.Workflow, value);
      }
    }

    /// <summary>
    /// Unlike Id, this set takes no pipeline input, so a name must be passed as an argument.
    /// </summary>
    [Parameter(Position = 0, Mandatory = true, ParameterSetName = "WorkflowName")]
    [Alias("Name")]
    [ValidateNotNullOrEmpty]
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

        PrintList<string>(manager.GetWorkflowStatus());
      }
      catch (Exception exception)
      {
        // Failures become non-terminating errors, so each piped workflow is handled on its own.
        WriteError(new ErrorRecord(exception, string.Empty, ErrorCategory.InvalidArgument, null));
      }
    }

    protected override void ValidateParameters()
    {
      if (isIdentity && isWorkflowName)
        throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
    }
  }
}
