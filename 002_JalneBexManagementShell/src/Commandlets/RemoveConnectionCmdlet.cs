/*
 * Implements Remove-QCConnection. The connection object, bound by position or from the pipeline,
 * is stored under ConnectionReference, and a connection manager built from the default session
 * removes it.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.Generic;
namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Remove, "QCConnection")]
    class RemoveConnectionCmdlet : QCCmdletBase
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public QCConnection Identity
        {
            // Reads back the stored value; the as cast gives null when the stored value is not a
            // QCConnection.
            get { return Parameters.Get(BusinessLogic.ParameterId.ConnectionReference).Value as QCConnection; }
            set { Parameters.Set(BusinessLogic.ParameterId.ConnectionReference, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                var connectionManager = BusinessLogic.ManagersFactory.CreateConnectionManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                // Nothing is written to the pipeline when the removal succeeds.
                connectionManager.RemoveConnection();
            }
            catch (Exception ex)
            {
                // Failures go to WriteErrorToConsole instead of escaping ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
