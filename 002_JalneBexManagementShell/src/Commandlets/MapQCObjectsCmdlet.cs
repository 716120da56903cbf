/*
 * Implements Start-QCObjectMap, which asks the QC service to map two QCObjects to each other
 * through the mapping-operations manager on "DefaultConnection". The manager's result is written
 * as output, and any message it returns through the out parameter follows as a warning.
 */
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsLifecycle.Start, "QCObjectMap")]
    public class MapQCObjectsCmdlet : QCServiceCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Object1")]
        public QCObject QCObject1 { get; set; }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Object2")]
        public QCObject QCObject2 { get; set; }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var connection = GetConnection("DefaultConnection");
            var manager = QCManagersFactory.GetQCMappingOperaionsManager(connection);
            string message;
            var operationResult = manager.Map(QCObject1, QCObject2, out message);
            // The result is written before the warning, and a null or empty message produces no
            // warning.
            WriteObject(operationResult);
            if (!string.IsNullOrEmpty(message))
                WriteWarning(message);
        }
    }
}
