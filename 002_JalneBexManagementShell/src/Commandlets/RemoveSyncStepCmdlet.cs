/*
 * Declares the Remove-QCSyncStep cmdlet on the shared QC cmdlet base. All three overridden stages
 * have empty bodies and do not call the base.
 */
using System.Management.Automation;
namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Remove, "QCSyncStep")]
    class RemoveSyncStepCmdlet : QCCmdletBase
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
