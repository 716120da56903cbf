using System;
using System.Runtime.Serialization;
namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// <para>
    /// Represents a Test Mode Mapping operation to be performed by the engine.
    /// </para>
    /// </summary>
    [DataContract]
    public class TestModeMappingOperation : MappingOperationBase, IMappingOperation
    {
        /// <summary>
        /// Null means no source object has been assigned yet; the value travels with the data
        /// contract, so renaming the field changes the wire format.
        /// </summary>
        [DataMember]
        private Int32? sourceObjectId = null;
        /// <summary>
        /// <para>
        /// Gets the session-wide object id of the source object for the operation.
        /// </para>
        /// </summary>
        public Int32? SourceObjectId
        {
            get
            {
                return sourceObjectId;
            }
            set
            {
                sourceObjectId = value;
            }
        }

        /// <summary>
        /// Null means no target object has been assigned yet, for example before the target object
        /// exists.
        /// </summary>
        [DataMember]
        private Int32? targetObjectId = null;
        /// <summary>
        /// <para>
        /// Gets the session-wide object id of the target object for the operation.
        /// </para>
        /// </summary>
        public Int32? TargetObjectId
        {
            get
            {
                return targetObjectId;
            }
            set
            {
                targetObjectId = value;
            }
        }

        /// <summary>
        /// Serialized with the private field name as the member name, so renaming the field breaks
        /// callers already on the contract.
        /// </summary>
        [DataMember]
        private bool isAlreadyMapped;
        /// <summary>
        /// <para>
        /// Gets or sets a value indicating whether the objects are already mapped.
        /// </para>
        /// </summary>
        public bool IsAlreadyMapped
        {
            get
            {
                return isAlreadyMapped;
            }
            set
            {
                isAlreadyMapped = value;
            }
        }

        /// <summary>
        /// <para>
        /// Creates a new instance of TestModeMappingOperation.
        /// </para>
        /// </summary>
        /// <param name="asSourceConnectionId">The connection id of the source connection for the operation.</param>
        /// <param name="asTargetConnectionId">The connection id of the target connection for the operation.</param>
        public  TestModeMappingOperation(Guid asSourceConnectionId, Guid asTargetConnectionId) : base(asSourceConnectionId, asTargetConnectionId) { }

    }

    /// <summary>
    /// <para>
    /// Represents an operation to be performed by the engine.
    /// </para>
    /// </summary>
    [DataContract]
    public class TestModeOperation : OperationBase, IOperation
    {
        /// <summary>
        /// Null means no source object is set; this class keeps its own copy rather than sharing
        /// the one on the mapping operation.
        /// </summary>
        [DataMember]
        private Int32? sourceObjectId = null;
        /// <summary>
        /// <para>
        /// Gets the session-wide object id of the source object for the operation.
        /// </para>
        /// </summary>
        public Int32? SourceObjectId
        {
            get
            {
                return sourceObjectId;
            }
            set
            {
                sourceObjectId = value;
            }
        }


        /// <summary>
        /// Null means no target object is set for this operation.
        /// </summary>
        [DataMember]
        private Int32? targetObjectId = null;
        /// <summary>
        /// <para>
        /// Gets the session-wide object id of the target object for the operation.
        /// </para>
        /// </summary>
        public Int32? TargetObjectId
        {
            get
            {
                return targetObjectId;
            }
            set
            {
                targetObjectId = value;
            }
        }

        /// <summary>
        /// Private fields carry DataMember, so the field names, not the property names, form the
        /// contract.
        /// </summary>
        [DataMember]
        private Int32 operationId;
        /// <summary>
        /// <para>
        /// Gets or sets the id of the operation.
        /// </para>
        /// </summary>
        public Int32 OperationId
        {
            get
            {
                return operationId;
            }
            set
            {
                operationId = value;
            }
        }

        /// <summary>
        /// Workflow ids are 64-bit while the operation and object ids are 32-bit; keep the widths
        /// when mapping to storage.
        /// </summary>
        [DataMember]
        private Int64 workflowRunId;
        /// <summary>
        /// <para>
        /// Gets or sets the id of the workflow run.
        /// </para>
        /// </summary>
        public Int64 WorkflowRunId
        {
            get
            {
                return workflowRunId;
            }
            set
            {
                workflowRunId = value;
            }
        }

        [DataMember]
        private Int64 workflowStepRunId;
        /// <summary>
        /// <para>
        /// Gets or sets the id of the workflow step run.
        /// </para>
        /// </summary>
        public Int64 WorkflowStepRunId
        {
            get
            {
                return workflowStepRunId;
            }
            set
            {
                workflowStepRunId = value;
            }
        }




    }
}
