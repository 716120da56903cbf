using System;
using System.ServiceModel;
using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
using JalneBex.UnifiedConnectorModel;

/// <summary>
/// Provides methods for remote connector management.
/// </summary>
[ServiceContract(SessionMode = SessionMode.Required, Namespace = "QcService.IRemoteConnectorProxy",
                 CallbackContract = typeof (IConnectorProxyReferenceAttributesCallback))]
[ServiceKnownType(typeof(ConnectionParameterCollection))]//need for IConnectionParameterCollection parameter  of Connect method
[ServiceKnownType(typeof(ConnectionPointDescriptionRemote))]
public interface IRemoteConnectorProxy
{
    /// <summary>
    /// Set the connector to perform the operations.
    /// </summary>
    /// <param name="connectorId">Connector Id.</param>
    [OperationContract]
    void SetConnector(string connectorId);

    /// <summary>
    /// Connect to the system.
    /// </summary>
    /// <param name="connectionParameters">Connection parameters specified for a connector.</param>
    [OperationContract]
    void Connect(IConnectionParameterCollection connectionParameters);

    /// <summary>
    /// Break the current connection.
    /// </summary>
    [OperationContract]
    void Disconnect();

    /// <summary>
    /// Check whether the connector is connected.
    /// </summary>
    [OperationContract]
    bool IsConnected();

    /// <summary>
    /// Initiate the browsing.
    /// </summary>
    /// <param name="rootContainer">Container to browse under.</param>
    /// <returns> only if rootContainer is supported by GetNextPage</returns>
    [OperationContract]
    bool BrowseInit(ContainerEntry rootContainer);

    /// <summary>
    /// Check whether the specified connector implements <c>IInitialization</c> interface.
    /// </summary>
    /// <returns>True if connector implements <c>IInitialization</c>, false otherwise.</returns>
    [OperationContract]
    bool IsSupportedIInitialization();

    /// <summary>
    /// Define the list of object ID attributes.
    /// </summary>
    /// <param name="IdAttributes">Object ID attributes collection.</param>
    [OperationContract]
    void SetIdAttributes(QcAttributeNameCollection IdAttributes);

    /// <summary>
    /// Get the container by ID.
    /// </summary>
    /// <param name="containerId">Container identifier.</param>
    [OperationContract]
    ContainerEntry LookupContainerById(string containerId);

    /// <summary>
    /// Get the container by path.
    /// </summary>
    /// <param name="path">Container path.</param>
    [OperationContract]
    ContainerEntry LookupContainerByPath(string path);

