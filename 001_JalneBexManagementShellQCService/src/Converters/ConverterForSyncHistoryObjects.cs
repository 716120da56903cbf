/*
 * Translates sync-history data read from the service into client wrapper objects: runs, run steps,
 * per-step counters and per-operation detail records. It also maps QCObjectCategory back to its
 * step counter. The client filters, whose fields are all nullable, are turned into the service
 * filter types by replacing each unset field with the widest value of its type. Every method
 * returns null for null input, and each list method converts element by element, keeping order and
 * mapping null elements to null.
 */
using System.Collections.Generic;
using JalneBex.ManagementShell.QCServiceClient.Filters;
using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient.Converters
{
    public class ConverterForSyncHistoryObjects : IConverterEx<QCHystorySummaryRun, IWorkflowSyncHistoryRun>,
        IConverterEx<QCHistorySummaryStep, IWorkflowStepSyncHistoryRun>, IConverterEx<QCObjectCategory, QCSyncHistoryStepCounter>,
        IConverterEx<QCSyncHistoryDetailsRecord, QCSyncHistoryOperation>,
        IConverterEx<QCSyncHistoryStepCounter, QCObjectCategory>, IConverter<FilterForRuns, FilterForSyncHistoryRuns>,
        IConverter<FilterForOperations, FilterForSyncHistoryOperations>
    {
        public QCHystorySummaryRun Convert(IWorkflowSyncHistoryRun syncHistoryRun)
        {
            if (syncHistoryRun == null)
                return null;

            // Wrapping is done by the wrapper's constructor, which receives the service object
            // itself.
            var converted = new QCHystorySummaryRun(syncHistoryRun);
            return converted;
        }

        public IList<QCHystorySummaryRun> Convert(IList<IWorkflowSyncHistoryRun> inputList)
        {
            if (inputList == null)
                return null;

            var sessionList = new List<QCHystorySummaryRun>();

            foreach (var wfSynchHistoryRun in inputList)
            {
                var session = Convert(wfSynchHistoryRun);
                sessionList.Add(session);
            }

            return sessionList;
        }
        /// <summary>
        /// Filters are converted in one direction only, from the client type to the service type.
        /// </summary>
        public FilterForRuns Convert(FilterForSyncHistoryRuns syncHistoryRunsFilter)
        {
            if (syncHistoryRunsFilter == null)
                return null;

            // Unset fields become unbounded: the count becomes int.MaxValue, upper dates
            // DateTime.MaxValue and lower dates DateTime.MinValue. Example: with only StartedAfter
            // set to D, this gives FilterForRuns(int.MaxValue, DateTime.MaxValue, D,
            // DateTime.MaxValue, DateTime.MinValue).
            var nRuns = syncHistoryRunsFilter.LastN ?? int.MaxValue;
            var maxStartDate = syncHistoryRunsFilter.StartedBefore ?? System.DateTime.MaxValue;
            var minStartDate = syncHistoryRunsFilter.StartedAfter ?? System.DateTime.MinValue;
            var maxEndDate = syncHistoryRunsFilter.EndedBefore ?? System.DateTime.MaxValue;
            var minEndDate = syncHistoryRunsFilter.EndedAfter ?? System.DateTime.MinValue;
            // Arguments are positional, with each maximum before its minimum; since the four dates
            // share one type, swapping two would still compile and silently change the filter.
            return new FilterForRuns(nRuns, maxStartDate, minStartDate, maxEndDate, minEndDate);
        }

        public IList<QCHistorySummaryStep> Convert(IList<IWorkflowStepSyncHistoryRun> inputList)
        {
            if (inputList == null)
                return null;

            var sessionStepList = new List<QCHistorySummaryStep>();

            foreach (var workflowStepSynchHistoryRun in inputList)
            {
                var summaryStep = Convert(workflowStepSynchHistoryRun);
                sessionStepList.Add(summaryStep);
            }

            return sessionStepList;
        }

        public QCHistorySummaryStep Convert(IWorkflowStepSyncHistoryRun inputObject)
        {
            if (inputObject == null)
                return null;

            var summaryStep = new QCHistorySummaryStep(inputObject);
            return summaryStep;
        }

        public IList<QCObjectCategory> Convert(IList<QCSyncHistoryStepCounter> inputList)
        {
            if (inputList == null)
                return null;

            IList<QCObjectCategory> outputList = new List<QCObjectCategory>();

            foreach (var inputObject in inputList)
            {
                QCObjectCategory outputObject = Convert(inputObject);
                outputList.Add(outputObject);
            }
            return outputList;
        }

        public QCObjectCategory Convert(QCSyncHistoryStepCounter inputObject)
        {
            if (inputObject == null)
                return null;

            var qCObjectCategory = new QCObjectCategory(inputObject);
            return qCObjectCategory;
        }

        public IList<QCSyncHistoryDetailsRecord> Convert(IList<QCSyncHistoryOperation> inputList)
        {
            if (inputList == null)
                return null;

            var outputList = new List<QCSyncHistoryDetailsRecord>();

            foreach (var syncHistoryOperation in inputList)
                outputList.Add(Convert(syncHistoryOperation));

            return outputList;
        }

        public QCSyncHistoryDetailsRecord Convert(QCSyncHistoryOperation inputObject)
        {
            if (inputObject == null)
                return null;

            var qcSyncHistoryDetailsRecord = new QCSyncHistoryDetailsRecord(inputObject);
            return qcSyncHistoryDetailsRecord;
        }

        public IList<QCSyncHistoryStepCounter> Convert(IList<QCObjectCategory> inputList)
        {
            if (inputList == null)
                return null;

            IList<QCSyncHistoryStepCounter> outputList = new List<QCSyncHistoryStepCounter>();

            foreach (var inputCounter in inputList)
            {
                outputList.Add(Convert(inputCounter));
            }
            return outputList;
        }

        public QCSyncHistoryStepCounter Convert(QCObjectCategory inputObject)
        {
            if (inputObject == null)
                return null;

            // The reverse direction returns the StepCounter held by the category instead of
            // building a new counter, so the caller gets that same instance.
            QCSyncHistoryStepCounter qCObjectCategory = inputObject.StepCounter;
            return qCObjectCategory;
        }

        public FilterForOperations Convert(FilterForSyncHistoryOperations inputObject)
        {
            if (inputObject == null)
                return null;

            // Only the count gets a default; SrcFilter, DstFilter and RequestFilter are passed as
            // they are, null included.
            int nObjects = inputObject.NumberOfObjects ?? int.MaxValue;
            var converted = new FilterForOperations(nObjects, inputObject.SrcFilter, inputObject.DstFilter,
                inputObject.RequestFilter);
            return converted;
        }
    }
}
