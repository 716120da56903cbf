/*
 * Base for client credential setup: it keeps the connection parameters for subclasses, and its
 * SetOptions hook does nothing, so clients given this base type get their credentials unchanged.
 */
using System.ServiceModel.Description;

namespace JalneBex.ServiceModel.Internal
{
    internal class CommunicationOptions
    {
        public QcServiceConnectionParameters ConnectionParameters { get; private set; }

        public CommunicationOptions(QcServiceConnectionParameters connectionParameters)
        {
            ConnectionParameters = connectionParameters;

        }

        public virtual void SetOptions(ClientCredentials clientCredentials)
        {
        }
    }
}
