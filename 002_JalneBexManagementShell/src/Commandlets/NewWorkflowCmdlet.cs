/*
 * Implements New-QCWorkflow. The name and the optional step objects are stored in the shared
 * Parameters set, and a workflow manager built from the "DefaultQCConnection" session creates the
 * workflow, which is written as one object.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.Generic;
namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.New, "QCWorkflow")]
    class NewWorkflowCmdlet : QCCmdletBase
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position =0)]
        public string Name
        {
            set { Parameters.Set(BusinessLogic.ParameterId.Name, value); }
        }

        [Parameter(Position = 1)]
        [ValidateNotNullOrEmpty] 
        public QCSyncStep[] Steps
        {
            // The QCSyncStep objects themselves are stored under StepsReferences, not their names
            // or ids.
            set { Parameters.Set(BusinessLogic.ParameterId.StepsReferences, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                var workflowManager = BusinessLogic.ManagersFactory.CreateWorkflowManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                WriteObject(workflowManager.NewWorkflow());
            }
            catch (Exception ex)
            {
                // Failures go to WriteErrorToConsole instead of escaping ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
