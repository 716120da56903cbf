/*
 * Wraps an internal mapping status event for public subscribers, exposing its time, a reduced
 * public execution status and a run summary that is built on first use.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcMappingEventArgs : EventArgs
    {
        private readonly MappingStatusEventArgs mappingStatusEventArgs;
        private QcMappingRunSummary qcMappingRunSummary;

        internal QcMappingEventArgs(MappingStatusEventArgs mappingStatusEventArgs)
        {
            // Rejecting null here lets every getter below dereference the wrapped args without
            // further checks.
            if(mappingStatusEventArgs == null)
            {
                throw new ArgumentNullException("mappingStatusEventArgs");
            }

            this.mappingStatusEventArgs = mappingStatusEventArgs;
        }

        public DateTime ExecutionTime 
        {
            get
            {
                return this.mappingStatusEventArgs.Time;
            }
        }

        public QcExecutionStatus ExecutionStatus 
        {
            get
            {
                ExecutionStage stage = this.mappingStatusEventArgs.Status.Stage;
                ExecutionMode mode = this.mappingStatusEventArgs.Status.Mode;

                // This check must come before the switch, which would otherwise report the case as
                // Finished; e.g. Finished with TestMode gives ReadyToCommitChanges, while Finished
                // in any other mode gives Finished.
                if(stage == ExecutionStage.Finished && mode == ExecutionMode.TestMode)
                {
                    return QcExecutionStatus.ReadyToCommitChanges;
                }

                switch(stage)
                {
                    case ExecutionStage.Stopped:
                    case ExecutionStage.Finished:
                    case ExecutionStage.Failed:
                        return QcExecutionStatus.Finished;

                    case ExecutionStage.Started:
                    case ExecutionStage.Initialized:
                    case ExecutionStage.InProgress:
                        return QcExecutionStatus.InProgress;
                    // Any stage value not listed above is reported as in progress, the same as the
                    // active stages.
                    default:
                        return QcExecutionStatus.InProgress;
                }
            }
        }

        public QcMappingRunSummary RunSummary 
        {
            get
            {
                // The summary is created on the first read and cached, so later reads return the
                // same instance built from the same status.
                if(this.qcMappingRunSummary == null)
                {
                    this.qcMappingRunSummary = new QcMappingNotificationRunSummary(this.mappingStatusEventArgs.Status);
                }

                return this.qcMappingRunSummary;
            }
        }
     }
}
