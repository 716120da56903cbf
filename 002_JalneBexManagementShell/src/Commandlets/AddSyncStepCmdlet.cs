/*
 * Declares the Add-QCSyncStep cmdlet on the shared QC cmdlet base. Each overridden stage has an
 * empty body and does not call the base, so the cmdlet writes nothing.
 */
using System.Management.Automation;


namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Add, "QCSyncStep")]
    class AddSyncStepCmdlet : QCCmdletBase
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
