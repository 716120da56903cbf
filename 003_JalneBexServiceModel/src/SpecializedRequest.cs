using JalneBex.ServiceModel.Internal;
namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Element of dual hierarchy system for passing around request objects: 
    /// 1) specialized hierarchy to access sot request properties
    /// 2) 1:1 serializable request structure.
    /// This is a hack to pass noth specialized request object as well as serializable version of it around,
    /// because request information is used by .NET highly intimately.
    /// </summary>
    public class SpecializedRequest<T>
        where T: RequestBase
    {
        public T Request
        {get; private set;}

        /// <summary>
        /// Serializable copy built once from the request in the constructor; later changes to
        /// Request are not carried over to it.
        /// </summary>
        public Request SerializableRequest
        {get; private set;}

        public SpecializedRequest (T request)
        {
            Request = request;
            SerializableRequest = new Request(request);
        }
    }
}
