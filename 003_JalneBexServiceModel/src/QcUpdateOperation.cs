using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Object representing an updating operation.
    /// </summary>
    public class QcUpdateOperation : QcOperation
    {
        /// <summary>
        /// The base constructor runs before this check. Only updating operations pass; any other
        /// type throws ArgumentException.
        /// </summary>
        internal QcUpdateOperation(IOperation updateOperation)
            : base(updateOperation)
        {
            if (updateOperation.Type != OperationType.Updating){
                throw new ArgumentException(@"Invalid operation type.", @"updateOperation");
            }
        }

        /// <summary>
        /// Type of the operation.
        /// </summary>
        public override QcOperationType Type
        {
            get { return QcOperationType.Update; }
        }

        /// <summary>
        /// Modify attributes of this object.
        /// </summary>
        public IModifyAttributesRequest ModifyAttributesRequest
        {
            get
            {
                // One UpdateRequest serves all three request views. Each getter exposes it only
                // when its own part is present.
                var request = Request;
                // Null, not an empty request, when no attributes change, so callers can test for a
                // modification with a null check.
                if (request == null || request.Attributes.Count==0 )
                    return null;
                return request;
            }
        }

        /// <summary>
        /// Move this object to a different parent (specified by its path).
        /// </summary>
        public IMoveRequest MoveRequest
        {
            get
            {
                var request = Request;
                // A null or empty parent path means the object is not moved.
                if (request == null || String.IsNullOrEmpty(request.ParentPath) )
                    return null;
                return request;
            }
        }

        /// <summary>
        /// Rename this object.
        /// </summary>
        public IRenameRequest RenameRequest
        {
            get
            {
                var request = Request;
                // A null or empty name means the object is not renamed.
                if (request == null || String.IsNullOrEmpty(request.Name))
                    return null;
                return request;
            }
        }

        /// <summary>
        /// List of reference attributes updated as results of this operation.
        /// </summary>
        public QcAttributeNameCollection UpdatedReferenceAttributes
        {
            get
            {
                var request = Request;
                if (request == null)
                    return new QcAttributeNameCollection();
                return request.UpdatedRefAttributes;
            }
        }

        private UpdateRequest Request
        {
            // The null check keeps AsUpdateRequest from being called when the operation has no
            // request.
            get { return InternalOperation.OperationRequest == null ? null : InternalOperation.OperationRequest.AsUpdateRequest(); }
        }
    }
}
