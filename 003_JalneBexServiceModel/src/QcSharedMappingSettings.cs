/*
 * Pairs a mapping pair with a shared mapping pair and records, in a SharedMappingSettings object,
 * which connection of the shared pair stands in for each of the mapping pair's two connections.
 * The three-argument constructor wraps existing settings. The two-argument one builds new settings
 * from the mapping pair's linked object types and stamps them with the shared pair's ids. Both
 * connection methods pick slot 1 or slot 2 by testing the given id against Connection1Id first,
 * then Connection2Id.
 */
using System;

namespace JalneBex.ServiceModel
{
    public class QcSharedMappingSettings : IQcSharedMappingSettings
    {
        private QcMappingPair mappingPair = null;
        private QcMappingPair sharedMappingPair = null;
        private SharedMappingSettings settings = null;

        // This internal constructor prevents assemblies outside this one from using this class incorrectly.
        internal QcSharedMappingSettings( QcMappingPair mappingPair, QcMappingPair sharedMappingPair ) : this( mappingPair, sharedMappingPair, new SharedMappingSettings(mappingPair.LinkedObjectTypesPair) )
        {
            // The new settings point at the shared pair's linked connections pair and linked
            // object types pair; these are written after the chained constructor has stored the
            // settings.
            settings.SharedLinkedConnectionsPairId = sharedMappingPair.LinkedObjectTypesPair.LinkedConnectionsPairId;
            settings.SharedLinkedObjectTypesPairId = sharedMappingPair.LinkedObjectTypesPair.Id;
        }

        // This internal constructor prevents assemblies outside this one from using this class incorrectly.
        internal QcSharedMappingSettings( QcMappingPair mappingPair, QcMappingPair sharedMappingPair, SharedMappingSettings settings )
        {
            this.mappingPair = mappingPair;
            this.sharedMappingPair = sharedMappingPair;
            this.settings = settings;
        }

        public QcMappingPair MappingPair { get { return mappingPair; } }

        IQcMappingPair IQcSharedMappingSettings.MappingPair { get { return MappingPair; } }

        public QcMappingPair SharedMappingPair { get { return sharedMappingPair; } }

        IQcMappingPair IQcSharedMappingSettings.SharedMappingPair { get { return SharedMappingPair; } }

        /// <summary>
        /// Returns the shared connection stored for the given side of the mapping pair; an id
        /// matching neither side throws InvalidOperationException.
        /// </summary>
        public Guid GetAssociatedConnection( Guid connectionId )
        {
            if ( connectionId == mappingPair.LinkedObjectTypesPair.Connection1Id )
            {
                return settings.SharedConnection1Id;
            }
            else if ( connectionId == mappingPair.LinkedObjectTypesPair.Connection2Id )
            {
                return settings.SharedConnection2Id;
            }
            else
            {
                throw new InvalidOperationException( "Invalid connection specified in the connectionId parameter of the GetAssociatedConnection method." );
            }
        }

        public void SetAssociatedConnection( Guid connectionId, Guid sharedConnectionId )
        {
            // The shared id is checked against the shared pair before any slot is written, so a
            // rejected call leaves the settings unchanged.
            if ( ( sharedConnectionId != sharedMappingPair.LinkedObjectTypesPair.Connection1Id ) &&
                ( sharedConnectionId != sharedMappingPair.LinkedObjectTypesPair.Connection2Id ) )
            {
                throw new InvalidOperationException( "Invalid connection specified in the sharedConnectionId parameter of the SetAssociatedConnection method." );
            }

            if ( connectionId == mappingPair.LinkedObjectTypesPair.Connection1Id )
            {
                settings.SharedConnection1Id = sharedConnectionId;
            }
            else if ( connectionId == mappingPair.LinkedObjectTypesPair.Connection2Id )
            {
                settings.SharedConnection2Id = sharedConnectionId;
            }
            else
            {
                throw new InvalidOperationException( "Invalid connection specified in the connectionId parameter of the SetAssociatedConnection method." );
            }
        }

        /// <summary>
        /// Returns the stored settings object, so internal callers see values written by
        /// SetAssociatedConnection.
        /// </summary>
        internal SharedMappingSettings Settings { get { return settings; } }
    }
}
