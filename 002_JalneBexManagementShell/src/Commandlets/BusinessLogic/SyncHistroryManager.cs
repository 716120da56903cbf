/*
 * Collects sync history as step records or workflow run records, choosing sources from whichever
 * parameters are set. GetSyncHistoryStep appends steps from each given source into one list, falls
 * back to recent runs only when no source is given, then narrows the list by a wildcard name.
 * GetSyncHistoryWorkflow picks one source by precedence and can keep only the newest runs. Both
 * resolve the Workflow parameter through GetSyncHistoryWorkflows and GetWorkflowName, and each
 * block creates its own history manager from Service.
 */
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    class SyncHistroryManager : BaseManager
    {

        public SyncHistroryManager(object connection, IParameterCollection parameteCollection) :
            base(connection, parameteCollection) { }

        /// <summary>
        /// Sources add up rather than exclude each other: with both WorkflowHistory and Workflow
        /// set, the list holds steps from both, in that order. Each step pairs its summary with a
        /// details call.
        /// </summary>
        public List<QCSyncHistoryStep> GetSyncHistoryStep()
        {
            var l = new List<QCSyncHistoryStep>();
            if (!Parametes.Get(ParameterId.WorkflowHistory).IsEmpty)
            {
                // WorkflowHistory may be a run id as long or a QCSyncHistoryWorkflow whose Source
                // is passed on. A value of any other type adds nothing.
                if (Parametes.Get(ParameterId.WorkflowHistory).Value is long)
                {
                    var q = Service.CreateSyncHistoryManager();
                    foreach (var x in q.GetWorkflowStepRunSummaries(Parametes.GetLong(ParameterId.WorkflowHistory, -1L)))
                    {
                        var rs = q.GetWorkflowStepRunDetails(x);
                        l.Add(new QCSyncHistoryStep(rs, x));
                    }
                }
                if (Parametes.Get(ParameterId.WorkflowHistory).Value is QCSyncHistoryWorkflow)
                {
                    var q = Service.CreateSyncHistoryManager();
                    foreach (var x in q.GetWorkflowStepRunSummaries((Parametes.Get<QCSyncHistoryWorkflow>(ParameterId.WorkflowHistory).Source)))
                    {
                        var rs = q.GetWorkflowStepRunDetails(x);
                        l.Add(new QCSyncHistoryStep(rs, x));
                    }
                }
            }

            if (!Parametes.Get(ParameterId.Workflow).IsEmpty)
            {
                var d = GetSyncHistoryWorkflows(Parametes.Get(ParameterId.Workflow).Value);
                if (d != null)
                {
                    // Last here keeps the first runs in the service's order, without sorting; Last
                    // 3 expands only the first three runs returned.
                    if (!Parametes.Get(ParameterId.Last).IsEmpty)
                    {
                        var nx = (int)Parametes.GetLong(ParameterId.Last, 0L);
                        d = d.Take(nx).ToList();
                    }

                    var svm = Service.CreateSyncHistoryManager();
                    foreach (var x in d)
                    {
                        foreach (var wfr in svm.GetWorkflowStepRunSummaries(x.Source))
                        {
                            var rs = svm.GetWorkflowStepRunDetails(wfr);
                            l.Add(new QCSyncHistoryStep(rs, wfr));
                        }
                    }
                }
            }

            if (!Parametes.Get(ParameterId.StepRunId).IsEmpty)
            {
                var svm = Service.CreateSyncHistoryManager();
                var nx = Parametes.GetLong(ParameterId.StepRunId, -1L);
                // Scans every run and its steps, fetching details before comparing ids, and
                // returns at the first matching StepRunId. That return skips the FilterName pass
                // and keeps steps added by earlier sources.
                foreach (var x in svm.GetWorkflowRunSummaries(new QcWorkflowSyncHistoryQueryFilter()))
                {
                    foreach (var wfr in svm.GetWorkflowStepRunSummaries(x))
                    {
                        var rs = svm.GetWorkflowStepRunDetails(wfr);
                        if (wfr.StepRunId == nx)
                        {
                            l.Add(new QCSyncHistoryStep(rs, wfr));
                            return l;
                        }
                    }
                }
            }

            // Runs only when none of the three sources is given, expanding up to 10 runs unless
            // Last sets the count.
            if (Parametes.Get(ParameterId.WorkflowHistory).IsEmpty && Parametes.Get(ParameterId.Workflow).IsEmpty && Parametes.Get(ParameterId.StepRunId).IsEmpty)
            {
                var svm = Service.CreateSyncHistoryManager();
                int last = 10;

                if (!Parametes.Get(ParameterId.Last).IsEmpty)
                {
                    last = (int)Parametes.GetLong(ParameterId.Last, 0L);
                }

                foreach (var x in svm.GetWorkflowRunSummaries(new QcWorkflowSyncHistoryQueryFilter()).Take(last).ToList())
                {
                    foreach (var wfr in svm.GetWorkflowStepRunSummaries(x))
                    {
                        var rs = svm.GetWorkflowStepRunDetails(wfr);
                        l.Add(new QCSyncHistoryStep(rs, wfr));
                    }
                }
            }

            if (!Parametes.Get(ParameterId.FilterName).IsEmpty)
            {
                var q = Parametes.Get<string>(ParameterId.FilterName);
                // Wildcards work as follows: '_' and '?' match one character and '%' matches any
                // run of characters, anchored at both ends and ignoring case. For example, "imp%"
                // becomes ^imp.*$ and matches "ImportUsers". Other characters reach the regex
                // unchanged.
                q = q.Replace("_", ".");
                q = q.Replace("?", ".");
                q = q.Replace("%", ".*");
                Regex guidRegEx = new Regex($"^{q}$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                l = l.Where(x => guidRegEx.IsMatch(x.StepName)).ToList();
            }


            return l;
        }

        /// <summary>
        /// RunId wins over Workflow, and with neither every run is listed. Last then sorts by
        /// EndTime newest first and keeps that many, so Last 5 returns the five latest-ending runs.
        /// </summary>
        public List<QCSyncHistoryWorkflow> GetSyncHistoryWorkflow()
        {
            var l = new List<QCSyncHistoryWorkflow>();

            if (!Parametes.Get(ParameterId.RunId).IsEmpty)
            {
                var q = Service.CreateSyncHistoryManager();
                l.Add(new QCSyncHistoryWorkflow(q.GetWorkflowRunSummary(Parametes.GetLong(ParameterId.RunId, -1L))));
            }
            else if (!Parametes.Get(ParameterId.Workflow).IsEmpty)
            { 
                // A Workflow value that resolves to no name gives an empty list here, not null.
                l = GetSyncHistoryWorkflows(Parametes.Get(ParameterId.Workflow).Value) ?? new List<QCSyncHistoryWorkflow>();
            }
            else
            {
                var svm = Service.CreateSyncHistoryManager();
                foreach (var x in svm.GetWorkflowRunSummaries(new QcWorkflowSyncHistoryQueryFilter()))
                {
                    l.Add(new QCSyncHistoryWorkflow(x));
                }

            }

            if (!Parametes.Get(ParameterId.Last).IsEmpty)
            {
                int nx = (int)Parametes.GetLong(ParameterId.Last, 0L);
                return  l.OrderByDescending(x => x.EndTime).Take(nx).ToList();
            }


            return l;
        }

        private List<QCSyncHistoryWorkflow> GetSyncHistoryWorkflows(object value)
        {
            var l = new List<QCSyncHistoryWorkflow>();
            string name = this.GetWorkflowName(value);
            // Null marks a Workflow value that could not become a name; callers tell this apart
            // from a name with no runs, which gives an empty list.
            if (name == null) { return null; }

            var svm = Service.CreateSyncHistoryManager();
            var whf = new QcWorkflowSyncHistoryQueryFilter();
            whf.WorkflowNameFilter = name;

            foreach (var x in svm.GetWorkflowRunSummaries(whf))
            {

                l.Add(new QCSyncHistoryWorkflow(x));
            }
            return l;
        }

        public string GetWorkflowName(object value)
        {
            // The Workflow parameter is read again as a string instead of returning value itself.
            // Both callers pass that parameter's Value, so the two match.
            if (value is string)
            {
                return Parametes.Get<string>(ParameterId.Workflow);
            }

            // An id that WorkflowManager cannot find falls through to null.
            if (value is Guid)
            {
                var x = WorkflowManager.GetWorkflow(new Guid(value.ToString()), Service);
                if (x != null) { return x.Name; }
            }

            if (value is QCWorkflow)
            {
                return (value as QCWorkflow).Name;
            }
            return null;
        }
    }
}
