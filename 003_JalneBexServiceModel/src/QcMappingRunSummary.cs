/*
 * Presents a read-only summary of one mapping run through an abstract base class and two adapters.
 * One adapter wraps a MappingStatus delivered with a status notification; the other wraps an
 * IMappingSyncHistoryRun record. Each adapter stores its source in its constructor and forwards
 * nearly every property, and both lookup methods, to that source on every read. The exceptions are
 * the counters, which are built once at construction, and EndTime, which stays hidden until the
 * run is finished. Status also differs: it is translated through
 * ConvertationUtils.ConvertRunStatus.
 */
using System;

using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Callers work only with this type, and the subclass is chosen by where the run data came
    /// from. The base never assigns MappingRunCounters, so it stays null unless a subclass
    /// constructor sets it.
    /// </summary>
    public abstract class QcMappingRunSummary
    {
        /// <summary>
        /// Indicates the amount of processed objects.
        /// </summary>
        public QcMappingRunCounters MappingRunCounters
        {
            get;
            // The protected setter lets each subclass constructor fill the counters; both shown
            // subclasses set them only there.
            protected set;
        }

        /// <summary> Indicates run id </summary>
        public abstract long RunId
        {
            get;
        }

        /// <summary> Indicates error or warning message that was caught during execution </summary>
        public abstract string ErrorMessage
        {
            get;
        }

        /// <summary> Indicates whether current run was started by schedule or manually </summary>
        public abstract bool IsScheduled
        {
            get;
        }

        public abstract Guid ServiceId
        {
            get;
        }
        public abstract string ServiceName
        {
            get;
        }
        /// <summary>
        /// Implementations pass the source status through ConvertationUtils.ConvertRunStatus, which
        /// throws ArgumentException for any value other than Failed, PartialSuccess or Success.
        /// </summary>
        public abstract QcRunStatus Status
        {
            get;
        }
        public abstract DateTime? StartTime
        {
            get;
        }
        /// <summary>
        /// Implementations return null while IsFinished is false, even if the source already holds
        /// an end time.
        /// </summary>
        public abstract DateTime? EndTime
        {
            get;
        }

        public abstract bool IsFinished
        {
            get;
        }

        /// <summary>
        /// ConnectionId1 and ConnectionId2 are the ids whose names are resolved when the counters
        /// are built.
        /// </summary>
        public abstract Guid ConnectionId1
        {
            get;
        }

        public abstract Guid ConnectionId2
        {
            get;
        }

        /// <summary>
        /// Takes one of the run's connection ids, such as ConnectionId1 or ConnectionId2, and
        /// returns the name the wrapped source reports for it; GetObjectType works the same way for
        /// the object type.
        /// </summary>
        public abstract string GetConnectionName(Guid connectionId);

        public abstract string GetObjectType(Guid connectionId);
    }

    /// <summary>
    /// Adapter over the MappingStatus carried by a status notification.
    /// </summary>
    internal class QcMappingNotificationRunSummary : QcMappingRunSummary
    {
        private MappingStatus MappingStatus { get; set; }

        internal QcMappingNotificationRunSummary(MappingStatus mappingStatus)
        {
            this.MappingStatus = mappingStatus;
            // Both connection names are resolved here, once, through MappingStatus.ConnectionName.
            // The counters therefore hold the names returned at construction, while
            // GetConnectionName asks the source again on each call.
            this.MappingRunCounters = new QcMappingRunCounters(
                    mappingStatus.Counters, 
                    mappingStatus.Connection1Id, 
                    mappingStatus.Connection2Id, 
                    mappingStatus.ConnectionName(mappingStatus.Connection1Id),
                    mappingStatus.ConnectionName(mappingStatus.Connection2Id));
        }

        public override long RunId
        {
            get
            {
                return this.MappingStatus.RunId;
            }
        }

        public override string ErrorMessage
        {
            get
            {
                return this.MappingStatus.ErrorMessage;
            }
        }

        public override bool IsScheduled
        {
            get
            {
                return this.MappingStatus.IsScheduled;
            }
        }

        public override Guid ServiceId
        {
            get
            {
                return this.MappingStatus.ServiceId;
            }
        }
        public override string ServiceName
        {
            get
            {
                return this.MappingStatus.ServiceName;
            }
        }
        public override QcRunStatus Status
        {
            get
            {
                return ConvertationUtils.ConvertRunStatus(this.MappingStatus.Status);
            }
        }
        public override DateTime? StartTime
        {
            get
            {
                return this.MappingStatus.StartTime;
            }
        }
        public override DateTime? EndTime
        {
            get
            {
                // IsFinished is checked first, so a run with IsFinished false yields null whatever
                // MappingStatus.EndTime holds.
                if (!this.IsFinished)
                {
                    return null;
                }
                return this.MappingStatus.EndTime;
            }
        }

        public override bool IsFinished
        {
            get
            {
                return this.MappingStatus.IsFinished;
            }
        }

        public override Guid ConnectionId1
        {
            get
            {
                return this.MappingStatus.Connection1Id;
            }
        }

        public override Guid ConnectionId2
        {
            get
            {
                return this.MappingStatus.Connection2Id;
            }
        }
        public override string GetConnectionName(Guid connectionId)
        {
            return MappingStatus.ConnectionName(connectionId);
        }
        public override string GetObjectType(Guid connectionId)
        {
            return MappingStatus.ObjectType(connectionId);
        }
    }

    /// <summary>
    /// Adapter over a stored sync-history record. Its members match the notification adapter one to
    /// one, so a change to the base class needs both updated.
    /// </summary>
    internal class QcMappingSyncHistoryRunSummary : QcMappingRunSummary
    {
        private IMappingSyncHistoryRun MappingSyncHistoryRun
        {
            get; 
            set;
        }
        
        public override long RunId
        {
            get
            {
                return this.MappingSyncHistoryRun.RunId;
            }
        }

        public override string ErrorMessage
        {
            get
            {
                return this.MappingSyncHistoryRun.ErrorMessage;
            }
        }

        public override bool IsScheduled
        {
            get
            {
                return this.MappingSyncHistoryRun.IsScheduled;
            }
        }

        public override Guid ServiceId
        {
            get
            {
                return this.MappingSyncHistoryRun.ServiceId;
            }
        }
        public override string ServiceName
        {
            get
            {
                return this.MappingSyncHistoryRun.ServiceName;
            }
        }
        public override QcRunStatus Status
        {
            get
            {
                return ConvertationUtils.ConvertRunStatus(this.MappingSyncHistoryRun.Status);
            }
        }
        public override DateTime? StartTime
        {
            get
            {
                return this.MappingSyncHistoryRun.StartTime;
            }
        }
        public override DateTime? EndTime
        {
            get
            {
                if (!this.IsFinished)
                {
                    return null;
                }
                return this.MappingSyncHistoryRun.EndTime;
            }
        }

        public override bool IsFinished
        {
            get
            {
                return this.MappingSyncHistoryRun.IsFinished;
            }
        }

        public override Guid ConnectionId1
        {
            get
            {
                return this.MappingSyncHistoryRun.Connection1Id;
            }
        }

        public override Guid ConnectionId2
        {
            get
            {
                return this.MappingSyncHistoryRun.Connection2Id;
            }
        }

        public override string GetConnectionName(Guid connectionId)
        {
            return MappingSyncHistoryRun.ConnectionName(connectionId);
        }

        public override string GetObjectType(Guid connectionId)
        {
            return MappingSyncHistoryRun.ObjectType(connectionId);
        }

        /// <summary>
        /// The constructor keeps the same order as the notification adapter: store the record
        /// first, then build the counters from its Counters, both connection ids and their resolved
        /// names.
        /// </summary>
        internal QcMappingSyncHistoryRunSummary(IMappingSyncHistoryRun mappingSyncHistoryRun)
        {
            this.MappingSyncHistoryRun = mappingSyncHistoryRun;
            this.MappingRunCounters = new QcMappingRunCounters(
                    mappingSyncHistoryRun.Counters,
                    mappingSyncHistoryRun.Connection1Id,
                    mappingSyncHistoryRun.Connection2Id,
                    mappingSyncHistoryRun.ConnectionName(mappingSyncHistoryRun.Connection1Id),
                    mappingSyncHistoryRun.ConnectionName(mappingSyncHistoryRun.Connection2Id));
        }
    }
}
