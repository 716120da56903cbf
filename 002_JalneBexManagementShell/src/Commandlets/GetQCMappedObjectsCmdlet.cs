/*
 * Looks up, for one QCObject taken from the pipeline or by property name, the objects the QC
 * service lists as mapped to it, using a manager opened on the "DefaultConnection" connection for
 * each input record.
 */
using System;
using System.Linq;
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCMappedObjects")]
    public class GetQCMappedObjectsCmdlet : QCServiceCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Object")]
        public QCObject QCObject { get; set; }

        private readonly QCServiceClient.Filters.FilterForQCObjects Filter = new QCServiceClient.Filters.FilterForQCObjects();

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var connection = GetConnection("DefaultConnection");
            var manager = QCManagersFactory.GetQCObjectsManager(connection);
            var objects = manager.GetQCMappedObjects(QCObject);
            // Flattens the returned lists, so lists of 3 and 2 items become 5 separate outputs.
            var indexedObjects = objects.SelectMany(list => list);
            indexedObjects.ToList().ForEach(WriteObject);
        }
    }
}
