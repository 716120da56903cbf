/*
 * Wraps sync history run records in Qc summary objects through overloads chosen by the argument's
 * static type. Each single-item overload returns null for null input and otherwise constructs one
 * matching summary wrapper. Each list overload returns null for a null list and maps every element
 * through the single-item overload, so the output keeps the input's order and length. The class
 * holds no state, so one instance can serve any number of calls.
 */
using System;
using System.Collections.Generic;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class ConverterForSyncHistoryObjects : IConverterEx<QcWorkflowRunSummary, IWorkflowSyncHistoryRun>
    {
        #region Implementation of IConverterEx<QcWorkflowRunSummary,IWorkflowSyncHistoryRun>

        public QcWorkflowRunSummary Convert(IWorkflowSyncHistoryRun syncHistoryRun)
        {
            if (syncHistoryRun == null)
            {
                return null;
            }

            // The sync history wrapper is handed back through the declared QcWorkflowRunSummary
            // return type.
            var qcSyncHistoryRun = new QcWorkflowSyncHistoryRunSummary(syncHistoryRun);
            return qcSyncHistoryRun;
        }

        /// <summary>
        /// No list overload in this class takes mapping runs, so callers convert them one at a
        /// time.
        /// </summary>
        public QcMappingRunSummary Convert(IMappingSyncHistoryRun syncHistoryRun)
        {
            if (syncHistoryRun == null)
            {
                return null;
            }

            var qcMappingSyncHistoryRun = new QcMappingSyncHistoryRunSummary(syncHistoryRun);
            return qcMappingSyncHistoryRun;
        }

        public IList<QcWorkflowRunSummary> Convert(IList<IWorkflowSyncHistoryRun> inputList)
        {
            if (inputList == null)
            {
                return null;
            }

            var resultList = new List<QcWorkflowRunSummary>();

            foreach (var item in inputList)
            {
                // The element type selects Convert(IWorkflowSyncHistoryRun), so a null item
                // becomes a null entry rather than being skipped; for example, [a, null] gives
                // [summaryA, null].
                var res = Convert(item);
                resultList.Add(res);
            }

            return resultList;
        }

        public IList<QcWorkflowStepRunSummary> Convert(IList<IWorkflowStepSyncHistoryRun> inputList)
        {
            if (inputList == null)
            {
                return null;
            }

            var resultList = new List<QcWorkflowStepRunSummary>();

            foreach (var item in inputList)
            {
                // This resolves to Convert(IWorkflowStepSyncHistoryRun) below, with the same
                // null-entry behaviour as the workflow list.
                var res = Convert(item);
                resultList.Add(res);
            }

            return resultList;
        }

        public QcWorkflowStepRunSummary Convert(IWorkflowStepSyncHistoryRun inputObject)
        {
            if (inputObject == null)
            {
                return null;
            }

            var qcSyncHistoryRun = new QcWorkflowSyncHistoryStepRunSummary(inputObject);
            return qcSyncHistoryRun;
        }

        #endregion
    }
}
