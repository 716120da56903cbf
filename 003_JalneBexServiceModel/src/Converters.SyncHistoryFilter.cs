/*
 * Lazily creates one shared ConverterForSyncHistoryFilters on the first property read, using
 * double-checked locking so concurrent first callers share a single instance.
 */
namespace JalneBex.ServiceModel
{
    internal static partial class Converters
    {
        private static ConverterForSyncHistoryFilters converterForSyncHistoryFilters;
        public static ConverterForSyncHistoryFilters ConverterForSyncHistoryFilters
        {
            get
            {
                if (converterForSyncHistoryFilters == null)
                {
                    lock (typeof(ConverterForSyncHistoryFilters))
                    {
                        // Rechecked under the lock because another thread may have assigned the
                        // field while this one waited.
                        if (converterForSyncHistoryFilters == null)
                            converterForSyncHistoryFilters = new ConverterForSyncHistoryFilters();
                    }
                }

                return converterForSyncHistoryFilters;
            }
        }
    }
}
