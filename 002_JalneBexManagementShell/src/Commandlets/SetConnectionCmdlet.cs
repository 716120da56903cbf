/*
 * Implements Set-QCConnection. The target connection object is bound by position or from the
 * pipeline and stored under ConnectionReference. The optional Name, Settings, UniqueAttributes and
 * Scope values go into the same Parameters ids that New-QCConnection uses. A connection manager
 * built from the "DefaultQCConnection" session applies them, and the result is printed.
 */
using System;
using System.Collections;
using System.Management.Automation;
using JalneBex.UnifiedConnectorModel;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Set, "QCConnection")]
    class SetConnectionCmdlet : QCCmdletBase
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public QCConnection Identity
        {
            // The as cast gives null when the stored value is not a QCConnection.
            get { return Parameters.Get(BusinessLogic.ParameterId.ConnectionReference).Value as QCConnection; }
            set { Parameters.Set(BusinessLogic.ParameterId.ConnectionReference, value); }            
        }  

        [ValidateNotNullOrEmpty]
        [Parameter]
        public string Name
        {
            // Each setter runs only when PowerShell binds that parameter, so only the values
            // actually supplied reach Parameters.
            set { Parameters.Set(BusinessLogic.ParameterId.Name, value); }
        }

        [ValidateNotNullOrEmpty]
        [Parameter]
        public Hashtable Settings
        {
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
                // The results of SetConnection go through PrintList, whereas New-QCConnection
                // writes a single object.
                PrintList(connectionManager.SetConnection());
            }
            catch (Exception ex)
            {
                // Failures go to WriteErrorToConsole instead of escaping ProcessRecord.
                WriteErrorToConsole(ex);
            }
        }
    }
}
