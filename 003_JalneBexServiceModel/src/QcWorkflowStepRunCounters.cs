/*
 * Builds the public counters for one workflow step run from a counter collection. Most figures are
 * looked up by counter type plus the source or target connection id; the four operation counters
 * use well-known descriptors. Each result is wrapped in a QcCounter with a fixed description, and
 * a null lookup result reads as zero, not completed and without details. The in-scope counts are
 * derived from two looked-up counters instead of being read. Operation counter descriptions depend
 * on the step type, and any type other than Provision, Update or Deprovision makes construction
 * throw InvalidOperationException.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Statistics for workflow step run
    /// </summary>
    public class QcWorkflowStepRunCounters
    {
        #region Constants

        /// <summary>
        /// These texts become counter descriptions; several are shared by the source and target
        /// versions of the same counter.
        /// </summary>
        private const String ProcessedSrcObjDescription = "Processed objects in source";
        private const String ProcessedSrcObjWithInfoDescription = "Processed objects selected or merged from duplicates in source";
        private const String ProcessedTgtObjDescription = "Processed objects in target";
        private const String ProcessedTgtObjWithInfoDescription = "Processed objects selected or merged from duplicates in target";
        private const String SrcObjOutOfScopeDescription = "Objects not meeting scope conditions in source";
        private const String TgtObjOutOfScopeDescription = "Objects not meeting scope conditions in target";
        private const String SrcObjInOfScopeDescription = "Objects meeting scope conditions in source";
        private const String TgtObjInOfScopeDescription = "Objects meeting scope conditions in target";
        private const String MappedObjDescription = "Mapped objects";
        private const String NotMappedSrcObjDescription = "Not mapped objects in source";
        private const String NotMappedTgtObjDescription = "Not mapped objects in target";
        private const String ObjToMapDescription = "Objects to map";
        private const String SrcAmbiguitiesDescription = "Ambiguities in source";
        private const String TgtAmbiguitiesDescription = "Ambiguities in target";
        /// <summary>
        /// The texts from here down are chosen by step type in the description helpers at the end
        /// of the class.
        /// </summary>
        private const String ObjToProvisionDescription = "Objects to be provisioned";
        private const String ObjToUpdateDescription = "Objects to be updated";
        private const String ObjToDeprovisionDescription = "Objects to be deprovisioned";
        private const String ProvisionRequestErrorsDescription = "Provisioning request errors";
        private const String UpdateRequestErrorsDescription = "Updating request errors";
        private const String DeprovisionRequestErrorsDescription = "Deprovisioning request errors";
        private const String ObjMappedThisRunDescription = "Objects mapped in this run";
        private const String ProvisionedObjDescription = "Objects provisioned in this run";
        private const String ProvisionErrorsDescription = "Provisioning errors";
        private const String UpdatedObjDescription = "Objects updated in this run";
        private const String UpdateErrorsDescription = "Updating errors";
        private const String DeprovisionedObjDescription = "Objects deprovisioned in this run";
        private const String DeprovisionErrorsDescription = "Deprovisioning errors";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="QcWorkflowStepRunCounters"/> class.
        /// </summary>
        /// <param name="counters">The counters.</param>
        /// <param name="sourceConnectionId">The source connection id.</param>
        /// <param name="targetConnectionId">The target connection id.</param>
        /// <param name="stepType">Type of the step.</param>
        internal QcWorkflowStepRunCounters(QcCounterCollection counters, Guid sourceConnectionId,
                                           Guid targetConnectionId, SyncSettingsType stepType)
        {
            IQcCounter tmpCounter;

            // IsEmpty only reports whether the collection had no entries; every counter below is
            // still created in that case.
            this.IsEmpty = counters.Count == 0;

            // tmpCounter is reused for every lookup, so each result must be wrapped before the
            // next TryGetValue overwrites it.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportedObjects, sourceConnectionId), out tmpCounter);
            this.sourceImportedObjectsCounter = new QcCounter(tmpCounter, ProcessedSrcObjDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportObjectsArrangedFromDuplicates, sourceConnectionId),
                                 out tmpCounter);
            this.sourceImportedObjectsFormedFromDuplicates = new QcCounter(tmpCounter, ProcessedSrcObjWithInfoDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.FilteredObjects, sourceConnectionId), out tmpCounter);
            this.sourceFilteredObjectsCounter = new QcCounter(tmpCounter, SrcObjOutOfScopeDescription);

            // The in-scope count is imported minus out-of-scope, e.g. 120 imported and 20 filtered
            // gives 100. It reads the two counters built just above, so they must be created
            // first. Its completion and details flags come from the imported counter only.
            IQcCounter doubleFilteredOut = new QcCounterImpl(new ObjectsCounterDescriptor(QcCounterType.NotFilteredObjects, sourceConnectionId),
                                                             this.sourceImportedObjectsCounter.Value - this.sourceFilteredObjectsCounter.Value,
                                                             this.sourceImportedObjectsCounter.IsCompleted,
                                                             this.sourceImportedObjectsCounter.DetailsAvailable);
            this.sourceNotFilteredObjectsCounter = new QcCounter(doubleFilteredOut, SrcObjInOfScopeDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.NotMappedObjects, sourceConnectionId), out tmpCounter);
            this.sourceNotMappedObjectsCounter = new QcCounter(tmpCounter, NotMappedSrcObjDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AmbiguityObjects, sourceConnectionId), out tmpCounter);
            this.sourceAmbiguityObjectsCounter = new QcCounter(tmpCounter, SrcAmbiguitiesDescription);


            // The target block repeats the source steps with targetConnectionId, in the same order
            // and for the same reason.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportedObjects, targetConnectionId), out tmpCounter);
            this.targetImportedObjectsCounter = new QcCounter(tmpCounter, ProcessedTgtObjDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ImportObjectsArrangedFromDuplicates, targetConnectionId),
                                 out tmpCounter);
            this.targetImportedObjectsFormedFromDuplicatesesCounter = new QcCounter(tmpCounter, ProcessedTgtObjWithInfoDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.FilteredObjects, targetConnectionId), out tmpCounter);
            this.targetFilteredObjectsCounter = new QcCounter(tmpCounter, TgtObjOutOfScopeDescription);


            // The same variable is reused for the target difference, e.g. 50 imported and 50
            // filtered gives 0 in scope.
            doubleFilteredOut = new QcCounterImpl(new ObjectsCounterDescriptor(QcCounterType.NotFilteredObjects, targetConnectionId),
                                                  this.targetImportedObjectsCounter.Value - this.targetFilteredObjectsCounter.Value,
                                                  this.targetImportedObjectsCounter.IsCompleted,
                                                  this.targetImportedObjectsCounter.DetailsAvailable);
            this.targetNotFilteredObjectsCounter = new QcCounter(doubleFilteredOut, TgtObjInOfScopeDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.NotMappedObjects, targetConnectionId), out tmpCounter);
            this.targetNotMappedObjectsCounter = new QcCounter(tmpCounter, NotMappedTgtObjDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AmbiguityObjects, targetConnectionId), out tmpCounter);
            this.targetAmbiguityObjectsCounter = new QcCounter(tmpCounter, TgtAmbiguitiesDescription);


            // Mapped, to-map and mapped-this-run counters are read for both sides under one
            // description; the source ones are public and the target ones sit behind the internal
            // properties whose names end in 1.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AlreadyMappedObjects, sourceConnectionId), out tmpCounter);
            this.alreadyMappedObjectsCounter = new QcCounter(tmpCounter, MappedObjDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.AlreadyMappedObjects, targetConnectionId), out tmpCounter);
            this.alreadyMappedObjectsCounter1 = new QcCounter(tmpCounter, MappedObjDescription);


            // The source side is stored in the public field and the target side in the field
            // ending in 1, as with the mapped counters above.
            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ObjectsToMap, sourceConnectionId), out tmpCounter);
            this.objectsToMapCounter = new QcCounter(tmpCounter, ObjToMapDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.ObjectsToMap, targetConnectionId), out tmpCounter);
            this.objectsToMapCounter1 = new QcCounter(tmpCounter, ObjToMapDescription);


            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.MappedObjects, sourceConnectionId), out tmpCounter);
            this.mappedObjectsCounter = new QcCounter(tmpCounter, ObjMappedThisRunDescription);

            counters.TryGetValue(new ObjectsCounterDescriptor(QcCounterType.MappedObjects, targetConnectionId), out tmpCounter);
            this.mappedObjectsCounter1 = new QcCounter(tmpCounter, ObjMappedThisRunDescription);


            // Operation counters are not tied to a connection, so they are looked up by well-known
            // descriptors instead.
            counters.TryGetValue(WellKnownCounterDescriptors.TestModeOperationsCounterDescriptor, out tmpCounter);
            // The description helper throws for an unsupported step type, so the constructor stops
            // here and no object is created.
            this.testModeOperationsCounter = new QcCounter(tmpCounter, GetTestModeOperationsCounterDescription(stepType));

            counters.TryGetValue(WellKnownCounterDescriptors.OperationCreationErrorsCounterDescriptor, out tmpCounter);
            this.operationCreationErrorsCounter = new QcCounter(tmpCounter, GetOperationCreationErrorsCounterDescription(stepType));


            counters.TryGetValue(WellKnownCounterDescriptors.SuccessOperationsCounterDescriptor, out tmpCounter);
            this.successOperationsCounter = new QcCounter(tmpCounter, GetSuccessOperationsCounterDescription(stepType));

            counters.TryGetValue(WellKnownCounterDescriptors.FailedOperationsCounterDescriptor, out tmpCounter);
            this.failedOperationsCounter = new QcCounter(tmpCounter, GetFailedOperationsCounterDescription(stepType));
        }

        #region Counter Access

        /// <summary>
        /// The source processed objects.
        /// </summary>
        public QcCounter SourceProcessedObjects 
        { 
            get { return this.sourceImportedObjectsCounter; } 
        }

        /// <summary>
        /// The source objects formed from duplicates.
        /// </summary>
        public QcCounter SrcObjectsFormedFromDuplicates 
        { 
            get { return this.sourceImportedObjectsFormedFromDuplicates; } 
        }

        /// <summary>
        /// The source out of scope objects.
        /// </summary>
        public QcCounter SourceOutOfScopeObjects 
        { 
            get { return this.sourceFilteredObjectsCounter; } 
        }
        
        /// <summary>
        /// The source in scope objects.
        /// </summary>
        public QcCounter SourceInScopeObjects 
        { 
            // Holds the difference computed in the constructor rather than a counter read from the
            // collection.
            get { return this.sourceNotFilteredObjectsCounter; }
        }

        /// <summary>
        /// The source not mapped objects.
        /// </summary>
        public QcCounter SourceNotMappedObjects 
        { 
            get { return this.sourceNotMappedObjectsCounter; } 
        }

        /// <summary>
        /// The source ambiguities.
        /// </summary>
        public QcCounter SourceAmbiguities 
        { 
            get { return this.sourceAmbiguityObjectsCounter; } 
        }


        /// <summary>
        /// The target processed objects.
        /// </summary>
        public QcCounter TargetProcessedObjects 
        { 
            get { return this.targetImportedObjectsCounter; } 
        }

        /// <summary>
        /// The target objects formed from duplicates.
        /// </summary>
        public QcCounter TgtObjectsFormedFromDuplicates 
        { 
            get { return this.targetImportedObjectsFormedFromDuplicatesesCounter; } 
        }

        /// <summary>
        /// The target out of scope objects.
        /// </summary>
        public QcCounter TargetOutOfScopeObjects 
        { 
            get { return this.targetFilteredObjectsCounter; } 
        }

        /// <summary>
        /// The target in scope objects.
        /// </summary>
        public QcCounter TargetInScopeObjects 
        { 
            get { return this.targetNotFilteredObjectsCounter; } 
        }

        /// <summary>
        /// The target not mapped objects.
        /// </summary>
        public QcCounter TargetNotMappedObjects 
        { 
            get { return this.targetNotMappedObjectsCounter; } 
        }

        /// <summary>
        /// The target ambiguities.
        /// </summary>
        public QcCounter TargetAmbiguities 
        { 
            get { return this.targetAmbiguityObjectsCounter; } 
        }


        /// <summary>
        /// The mapped objects.
        /// </summary>
        public QcCounter MappedObjects 
        { 
            get { return this.alreadyMappedObjectsCounter; } 
        }
        /// <summary>
        /// Target-side counterpart of MappedObjects, using the same description text.
        /// </summary>
        internal QcCounter MappedObjects1 
        { 
            get { return this.alreadyMappedObjectsCounter1; }
        }
        
        /// <summary>
        /// The objects to map.
        /// </summary>
        public QcCounter ObjectsToMap 
        { 
            get { return this.objectsToMapCounter; } 
        }
        /// <summary>
        /// Target-side counterpart of ObjectsToMap.
        /// </summary>
        internal QcCounter ObjectsToMap1 
        { 
            get { return this.objectsToMapCounter1; }
        }

        /// <summary>
        /// The objects mapped in this run.
        /// </summary>
        public QcCounter ObjectsMappedInThisRun 
        { 
            get { return this.mappedObjectsCounter; } 
        }
        /// <summary>
        /// Target-side counterpart of ObjectsMappedInThisRun.
        /// </summary>
        internal QcCounter ObjectsMappedInThisRun1 
        { 
            get { return this.mappedObjectsCounter1; }
        }
        
        /// <summary>
        /// The operations to execute.
        /// </summary>
        public QcCounter OperationsToExecute 
        { 
            // Its description depends on the step type, e.g. Update gives the "Objects to be
            // updated" text.
            get { return this.testModeOperationsCounter; } 
        }

        /// <summary>
        /// The operations to execute errors.
        /// </summary>
        public QcCounter OperationsToExecuteErrors 
        { 
            get { return this.operationCreationErrorsCounter; } 
        }

        /// <summary>
        /// The success operations.
        /// </summary>
        public QcCounter SuccessOperations 
        { 
            get { return this.successOperationsCounter; } 
        }

        /// <summary>
        /// The failed operations.
        /// </summary>
        public QcCounter FailedOperations 
        { 
            get { return this.failedOperationsCounter; } 
        }

        /// <summary>
        /// Indicates whether source object is empty or not.
        /// </summary>
        public bool IsEmpty { get; private set; }

        #endregion

        #region DescriptionLoginc

        /// <summary>
        /// Description for test mode operations by type.
        /// </summary>
        /// <param name="stepType">Type of the step.</param>
        /// <returns></returns>
        private static String GetTestModeOperationsCounterDescription(SyncSettingsType stepType)
        {
            // Maps each of the three step types to its text; any other value throws, and that
            // exception leaves the constructor.
            switch(stepType)
            {
                case SyncSettingsType.Provision:
                    return ObjToProvisionDescription;
                case SyncSettingsType.Update:
                    return ObjToUpdateDescription;
                case SyncSettingsType.Deprovision:
                    return ObjToDeprovisionDescription;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Description for operation errors.
        /// </summary>
        /// <param name="stepType">Type of the step.</param>
        /// <returns></returns>
        private static String GetOperationCreationErrorsCounterDescription(SyncSettingsType stepType)
        {
            // Same three-way choice for request errors, throwing on any other step type.
            switch(stepType)
            {
                case SyncSettingsType.Provision:
                    return ProvisionRequestErrorsDescription;
                case SyncSettingsType.Update:
                    return UpdateRequestErrorsDescription;
                case SyncSettingsType.Deprovision:
                    return DeprovisionRequestErrorsDescription;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Description for success operations.
        /// </summary>
        /// <param name="stepType">Type of the step.</param>
        /// <returns></returns>
        private static String GetSuccessOperationsCounterDescription(SyncSettingsType stepType)
        {
            // Same three-way choice for completed operations.
            switch(stepType)
            {
                case SyncSettingsType.Provision:
                    return ProvisionedObjDescription;
                case SyncSettingsType.Update:
                    return UpdatedObjDescription;
                case SyncSettingsType.Deprovision:
                    return DeprovisionedObjDescription;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Description for failed operations.
        /// </summary>
        /// <param name="stepType">Type of the step.</param>
        /// <returns></returns>
        private static String GetFailedOperationsCounterDescription(SyncSettingsType stepType)
        {
            // Same three-way choice for failed operations.
            switch(stepType)
            {
                case SyncSettingsType.Provision:
                    return ProvisionErrorsDescription;
                case SyncSettingsType.Update:
                    return UpdateErrorsDescription;
                case SyncSettingsType.Deprovision:
                    return DeprovisionErrorsDescription;
                default:
                    throw new InvalidOperationException();
            }
        }

        #endregion

        #region Fields

        private readonly QcCounter sourceImportedObjectsCounter;

        private readonly QcCounter sourceImportedObjectsFormedFromDuplicates;

        private readonly QcCounter sourceFilteredObjectsCounter;

        /// <summary>
        /// Derived source in-scope counter wrapping the computed difference.
        /// </summary>
        private readonly QcCounter sourceNotFilteredObjectsCounter;

        private readonly QcCounter sourceNotMappedObjectsCounter;

        private readonly QcCounter sourceAmbiguityObjectsCounter;

        private readonly QcCounter targetImportedObjectsCounter;

        /// <summary>
        /// Target counterpart of sourceImportedObjectsFormedFromDuplicates.
        /// </summary>
        private readonly QcCounter targetImportedObjectsFormedFromDuplicatesesCounter;

        private readonly QcCounter targetFilteredObjectsCounter;

        /// <summary>
        /// Derived target in-scope counter wrapping the computed difference.
        /// </summary>
        private readonly QcCounter targetNotFilteredObjectsCounter;

        private readonly QcCounter targetNotMappedObjectsCounter;

        private readonly QcCounter targetAmbiguityObjectsCounter;

        private readonly QcCounter alreadyMappedObjectsCounter;

        /// <summary>
        /// Target-side mapped objects, read with targetConnectionId.
        /// </summary>
        private readonly QcCounter alreadyMappedObjectsCounter1;

        private readonly QcCounter objectsToMapCounter;

        /// <summary>
        /// Target-side objects to map.
        /// </summary>
        private readonly QcCounter objectsToMapCounter1;
        
        private readonly QcCounter mappedObjectsCounter;

        /// <summary>
        /// Target-side objects mapped in this run.
        /// </summary>
        private readonly QcCounter mappedObjectsCounter1;
        
        /// <summary>
        /// Read through the well-known test mode operations descriptor.
        /// </summary>
        private readonly QcCounter testModeOperationsCounter;

        private readonly QcCounter operationCreationErrorsCounter;

        private readonly QcCounter successOperationsCounter;

        private readonly QcCounter failedOperationsCounter;

        #endregion
    }
}
