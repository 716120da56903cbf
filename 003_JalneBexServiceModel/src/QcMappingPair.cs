/*
 * Represents the mapping between the object types of two linked connections, and passes work on to
 * the service client. The factory methods bind new rules and conditions to the linked object-types
 * pair. The run methods start runs and return an id, which StopRun and CommitRun then take. The
 * shared-settings collection and the schedule settings are created on first read and cached.
 * SaveConfiguration always saves the connections pair, but saves the schedule only if it was
 * created.
 */
namespace JalneBex.ServiceModel
{
    using System;
    using JalneBex.ServiceModel.Internal;
    using JalneBex.UnifiedConnectorModel;

    public class QcMappingPair : IQcMappingPair
    {
        private readonly LinkedConnectionsPair linkedConnectionsPair;
        private readonly LinkedObjectTypesPair linkedObjectTypesPair;
        private readonly QcService qcService;

        private readonly QcSharedMappingSettingsHolder sharedMappingSettingsHolder;
        private QcSharedMappingSettingsCollection sharedMappingSettings;
        private QcScheduleSettings qcScheduleSettings;

        internal QcMappingPair(QcService qcService, LinkedConnectionsPair linkedConnectionsPair,
            LinkedObjectTypesPair linkedObjectTypesPair)
        {
            this.qcService = qcService;
            this.linkedConnectionsPair = linkedConnectionsPair;
            this.linkedObjectTypesPair = linkedObjectTypesPair;
            // The holder receives this instance, so settings it creates are tied to this pair.
            this.sharedMappingSettingsHolder = new QcSharedMappingSettingsHolder(qcService, this);
        }

        public Guid ConnectionId1
        {
            get { return this.linkedObjectTypesPair.Connection1Id; }
        }

        public Guid ConnectionId2
        {
            get { return this.linkedObjectTypesPair.Connection2Id; }
        }

        public MappingRuleCollection MappingRules
        {
            get { return this.linkedObjectTypesPair.MappingRules; }
        }

        public QcSharedMappingSettingsCollection SharedMappingSettings
        {
            // The first read creates the collection and stores it, and later reads return that
            // same instance.
            get { return sharedMappingSettings ?? (this.sharedMappingSettings = new QcSharedMappingSettingsCollection(this)); }
        }

        public QcScheduleSettings ScheduleSettings
        {
            get
            {
                // Built from the connections-pair id and the object-types pair id, the same two
                // ids SaveConfiguration passes when it saves the schedule.
                return qcScheduleSettings ?? (qcScheduleSettings = new QcScheduleSettings(qcService, linkedConnectionsPair.Id, linkedObjectTypesPair.Id));
            }
        }

        IQcScheduleSettings IQcMappingPair.ScheduleSettings
        {
            get { return this.ScheduleSettings; }
        }

        public MappingRule CreateNewMappingRule()
        {
            return new MappingRule(this.linkedObjectTypesPair);
        }

        public MappingCondition CreateNewMappingCondition()
        {
            return new MappingCondition(this.linkedObjectTypesPair);
        }

        public QcSharedMappingSettings CreateNewSharedMappingSettings(QcMappingPair sharedMappingPair)
        {
            return this.sharedMappingSettingsHolder.CreateNewSharedMappingSettings(sharedMappingPair);
        }

        IQcSharedMappingSettings IQcMappingPair.CreateNewSharedMappingSettings(IQcMappingPair sharedMappingPair)
        {
            // The interface argument is cast to the concrete class. Any other IQcMappingPair
            // implementation throws InvalidCastException, while null passes through unchanged.
            return this.CreateNewSharedMappingSettings((QcMappingPair)sharedMappingPair);
        }

        public string GetObjectType(Guid connectionId)
        {
            return this.linkedObjectTypesPair.ObjectType[connectionId];
        }

        public SystemEntry GetMappedObject(SystemEntry sourceObject, Guid sourceConnectionId)
        {
            // The service identifies the mapping by the connections-pair id that the object-types
            // pair stores, together with the object-types pair's own id.
            return this.qcService.QcServiceClient.GetMappedObject(linkedObjectTypesPair.LinkedConnectionsPairId,
                linkedObjectTypesPair.Id, sourceObject, sourceConnectionId);
        }

        public long Run()
        {
            // true starts a real run and false starts a test run, as in TestRun. The returned long
            // is the run id.
            return qcService.QcServiceClient.StartMappingRun(linkedObjectTypesPair.LinkedConnectionsPairId, linkedObjectTypesPair.Id, true);
        }

        public long TestRun()
        {
            return qcService.QcServiceClient.StartMappingRun(linkedObjectTypesPair.LinkedConnectionsPairId, linkedObjectTypesPair.Id, false);
        }

        public void StopRun(long runId)
        {
            this.qcService.QcServiceClient.StopMappingRun(runId);
        }

        public void CommitRun(long runId)
        {
            this.qcService.QcServiceClient.CommitMappingRun(runId);            
        }

        public void SaveConfiguration()
        {
            // The connections pair is saved first, so any changes to mapping rules or sync
            // settings made through this object are sent before the schedule.
            qcService.QcServiceClient.SaveLinkedConnectionsPair(this.linkedConnectionsPair);
            // If ScheduleSettings was never read, the field is still null and no schedule save
            // call is made.
            if (qcScheduleSettings != null)
            {
                qcService.QcServiceClient.SaveMappingSchedule(qcScheduleSettings.GetMappingScheduleConfiguration(linkedConnectionsPair.Id, linkedObjectTypesPair.Id));
            }
        }

        internal LinkedObjectTypesPair LinkedObjectTypesPair
        {
            get { return this.linkedObjectTypesPair; }
        }

        internal QcSharedMappingSettingsHolder SharedMappingSettingsHolder
        {
            get { return this.sharedMappingSettingsHolder; }
        }
    }
}
