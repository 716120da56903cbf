/*
 * Data contract reporting the opening result of a named service host along with error text; the
 * serializer reads the fields, and the properties only wrap them.
 */
using System.Runtime.Serialization;
using JalneBex.ServiceModel;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class ServiceHostOpeningStatus
    {
        [DataMember]
        private string name;

        [DataMember]
        private ServiceHostOpeningResult result;

        [DataMember]
        public string errorDetails;

        public string Name { get => name; set => name = value; }
        public ServiceHostOpeningResult Result { get => result; set => result = value; }
        public string ErrorDetails { get => errorDetails; set => errorDetails = value; }
    }
}
