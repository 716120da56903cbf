/*
 * Contract for opening a QCServiceConnection, either from connection parameters or from a server
 * name with user credentials; the Try form reports success as a bool and hands back the connection
 * and a result message through out parameters.
 */
namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCServiceConnectionManager
    {
        QCServiceConnection ConnectQCService(ConnectionParameters connectionParameters);
        bool TryConnectQCService(ConnectionParameters connectionParameters, out QCServiceConnection qcServiceConnection, out string resultMessage);
        QCServiceConnection ConnectQCServiceGroup(string serverName, string userName, string userPassword);
    }
}
