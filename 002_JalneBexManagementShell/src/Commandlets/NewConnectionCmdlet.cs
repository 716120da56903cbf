/*
 * Implements New-QCConnection. Each bound parameter is written into the shared Parameters set
 * under its ParameterId, and then a connection manager built from the "DefaultQCConnection"
 * session creates the connection. Name and Connector are required; Settings, UniqueAttributes and
 * Scope are optional.
 */
using System;
using System.Collections;
using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.New, "QCConnection")]
    class NewConnectionCmdlet : QCCmdletBase
    {
         
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 0)]
        public string Name
        {
            set { Parameters.Set(BusinessLogic.ParameterId.Name, value); }
        }

        [Parameter(Mandatory = true, Position = 1)]
        [ValidateNotNullOrEmpty]
        public object Connector
        {
            // Stored under ConnectorSingle, the same id Get-QCConnection uses for its Connector
            // filter.
            set { Parameters.Set(BusinessLogic.ParameterId.ConnectorSingle, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter]
        public Hashtable Settings
        {
            // The Hashtable is stored as it is, with no key checks in this class.
            set { Parameters.Set(BusinessLogic.ParameterId.Settings, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter]
        public string[] UniqueAttributes
        {
            set { Parameters.Set(BusinessLogic.ParameterId.UniqueAttributes, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter]
        public Hashtable Scope
        {
            set { Parameters.Set(BusinessLogic.ParameterId.Scope, value); }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            try
            {
                var connectionManager = BusinessLogic.ManagersFactory.CreateConnectionManager(GetConnection("DefaultQCConnection"),
                                                                      Parameters);
                // The new connection is written as a single object, unlike the cmdlets that use
                // PrintList.
                WriteObject(connectionManager.NewConnection());
            }
            catch (Exception ex)
            {
                // Failures go to WriteErrorToConsole, and nothing is written to the pipeline for
                // that record.
                WriteErrorToConsole(ex);
            }
        }
    }
}
