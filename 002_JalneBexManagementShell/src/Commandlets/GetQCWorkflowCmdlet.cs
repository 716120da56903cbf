/*
 * Lists workflows for Get-QCWorkflow: the identity or name goes into one shared Parameters slot,
 * PrepareParameters turns a plain name string into a filter string, and ProcessRecord passes
 * Parameters with the named connection to a workflow manager and prints its workflows. Id and
 * WorkflowName both write ParameterId.Workflow, so two flags record which setter ran and
 * ValidateParameters rejects the use of both.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Parameter;

namespace JalneBex.ManagementShell.Commandlets
{
  [Cmdlet(VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Workflow)]
  public class GetQCWorkflowCmdlet : QCCmdletBase
  {
    private bool isIdentity;
    private bool isWorkflowName;

    [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
    [Alias("Identity")]
    public WorkflowIdParameter Id
    {
      get
      {
        return Parameters.Get<WorkflowIdParameter>(ParameterId.Workflow);
      }
      set
      {
        isIdentity = true;
        Parameters.Set(ParameterId.Workflow, value);
      }
    }
    /// <summary>
    ///   Specifies a workflow name.
    /// </summary>
    [Parameter]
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

        PrintList<QCWorkflow>(manager.GetWorkflows());
      }
      catch (Exception exception)
      {
        // Any failure, including one from the manager, becomes a non-terminating error, so later
        // pipeline input is still processed.
        WriteError(new ErrorRecord(exception, string.Empty, ErrorCategory.InvalidArgument, null));
      }
    }

    protected override void ValidateParameters()
    {
      if (isIdentity && isWorkflowName)
        throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
    }

    protected override void PrepareParameters()
    {
      // Only a non-empty string value is rewritten; a WorkflowIdParameter set through Id is left
      // as given.
      if (!Parameters.Get(ParameterId.Workflow).IsEmpty &&
      Parameters.Get(ParameterId.Workflow).Value is string)
        Parameters.Set(ParameterId.Workflow, GetFilterString(Parameters.Get(ParameterId.Workflow).Value as string));
    }
  }
}