    /// <summary>
    /// Check whether the specified container is the parent of the possible child system entry.
    /// </summary>
    /// <param name="parentContainer">Parent container.</param>
    /// <param name="possibleChild">Possible child.</param>
    [OperationContract(Name="IsParentForSystemEntry")]
    bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild);

    /// <summary>
    /// Check whether the specified container is the parent of the possible child container.
    /// </summary>
    /// <param name="parentContainer">Parent container.</param>
    /// <param name="possibleChildContainer">Possible child container.</param>
    [OperationContract(Name="IsParentForContainer")]
    bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer);
    /// <summary>
    /// Fetches the next batch of containers.
    /// </summary>
    /// <param name="count">Number of objects to return.</param>
    /// <param name="isLastPage">Indicates that last page was received.</param>
    [OperationContract]
    List<ContainerEntry> BrowseNext(int count, out bool isLastPage);

    /// <summary>
    /// Get the classes schemas.
    /// </summary>
    [OperationContract]
    ClassSchemaCollection GetClasses();

    /// <summary>
    /// Get the attributes schemas for the specified class name.
    /// </summary>
    /// <param name="className">Class name.</param>
    /// <returns>Attributes schemas.</returns>
    [OperationContract]
    AttributeSchemaCollection GetAttributes(string className);

    /// <summary>
    /// Reload properties for the specific system entry;
    /// </summary>
    /// <param name="objectToReimport">Entry to be re-imported.</param>
    /// <param name="attributesToLoad">Attributes to Load.</param>
    /// <returns>System entry reloaded.</returns>
    [OperationContract]
    SystemEntry ReimportObject(SystemEntry objectToReimport, List<string> attributesToLoad);

    /// <summary>
    /// Create an import channel – a kind of cursor to fetch a result in chunks.
    /// </summary>
    /// <param name="objectType">Query object types.</param>
    /// <param name="attributesToLoad">Query properties with prefix to load.</param>
    /// <param name="scope">Query scope.</param>
    /// <returns>Unique ID of the created channel.</returns>
    [OperationContract]
    Guid CreateImportChannel(string objectType, List<string> attributesToLoad, List<ScopeEntry> scope);

    /// <summary>
    /// Get the next bunch of imported objects from a previously created run channel.
    /// </summary>
    /// <param name="cookie">Channel ID obtained with CreateImportChannel method.</param>
    /// <param name="pageSize">The desired bunch size.</param>
    /// <returns>Next bunch - a list of imported system entries.</returns>
    [OperationContract]
    IList<SystemEntry> GetImportedObjects(Guid cookie, int pageSize);

    /// <summary>
    /// Create a children channel that is a kind of cursor to lazily fetch children containers
    /// for a given container(in chunks). 
    /// </summary>
    /// <param name="rootContainer">The container of interest.</param>
    /// <returns>Unique ID of the created channel.</returns>
    [OperationContract]
    Guid CreateChildrenChannel(ContainerEntry rootContainer);

    /// <summary>
    /// Get the next bunch of children from a previously created children channel.
    /// </summary>
    /// <param name="cookie">Channel ID obtained with CreateChildrenChannel(ContainerEntry) method.</param>
    /// <param name="pageSize">The desired bunch size.</param>
    [OperationContract]
    IList<ContainerEntry> GetChildren(Guid cookie, int pageSize);

    ///<summary>
    ///Create the specified <c>SystemEntry</c> object
    ///</summary>
    ///<param name="createRequest">The object to be created</param>
    ///<param name="attributesToLoad">collection of attributes which should be loaded</param>
    ///<returns>Generated <c>SystemEntry</c>.</returns>
    [OperationContract]
    SystemEntry CreateObject(Request createRequest, List<string> attributesToLoad);

    ///<summary>
    ///Modify the specified <c>targetObject</c> object
    ///</summary>
    ///<param name="targetObject">The target object</param>
    ///<param name="modifyRequest">Arguments using for modifying</param>
    ///<param name="attributesToLoad">collection of attributes which should be loaded</param>
    ///<returns>Modified <c>SystemEntry</c>.</returns>
    [OperationContract]
    SystemEntry ModifyObject(SystemEntry targetObject, Request modifyRequest, List<string> attributesToLoad);

    ///<summary>
    ///Move the specified <c>targetObject</c> object
    ///</summary>
    ///<param name="targetObject">The target object</param>
    ///<param name="moveRequest">Move container request</param>
    ///<param name="attributesToLoad">collection of attributes which should be loaded</param>
    ///<returns>Moved <c>SystemEntry</c>.</returns>
    [OperationContract]
    SystemEntry MoveObject(SystemEntry targetObject, Request moveRequest, List<string> attributesToLoad);

    ///<summary>
    ///Rename the specified <c>targetObject</c> object
    ///</summary>
    ///<param name="targetObject">The target object</param>
    ///<param name="renameRequest">Rename container request</param>
    ///<param name="attributesToLoad">collection of attributes which should be loaded</param>
    ///<returns>Renamed <c>SystemEntry</c>.</returns>
    [OperationContract]
    SystemEntry RenameObject(SystemEntry targetObject, Request renameRequest, List<string> attributesToLoad);

    ///<summary>
    ///Delete <c>SystemEntry</c> object
    ///</summary>
    ///<param name="targetObject">The target object</param>
    [OperationContract]
    void DeleteObject(SystemEntry targetObject);

    /// <summary>
    /// Close the channel with the specified identifier.
    /// </summary>
    /// <param name="cookie">Channel identifier.</param>
    [OperationContract]
    bool DisposeChannel(Guid cookie);

    /// <summary>
    /// Create a channel to get servers.
    /// </summary>
    [OperationContract]
    Guid CreateServersChannel();

    /// <summary>
    /// Get the next bunch of servers from a channel.
    /// </summary>
    /// <param name="cookie">Channel identifier.</param>
    /// <param name="pageSize">Size of the bunch.</param>
    [OperationContract]
    IList<string> GetServers(Guid cookie, int pageSize);

    /// <summary>
    /// Create a channel to get databases.
    /// </summary>
    /// <param name="connectionParameters">Connection parameters.</param>
    [OperationContract]
    Guid CreateDatabasesChannel(IConnectionParameterCollection connectionParameters);

    /// <summary>
    /// Get the next bunch of databases from a channel.
    /// </summary>
    /// <param name="cookie">Channel identifier.</param>
    /// <param name="pageSize">Size of the bunch.</param>
    [OperationContract]
    IList<string> GetDatabases(Guid cookie, int pageSize);

    /// <summary>
    /// Create a channel to get tables.
    /// </summary>
    /// <param name="connectionParameters">Connection parameters.</param>
    [OperationContract]
    Guid CreateTablesChannel(IConnectionParameterCollection connectionParameters);

    /// <summary>
    /// Get the next bunch of tables from a channel.
    /// </summary>
    /// <param name="cookie">Cannel identifier.</param>
    /// <param name="pageSize">Size of the bunch.</param>
    [OperationContract]
    IList<string> GetTables(Guid cookie, int pageSize);

    /// <summary>
    /// Create a channel to execute preview SQL query.
    /// </summary>
    /// <param name="queryContainer">Query container.</param>
    /// <param name="limitCount">Limit count.</param>
    [OperationContract]
    Guid CreatePreviewQueryChannel(string queryContainer, int limitCount);

    /// <summary>
    /// Get the next bunch of previwedResults from a channel.
    /// </summary>
    /// <remarks>
    /// (!) Must be used KnownTypeAttribute "System.DBNull"
    /// </remarks>
    /// <param name="cookie">Channel identifier.</param>
    /// <param name="pageSize">Size of the bunch.</param>
    /// <returns>next bunch - a list of preview query results</returns>
    [OperationContract]
    [ServiceKnownType(typeof (System.DBNull))]
    IList<object[]> PreviewQuery(Guid cookie, int pageSize);

    /// <summary>
    /// Create a channel to fetch protocol specific connection points.
    /// </summary>
    /// <remarks>
    /// Different protocols support various connection points. For example,
    /// LDAP connection point provides Domain name, Schema Master, Domain Controller Name, etc.
    /// Deifferent Connection points can be linked to each other with a special filter mechanism.
    /// </remarks>
    /// <param name="protocolGuid">Protocol identifier.</param>
    /// <returns>Channel identifier.</returns>
    [OperationContract]
    Guid CreateConnectionPointsChannel(Guid protocolGuid);

    /// <summary>
    /// Access the connection points channel to get the next bunch of protocol connection points.    
    /// </summary>
    /// <param name="cookie">Channel identifier.</param>
    /// <param name="pageSize">Size of the page.</param>
    /// <returns>Next bunch—list of connection points.</returns>
    [OperationContract]
    IList<IConnectionPointDescription> EnumerateConnectionPoints(Guid cookie, int pageSize);
    
    /// <summary>
    /// Save the connection point details.
    /// </summary>
    /// <param name="connectionPointDescription">Connection point description.</param>
    [OperationContract]
    void SaveConnectionPoint(IConnectionPointDescription connectionPointDescription);
    
    /// <summary>
    /// Delete the connection point.
    /// </summary>
    /// <param name="connectionPointDescription">Connection point description.</param>
    [OperationContract]
    void DeleteConnectionPoint(IConnectionPointDescription connectionPointDescription);

    /// <summary>
    /// Notify a connector about sync status.
    /// </summary>
    /// <param name="status">The sync status.</param>
    [OperationContract]
    void HandleObjectSyncStatus(ObjectSyncStatus status);

    /// <summary>
    /// Opens a paged cursor over the values of one reference attribute of the given object, loading
    /// the listed attributes for each referenced entry. The returned cookie is only meaningful on
    /// this session, because the contract requires a session, and it should be released through
    /// DisposeChannel when paging is done. Note that the operation name keeps its spelling as it
    /// stands; changing it alters the contract name that clients call.
    /// </summary>
    [OperationContract]
    Guid CreateObjectReferenceAttributValuesChannel(SystemEntry targetObject, string attributeName, List<string> attributesToLoad);

    /// <summary>
    /// Reads the next page of referenced entries from a channel opened by
    /// CreateObjectReferenceAttributValuesChannel. The cookie must come from that call on the same
    /// session. The page size bounds how many entries one call returns, so a caller keeps calling
    /// until a page comes back with fewer entries than requested or empty.
    /// </summary>
    [OperationContract]
    IList<SystemEntry> GetObjectReferenceAttributeValues(Guid cookie, int pageSize);

    /// <summary>
    /// Applies the given attribute operation to the reference attribute of the target object, using
    /// the values collected under the cookie of an open reference values channel. The cookie ties
    /// this update to that channel, so the channel has to stay open until this call completes and
    /// can be disposed only afterwards.
    /// </summary>
    [OperationContract]
    void UpdateObjectReferenceAttributeValues(SystemEntry targetObject, string attributeName, QcAttributeOperation operation, Guid cookie);
}
}
