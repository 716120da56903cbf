using System;
using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// One open connection to the service, as ManagersFactory.CreateServiceConnection makes it:
    /// the service and, when alternate credentials were given, the impersonation they run under.
    /// Disposing closes the service and then ends the impersonation.
    /// </summary>
    internal class ConnectionEntry : IDisposable
    {
        public ConnectionEntry(QcService service)
            : this(service, null)
        {
        }

        public ConnectionEntry(QcService service, Impersonator impersonator)
        {
            Service = service;
            Impersonator = impersonator;
        }

        public QcService Service { get; private set; }

        public Impersonator Impersonator { get; private set; }

        public void Dispose()
        {
            try
            {
                Service.Dispose();
            }
            finally
            {
                if (Impersonator != null)
                {
                    Impersonator.Dispose();
                }
            }
        }
    }
}
