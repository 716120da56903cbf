/*
 * Wraps a service-model workflow for the shell, exposing its name, id and steps, and provides list
 * builders and a creation helper. Each wrapper keeps the wrapped source and a parent link. Saving
 * goes straight to the source's SaveConfiguration.
 */
using System.Collections.Generic;

using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Generic
{
    public class QCWorkflow : QCChildBase
    {
        private readonly QcWorkflow source;

        internal QCWorkflow(QcWorkflow source, QCChildBase parent) : base(source)
        {
            this.source = source;
            this.parent = parent;
        }

        public string Name
        {
            get { return Source.Name; }
        }

        public System.Guid Id
        {
            get { return Source.Id; }
        }

		public QCSyncStep[] Steps
		{
			// Each read builds a fresh step list and array from the source.
			get { return QCSyncStep.GetSyncStepList(Source, this).ToArray(); }
		}

        internal QcWorkflow Source
        {
            get { return source; }
        }

        internal static List<QCWorkflow> GetWorkflowList(IEnumerable<QcWorkflow> workflows, QCChildBase parent)
        {
            List<QCWorkflow> list = new List<QCWorkflow>();
            // An empty sequence yields an empty list, while a null one throws when foreach starts.
            foreach (QcWorkflow v in workflows)
            {
                list.Add(new QCWorkflow(v, parent));
            }
            return list;
        }

        internal static List <QCWorkflow> GetWorkflowList (QcWorkflow workflow, QCChildBase parent)
        {
            return new List <QCWorkflow> () { new QCWorkflow (workflow, parent) };
        }

        internal static List<QCWorkflow> ConverQCWorkflowToList(QCWorkflow workflow)
        {
            return new List<QCWorkflow>() { workflow };
        }

        internal void SaveConfiguration()
        {
            Source.SaveConfiguration();
        }

        internal static System.Guid Create(string name, IList<QCSyncStep> steps, QcWorkflow source)
        {
            // The new wrapper has no parent. The name is set on the given source and saved before
            // the source's id is returned.
            QCWorkflow result = new QCWorkflow(source, null);
            result.Source.Name = name;
            result.SaveConfiguration();
            return result.Id;
        }
    }
}
