/*
 * Optional run criteria; each unset value becomes int.MaxValue, DateTime.MaxValue or
 * DateTime.MinValue when FilterForRuns is built.
 */
using System;

namespace JalneBex.ManagementShell.QCServiceClient.Filters
{
    public class FilterForSyncHistoryRuns
    {
        #region Properties

        public int? LastN { get; set; }

        public DateTime? StartedBefore { get; set; }

        public DateTime? StartedAfter { get; set; }

        public DateTime? EndedBefore { get; set; }

        public DateTime? EndedAfter { get; set; }

        #endregion
    }
}
