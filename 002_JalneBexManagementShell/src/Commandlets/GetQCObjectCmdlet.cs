/*
 * Queries the QC service for objects of one type under a named connection, optionally narrowed by
 * a hashtable filter, and writes each match to the pipeline. The Connection and ObjectType
 * parameters store into private properties, while ObjectFilter stores straight into a filter
 * object. ProcessRecord then wildcard-adjusts that filter and hands all three to the objects
 * manager.
 */
using System.Collections;
using System.Linq;
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCObject")]
    public class GetQCObjectCmdlet : QCServiceCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("QCConnection")]
        public string Connection { get { return QCConnectionName; } set { QCConnectionName = value; } }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public string ObjectType { get { return ObjectTypeName; } set { ObjectTypeName = value; } }

        [Parameter(Position = 2, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Filter")]
        public Hashtable ObjectFilter { get { return Filter.EntryFilter; } set { Filter.EntryFilter = value; } }
        /// <summary>
        /// Created together with the instance so the ObjectFilter setter has a target when
        /// PowerShell binds parameters, before ProcessRecord runs.
        /// </summary>
        private readonly QCServiceClient.Filters.FilterForQCObjects Filter = new QCServiceClient.Filters.FilterForQCObjects();

        private string ObjectTypeName { get; set; }
        private string QCConnectionName { get; set; }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var connection = GetConnection("DefaultConnection");
            var manager = QCManagersFactory.GetQCObjectsManager(connection);
            var filter = Tools.CorrectWildcards(Filter);
            // The manager itself is built on "DefaultConnection"; the bound connection name
            // travels only as an argument of this query.
            var objects = manager.GetQCObjects(QCConnectionName, ObjectTypeName, filter);
            var indexedObjects = objects.SelectMany(list => list);
            indexedObjects.ToList().ForEach(WriteObject);
        }
    }
}
