/*
 * Stores and finds service connections in PowerShell session variables. A connection is saved
 * under its own name or under a given one. Lookup by name returns the stored object and creates
 * and saves a default connection when the default name is unset. Lookup fails for any other
 * missing name.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    public abstract class QCServiceCmdlet : PSCmdlet, IQCServiceConnectionStorage
    {
        public void SaveConnection(QCServiceConnection connection)
        {
            string name = connection.Name;
            this.SessionState.PSVariable.Set(name, connection);
        }

        public void SaveConnection(object connection, string name)
        {
            this.SessionState.PSVariable.Set(name, connection);
        }

        public QCServiceConnection GetConnection (string name = "DefaultConnection")
        {
            QCServiceConnection item = (QCServiceConnection)this.SessionState.PSVariable.GetValue(name, null);
            // Casting to object forces a reference null check, which bypasses any == overload on
            // QCServiceConnection. A variable holding another type makes the cast above throw
            // InvalidCastException.
            if ((object)item == null)
            {
                if (name == "DefaultConnection")
                {
                    item = CreateDefaultConnection();

                    this.SaveConnection(item);
                    return item;
                }
                else
                {
                    throw new ArgumentException("QC service connection is not found!", "name");
                }
            }

            return item;
        }

        private static QCServiceConnection CreateDefaultConnection()
        {
            IQCServiceConnectionManager connectionManager = QCManagersFactory.GetQCServiceConnectionManager();
            ConnectionParameters p = new ConnectionParameters();

            QCServiceConnection connection = connectionManager.ConnectQCService(p);
            return connection;
        }
    }
}
