/*
 * Works like RequestFactory, but each method passes the new concrete request to a
 * SpecializedRequest whose type argument is that request's class, so the wrapper's type names the
 * kind of request.
 */
namespace JalneBex.ServiceModel.Internal
{
    public static class SpecializedRequestFactory
    {
        public static SpecializedRequest<ProvisionRequest> CreateProvisionRequest()
        {
            return new SpecializedRequest<ProvisionRequest>(new ProvisionRequest());
        }

        public static SpecializedRequest<UpdateRequest> CreateUpdateRequest()
        {
            return new SpecializedRequest<UpdateRequest>(new UpdateRequest());
        }

        public static SpecializedRequest<DeprovisionRequest> CreateDeprovisionRequest()
        {
            return new SpecializedRequest<DeprovisionRequest>(new DeprovisionRequest());
        }
    }
}
