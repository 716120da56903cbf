/*
 * Implements New-QCSyncStep. The name, workflow, sync type and source and target connections are
 * all mandatory and are stored in the shared Parameters set. A sync step manager built from the
 * default session then creates the step, and the result is printed. The source and target can come
 * from the pipeline by value or by property name.
 */
using System;
using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.New, "QCSyncStep")]
    class NewSyncStepCmdlet : QCCmdletBase
    {
        [Parameter(Mandatory = true, Position = 0)]
        [ValidateNotNullOrEmpty]
        public string Name
        {
            set { Parameters.Set(BusinessLogic.ParameterId.Name, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 1)]
        public object Workflow
        {
            // Stored under Workflow, not under the Workflows id that Get-QCSyncStep uses.
            set { Parameters.Set(BusinessLogic.ParameterId.Workflow, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 2)]
        public string Type
        {
            // Kept as a string under SyncType; no conversion happens in this class.
            set { Parameters.Set(BusinessLogic.ParameterId.SyncType, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("Source")]
        public object ConnectionSource
        {
            // The source connection goes under the general Connection id; only the target has an
            // id of its own.
            set { Parameters.Set(BusinessLogic.ParameterId.Connection, value); }
        }

        [Parameter(Position = 4, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("Target")]
        [ValidateNotNullOrEmpty]
        public object ConnectionTarget
        {
            set { Parameters.Set(BusinessLogic.ParameterId.ConnectionTarget, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                var stepManager = BusinessLogic.ManagersFactory.CreateSyncStepManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                // The result of NewSynsStep is printed through PrintList rather than written as a
                // single object.
                PrintList(stepManager.NewSynsStep());
            }
            catch (Exception ex)
            {
                // Failures go to WriteErrorToConsole instead of escaping ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
