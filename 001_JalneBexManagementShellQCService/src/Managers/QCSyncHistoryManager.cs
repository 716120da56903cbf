/*
 * Reads sync history from a remote reader service and returns it as converted objects, one page at
 * a time. Each query builds a new reader client from the stored connection and asks the service to
 * open a channel for the requested runs, steps, counters or operations. It then pulls pages
 * through the shared GetSyncHistoryObjectsLists loop, which converts each page with
 * SharedConverters.ConverterForSyncHistoryObjects. The paged methods are iterators, so the client
 * is created only when enumeration starts and is disposed in the finally block once enumeration
 * ends or the enumerator is disposed. The single-run lookup opens and disposes its client within
 * one call.
 */
using System;
using System.Collections.Generic;
using JalneBex.ManagementShell.QCServiceClient.Converters;
using JalneBex.ManagementShell.QCServiceClient.Filters;
using JalneBex.ServiceModelPublic;
using JalneBex.ServiceModel.Internal;
using static JalneBex.ManagementShell.QCServiceClient.Converters.SharedConverters;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCSyncHistoryManager : IQCSyncHistoryManager
    {
        #region Properties
        /// <summary>
        /// Connection whose parameters are read again each time a reader client is created; it is
        /// stored as given, without a null check.
        /// </summary>
        private QCServiceConnection ServiceConnection { get; set; }
        /// <summary>
        /// Records requested per page, and also the count that tells the paging loop whether
        /// another page may follow.
        /// </summary>
        const int pageSize = 10; //Page Size
        
        #endregion Properties

        #region Constructors
        public QCSyncHistoryManager(QCServiceConnection connection)
        {
            ServiceConnection = connection;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Not paged: fetches one run by id, converts it and disposes the client before returning.
        /// </summary>
        public QCHystorySummaryRun GetQCSyncHistorySummary(long runId)
        {
            using (QCSyncHistoryReaderClient client = CreateQCSyncHistoryReader())
            {
                IWorkflowSyncHistoryRun result = client.GetWorkflowSyncHistoryRun(runId);
                QCHystorySummaryRun records = SharedConverters.ConverterForSyncHistoryObjects.Convert(result);
                return records;
            }
        }

        /// <summary>
        /// Runs lazily: no client or channel exists until the caller starts enumerating. If the
        /// caller stops early, disposing the enumerator still runs the finally block and closes the
        /// client.
        /// </summary>
        public IEnumerable<IList<QCHystorySummaryRun>> GetQCSyncHistorySummary(string workflowName, FilterForSyncHistoryRuns syncHistoryRunsFilter)
        {
            // Starts as null so the finally block can tell whether creating the client failed.
            QCSyncHistoryReaderClient client = null;
            try
            {
                client = CreateQCSyncHistoryReader();
                FilterForRuns filterForRuns = SharedConverters.ConverterForSyncHistoryObjects.Convert(syncHistoryRunsFilter);
                // The returned id names the result set on the service side, and every page request
                // passes it back.
                Guid channelId = client.CreateSyncHistoryWorkflowRunsChannel(workflowName, filterForRuns);
                IEnumerable<IList<QCHystorySummaryRun>> pages = GetSyncHistoryObjectsLists<QCHystorySummaryRun, IWorkflowSyncHistoryRun>(client.GetWorkflowSyncHistoryRunsPage, channelId, pageSize, SharedConverters.ConverterForSyncHistoryObjects);
                foreach (IList<QCHystorySummaryRun> page in pages)
                {
                    yield return page;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens a step channel for one run id; the overload below selects steps by workflow name
        /// and filter instead, but both read pages with the same step-page method.
        /// </summary>
        public IEnumerable<IList<QCHistorySummaryStep>> GetQCSyncHistorySummarySteps(long workflowRunId)
        {
            QCSyncHistoryReaderClient client = null;
            try
            {
                client = CreateQCSyncHistoryReader();
                Guid channelId = client.CreateSyncHistoryWorkflowStepsRunsChannel(workflowRunId);
                IEnumerable<IList<QCHistorySummaryStep>> pages = GetSyncHistoryObjectsLists<QCHistorySummaryStep, IWorkflowStepSyncHistoryRun>(client.GetWorkflowSyncHistoryStepRunsPage, channelId, pageSize, SharedConverters.ConverterForSyncHistoryObjects);
                foreach (IList<QCHistorySummaryStep> page in pages)
                {
                    yield return page;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses a step channel chosen by workflow name and the converted run filter.
        /// </summary>
        public IEnumerable<IList<QCHistorySummaryStep>> GetQCSyncHistorySummarySteps(string workflowName, FilterForSyncHistoryRuns syncHistoryRunsFilter)
        {
            QCSyncHistoryReaderClient client = null;
            try
            {
                client = CreateQCSyncHistoryReader();
                FilterForRuns filterForRuns = SharedConverters.ConverterForSyncHistoryObjects.Convert(syncHistoryRunsFilter);
                Guid channelId = client.CreateSyncHistoryWorkflowsStepsRunsChannel(workflowName, filterForRuns);
                IEnumerable<IList<QCHistorySummaryStep>> pages = GetSyncHistoryObjectsLists<QCHistorySummaryStep, IWorkflowStepSyncHistoryRun>(client.GetWorkflowSyncHistoryStepRunsPage, channelId, pageSize, SharedConverters.ConverterForSyncHistoryObjects);
                foreach (IList<QCHistorySummaryStep> page in pages)
                {
                    yield return page;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Counters for one workflow run, converted to QCObjectCategory values page by page.
        /// </summary>
        public IEnumerable<IList<QCObjectCategory>> GetQCSyncHistoryStepCounters(long workflowRunId)
        {
            QCSyncHistoryReaderClient client = null;
            try
            {
                client = CreateQCSyncHistoryReader();
                Guid channelId = client.CreateSyncHistoryWorkflowStepsCountersChannel(workflowRunId);
                IEnumerable<IList<QCObjectCategory>> pages = GetSyncHistoryObjectsLists<QCObjectCategory, QCSyncHistoryStepCounter>(client.GetWorkflowSyncHistoryStepCountersPage, channelId, pageSize, SharedConverters.ConverterForSyncHistoryObjects);
                foreach (IList<QCObjectCategory> page in pages)
                {
                    yield return page;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Counters across the runs of a workflow that match the converted filter.
        /// </summary>
        public IEnumerable<IList<QCObjectCategory>> GetQCSyncHistoryStepCounters(string workflowName, FilterForSyncHistoryRuns syncHistoryRunsFilter)
        {
            QCSyncHistoryReaderClient client = null;
            try
            {
                client = CreateQCSyncHistoryReader();
                FilterForRuns filterForRuns = SharedConverters.ConverterForSyncHistoryObjects.Convert(syncHistoryRunsFilter);
                Guid channelId = client.CreateSyncHistoryWorkflowsStepsCountersChannel(workflowName, filterForRuns);
                IEnumerable<IList<QCObjectCategory>> pages = GetSyncHistoryObjectsLists<QCObjectCategory, QCSyncHistoryStepCounter>(client.GetWorkflowSyncHistoryStepCountersPage, channelId, pageSize, SharedConverters.ConverterForSyncHistoryObjects);
                foreach (IList<QCObjectCategory> page in pages)
                {
                    yield return page;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// The category is converted back into the service's step counter so the service can find
        /// the operations behind it, narrowed by the operation filter.
        /// </summary>
        public IEnumerable<IList<QCSyncHistoryDetailsRecord>> GetQCSyncHistoryDetails(QCObjectCategory counterIn, FilterForSyncHistoryOperations syncHistoryOperationsFilter)
        {
            QCSyncHistoryReaderClient client = null;
            try
            {
                client = CreateQCSyncHistoryReader();
                FilterForOperations filterForOperations = SharedConverters.ConverterForSyncHistoryObjects.Convert(syncHistoryOperationsFilter);
                QCSyncHistoryStepCounter stepCounter = SharedConverters.ConverterForSyncHistoryObjects.Convert(counterIn);
                Guid channelId = client.CreateSyncHistoryWorkflowStepCounterOperationsChannel(stepCounter, filterForOperations);
                IEnumerable<IList<QCSyncHistoryDetailsRecord>> pages = GetSyncHistoryObjectsLists<QCSyncHistoryDetailsRecord, QCSyncHistoryOperation>(client.GetWorkflowSyncHistoryOperationsPage, channelId, pageSize, SharedConverters.ConverterForSyncHistoryObjects);
                foreach (IList<QCSyncHistoryDetailsRecord> page in pages)
                {
                    yield return page;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        public QCSyncHistoryDetailsRecord[] GetQCSyncHistoryErrorDetails()
        {
            throw new NotSupportedException();
        }

        #endregion Methods

        #region Private methods

        /// <summary>
        /// Matches the page-reading methods of the client, which take a channel id and a page size
        /// and return one page.
        /// </summary>
        private delegate IList<TOut> GetPageDelegate<TOut>(Guid channelId, int pageSize);

        /// <summary>
        /// Keeps requesting pages until one comes back shorter than pageSize. With pageSize 10 and
        /// 23 records it yields pages of 10, 10 and 3, then stops. With exactly 20 records it
        /// yields 10, 10 and then an empty third page, and an empty result set yields one empty
        /// page.
        /// </summary>
        private static IEnumerable<IList<TOut>> GetSyncHistoryObjectsLists<TOut, TIn>(GetPageDelegate<TIn> methodToGetPage, Guid channelId, int pageSize, IConverterEx<TOut, TIn> converter)
        {
            bool isHasMore = true;
            while (isHasMore)
            {
                // Each call reads the next page of the same channel, so pages arrive in the order
                // the service gives them.
                IList<TIn> sourceList = methodToGetPage(channelId, pageSize);
                IList<TOut> records = converter.Convert(sourceList);
                yield return records;
                // Checked only after the yield, so the next page is requested only when the
                // consumer asks for more, and the test uses the unconverted count.
                isHasMore = (sourceList.Count == pageSize);
            }
        }

        /// <summary>
        /// Builds a binding and an endpoint for the service named "QCSyncHistoryReaderService" from
        /// the current connection parameters. Each call returns a new client that the caller must
        /// dispose.
        /// </summary>
        private QCSyncHistoryReaderClient CreateQCSyncHistoryReader()
        {
            ConnectionParameters connectionParameter = ServiceConnection.ConnectionParameters;
            CommunicationProvider communicationProvider = new CommunicationProvider(connectionParameter);
            CommunicationManager communicationManager = communicationProvider.GetCommunicationManager();
            System.ServiceModel.Channels.Binding binding = communicationManager.CreateBinding();
            System.ServiceModel.EndpointAddress endpoint = communicationManager.CreateEndpointAddress(connectionParameter, "QCSyncHistoryReaderService");

            ClientFactory factory = communicationProvider.GetClientFactory();
            QCSyncHistoryReaderClient client = factory.CreateQCSyncHistoryReader(binding, endpoint);
            return client;
        }

        #endregion Private methods
    }
}
