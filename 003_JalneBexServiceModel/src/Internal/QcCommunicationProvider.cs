/*
 * Chooses which communication manager, client factory and options classes to use for one set of
 * connection parameters. The choice follows the authentication mode. A forced client certificate
 * takes priority, then user-name authentication (a non-empty UserName), then a plain default. Each
 * Get method builds a new object on every call. The parameters are held for the provider's
 * lifetime and passed into whatever it creates.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    internal class QcCommunicationProvider
    {
        /// <summary>
        /// Stays false when the single-argument constructor is used, so client-certificate mode is
        /// only ever chosen explicitly.
        /// </summary>
        private readonly bool forceToUseClientCertificate;

        private QcServiceConnectionParameters ConnectionParameters { get; set; }


        private bool IsUserNameAuthentication
        {
            get
            {
                return !string.IsNullOrEmpty(ConnectionParameters.UserName);
            }
        }

        private bool IsClientCertificateAuthentication
        {
            get
            {
                return forceToUseClientCertificate;
            }
        }

        public QcCommunicationProvider(QcServiceConnectionParameters connectionParameters)
        {
            if (connectionParameters == null)
            {
                throw new ArgumentNullException("connectionParameters");
            }

            ConnectionParameters = connectionParameters;
        }

        public QcCommunicationProvider(QcServiceConnectionParameters connectionParameters, bool forceToUseClientCertificate)
            : this(connectionParameters)
        {
            this.forceToUseClientCertificate = forceToUseClientCertificate;
        }

        public QcCommunicationManager GetCommunicationManager()
        {
            QcCommunicationManager commManager = null;

            // The certificate check comes first. With both a forced certificate and a user name
            // set, the client-certificate manager is chosen.
            if (IsClientCertificateAuthentication)
            {
                commManager = new ClientCertQcCommunicationManager(ConnectionParameters);
            }
            else if (IsUserNameAuthentication)
            {
                commManager = new UserNameQcCommunicationManager(ConnectionParameters);
            }
            else
            {
                commManager = new QcCommunicationManager(ConnectionParameters);
            }

            return commManager;
        }

        public QcServiceClientFactory GetClientFactory()
        {
            // Only the user name is checked here, not the forced-certificate flag. A provider with
            // both set therefore gets a client-certificate manager but the extended factory.
            QcServiceClientFactory result = IsUserNameAuthentication ? new QcServiceClientFactoryEx(ConnectionParameters) : new QcServiceClientFactory();
            return result;
        }

        public CommunicationOptions GetCommunicationOptions()
        {
            CommunicationOptions result = null;

            // Uses the same precedence as GetCommunicationManager, so options and manager match
            // for the same parameters.
            if (IsClientCertificateAuthentication)
            {
                result = new ClientCertificateOptions(ConnectionParameters);
            }
            else if (IsUserNameAuthentication)
            {
                result = new UserNameOptions(ConnectionParameters);
            }
            else
            {
                result = new CommunicationOptions(ConnectionParameters);
            }

            return result;
        }
    }
}
