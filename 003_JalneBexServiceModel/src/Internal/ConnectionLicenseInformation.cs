/*
 * Bundles a connector description, a connection and the imported-object statistics into one
 * read-only data contract. All three values are set once in the constructor and exposed through
 * getters.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System.Runtime.Serialization;

  using JalneBex.UnifiedConnectorModel;

  [DataContract]
  public class ConnectionLicenseInformation
  {
    [DataMember]
    readonly QcConnectorInfo _connectorInfo;

    [DataMember]
    readonly Connection _connectionInfo;

    /// <summary>
    /// The constructor always assigns this field and replaces the initializer's instance, so
    /// passing null leaves ImportedObjects null.
    /// </summary>
    [DataMember]
    readonly ImportedObjectsStats _importedObjects = new ImportedObjectsStats();

    public ConnectionLicenseInformation(QcConnectorInfo connectorInfo, Connection connectionInfo, ImportedObjectsStats importedObjects)
    {
      _connectorInfo = connectorInfo;
      _connectionInfo = connectionInfo;
      _importedObjects = importedObjects;
    }

    public QcConnectorInfo ConnectorInfo
    {
      get
      {
        return _connectorInfo;
      }
    }

    public Connection ConnectionInfo
    {
      get
      {
        return _connectionInfo;
      }
    }

    public ImportedObjectsStats ImportedObjects
    {
      get
      {
        return _importedObjects;
      }
    }
  }
}
