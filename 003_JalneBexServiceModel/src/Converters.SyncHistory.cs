/*
 * Lazily creates one shared ConverterForSyncHistoryObjects on the first property read, using
 * double-checked locking so concurrent first callers share a single instance.
 */
namespace JalneBex.ServiceModel
{
    internal static partial class Converters
    {
        private static ConverterForSyncHistoryObjects converterForSyncHistoryObjects;
        public static ConverterForSyncHistoryObjects ConverterForSyncHistoryObjects
        {
            get
            {
                if (converterForSyncHistoryObjects == null)
                {
                    lock (typeof(ConverterForSyncHistoryObjects))
                    {
                        // Rechecked under the lock because another thread may have assigned the
                        // field while this one waited.
                        if (converterForSyncHistoryObjects == null)
                            converterForSyncHistoryObjects = new ConverterForSyncHistoryObjects();
                    }
                }

                return converterForSyncHistoryObjects;
            }
        }
    }
}
