/*
 * Implements Get-QCConnector the same way: parameters go into the shared Parameters set, and a
 * connector manager built from the default session returns the list to print.
 */
using System;
using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCConnector")]
    class GetConnectorCmdlet : QCCmdletBase
    {
        [Parameter(Position = 0)]
        public object Identity
        {
            // Stored under the Connections id, the same id the connection cmdlets use for
            // Identity.
            set { Parameters.Set(BusinessLogic.ParameterId.Connections, value); }
        }
        
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1)]
        public object Connector
        {
            // Stored under the Connector id, not under ConnectorSingle as in the connection
            // cmdlets.
            set { Parameters.Set(BusinessLogic.ParameterId.Connector, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                var connectorManager = BusinessLogic.ManagersFactory.CreateConnectorManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                PrintList(connectorManager.GetConnector());
            }
            catch (Exception ex)
            {
                // Any failure is passed to WriteErrorToConsole instead of escaping ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
