/*
 * Gathers the counters of one mapping run between two connections and gives each one a display
 * description. The constructor looks up each counter type in the supplied QcCounterCollection by a
 * descriptor of type and connection ID, then wraps it in a QcCounter whose text is formatted with
 * the matching connection name. It computes the in-scope counter itself by subtraction. After
 * construction the object only reads its fields: the Get methods choose per-connection counters by
 * connection ID, and the paired run counters are exposed as properties, public for the first
 * connection and internal for the second.
 */
using System;
using System.Linq;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcMappingRunCounters
    {
        /// <summary>
        /// Description templates: string.Format fills {0} with connectionName1 or connectionName2,
        /// and templates without a placeholder give both connections' counters the same text.
        /// </summary>
        private const string ProcessedObjDescription                  = "Processed objects in '{0}'";
        private const string ProcessedObjWithInfosDescription         = "Processed objects selected or merged from duplicates in '{0}'";
        private const string ObjOutOfScopeDescription                 = "Objects not meeting scope conditions in '{0}'";
        private const string ObjInScopeDescription                    = "Objects meeting scope conditions in '{0}'";
        private const string MappedObjDescription                     = "Mapped objects";
        private const string NotMappedObjDescription                  = "Not mapped objects in '{0}'";
        private const string ObjToMapDescription                      = "Objects to map";
        private const string ObjToUnmapDescription                    = "Objects to unmap";
        private const string AmbiguitiesDescription                   = "Ambiguities in '{0}'";
        private const string ObjMappedThisRunDescription              = "Objects mapped in this run";
        private const string ObjUnmappedThisRunDescription            = "Objects unmapped in this run";
        
        /// <summary>
        /// The Get methods compare against these IDs and the first match wins, so if both IDs are
        /// equal every Get returns the first connection's counter.
        /// </summary>
        private readonly Guid                  connectionId1;
        private readonly Guid                  connectionId2;
        
        /// <summary>
        /// First connection's counters: each is read from the collection except the not-filtered
        /// one, which the constructor computes.
        /// </summary>
        private readonly QcCounter             connection1ImportedObjectsCounter;
        private readonly QcCounter             connection1ArrangedFromDuplicatesObjectsCounter;
        private readonly QcCounter             connection1FilteredObjectsCounter;
        private readonly QcCounter             connection1NotFilteredObjectsCounter;
        private readonly QcCounter             connection1NotMappedObjectsCounter;
        private readonly QcCounter             connection1AmbiguityObjectsCounter;

        /// <summary>
        /// The same set of counters for the second connection, with descriptions formatted from
        /// connectionName2.
        /// </summary>
        private readonly QcCounter             connection2ImportedObjectsCounter;
        private readonly QcCounter             connection2ArrangedFromDuplicatesObjectsCounter;
        private readonly QcCounter             connection2FilteredObjectsCounter;
        private readonly QcCounter             connection2NotFilteredObjectsCounter;
        private readonly QcCounter             connection2NotMappedObjectsCounter;
        private readonly QcCounter             connection2AmbiguityObjectsCounter;

        /// <summary>
        /// Each pair below holds one counter type: the field without a suffix is looked up with
        /// connectionId1 and the one ending in 1 with connectionId2.
        /// </summary>
        private readonly QcCounter             alreadyMappedObjectsCounter;
        private readonly QcCounter             alreadyMappedObjectsCounter1;

        private readonly QcCounter             objectsToMapCounter;
        private readonly QcCounter             objectsToMapCounter1;

        private readonly QcCounter             objectsToUnmapCounter;
        private readonly QcCounter             objectsToUnmapCounter1;

        private readonly QcCounter             mappedObjectsCounter;
        private readonly QcCounter             mappedObjectsCounter1;
        
        private readonly QcCounter             unmappedObjectsCounter;
        private readonly QcCounter             unmappedObjectsCounter1;
        

        /// <summary>
        /// Every descriptor is looked up the same way and the single counter variable is reused, so
        /// each field wraps the result of the lookup just before it. The connection names affect
        /// only description text, never which counter is found.
        /// </summary>
        internal QcMappingRunCounters(QcCounterCollection counters, Guid connectionId1, Guid connectionId2, string connectionName1, string connectionName2)
        {
            this.connectionId1 = connectionId1;
            this.connectionId2 = connectionId2;
            IQcCounter counter;
            // The imported and filtered counters must be wrapped before the not-filtered counter
            // is built, because that step reads their Value, IsCompleted and DetailsAvailable.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportedObjects, connectionId1), out counter);
            connection1ImportedObjectsCounter = new QcCounter(counter, string.Format(ProcessedObjDescription, connectionName1));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportObjectsArrangedFromDuplicates, connectionId1), out counter);
            connection1ArrangedFromDuplicatesObjectsCounter = new QcCounter(counter, string.Format(ProcessedObjWithInfosDescription, connectionName1));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.FilteredObjects, connectionId1), out counter);
            connection1FilteredObjectsCounter = new QcCounter(counter, string.Format(ObjOutOfScopeDescription, connectionName1));

            // The in-scope count is computed, not looked up: with 100 imported and 30 filtered
            // objects its Value is 70, and IsCompleted and DetailsAvailable are copied from the
            // imported counter, not the filtered one.
            var tmpCounter = new QcCounterImpl(new ObjectsCounterDescriptor(QcCounterType.NotFilteredObjects, connectionId1), connection1ImportedObjectsCounter.Value - connection1FilteredObjectsCounter.Value,
                                   connection1ImportedObjectsCounter.IsCompleted, connection1ImportedObjectsCounter.DetailsAvailable);
            connection1NotFilteredObjectsCounter = new QcCounter(tmpCounter, string.Format(ObjInScopeDescription, connectionName1));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.NotMappedObjects, connectionId1), out counter);
            connection1NotMappedObjectsCounter = new QcCounter(counter, string.Format(NotMappedObjDescription, connectionName1));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AmbiguityObjects, connectionId1), out counter);
            connection1AmbiguityObjectsCounter = new QcCounter(counter, string.Format(AmbiguitiesDescription, connectionName1));

            // The second connection repeats the first block with connectionId2 and
            // connectionName2, including the same subtraction for its in-scope counter.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportedObjects, connectionId2), out counter);
            connection2ImportedObjectsCounter = new QcCounter(counter, string.Format(ProcessedObjDescription, connectionName2));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportObjectsArrangedFromDuplicates, connectionId2), out counter);
            connection2ArrangedFromDuplicatesObjectsCounter = new QcCounter(counter, string.Format(ProcessedObjWithInfosDescription, connectionName2));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.FilteredObjects, connectionId2), out counter);
            connection2FilteredObjectsCounter = new QcCounter(counter, string.Format(ObjOutOfScopeDescription, connectionName2));
            tmpCounter = new QcCounterImpl(new ObjectsCounterDescriptor(QcCounterType.NotFilteredObjects, connectionId2), connection2ImportedObjectsCounter.Value - connection2FilteredObjectsCounter.Value,
                                   connection2ImportedObjectsCounter.IsCompleted, connection2ImportedObjectsCounter.DetailsAvailable);
            connection2NotFilteredObjectsCounter = new QcCounter(tmpCounter, string.Format(ObjInScopeDescription, connectionName2));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.NotMappedObjects, connectionId2), out counter);
            connection2NotMappedObjectsCounter = new QcCounter(counter, string.Format(NotMappedObjDescription, connectionName2));
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AmbiguityObjects, connectionId2), out counter);
            connection2AmbiguityObjectsCounter = new QcCounter(counter, string.Format(AmbiguitiesDescription, connectionName2));

            // From here the descriptions have no placeholder, so both connections' counters of a
            // type carry identical text and differ only in the connection ID of their descriptor.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AlreadyMappedObjects, connectionId1), out counter);
            alreadyMappedObjectsCounter = new QcCounter(counter, MappedObjDescription);
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AlreadyMappedObjects, connectionId2), out counter);
            alreadyMappedObjectsCounter1 = new QcCounter(counter, MappedObjDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ObjectsToMap, connectionId1), out counter);
            objectsToMapCounter = new QcCounter(counter, ObjToMapDescription);
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ObjectsToMap, connectionId2), out counter);
            objectsToMapCounter1 = new QcCounter(counter, ObjToMapDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ObjectsToUnmap, connectionId1), out counter);
            objectsToUnmapCounter = new QcCounter(counter, ObjToUnmapDescription);
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ObjectsToUnmap, connectionId2), out counter);
            objectsToUnmapCounter1 = new QcCounter(counter, ObjToUnmapDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.MappedObjects, connectionId1), out counter);
            mappedObjectsCounter = new QcCounter(counter, ObjMappedThisRunDescription);
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.MappedObjects, connectionId2), out counter);
            mappedObjectsCounter1 = new QcCounter(counter, ObjMappedThisRunDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.UnmappedObjects, connectionId1), out counter);
            unmappedObjectsCounter = new QcCounter(counter, ObjUnmappedThisRunDescription);
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.UnmappedObjects, connectionId2), out counter);
            unmappedObjectsCounter1 = new QcCounter(counter, ObjUnmappedThisRunDescription);
        }
        #region Not connection related counters

        /// <summary>
        /// Public properties return the counters looked up with connectionId1; each has an internal
        /// twin ending in 1 that returns the connectionId2 counter of the same type.
        /// </summary>
        public QcCounter MappedObjects
        {
            get{ return alreadyMappedObjectsCounter;}
        }

        /// <summary>
        /// Internal, so only code in this assembly can read the second connection's counter of this
        /// type.
        /// </summary>
        internal QcCounter MappedObjects1
        {
            get{ return alreadyMappedObjectsCounter1;}
        }

        public QcCounter ObjectsToMap
        {
            get{ return objectsToMapCounter;}
        }

        internal QcCounter ObjectsToMap1
        {
            get{ return objectsToMapCounter1;}
        }

        public QcCounter ObjectsToUnmap
        {
            get{ return objectsToUnmapCounter;}
        }

        internal QcCounter ObjectsToUnmap1
        {
            get{ return objectsToUnmapCounter1;}
        }

        /// <summary>
        /// These two pairs count objects mapped and unmapped during this run, as distinct from
        /// MappedObjects, which wraps the AlreadyMappedObjects counter type.
        /// </summary>
        public QcCounter ObjectsMappedInThisRun
        {
            get { return mappedObjectsCounter; }
        }

        internal QcCounter ObjectsMappedInThisRun1
        {
            get { return mappedObjectsCounter1; }
        }

        public QcCounter ObjectsUnmappedInThisRun
        {
            get { return unmappedObjectsCounter; }
        }

        internal QcCounter ObjectsUnmappedInThisRun1
        {
            get{ return unmappedObjectsCounter1;}
        }
        #endregion

        /// <summary>
        /// Returns the imported-objects counter of the matching connection, e.g.
        /// connection2ImportedObjectsCounter for connectionId2; any other ID throws
        /// ArgumentOutOfRangeException naming connectionId. The other Get methods make the same
        /// two-way choice.
        /// </summary>
        public QcCounter GetProcessedObjectsCounter(Guid connectionId)
        {
            if(connectionId1 == connectionId)
                return connection1ImportedObjectsCounter;
            if (connectionId2 == connectionId)
                return connection2ImportedObjectsCounter;
            throw new ArgumentOutOfRangeException("connectionId");
        }

        /// <summary>
        /// Counter of type ImportObjectsArrangedFromDuplicates for the given connection.
        /// </summary>
        public QcCounter GetObjectsFormedFromDuplicates(Guid connectionId)
        {
            if (connectionId1 == connectionId)
                return connection1ArrangedFromDuplicatesObjectsCounter;
            if (connectionId2 == connectionId)
                return connection2ArrangedFromDuplicatesObjectsCounter;
            throw new ArgumentOutOfRangeException("connectionId");
        }
        /// <summary>
        /// Counter of type FilteredObjects, described as out of scope.
        /// </summary>
        public QcCounter GetOutOfScopeObjectsCounter(Guid connectionId)
        {
            if (connectionId1 == connectionId)
                return connection1FilteredObjectsCounter;
            if (connectionId2 == connectionId)
                return connection2FilteredObjectsCounter;
            throw new ArgumentOutOfRangeException("connectionId");
        }

        /// <summary>
        /// Returns the computed counter for the given connection, imported minus filtered; its
        /// value was calculated once in the constructor.
        /// </summary>
        public QcCounter GetInScopeObjectsCounter(Guid connectionId)
        {
            if (connectionId1 == connectionId)
                return connection1NotFilteredObjectsCounter;
            if (connectionId2 == connectionId)
                return connection2NotFilteredObjectsCounter;
            throw new ArgumentOutOfRangeException("connectionId");
        }

        /// <summary>
        /// Counter of type NotMappedObjects for the given connection.
        /// </summary>
        public QcCounter GetNotMappedObjectsCounter(Guid connectionId)
        {
            if (connectionId1 == connectionId)
                return connection1NotMappedObjectsCounter;
            if (connectionId2 == connectionId)
                return connection2NotMappedObjectsCounter;
            throw new ArgumentOutOfRangeException("connectionId");
        }

        /// <summary>
        /// Counter of type AmbiguityObjects for the given connection; an ID matching neither
        /// connection throws, as in the other Get methods.
        /// </summary>
        public QcCounter GetAmbiguitiesCounter(Guid connectionId)
        {
            if (connectionId1 == connectionId)
                return connection1AmbiguityObjectsCounter;
            if (connectionId2 == connectionId)
                return connection2AmbiguityObjectsCounter;
            throw new ArgumentOutOfRangeException("connectionId");
        }
        
    }
}
