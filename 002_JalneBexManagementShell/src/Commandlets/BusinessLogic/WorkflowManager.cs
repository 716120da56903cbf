/*
 * Resolves, lists, creates, exports, imports, runs and reports on synchronization workflows,
 * wrapping each service workflow in a QCWorkflow. Most instance methods read their input from the
 * inherited parameter collection. The main input is the Workflow parameter, which may hold a name,
 * a Guid or a QCWorkflow. GetWorkflow() resolves it through one of the static lookups against the
 * inherited Service. The static lookups turn an ArgumentException from the service into a null
 * result and let other exceptions propagate, so callers test for null to detect a missing
 * workflow. Export and import go through WorkflowTransfer, using the Path parameter as the file
 * location.
 */
using System;
using System.Collections.Generic;
using JalneBex.ManagementShell.Commandlets.Export;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.ServiceModel;
using System.IO;
using System.Linq;
using JalneBex.UnifiedConnectorModel;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    internal class WorkflowManager : BaseManager
    {
        public WorkflowManager(object connection, IParameterCollection parameteCollection) : base(connection, parameteCollection)
        {
        }

        /// <summary>
        /// Returns null for a null name without contacting the service. An ArgumentException from
        /// the lookup also yields null, while any other exception is rethrown with a bare throw,
        /// which keeps its original stack trace.
        /// </summary>
        public static QCWorkflow GetWorkflow(string name, QcService service)
        {
            if (name == null)
            {
                return null;
            }

            try
            {
                return new QCWorkflow(service.GetWorkflow(name), null);
            }
            catch (Exception e)
            {
                if (!(e is ArgumentException))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the workflow again from the service by the Id of an existing wrapper, so the
        /// result reflects the service's current state. Null input and ArgumentException are
        /// handled as in the name overload.
        /// </summary>
        public static QCWorkflow GetWorkflow(QCWorkflow oldWorklow, QcService service)
        {
            if (oldWorklow == null)
            {
                return null;
            }

            try
            {
                return new QCWorkflow(service.GetWorkflow(oldWorklow.Id), null);
            }
            catch (Exception e)
            {
                if (!(e is ArgumentException))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// A Guid can't be null, so only an ArgumentException from the service leads to a null
        /// result here.
        /// </summary>
        public static QCWorkflow GetWorkflow(Guid guid, QcService service)
        {
            try
            {
                return new QCWorkflow(service.GetWorkflow(guid), null);
            }
            catch (Exception e)
            {
                if (!(e is ArgumentException))
                {
                    throw;
                }
            }
            return null;
        }


        /// <summary>
        /// With no Workflow parameter, this lists every workflow the service returns, and an
        /// ArgumentException leaves the result null rather than empty. With the parameter set, the
        /// list holds the one resolved workflow, or the result is null when it can't be resolved.
        /// </summary>
        public List<QCWorkflow> GetWorkflows()
        {
            List<QCWorkflow> result = null;
            if (Parametes.Get(ParameterId.Workflow).IsEmpty)
            {
                try
                {
                    result = QCWorkflow.GetWorkflowList(Service.GetWorkflows(), null);
                }
                catch (Exception e)
                {
                    if (!(e is ArgumentException))
                    {
                        throw;
                    }
                }
            }
            else
            {
                QCWorkflow workflow = GetWorkflow();
                if (workflow != null)
                {
                    result = new List<QCWorkflow> {workflow};
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves each name in turn. The result stays null unless AddToList assigns it, so an
        /// empty list returns null just as a null list does. The lambda compares workflows by Id.
        /// </summary>
        public List<QCWorkflow> GetWorkflows(List<string> names)
        {
            List<QCWorkflow> result = null;
            if (names == null)
            {
                return null;
            }

            foreach (string name in names)
            {
                AddToList(ref result, GetWorkflow(name), (x, y) => x.Id == y.Id);
            }
            return result;
        }

        /// <summary>
        /// Same shape as the name overload, keyed by Guid; an empty list also returns null.
        /// </summary>
        public List<QCWorkflow> GetWorkflows(List<Guid> guids)
        {
            List<QCWorkflow> result = null;
            if (guids == null)
            {
                return null;
            }

            foreach (Guid guid in guids)
            {
                AddToList(ref result, GetWorkflow(guid), (x, y) => x.Id == y.Id);
            }
            return result;
        }

        /// <summary>
        /// Refreshes each given wrapper from the service through the Id-based lookup, with the same
        /// null rules as the other list overloads.
        /// </summary>
        public List<QCWorkflow> GetWorkflows(List<QCWorkflow> oldWorklows)
        {
            List<QCWorkflow> result = null;
            if (oldWorklows == null)
            {
                return null;
            }

            foreach (QCWorkflow worklow in oldWorklows)
            {
                AddToList(ref result, GetWorkflow(worklow), (x, y) => x.Id == y.Id);
            }
            return result;
        }

        public QCWorkflow GetWorkflow(string name)
        {
            return GetWorkflow(name, Service);
        }

        public QCWorkflow GetWorkflow(QCWorkflow oldWorklow)
        {
            return GetWorkflow(oldWorklow, Service);
        }

        public QCWorkflow GetWorkflow(Guid guid)
        {
            return GetWorkflow(guid, Service);
        }

        /// <summary>
        /// Dispatches on the runtime type of the Workflow parameter's value. The checks are
        /// separate ifs, but a value has one type, so at most one lookup runs. Any other type, or
        /// no value, gives null.
        /// </summary>
        public QCWorkflow GetWorkflow()
        {
            QCWorkflow result = null;
            if (Parametes.Get(ParameterId.Workflow).Value is string)
            {
                result = GetWorkflow(Parametes.Get<string>(ParameterId.Workflow));
            }

            if (Parametes.Get(ParameterId.Workflow).Value is Guid)
            {
                // Round-trips the Guid through its string form, which yields an equal Guid.
                result = GetWorkflow(new Guid(Parametes.Get(ParameterId.Workflow).Value.ToString()));
            }

            if (Parametes.Get(ParameterId.Workflow).Value is QCWorkflow)
            {
                result = GetWorkflow(Parametes.Get<QCWorkflow>(ParameterId.Workflow));
            }
            return result;
        }

        /// <summary>
        /// Requires the Name parameter; without it nothing is created and null is returned.
        /// StepsReferences is read with as, so a value that isn't a List&lt;QCSyncStep&gt; arrives
        /// as null. The new workflow is fetched again from the service by the Guid that Create
        /// returns.
        /// </summary>
        public QCWorkflow NewWorkflow()
        {
            if (!Parametes.Get(ParameterId.Name).IsEmpty)
            {
                Guid g = QCWorkflow.Create(Parametes.Get(ParameterId.Name).Value.ToString(),
                    Parametes.Get(ParameterId.StepsReferences).Value as List<QCSyncStep>, Service.CreateWorkflow());
                return new QCWorkflow(Service.GetWorkflow(g), null);
            }
            return null;
        }

        public void ExportWorkflow()
        {
            QCWorkflow w = GetWorkflow();
            if (w == null)
            {
                // Export has nothing to write without a workflow, so a failed resolution is
                // reported as an exception rather than a null result.
                throw new Exception("Workflow with the specified name not found. Specify an existing workflow.");
            }

            WorkflowTransfer wt = new WorkflowTransfer();
            wt.Export(w.Source, Service);
            // After the workflow itself is exported, mapping pairs are requested for each step's
            // source and target connection pair.
            foreach (QcWorkflowStep step in w.Source.Steps)
            {
                Service.GetMappingPairs(step.SourceConnectionId, step.TargetConnectionId);
            }

            {
                string p = Parametes.Get(ParameterId.Path).Value.ToString();
                string folder = Path.GetDirectoryName(p);
                // Writes the transfer object to the file named by the Path parameter.
                wt.Serialize(p);
            }
        }

        /// <summary>
        /// Reads a transfer file named by the Path parameter and lets Import decide whether a
        /// workflow is created, consulting shouldcontinue and the parameters. A null Guid from
        /// Import makes this return null.
        /// </summary>
        public QCWorkflow ImportWorkflow(ShouldContinueDelegate shouldcontinue)
        {
            WorkflowTransfer wt = WorkflowTransfer.Deserialize(Parametes.Get(ParameterId.Path).Value.ToString());
            Guid? guid = wt.Import(Service, shouldcontinue, Parametes);
            if (guid != null)
            {
                return new QCWorkflow(Service.GetWorkflow((Guid) guid), null);
            }
            return null;
        }

        /// <summary>
        /// Returns the number that Run on the underlying workflow produces. An unresolved workflow
        /// throws with the same message as export.
        /// </summary>
        public Int64 StartWorkflow()
        {
            QCWorkflow w = GetWorkflow();

            if (w != null)
            {
                return w.Source.Run();
            }
            throw new Exception("Workflow with the specified name not found. Specify an existing workflow.");
        }

        /// <summary>
        /// Takes the first run summary the history manager returns for the workflow's name and maps
        /// it to a status word. No name or no summary gives Unknown, a finished run gives
        /// Suspended, and anything else gives Started.
        /// </summary>
        public string GetWorkflowStatus()
        {
            QcSyncHistoryManager mgr = Service.CreateSyncHistoryManager();
            QcWorkflowSyncHistoryQueryFilter filter = new QcWorkflowSyncHistoryQueryFilter();
            // A name is used as given; a Guid or a workflow is resolved to its workflow's name.
            filter.WorkflowNameFilter = Parametes.Get<string>(ParameterId.Workflow) ?? GetWorkflow()?.Name;
            if (filter.WorkflowNameFilter == null) return "Unknown";
            var result = mgr.GetWorkflowRunSummaries(filter).FirstOrDefault();
            if (result == null) return "Unknown";
            if (result.IsFinished) return "Suspended";
            return "Started";
        }
    }
}
