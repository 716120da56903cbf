using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Object representing a provisioning operation.
    /// </summary>
    public class QcProvisionOperation : QcOperation
    {
        /// <summary>
        /// The base constructor runs before this check, so it receives the operation whatever its
        /// type. Only provisioning operations pass; any other type throws ArgumentException.
        /// </summary>
        internal QcProvisionOperation(IOperation provisionOperation)
            : base(provisionOperation)
        {
            if (provisionOperation.Type != OperationType.Provisioning){
                throw new ArgumentException(@"Invalid operation type.", @"provisionOperation");
            }
        }

        /// <summary>
        /// Type of the operation.
        /// </summary>
        public override QcOperationType Type
        {
            get { return QcOperationType.Provision; }
        }

        /// <summary>
        /// The request to provision this object.
        /// </summary>
        public ICreateRequest CreateRequest
        {
            get { return Request; }
        }

        /// <summary>
        /// List of reference attributes updated as results of this operation.
        /// </summary>
        public QcAttributeNameCollection UpdatedReferenceAttributes
        {
            get
            {
                // Read once into a local, because each read of Request converts the operation's
                // request again.
                var request = Request;
                // Without a request, callers get an empty collection instead of null.
                if (request == null)
                    return new QcAttributeNameCollection();
                return request.UpdatedRefAttributes;
            }
        }

        private ProvisionRequest Request
        {
            // The null check keeps AsProvisionRequest from being called when the operation has no
            // request.
            get { return InternalOperation.OperationRequest == null ? null : InternalOperation.OperationRequest.AsProvisionRequest(); }
        }
    }
}
