/*
 * Creates or removes a mapping between two QC objects on the objects reader service. Map and Unmap
 * follow the same steps: reject a null argument, open a fresh client through CreateQCMapper,
 * convert both objects to service entries with the shared converter, and return the service's
 * boolean result and error message. Each call opens and disposes its own client, so the manager
 * keeps no state besides the stored connection.
 */
using System;
using System.Text;
using JalneBex.ManagementShell.QCServiceClient.Interfaces;
using JalneBex.ManagementShell.QCServiceClient.Converters;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCMappingOperaionsManager : IQCMappingOperaionsManager
    {
        private QCServiceConnection ServiceConnection { get; set; }

        /// <summary>
        /// Creates QC Mapping Operations Manager connected to specified QC Server
        /// </summary>
        /// <param name="connection">An object that stores a connection to Quick Connect Service.</param>
        public QCMappingOperaionsManager(QCServiceConnection connection)
        {
            ServiceConnection = connection;
        }

        public bool Map(QCObject obj1, QCObject obj2, out String errorMessage)
        {
            // When both arguments are null, the exception names obj1, since it is tested first.
            if (obj1 == null || obj2 == null)
            {
                throw new ArgumentNullException(obj1 == null ? "obj1" : "obj2");
            }

            using (QCObjectsReaderClient objectsReader = CreateQCMapper())
            {
                QCObjectEntry o1 = SharedConverters.ConverterForQCObjects.Convert(obj1);
                QCObjectEntry o2 = SharedConverters.ConverterForQCObjects.Convert(obj2);
                // The boolean and errorMessage come straight from the service call; this method
                // does not interpret them.
                return objectsReader.MapObjects(o1, o2, out errorMessage);
            }
        }

        public bool Unmap(QCObject obj1, QCObject obj2, out String errorMessage)
        {
            if (obj1 == null || obj2 == null)
            {
                throw new ArgumentNullException(obj1 == null ? "obj1" : "obj2");
            }

            using (QCObjectsReaderClient objectsReader = CreateQCMapper())
            {
                QCObjectEntry o1 = SharedConverters.ConverterForQCObjects.Convert(obj1);
                QCObjectEntry o2 = SharedConverters.ConverterForQCObjects.Convert(obj2);
                // Mirror of Map, calling UnmapObjects with the two objects in the same order.
                return objectsReader.UnmapObjects(o1, o2, out errorMessage);
            }
        }

        /// <summary>
        /// Builds a client for the "QCObjectsReaderService" endpoint, the same endpoint
        /// QCObjectsManager reads objects from; the caller disposes it.
        /// </summary>
        private QCObjectsReaderClient CreateQCMapper()
        {
            ConnectionParameters connectionParameters = ServiceConnection.ConnectionParameters;
            CommunicationProvider communicationProvider = new CommunicationProvider(connectionParameters);
            CommunicationManager communicationManager = communicationProvider.GetCommunicationManager();
            System.ServiceModel.Channels.Binding httpBinding = communicationManager.CreateBinding();
            System.ServiceModel.EndpointAddress bindingEndpointAddress = communicationManager.CreateEndpointAddress(
                connectionParameters, "QCObjectsReaderService");
            ClientFactory clientFactory = communicationProvider.GetClientFactory();
            QCObjectsReaderClient clientReader = clientFactory.CreateQCObjectsReader(httpBinding, bindingEndpointAddress);
            return clientReader;
        }
    }
}
