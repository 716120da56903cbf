/*
 * Loads the schedule for a workflow, or for a mapping identified by a connections pair and a types
 * pair, and exposes it for editing. When the service returns no schedule, new settings are created
 * that run on the current service. The frequency is held apart from the settings and is copied
 * into the settings' timetable only when a Get...Configuration method builds the object to save.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// QcScheduleSettings
    /// </summary>
    public class QcScheduleSettings : IQcScheduleSettings
    {
        /// <summary>
        /// Service object
        /// </summary>
        private ScheduleSettings Settings;

        /// <summary>
        /// Whether schedule is active.
        /// </summary>
        public bool IsActive { get { return Settings.IsActive; } set { Settings.IsActive = value; } }
        /// <summary>
        /// Service id to run.
        /// </summary>
        public Guid ServiceIdToRun { get { return Settings.ServiceIdToRun; } set { Settings.ServiceIdToRun = value; } }
        /// <summary>
        /// Frequency.
        /// </summary>
        public QcScheduleFrequency Frequency { get { return this.scheduleFrequency; } set { this.scheduleFrequency = value; } }
        /// <summary>
        /// Frequency.
        /// </summary>
        /// <value></value>
        IQcScheduleFrequency IQcScheduleSettings.Frequency { get { return this.Frequency; } }

        /// <summary>
        /// Schedule frequency
        /// </summary>
        private QcScheduleFrequency scheduleFrequency;

        #region ctor

        internal QcScheduleSettings(QcService qcService, Guid workflowId)
        {
            // A null result means no schedule is stored yet for this workflow.
            var config = qcService.QcServiceClient.GetWorkflowSchedule(workflowId);
            if (config == null)
            {
                this.Settings = new ScheduleSettings();
                // A new schedule runs on the service this object was created from.
                this.Settings.ServiceIdToRun = qcService.ServiceId;
            }
            else
            {
                this.Settings = config.Settings;
            }

            // If the timetable is null or not a BaseTimetable, the cast yields null and
            // QcScheduleFrequency falls back to a daily timetable starting at the current minute.
            this.Frequency = new QcScheduleFrequency(this.Settings.Timetable as BaseTimetable);
        }

        /// <summary>
        /// Same flow as the workflow constructor, keyed by the connections pair and types pair
        /// instead.
        /// </summary>
        internal QcScheduleSettings(QcService qcService, Guid connectionsPairId, Guid typesPairId)
        {
            var config = qcService.QcServiceClient.GetMappingSchedule(connectionsPairId, typesPairId);
            if (config == null)
            {
                this.Settings = new ScheduleSettings();
                this.Settings.ServiceIdToRun = qcService.ServiceId;
            }
            else
            {
                this.Settings = config.Settings;
            }

            this.Frequency = new QcScheduleFrequency(this.Settings.Timetable as BaseTimetable);
        }
        #endregion

        internal WorkflowScheduleConfiguration GetWorkflowScheduleConfiguration(Guid workflowId)
        {
            // This writes into Settings itself, so the timetable change persists on this object.
            // If Frequency was set to null, whatever timetable Settings already had is kept.
            if (this.scheduleFrequency != null)
            {
                Settings.Timetable = this.scheduleFrequency.Timetable;
            }
            return new WorkflowScheduleConfiguration(workflowId, Settings);
        }

        internal MappingScheduleConfiguration GetMappingScheduleConfiguration(Guid connectionsPairId, Guid typesPairId)
        {
            // Same timetable copy as for workflows, so both save paths carry the current
            // frequency.
            if (this.scheduleFrequency != null)
            {
                Settings.Timetable = this.scheduleFrequency.Timetable;
            }
            return new MappingScheduleConfiguration(connectionsPairId, typesPairId, Settings);
        }
    }
}
