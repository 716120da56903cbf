/*
 * Declares a Test-QCConnection cmdlet based on QCCmdletBase rather than QCServiceCmdlet; its
 * begin, per-record and stop overrides have empty bodies.
 */
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsDiagnostic.Test, "QCConnection")]
    class TestConnectionCmdlet : QCCmdletBase
    {
       protected override void BeginProcessing()
        {
        }

        protected override void ProcessRecord()
        {
        }

        protected override void StopProcessing()
        {
        }
       }

}
