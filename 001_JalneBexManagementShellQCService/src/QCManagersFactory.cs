/*
 * Single entry point that hands out managers as interfaces and creates a new instance on every
 * call. Every manager except the connection manager takes the QCServiceConnection it will use. The
 * connection manager takes none, because it is what produces QCServiceConnection objects.
 */
using JalneBex.ManagementShell.QCServiceClient.Managers;
using JalneBex.ManagementShell.QCServiceClient.Interfaces;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public static class QCManagersFactory
    {
        public static IQCSyncHistoryManager GetQCSyncHistoryManager(QCServiceConnection connection)
        {
            return new QCSyncHistoryManager(connection);
        }

        public static IQCServiceConnectionManager GetQCServiceConnectionManager()
        {
            return new QCServiceConnectionManager();
        }

        /// <summary>
        /// A null connection is not rejected here. For the workflow manager, it surfaces only when
        /// a call builds a service client.
        /// </summary>
        public static IQCWorkflowManager GetQCWorkflowManager(QCServiceConnection connection)
        {
            return new QCWorkflowManager(connection);
        }

        public static IQCObjectsManager GetQCObjectsManager(QCServiceConnection connection)
        {
            return new QCObjectsManager(connection);
        }
        public static IQCMappingOperaionsManager GetQCMappingOperaionsManager(QCServiceConnection connection)
        {
            return new QCMappingOperaionsManager(connection);
        }
        public static IQCConfigurationManager GetQCConfigurationManager(QCServiceConnection connection)
        {
            return new QCConfigurationManager(connection);
        }
        public static IQCPasswordSyncManager GetQCPasswordSyncManager(QCServiceConnection connection)
        {
            return new QCPasswordSyncManager(connection);
        }
        
    }
}
