/*
 * Criteria for sync-history operations; a null NumberOfObjects becomes int.MaxValue during
 * conversion, and the three hashtables pass through unchanged.
 */
using System.Collections;

namespace JalneBex.ManagementShell.QCServiceClient.Filters
{
    public class FilterForSyncHistoryOperations
    {
        #region Properties

        public int? NumberOfObjects { get; set; }

        public Hashtable SrcFilter { get; set; }

        public Hashtable DstFilter { get; set; }

        public Hashtable RequestFilter { get; set; }

        #endregion
    }
}
