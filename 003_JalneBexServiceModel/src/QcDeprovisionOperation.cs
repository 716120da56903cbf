/*
 * Public view of a deprovisioning operation. The constructor rejects any other operation type. The
 * internal request is exposed through three narrower interfaces: attribute changes, move and
 * rename. Each property casts the same request again on every read and returns null when its part
 * is empty. Callers can therefore test each kind of change on its own. Updated reference
 * attributes return an empty collection instead of null.
 */
using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public class QcDeprovisionOperation : QcOperation
    {
        internal QcDeprovisionOperation(IOperation deprovisionOperation)
            : base(deprovisionOperation)
        {
            // The base constructor has already stored the operation, but the type check still
            // throws before the object can be used.
            if (deprovisionOperation.Type != OperationType.Deprovisioning)
            {
                throw new ArgumentException("Invalid operation type.", "deprovisionOperation");
            }
        }

        public override QcOperationType Type
        {
            get
            {
                return QcOperationType.Deprovision;
            }
        }

        public IModifyAttributesRequest ModifyAttributesRequest
        {
            get
            {
                var request = this.Request;
                // If the request has zero attributes, this returns null rather than an empty
                // request. A non-null result means there is at least one change.
                if ((request == null) || (request.Attributes.Count == 0))
                {
                    return null;
                }

                return request;
            }
        }

        public IMoveRequest MoveRequest
        {
            get
            {
                var request = this.Request;
                // The move part counts as present only when ParentPath is non-empty.
                if ((request == null) || string.IsNullOrEmpty(request.ParentPath))
                {
                    return null;
                }

                return request;
            }
        }

        public IRenameRequest RenameRequest
        {
            get
            {
                var request = this.Request;
                // The rename part counts as present only when Name is non-empty.
                if ((request == null) || string.IsNullOrEmpty(request.Name))
                {
                    return null;
                }

                return request;
            }
        }

        public QcAttributeNameCollection UpdatedReferenceAttributes
        {
            get
            {
                var request = this.Request;
                if (request == null)
                {
                    // Returns a new empty collection when there is no request, so callers can
                    // iterate without a null check.
                    return new QcAttributeNameCollection();
                }

                return request.UpdatedRefAttributes;
            }
        }

        private DeprovisionRequest Request
        {
            get
            {
                if (InternalOperation.OperationRequest == null)
                {
                    return null;
                }

                // Evaluated on each access and never cached, so every read reflects the current
                // internal request.
                return InternalOperation.OperationRequest.AsDeprovisionRequest();
            }
        }
    }
}
