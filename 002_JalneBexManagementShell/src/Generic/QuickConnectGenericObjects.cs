/*
 * Wraps quick connect service objects in shell-facing classes whose properties mostly return
 * strings, primitives or arrays. The wrapped classes cover operations, operation results, workflow
 * step run details and workflow run summaries. QCOperation reads a QcOperation and uses its Type
 * to pick which subtype to cast to, so it can pull data from the create, rename, move or
 * attribute-modification requests. QCOperationResult hands the operation inside a
 * QcOperationResult to QCOperation and adds the outcome fields. QCSyncHistoryStep calls every list
 * getter of a step details provider once in its constructor and keeps wrapped copies of the items,
 * while its count properties read the run summary's counters. QCSyncHistoryWorkflow and
 * SyncStepItem forward their source object to their base classes; QCSyncHistoryWorkflow also
 * exposes the run summary's fields.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using JalneBex.UnifiedConnectorModel;
using JalneBex.ManagementShell.QCServiceClient;
using JalneBex.ServiceModel;


namespace JalneBex.ManagementShell.Generic
{
    /// <summary>
    /// Exposes one QcOperation through QCMappedObjectsPair. The Target* overrides use the inherited
    /// targetEntry when it is set. When targetEntry is null, they fall back to the create request
    /// of a provision operation. Each getter casts source with "as" to the subtype named by
    /// source.Type, so it relies on Type matching the runtime subclass; otherwise the cast yields
    /// null before the request is read.
    /// </summary>
    public class QCOperation : QCMappedObjectsPair
    {
        #region Private Members

        /// <summary>
        /// Every property reads this field on each call, so nothing is cached in the wrapper.
        /// </summary>
        private QcOperation source;

        #endregion

        #region Constructore
        
        /// <summary>
        /// The base call reads source.SourceObject and source.TargetObject, so a null source throws
        /// before this body runs.
        /// </summary>
        internal QCOperation(QcOperation source) : base(source.SourceObject, source.TargetObject)
        {
            this.source = source;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Enum name of source.Type, for example "Provision" for QcOperationType.Provision.
        /// </summary>
        public String OperationType
        {
            get
            {
                return source.Type.ToString();
            }
        }

        /// <summary>
        /// Converted with ToString so the shell shows a string rather than the underlying id type.
        /// </summary>
        public String SourceConnectionId
        {
            get
            {
                return source.SourceConnectionId.ToString();
            }
        }
        public String TargetConnectionId
        {
            get
            {
                return source.TargetConnectionId.ToString();
            }
        }

        /// <summary>
        /// Name of the target object, taken from targetEntry when present.
        /// </summary>
        public override String TargetName
        {
            get
            {
                if (targetEntry == null)
                {
                    // Only Provision has a fallback: a target that does not exist yet can still be
                    // named from the create request.
                    switch (source.Type)
                    {
                        case QcOperationType.Provision:
                            if ((source as QcProvisionOperation).CreateRequest != null)
                            { return (source as QcProvisionOperation).CreateRequest.Name; }
                            break;
                    }

                    // Reached for every non-provision type, and for a provision with no
                    // CreateRequest.
                    return null;
                }
                return targetEntry.Name;
                
            }
        }

        /// <summary>
        /// Unlike the other Target* overrides, this has no create-request fallback, so it is null
        /// whenever targetEntry is null.
        /// </summary>
        public override String TargetPath
        {
            get
            {
                if (targetEntry != null)
                    return targetEntry.Path;
                return null;
            }
        }

        /// <summary>
        /// Same pattern as TargetName, but reads ParentPath: targetEntry first, then the provision
        /// CreateRequest.
        /// </summary>
        public override String TargetParentPath
        {
            get
            {
                if (targetEntry == null)
                {
                    switch (source.Type)
                    {
                        case QcOperationType.Provision:
                            if ((source as QcProvisionOperation).CreateRequest != null)
                            { return (source as QcProvisionOperation).CreateRequest.ParentPath; }
                            break;
                    }

                    return null;
                }
                return targetEntry.ParentPath;
                
            }
        }

        /// <summary>
        /// Same pattern as TargetName for the object type string.
        /// </summary>
        public override string TargetObjectType
        {
            get
            {
                if (targetEntry == null)
                {
                    switch (source.Type)
                    {
                        case QcOperationType.Provision:
                            if ((source as QcProvisionOperation).CreateRequest != null)
                            { return (source as QcProvisionOperation).CreateRequest.ObjectType; }
                            break;
                    }

                    return null;
                }
                return targetEntry.ObjectType;
                
            }
        }

        /// <summary>
        /// Attributes come from targetEntry or, for a provision without one, from the create
        /// request. The ?.ToArray keeps a null collection as null instead of turning it into an
        /// empty array.
        /// </summary>
        public override QCAttribute[] TargetAttributes
        {
            get
            {
                if (targetEntry == null)
                {
                    switch (source.Type)
                    {
                        case QcOperationType.Provision:
                            if ((source as QcProvisionOperation).CreateRequest != null)
                            { return ConvertQcAttribytes((source as QcProvisionOperation).CreateRequest.Attributes)?.ToArray(); }
                            break;
                    }

                    return null;
                }
                return ConvertQcAttribytes(targetEntry.Attributes)?.ToArray();
                
            }
        }

        /// <summary>
        /// The name the target is being renamed to. Only Update and Deprovision operations carry a
        /// RenameRequest, and targetEntry is not consulted, so other types return null.
        /// </summary>
        public String NewTargetName
        {
            get
            {
                switch (source.Type)
                {
                    case QcOperationType.Update:
                        if ((source as QcUpdateOperation).RenameRequest != null)
                        { return (source as QcUpdateOperation).RenameRequest.Name; }
                        break;
                    case QcOperationType.Deprovision:
                        if ((source as QcDeprovisionOperation).RenameRequest != null)
                        { return (source as QcDeprovisionOperation).RenameRequest.Name; }
                        break;
                }

                return null; 
            }
        }

        /// <summary>
        /// The parent path the target is being moved to, from the MoveRequest of an Update or
        /// Deprovision operation; null otherwise.
        /// </summary>
        public String NewTargetParentPath
        {
            get
            {
                switch (source.Type)
                {
                    case QcOperationType.Update:
                        if ((source as QcUpdateOperation).MoveRequest != null)
                        { return (source as QcUpdateOperation).MoveRequest.ParentPath; }
                        break;
                    case QcOperationType.Deprovision:
                        if ((source as QcDeprovisionOperation).MoveRequest != null)
                        { return (source as QcDeprovisionOperation).MoveRequest.ParentPath; }
                        break;
                }

                return null;
            }
        }

        /// <summary>
        /// Attribute changes from Update, Deprovision and PasswordSynchronization operations.
        /// Provision attributes are reached only through TargetAttributes, so a provision returns
        /// null here.
        /// </summary>
        public QCAttribute[] NewTargetAttributes
        {
            get
            {
                switch (source.Type)
                {
                    case QcOperationType.Update:
                        if ((source as QcUpdateOperation).ModifyAttributesRequest != null)
                        { return ConvertQcAttribytes((source as QcUpdateOperation).ModifyAttributesRequest.Attributes)?.ToArray(); }
                        break;
                    case QcOperationType.Deprovision:
                        if ((source as QcDeprovisionOperation).ModifyAttributesRequest != null)
                        { return ConvertQcAttribytes((source as QcDeprovisionOperation).ModifyAttributesRequest.Attributes)?.ToArray(); }
                        break;
                    case QcOperationType.PasswordSynchronization:
                        if ((source as QcPasswordSyncOperation).ModifyAttributesRequest != null)
                        { return ConvertQcAttribytes((source as QcPasswordSyncOperation).ModifyAttributesRequest.Attributes)?.ToArray(); }
                        break;
                }

                return null;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Copies each modification into a QCAttribute in enumeration order. A null collection
        /// gives null, and an empty one gives an empty list, so callers can tell "no request data"
        /// from "no attributes".
        /// </summary>
        internal List<QCAttribute> ConvertQcAttribytes(QcAttributeModificationCollection qcattributes)
        {
            if (qcattributes == null)
            {
                return null;
            }

            var attributes = new List<QCAttribute>();
            foreach (var attribute in qcattributes)
            {
                attributes.Add(new QCAttribute(attribute));
            }

            return attributes;
        }

        /// <summary>
        /// Overload for plain attribute collections, used by TargetAttributes; null and empty
        /// inputs behave as in the modification overload.
        /// </summary>
        internal List<QCAttribute> ConvertQcAttribytes(QcAttributeCollection qcattributes)
        {
            if (qcattributes == null)
            {
                return null;
            }

            var attributes = new List<QCAttribute>();
            foreach (var attribute in qcattributes)
            {
                attributes.Add(new QCAttribute(attribute));
            }

            return attributes;
        }


        #endregion
    }
    /// <summary>
    /// Pairs an operation with its outcome. The base constructor receives source.Operation, so all
    /// QCOperation properties describe that inner operation.
    /// </summary>
    public  class QCOperationResult : QCOperation
    {
        #region Private Members

        /// <summary>
        /// A separate field from the base class's private source. Here it holds the result, while
        /// the base field holds the result's Operation.
        /// </summary>
        private QcOperationResult source;

        #endregion

        /// <summary>
        /// source.Operation is read before this body runs, so a null result throws in the base
        /// call.
        /// </summary>
        internal QCOperationResult(QcOperationResult source): base(source.Operation)
        {
            this.source = source;
        }

        #region Properties

        public String ErrorMessage
        {
            get
            {
                return source.ErrorMessage;
            }
        }

        public Boolean IsFailed
        {
            get
            {
                return source.IsFailed;
            }
        }

        public DateTime OperationTime
        {
            get
            {
                return source.OperationTime;
            }
        }

        /// <summary>
        /// QcServiceId converted with ToString.
        /// </summary>
        public String ServiceId
        {
            get
            {
                return source.QcServiceId.ToString();
            }
        }

        public String ServiceName
        {
            get
            {
                return source.QcServiceName;
            }
        }

        #endregion
    }
    /// <summary>
    /// Snapshot of one workflow step run. The constructor fills all the object lists, and the
    /// scalar properties and counts read runSummary on each access.
    /// </summary>
    public  class QCSyncHistoryStep
    {
        #region Private Members

        /// <summary>
        /// Used only inside the constructor; nothing else reads it afterwards.
        /// </summary>
        private QcWorkflowStepRunDetailsProvider provider;
        /// <summary>
        /// Backs the summary properties and every *Count property.
        /// </summary>
        private QcWorkflowStepRunSummary runSummary;

        /// <summary>
        /// Each list is filled once in the constructor and never changed later, so repeated reads
        /// of the array properties see the same items.
        /// </summary>
        private List<QCHistoryObject> sourceProcessedObjects;
        private List<QCHistoryObject> targetProcessedObjects;
        private List<QCHistoryObject> sourceOutOfScopeObjects;
        private List<QCHistoryObject> targetOutOfScopeObjects;
        private List<QCHistoryObject> sourceNotMappedObjects;
        private List<QCHistoryObject> targetNotMappedObjects;
        private List<QCMappedObjectsPair> mappedObjects;
        private List<QCMappedObjectsPair> objectsToMap;
        private List<QCOperationResult> failedOperations;
        private List<QCOperationResult> operationsToExecuteErrors;
        private List<QCOperation> operationsToExecute;
        private List<QCOperationResult> successOperations;
        private List<QCMappingOperationResult> objectsMappedInThisRun;
        private List<QCHistoryObject> sourceAmbiguities;
        private List<QCHistoryObject> targetAmbiguities;

        #endregion

        #region Properties
        #region From WorkflowStepRunSummary

        /// <summary>
        /// Nullable, passed through unchanged from the summary.
        /// </summary>
        public DateTime? EndTime
        {
            get { return runSummary.EndTime; }
        }
        public string ErrorMessage
        {
            get { return runSummary.ErrorMessage; }
        }
        public bool IsFinished
        {
            get { return runSummary.IsFinished; }
        }

        public Guid ServiceId
        {
            get { return runSummary.ServiceId; }
        }
        public string ServiceName
        {
            get { return runSummary.ServiceName; }
        }
        public Guid SourceConnectionId
        {
            get { return runSummary.SourceConnectionId; }
        }
        public string SourceConnectionName
        {
            get { return runSummary.SourceConnectionName; }
        }

        public DateTime? StartTime
        {
            get { return runSummary.StartTime; }
        }
        /// <summary>
        /// Enum name of the summary's status.
        /// </summary>
        public string Status
        {
            get { return runSummary.Status.ToString(); }
        }
        public Guid StepId
        {
            get { return runSummary.StepId; }
        }
        public string StepName
        {
            get { return runSummary.StepName; }
        }
        public long StepRunId
        {
            get { return runSummary.StepRunId; }
        }
        public Guid TargetConnectionId
        {
            get { return runSummary.TargetConnectionId; }
        }
        public string TargetConnectionName
        {
            get { return runSummary.TargetConnectionName; }
        }
        public string WorkflowName
        {
            get { return runSummary.WorkflowName; }
        }
        public long WorkflowRunId
        {
            get { return runSummary.WorkflowRunId; }
        }

        #endregion

        /// <summary>
        /// ToArray returns a new array on each call, so a caller can change it without touching the
        /// stored list.
        /// </summary>
        public QCHistoryObject[] SourceProcessedObjects
        {
            get { return sourceProcessedObjects.ToArray(); }
        }
        public QCHistoryObject[] TargetProcessedObjects
        {
            get { return targetProcessedObjects.ToArray(); }
        }
        public QCHistoryObject[] SourceOutOfScopeObjects
        {
            get { return sourceOutOfScopeObjects.ToArray(); }
        }
        public QCHistoryObject[] TargetOutOfScopeObjects
        {
            get { return targetOutOfScopeObjects.ToArray(); }
        }
        public QCHistoryObject[] SourceNotMappedObjects
        {
            get { return sourceNotMappedObjects.ToArray(); }
        }
        public QCHistoryObject[] TargetNotMappedObjects
        {
            get { return targetNotMappedObjects.ToArray(); }
        }
        public QCMappedObjectsPair[] MappedObjects
        {
            get { return mappedObjects.ToArray(); }
        }
        public QCMappedObjectsPair[] ObjectsToMap
        {
            get { return objectsToMap.ToArray(); }
        }
        public QCOperationResult[] FailedOperations
        {
            get { return failedOperations.ToArray(); }
        }
        public QCOperationResult[] OperationsToExecuteErrors
        {
            get { return operationsToExecuteErrors.ToArray(); }
        }
        public QCOperation[] OperationsToExecute
        {
            get { return operationsToExecute.ToArray(); }
        }
        public QCOperationResult[] SuccessOperations
        {
            get { return successOperations.ToArray(); }
        }
        public QCMappingOperationResult[] ObjectsMappedInThisRun
        {
            get { return objectsMappedInThisRun.ToArray(); }
        }
        public QCHistoryObject[] SourceAmbiguities
        {
            get { return sourceAmbiguities.ToArray(); }
        }
        public QCHistoryObject[] TargetAmbiguities
        {
            get { return targetAmbiguities.ToArray(); }
        }

        /// <summary>
        /// Counts come from the summary's counters, not from the lists above. The two are read from
        /// separate sources and are not reconciled here.
        /// </summary>
        public int SourceProcessedObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.SourceProcessedObjects.Value; }
        }
        public int TargetProcessedObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.TargetProcessedObjects.Value; }
        }
        public int SourceOutOfScopeObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.SourceOutOfScopeObjects.Value; }
        }
        public int TargetOutOfScopeObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.TargetOutOfScopeObjects.Value; }
        }
        public int SourceNotMappedObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.SourceNotMappedObjects.Value; }
        }
        public int TargetNotMappedObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.TargetNotMappedObjects.Value; }
        }
        public int MappedObjectsCount
        {
            get { return runSummary.WorkflowStepRunCounters.MappedObjects.Value; }
        }
        public int ObjectsToMapCount
        {
            get { return runSummary.WorkflowStepRunCounters.ObjectsToMap.Value; }
        }
        public int FailedOperationsCount
        {
            get { return runSummary.WorkflowStepRunCounters.FailedOperations.Value; }
        }
        public int OperationsToExecuteErrorsCount
        {
            get { return runSummary.WorkflowStepRunCounters.OperationsToExecuteErrors.Value; }
        }
        public int OperationsToExecuteCount
        {
            get { return runSummary.WorkflowStepRunCounters.OperationsToExecute.Value; }
        }
        public int SuccessOperationsCount
        {
            get { return runSummary.WorkflowStepRunCounters.SuccessOperations.Value; }
        }
        public int ObjectsMappedInThisRunCount
        {
            get { return runSummary.WorkflowStepRunCounters.ObjectsMappedInThisRun.Value; }
        }
        public int SourceAmbiguitiesCount
        {
            get { return runSummary.WorkflowStepRunCounters.SourceAmbiguities.Value; }
        }
        public int TargetAmbiguitiesCount
        {
            get { return runSummary.WorkflowStepRunCounters.TargetAmbiguities.Value; }
        }
        #endregion

        /// <summary>
        /// Makes fifteen provider calls in a fixed order, each with a null argument, and wraps
        /// every returned item. All the data is fetched while the object is built, so an exception
        /// from any call propagates and no step object is produced.
        /// </summary>
        internal QCSyncHistoryStep(QcWorkflowStepRunDetailsProvider source, QcWorkflowStepRunSummary runSummary)
        {
            provider = source;
            this.runSummary = runSummary;

            sourceProcessedObjects = new List<QCHistoryObject>();
            // Each SystemEntry becomes a QCHistoryObject; the six source/target object lists and
            // the two ambiguity lists follow this pattern.
            foreach (SystemEntry entry in provider.GetSourceProcessedObjects(null))
            {
                sourceProcessedObjects.Add(new QCHistoryObject(entry));
            }

            targetProcessedObjects = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetTargetProcessedObjects(null))
            {
                targetProcessedObjects.Add(new QCHistoryObject(entry));
            }

            sourceOutOfScopeObjects = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetSourceOutOfScopeObjects(null))
            {
                sourceOutOfScopeObjects.Add(new QCHistoryObject(entry));
            }

            targetOutOfScopeObjects = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetTargetOutOfScopeObjects(null))
            {
                targetOutOfScopeObjects.Add(new QCHistoryObject(entry));
            }

            sourceNotMappedObjects = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetSourceNotMappedObjects(null))
            {
                sourceNotMappedObjects.Add(new QCHistoryObject(entry));
            }

            targetNotMappedObjects = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetTargetNotMappedObjects(null))
            {
                targetNotMappedObjects.Add(new QCHistoryObject(entry));
            }

            mappedObjects = new List<QCMappedObjectsPair>();
            // Each pair is split by looking up its objects by Connection1Id and Connection2Id.
            // They are passed in the same argument positions QCOperation uses for its source and
            // target objects.
            foreach (QcMappedObjectsPair item in provider.GetMappedObjects(null))
            {
                mappedObjects.Add(new QCMappedObjectsPair(
                    item.GetObject(item.Connection1Id),
                    item.GetObject(item.Connection2Id)));
            }

            objectsToMap = new List<QCMappedObjectsPair>();
            // Objects still awaiting mapping are split into a QCMappedObjectsPair the same way as
            // the mapped pairs.
            foreach (QcMappedObjectsPair item in provider.GetObjectsToMap(null))
            {
                objectsToMap.Add(new QCMappedObjectsPair(
                    item.GetObject(item.Connection1Id),
                    item.GetObject(item.Connection2Id)));
            }

            // Failed operations, execution errors and successful operations are wrapped as
            // QCOperationResult, so they carry ErrorMessage, IsFailed and OperationTime.
            failedOperations = new List<QCOperationResult>();
            foreach (QcOperationResult result in provider.GetFailedOperations(null))
            {
                failedOperations.Add(new QCOperationResult(result));
            }

            operationsToExecuteErrors = new List<QCOperationResult>();
            foreach (QcOperationResult result in provider.GetOperationsToExecuteErrors(null))
            {
                operationsToExecuteErrors.Add(new QCOperationResult(result));
            }

            // Wrapped as plain QCOperation, so these entries have no result fields.
            operationsToExecute = new List<QCOperation>();
            foreach (QcOperation operation in provider.GetOperationsToExecute(null))
            {
                operationsToExecute.Add(new QCOperation(operation));
            }

            successOperations = new List<QCOperationResult>();
            foreach (QcOperationResult result in provider.GetSuccessOperations(null))
            {
                successOperations.Add(new QCOperationResult(result));
            }

            // Mapping results use their own wrapper type instead of QCOperationResult.
            objectsMappedInThisRun = new List<QCMappingOperationResult>();
            foreach (QcMappingOperationResult operationResult in provider.GetObjectsMappedInThisRun(null))
            {
                objectsMappedInThisRun.Add(new QCMappingOperationResult(operationResult));
            }

            sourceAmbiguities = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetSourceAmbiguities(null))
            {
                sourceAmbiguities.Add(new QCHistoryObject(entry));
            }

            targetAmbiguities = new List<QCHistoryObject>();
            foreach (SystemEntry entry in provider.GetTargetAmbiguities(null))
            {
                targetAmbiguities.Add(new QCHistoryObject(entry));
            }
        }
    }
    /// <summary>
    /// Exposes one workflow run summary. The same object is passed to QCBase and also kept here for
    /// the typed properties.
    /// </summary>
    public  class QCSyncHistoryWorkflow : QCBase
    {
        #region Private Members

        private QcWorkflowRunSummary source;

        #endregion

        internal QCSyncHistoryWorkflow(QcWorkflowRunSummary source)
            : base(source)
        {
            this.source = source;
        }
        #region Properties

        /// <summary>
        /// Int64 run id, read directly from the summary.
        /// </summary>
        public Int64 RunId
        {
            get { return source.RunId; }
        }

        public Guid ServiceId
        {
            get { return source.ServiceId; }
        }

        public string ServiceName
        {
            get { return source.ServiceName; }
        }
        public Guid WorkflowId
        {
            get { return source.WorkflowId; }
        }

        public string WorkflowName
        {
            get { return source.WorkflowName; }
        }

        /// <summary>
        /// Nullable, passed through from the summary.
        /// </summary>
        public DateTime? StartTime
        {
            get { return source.StartTime; }
        }

        public DateTime? EndTime
        {
            get { return source.EndTime; }
        }

        /// <summary>
        /// Enum name of the run status.
        /// </summary>
        public string Status
        {
            get { return source.Status.ToString(); }
        }

        public bool IsFinished
        {
            get { return source.IsFinished; }
        }

        public bool IsScheduled {
            get { return source.IsScheduled;}
        }
        public string ErrorMessage
        {
            get { return source.ErrorMessage; }
        }

        /// <summary>
        /// The setter only reassigns this class's field; the base constructor is not called again.
        /// Every property here then reads the new summary.
        /// </summary>
        internal QcWorkflowRunSummary Source
        {
            get { return source; }
            set { source = value; }
        }
        #endregion
    }
    /// <summary>
    /// Adds no members of its own; it only passes an untyped source object to QCChildBase.
    /// </summary>
    public  class SyncStepItem : QCChildBase
    {
        internal SyncStepItem(Object source):base(source)
        {

        }
    }
}
