/*
 * Reads QC objects from the objects reader service as a lazy sequence of pages of ten.
 * GetQCObjects opens a channel for a connection name, an object type and a converted filter, while
 * GetQCMappedObjects opens a channel of objects related to a given object. Both pass the client's
 * GetObjectsPage to ObjectsListsInvoker with the shared QC object converter. Both keep their
 * client alive across yields until enumeration ends. Only the mapped-objects path closes its
 * channel explicitly afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;
using JalneBex.ManagementShell.QCServiceClient.Filters;
using JalneBex.ManagementShell.QCServiceClient.Converters;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCObjectsManager : IQCObjectsManager
    {
        /// <summary>
        /// Same page size as the configuration manager; a page with fewer than ten entries ends the
        /// sequence.
        /// </summary>
        private const Int32 pageSize = 10;

        private QCServiceConnection ServiceConnection { get; set; }

        /// <summary>
        /// Create QC Objects manager
        /// </summary>
        /// <param name="connection">QC Service connection</param>
        public QCObjectsManager(QCServiceConnection connection)
        {
            ServiceConnection = connection;
        }

        /// <summary>
        /// Gets QC objects matching the filter.
        /// </summary>
        /// <param name="qcConnectionName">QC connection name.</param>
        /// <param name="qcObjectType">Type of QC object. See <see cref="QCObjectType"/></param>
        /// <param name="qcObjectsfilter">Object for filtering query results.</param>
        /// <returns>Collection of objects retrived from QC database.</returns>
        public IEnumerable<IList<QCObject>> GetQCObjects(String qcConnectionName, String qcObjectType,
            FilterForQCObjects qcObjectsfilter)
        {
            // Because this is an iterator, the null check runs on the first MoveNext, not when
            // GetQCObjects is called.
            if (qcConnectionName == null)
            {
                throw new ArgumentNullException("qcConnectionName");
            }

            using (QCObjectsReaderClient objectReaderClient = this.CreateQCObjectsReader())
            {
                // The filter is converted as passed; neither qcObjectType nor the filter is
                // checked here.
                FilterForObjects filterToPass = SharedConverters.ConverterForQCObjects.Convert(qcObjectsfilter);
                // The returned channel id identifies this query on the server and is used for
                // every page request.
                Guid channelId = objectReaderClient.CreateObjectsChannel(qcConnectionName, qcObjectType,
                                                                         filterToPass);
                IEnumerable<IList<QCObject>> pagedQCObjectList =
                    ObjectsListsInvoker.GetObjectsLists<QCObject, QCObjectEntry>(objectReaderClient.GetObjectsPage, channelId, pageSize,
                                                                              SharedConverters.ConverterForQCObjects);
                foreach (IList<QCObject> result in pagedQCObjectList)
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Get objects from QC database, related to specified object
        /// </summary>
        /// <param name="qcObject">QC object</param>
        /// <returns>Collection of mapped objects</returns>
        public IEnumerable<IList<QCObject>> GetQCMappedObjects(QCObject qcObject)
        {
            // As in GetQCObjects, this exception is thrown only when enumeration starts.
            if (qcObject == null)
            {
                throw new ArgumentNullException("qcObject");
            }

            using (QCObjectsReaderClient objectReaderClient = this.CreateQCObjectsReader())
            {
                QCObjectEntry objectToRead = SharedConverters.ConverterForQCObjects.Convert(qcObject);
                Guid channelId = objectReaderClient.CreateMappedObjectsChannel(objectToRead);
                // The try is entered only after the channel exists, so the finally never closes a
                // channel that was not created.
                try
                {
                    IEnumerable<IList<QCObject>> pagedQCObjectList =
                        ObjectsListsInvoker.GetObjectsLists<QCObject, QCObjectEntry>(objectReaderClient.GetObjectsPage, channelId, pageSize,
                                                                                  SharedConverters.ConverterForQCObjects);
                    foreach (IList<QCObject> result in pagedQCObjectList)
                    {
                        yield return result;
                    }
                }
                finally
                {
                    // Runs when the loop completes, when a page request or conversion throws, or
                    // when the caller disposes the enumerator early. It runs before the using
                    // block disposes the client.
                    objectReaderClient.CloseSyncHistoryChannel(channelId);
                }
            }
        }

        /// <summary>
        /// Builds a fresh client for "QCObjectsReaderService" on every call, so each query has its
        /// own client.
        /// </summary>
        private QCObjectsReaderClient CreateQCObjectsReader()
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
