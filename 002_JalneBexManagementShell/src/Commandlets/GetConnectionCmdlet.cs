/*
 * Implements Get-QCConnection. Bound parameters are stored in the shared Parameters set, and
 * ProcessRecord passes them, together with the saved default session, to a connection manager
 * whose results are printed.
 */
using System;
using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCConnection")]
    class GetConnectionCmdlet : QCCmdletBase
    {
        [Parameter(Position = 0)]
        public object Identity
        {
            // This property is write-only; the value is stored under the Connections id for the
            // manager to read.
            set { Parameters.Set(BusinessLogic.ParameterId.Connections, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1)]
        public object Connector
        {
            set { Parameters.Set(BusinessLogic.ParameterId.ConnectorSingle, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                // Depends on Connect-QCService having saved a connection under this key.
                var connectionManager = BusinessLogic.ManagersFactory.CreateConnectionManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                PrintList(connectionManager.GetConnection());
            }
            catch (Exception ex)
            {
                // The exception is passed to WriteErrorToConsole instead of escaping
                // ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
