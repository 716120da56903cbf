/*
 * Declares the Copy-QCSyncStep cmdlet on the shared QC cmdlet base; its ProcessRecord and
 * StopProcessing overrides have empty bodies.
 */
using System.Management.Automation;


namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Copy, "QCSyncStep")]
    class CopySyncStepCmdlet : QCCmdletBase
    {
        protected override void ProcessRecord()
        {
        }
        protected override void StopProcessing()
        {
        }
    }
}
