using JalneBex.ManagementShell.QCServiceClient;


namespace JalneBex.ManagementShell.Commandlets
{
  /// <summary>
  ///   Interface for all Quest commandlets.
  /// </summary>
  public interface IQCCmdletBase
  {
    /// <summary>
    /// Method saves a Quest object in a connection storage by a connection name.
    /// </summary>
    void SaveConnection(object connection, string name);

    /// <summary>
    /// Method gets a connection from a connection storage by a connection name.
    /// </summary>
    /// <param name="name">connection name</param>
    object GetConnection(string name);
  }

  /// <summary>
  /// Storage contract typed to QCServiceConnection, in contrast to the object-typed IQCCmdletBase.
  /// </summary>
  public interface IQCServiceConnectionStorage
  {
    /// <summary>
    /// Method saves a QCServiceConnection in a connection storage.
    /// </summary>
    /// <param name="connection">A QCServiceConnection object to save in the connection storage.</param>
    void SaveConnection(QCServiceConnection connection);


    /// <summary>
    /// Method gets a QCServiceConnection from a connection storage by a connection name.
    /// </summary>
    /// <param name="name">connection name</param>
    QCServiceConnection GetConnection(string name);

  }
}
