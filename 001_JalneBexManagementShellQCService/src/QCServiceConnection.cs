/*
 * Holds the connection parameters that managers use to reach the QC service, plus a name. Only
 * this assembly can create an instance or set its name.
 */
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCServiceConnection
    {
        public const string DefaultName = "DefaultConnection";

        public string Name
        {
            get;
            internal set;
        }

        public ConnectionParameters ConnectionParameters
        {
            get;
            private set;
        }

        internal QCServiceConnection(ConnectionParameters connectionParameters)
        {
            this.ConnectionParameters = connectionParameters;
        }
    }
}
