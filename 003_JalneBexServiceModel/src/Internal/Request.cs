/*
 * Wraps any RequestBase so that a single serializable type can carry a provision, update or
 * deprovision request; ReadXml and WriteXml hand the work to RequestSerializer.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    public class Request : IXmlSerializable
    {
        private RequestBase innerRequest;
        /// <summary>
        /// An instance built with this constructor has a null innerRequest until ReadXml runs, so
        /// Type and RequestId throw NullReferenceException before then.
        /// </summary>
        public Request()
        {
            //Needed to support IXmlSerializable
        }

        //this is an internal factory
        internal Request(RequestBase request)
        {
            if (request == null)
                throw new ArgumentNullException();
            innerRequest = request;
        }

        public RequestType Type 
        {
            get { return innerRequest.Type; }
        }

        public Guid RequestId
        {
            get { return innerRequest.RequestId; }
        }

        public ProvisionRequest AsProvisionRequest()
        {
            // Each As method returns null when the wrapped request is of another kind, and Type
            // tells which one will succeed.
            return innerRequest as ProvisionRequest;
        }

        public DeprovisionRequest AsDeprovisionRequest()
        {
            return innerRequest as DeprovisionRequest;
        }

        public UpdateRequest AsUpdateRequest()
        {
            return innerRequest as UpdateRequest;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Replaces any request already wrapped with the one that RequestSerializer reads.
            innerRequest = RequestSerializer.ReadXml(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            RequestSerializer.WriteXml(writer, innerRequest);
        }


    }
}
