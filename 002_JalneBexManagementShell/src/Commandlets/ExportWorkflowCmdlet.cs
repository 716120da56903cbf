/*
 * Exports a workflow to a file. The workflow id and the target path are stored in the parameter
 * collection, and the path is resolved against the shell's current location before any record is
 * processed. Each record then asks a workflow manager to perform the export over the session
 * connection.
 */
using System;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Parameter;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet("Export", "QCWorkflow")]
    public class ExportWorkflowCmdlet : QCCmdletBase
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true)]
        [Alias ("Identity")]
        public WorkflowIdParameter Id
        {
            get
            {
                return Parameters.Get<WorkflowIdParameter>(ParameterId.Workflow);
            }
            set
            {
                Parameters.Set(ParameterId.Workflow, value);
            }
        }

        [Parameter(Position = 1, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string Path
        {
            get
            {
                return Parameters.Get<string>(ParameterId.Path);
            }
            set
            {
                Parameters.Set(ParameterId.Path, value);
            }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            try
            {
                ManagersFactory.CreateWorkflowManager(GetConnection(), Parameters).ExportWorkflow();
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
        }

        protected override void PrepareParameters()
        {
            // Runs from BeginProcessing, so a bare file name such as "wf.xml" already carries the
            // shell's current folder by the time the manager reads it.
            Path = GetRightPath(Path);
        }
    }
}
