/*
 * Read-only view of one step's counter from sync history. It gives the counter name and its
 * readable description, the count, timing, step and run identity, and whether per-object details
 * can be fetched.
 */
using System;

using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCObjectCategory
    {
        /// <summary>
        /// The internal getter keeps the raw counter reachable inside this assembly, while outside
        /// callers see only the mapped properties. Only the constructor sets it.
        /// </summary>
        internal QCSyncHistoryStepCounter StepCounter
        {
            get;
            private set;
        }

        internal QCObjectCategory(QCSyncHistoryStepCounter stepCounter)
        {
            StepCounter = stepCounter;
        }

        public string ObjectCategoryId
        {
            get { return StepCounter.Name; }
        }

        /// <summary>
        /// Looked up in QCCounterDescriptions on each read, and null when the counter name is not
        /// one of its thirty known names.
        /// </summary>
        public string ObjectCategoryDescription
        {
            get { return QCCounterDescriptions.GetCounterDescription(StepCounter.Name); }
        }

        public int ObjectCounter
        {
            get { return StepCounter.Value; }
        }

        public DateTime Started
        {
            get { return StepCounter.StartTime; }
        }

        public DateTime Completed
        {
            get { return StepCounter.EndTime; }
        }

        public long StepRunId
        {
            get { return StepCounter.StepRunId; }
        }

        public string StepName
        {
            get { return StepCounter.StepName; }
        }

        public int StepNumber
        {
            get  { return StepCounter.StepNumber; }
        }

        /// <summary>
        /// The Enum.GetName result for SyncSettingsType, or null if the value is not a named
        /// member.
        /// </summary>
        public string StepType
        {
            get { return Enum.GetName(typeof(SyncSettingsType), StepCounter.StepType); }
        }

        public long RunId
        {
            get { return StepCounter.RunId; }
        }

        public string WorkflowName
        {
            get { return StepCounter.WorkflowName; }
        }

        public string ConnectionName
        {
            get { return StepCounter.ConnectionName; }
        }

        public bool DetailsAvailable
        {
            get { return StepCounter.IsCounterResultsAvailable; }
        }
    }
}
