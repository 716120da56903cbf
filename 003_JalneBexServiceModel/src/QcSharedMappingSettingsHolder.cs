/*
 * Caches public shared mapping settings wrappers for one mapping pair, keyed by settings id. A
 * lookup first checks the cache. On a miss it reads the shared linked connections pair and object
 * types pair from the service to build the wrapper. Settings created here are registered in the
 * same cache.
 */
using System;
using System.Collections.Generic;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    internal class QcSharedMappingSettingsHolder
    {
        private QcMappingPair mappingPair;
        private QcService qcService;
        /// <summary>
        /// Keyed by the internal settings Id; entries are added or replaced but never removed.
        /// </summary>
        private Dictionary<Guid, QcSharedMappingSettings> sharedMappingSettings = new Dictionary<Guid, QcSharedMappingSettings>();

        internal QcSharedMappingSettingsHolder(QcService qcService, QcMappingPair mappingPair)
        {
            this.qcService = qcService;
            this.mappingPair = mappingPair;
        }

        public QcSharedMappingSettings GetSharedMappingSettingsForInternalSettings(SharedMappingSettings settings)
        {
            if (settings == null)
            {
                return null;
            }

            QcSharedMappingSettings mappingSettings = null;
            // A cache hit returns the stored wrapper without calling the service.
            if (!this.sharedMappingSettings.TryGetValue(settings.Id, out mappingSettings))
            {
                mappingSettings = ReadSharedMappingPairForSettings(settings);
                // Unresolved ids are not cached, so a later call with the same id queries the
                // service again.
                if (mappingSettings != null)
                {
                    sharedMappingSettings[settings.Id] = mappingSettings;
                }
            }

            return mappingSettings;
        }

        public QcSharedMappingSettings CreateNewSharedMappingSettings(QcMappingPair sharedMappingPair)
        {
            if (sharedMappingPair == null)
            {
                return null;
            }

            QcSharedMappingSettings mappingSettings = new QcSharedMappingSettings(this.mappingPair, sharedMappingPair);
            // Registering under the new settings' Id makes later lookups for that id return this
            // same instance, replacing any entry already under that id.
            this.sharedMappingSettings[mappingSettings.Settings.Id] = mappingSettings;

            return mappingSettings;
        }

        private QcSharedMappingSettings ReadSharedMappingPairForSettings(SharedMappingSettings settings)
        {
            QcSharedMappingSettings mappingSettings = null;

            // A null pair here, or a types pair id missing from it below, makes the method return
            // null.
            LinkedConnectionsPair linkedConnectionsPair = this.qcService.QcServiceClient.GetLinkedConnectionsPairById(settings.SharedLinkedConnectionsPairId);
            if (linkedConnectionsPair != null)
            {
                LinkedObjectTypesPair linkedObjectTypesPair = null;
                if (linkedConnectionsPair.LinkedObjectTypePairs.TryGetValue(settings.SharedLinkedObjectTypesPairId, out linkedObjectTypesPair))
                {
                    // The shared side gets its own QcMappingPair built from the fetched pairs,
                    // while this holder's pair stays the owner.
                    mappingSettings = new QcSharedMappingSettings(this.mappingPair, 
                        new QcMappingPair(this.qcService, linkedConnectionsPair, linkedObjectTypesPair), settings);
                }
            }

            return mappingSettings;
        }
    }
}
