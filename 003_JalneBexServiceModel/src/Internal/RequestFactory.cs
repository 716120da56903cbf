/*
 * Each method wraps a new concrete request in a Request; those constructors are internal, so
 * outside code creates requests through these methods.
 */
namespace JalneBex.ServiceModel.Internal
{
    public static class RequestFactory
    {
        public static Request CreateProvisionRequest()
        {
            return new Request(new ProvisionRequest());
        }

        public static Request CreateUpdateRequest()
        {
            return new Request(new UpdateRequest());
        }

        public static Request CreateDeprovisionRequest()
        {
            return new Request(new DeprovisionRequest());
        }
    }
}
