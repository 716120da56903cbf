/*
 * Fetches sync-history detail entries for one QCObjectCategory, which also binds by property name
 * under the names Counter or StepCounter, and writes each entry to the pipeline. LastN and the
 * source, destination and request hashtables hold no state of their own; each reads and writes a
 * member of one FilterForSyncHistoryOperations instance. ProcessRecord wildcard-adjusts that
 * filter and passes it with the category to the sync-history manager.
 */
using System.Collections;
using System.Linq;
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCSyncHistoryDetails")]
    public class GetQCSyncHistoryDetailsCmdlet : QCServiceCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Counter", "StepCounter")]
        public QCObjectCategory ObjectCategory { get; set; }

        [Parameter(Position = 1, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("N")]
        public int? LastN { get { return Filter.NumberOfObjects; } set { Filter.NumberOfObjects = value; } }

        [Parameter(Position = 2, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("srcFilter")]
        public Hashtable SourceObjectFilter { get { return Filter.SrcFilter; } set { Filter.SrcFilter = value; } }

        [Parameter(Position = 3, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("dstFilter")]
        public Hashtable DestinationObjectFilter { get { return Filter.DstFilter; } set { Filter.DstFilter = value; } }

        [Parameter(Position = 4, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("requestFilter")]
        public Hashtable RequestObjectFilter { get { return Filter.RequestFilter; } set { Filter.RequestFilter = value; } }

        /// <summary>
        /// Initialised with the field so every parameter setter above, which writes through it,
        /// finds an instance during binding.
        /// </summary>
        private readonly QCServiceClient.Filters.FilterForSyncHistoryOperations Filter = new QCServiceClient.Filters.FilterForSyncHistoryOperations();

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var connection = GetConnection("DefaultConnection");
            var manager = QCManagersFactory.GetQCSyncHistoryManager(connection);
            var filter = Tools.CorrectWildcards(Filter);
            var details = manager.GetQCSyncHistoryDetails(ObjectCategory, filter);

            // Each returned list is flattened, and ToList gathers the whole result before the
            // first WriteObject, so all entries are fetched before any is emitted.
            var indexedDetails = details.SelectMany(list => list);
            indexedDetails.ToList().ForEach(WriteObject);
        }
    }
}
