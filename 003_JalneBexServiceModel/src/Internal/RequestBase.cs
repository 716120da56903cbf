/*
 * Each request gets a fresh Guid when it is constructed, and only code in this assembly can
 * replace it.
 */
using System;
namespace JalneBex.ServiceModel.Internal
{
    public abstract class RequestBase
    {
        private Guid requestId = Guid.NewGuid();
        public Guid RequestId
        {
            get { return requestId; }
            internal set { requestId = value; }
        }
        public abstract RequestType Type { get; }
    }
}
