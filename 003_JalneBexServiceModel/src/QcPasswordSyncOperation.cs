/*
 * Public view of a password synchronization operation. It reads the internal request as an update
 * request and exposes its attribute changes, or null when there are none.
 */
using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public class QcPasswordSyncOperation : QcOperation
    {
        internal QcPasswordSyncOperation(IOperation pwdSynOperation)
            : base(pwdSynOperation)
        {
            // The base constructor runs first, then this rejects any operation that is not
            // password synchronization.
            if (pwdSynOperation.Type != OperationType.PasswordSynchronization)
            {
                throw new ArgumentException("Invalid operation type.", "pwdSynOperation");
            }
        }

        public override QcOperationType Type
        {
            get
            {
                return QcOperationType.PasswordSynchronization;
            }
        }

        public IModifyAttributesRequest ModifyAttributesRequest
        {
            get
            {
                var request = this.Request;
                // An update with zero attributes is reported as null, the same as having no
                // request.
                if ((request == null) || (request.Attributes.Count == 0))
                {
                    return null;
                }

                return request;
            }
        }

        private UpdateRequest Request
        {
            get
            {
                if (InternalOperation.OperationRequest == null)
                {
                    return null;
                }

                // Reads the request as an update request, unlike the deprovision wrapper, which
                // uses AsDeprovisionRequest.
                return InternalOperation.OperationRequest.AsUpdateRequest();
            }
        }
    }
}
