/*
 * Implements Get-QCSyncStep. Identity, Workflow and Index are stored in the shared Parameters set,
 * and a sync step manager built from the default session returns the steps to print.
 */
using System;
using System.Management.Automation;


namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCSyncStep")]
    class GetSyncStepCmdlet : QCCmdletBase
    {
        [Parameter(Position = 0)]    
        public object Identity
        {
            // Stored under the Steps id.
            set { Parameters.Set(BusinessLogic.ParameterId.Steps, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1)]
        public object Workflow
        {
            // The only readable parameter here; it returns whatever Parameters holds under
            // Workflows, as stored by the setter below.
            get { return Parameters.Get(BusinessLogic.ParameterId.Workflows); }
            set { Parameters.Set(BusinessLogic.ParameterId.Workflows, value); }
        }

        [Parameter]
        public int[] Index
        {
            // The index values are stored as given, with no range or duplicate check in this
            // class.
            set { Parameters.Set(BusinessLogic.ParameterId.Index, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                var stepManager = BusinessLogic.ManagersFactory.CreateSyncStepManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                PrintList(stepManager.GetSynsSteps());
            }
            catch (Exception ex)
            {
                // Failures go to WriteErrorToConsole instead of escaping ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
