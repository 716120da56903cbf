/*
 * Holds one shared instance of each converter, created on first use. The converter classes have no
 * fields, so one instance can serve every caller at once.
 */
namespace JalneBex.ManagementShell.QCServiceClient.Converters
{
    static class SharedConverters
    {
        #region Properties

        private static ConverterForSyncHistoryObjects converterForSyncHistoryObjects;

        public static ConverterForSyncHistoryObjects ConverterForSyncHistoryObjects
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists.
                // The inner test, repeated under the lock, stops two threads that both saw null
                // from each creating an instance.
                if (converterForSyncHistoryObjects == null)
                {
                    // Each property locks on its own converter's Type object, so the first
                    // creation of one converter does not wait on another.
                    lock (typeof(ConverterForSyncHistoryObjects))
                    {
                        if (converterForSyncHistoryObjects == null)
                            converterForSyncHistoryObjects = new ConverterForSyncHistoryObjects();
                    }
                }
                return converterForSyncHistoryObjects;
            }
        }

        private static ConverterForQCObjects converterForQCObjects;

        public static ConverterForQCObjects ConverterForQCObjects
        {
            get
            {
                if (converterForQCObjects == null)
                {
                    lock (typeof(ConverterForQCObjects))
                    {
                        if (converterForQCObjects == null)
                            converterForQCObjects = new ConverterForQCObjects();
                    }
                }
                return converterForQCObjects;
            }
        }

        private static ConverterForQCConfigurationObjects converterForQCConfigurationObjects;

        public static ConverterForQCConfigurationObjects ConverterForQCConfigurationObjects
        {
            get
            {
                if (converterForQCConfigurationObjects == null)
                {
                    lock (typeof(ConverterForQCConfigurationObjects))
                    {
                        if (converterForQCConfigurationObjects == null)
                            converterForQCConfigurationObjects = new ConverterForQCConfigurationObjects();
                    }
                }
                // Returns the same instance on every call after the first.
                return converterForQCConfigurationObjects;
            }
        }

        #endregion
    }
}
