using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Provides access to a remote instance of a QC connector.
    /// </summary>
    public class RemoteConnectorProxyClient : DuplexClientBase<IRemoteConnectorProxy>, IRemoteConnectorProxy
    {
	    /// <summary>
	    /// The InstanceContext holds the object that receives calls coming back from the remote
	    /// connector over the duplex link. Every constructor requires one, because DuplexClientBase
	    /// cannot be built without a callback target.
	    /// </summary>
	    public RemoteConnectorProxyClient(InstanceContext callbackInstance) : 
			base(callbackInstance)
	    {
	    }
	
#if NETFRAMEWORK
	    public RemoteConnectorProxyClient(InstanceContext callbackInstance, string endpointConfigurationName) : 
			base(callbackInstance, endpointConfigurationName)
	    {
	    }
	
	    public RemoteConnectorProxyClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
			base(callbackInstance, endpointConfigurationName, remoteAddress)
	    {
	    }
	
	    public RemoteConnectorProxyClient(InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
			base(callbackInstance, endpointConfigurationName, remoteAddress)
	    {
	    }
#endif
	
	    /// <summary>
	    /// Builds the client from an explicit binding and address instead of an endpoint named in
	    /// the configuration file.
	    /// </summary>
	    public RemoteConnectorProxyClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
			base(callbackInstance, binding, remoteAddress)
	    {
	    }
	
	    /// <summary>
	    /// Selects which connector on the remote side the calls that follow act on. Every other
	    /// method on this client goes through the same channel.
	    /// </summary>
	    public void SetConnector(string connectorId)
	    {
		    // Reading base.Channel creates the channel from the endpoint settings given to the
		    // constructor, which opens the link to the other process. A failure to reach it
		    // surfaces as a communication exception thrown from this call.
		    base.Channel.SetConnector(connectorId);
	    }
	
	    public void Connect(JalneBex.UnifiedConnectorModel.IConnectionParameterCollection connectionParameters)
	    {
		    base.Channel.Connect(connectionParameters);
	    }
	
	    public void Disconnect()
	    {
		    base.Channel.Disconnect();
	    }
	
	    public bool IsConnected()
	    {
		    return base.Channel.IsConnected();
	    }
	
	    /// <summary>
	    /// Sets the starting container that later BrowseNext calls page through.
	    /// </summary>
	    public bool BrowseInit(JalneBex.UnifiedConnectorModel.ContainerEntry rootContainer)
	    {
		    return base.Channel.BrowseInit(rootContainer);
	    }
	
	    public bool IsSupportedIInitialization()
	    {
		    return base.Channel.IsSupportedIInitialization();
	    }
	
	    public void SetIdAttributes(JalneBex.UnifiedConnectorModel.QcAttributeNameCollection IdAttributes)
	    {
		    base.Channel.SetIdAttributes(IdAttributes);
	    }
	    
	    public JalneBex.UnifiedConnectorModel.ContainerEntry LookupContainerById(string containerId)
	    {
		    return base.Channel.LookupContainerById(containerId);
	    }
	    public JalneBex.UnifiedConnectorModel.ContainerEntry LookupContainerByPath(string path)
	    {
		    return base.Channel.LookupContainerByPath(path);
	    }
	    /// <summary>
	    /// This overload and the one below differ only in the type of the possible child. Overload
	    /// resolution picks one from the compile-time type of the argument, so a ContainerEntry
	    /// typed as SystemEntry goes through this one.
	    /// </summary>
	    public bool IsParent(JalneBex.UnifiedConnectorModel.ContainerEntry parentContainer, JalneBex.UnifiedConnectorModel.SystemEntry possibleChild)
	    {
		    return base.Channel.IsParent(parentContainer, possibleChild);
	    }
	    public bool IsParent(JalneBex.UnifiedConnectorModel.ContainerEntry parentContainer, JalneBex.UnifiedConnectorModel.ContainerEntry possibleChildContainer)
	    {
		    return base.Channel.IsParent(parentContainer, possibleChildContainer);
	    }
	    
	    /// <summary>
	    /// The count of entries comes back as the return value, and isLastPage comes back as an out
	    /// parameter. The caller keeps calling until isLastPage is true, after BrowseInit has set
	    /// the root container.
	    /// </summary>
	    public System.Collections.Generic.List<JalneBex.UnifiedConnectorModel.ContainerEntry> BrowseNext(int count, out bool isLastPage)
	    {
		    return base.Channel.BrowseNext(count, out isLastPage);
	    }
    
	    public ClassSchemaCollection GetClasses()
	    {
		    return base.Channel.GetClasses();
	    }
	
	    public AttributeSchemaCollection GetAttributes(string className)
	    {
		    return base.Channel.GetAttributes(className);
	    }
	
	    public JalneBex.UnifiedConnectorModel.SystemEntry ReimportObject(JalneBex.UnifiedConnectorModel.SystemEntry objectToReimport, System.Collections.Generic.List<string> attributesToLoad)
	    {
		    return base.Channel.ReimportObject(objectToReimport, attributesToLoad);
	    }
    
	    /// <summary>
	    /// Returns a Guid cookie rather than the objects themselves. The objects are then fetched
	    /// in pages through GetImportedObjects with the same cookie, so one large import is split
	    /// across several calls.
	    /// </summary>
	    public System.Guid CreateImportChannel(string objectType, System.Collections.Generic.List<string> attributesToLoad, System.Collections.Generic.List<JalneBex.UnifiedConnectorModel.ScopeEntry> scope)
	    {
		    return base.Channel.CreateImportChannel(objectType, attributesToLoad, scope);
	    }
	
	    /// <summary>
	    /// The cookie must come from CreateImportChannel, and pageSize sets how many entries this
	    /// one call asks for.
	    /// </summary>
	    public System.Collections.Generic.IList<JalneBex.UnifiedConnectorModel.SystemEntry> GetImportedObjects(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.GetImportedObjects(cookie, pageSize);
	    }
	
	    /// <summary>
	    /// Follows the same cookie-and-page pattern as the import calls. Children are read with
	    /// GetChildren, and the cookie is released with DisposeChannel.
	    /// </summary>
	    public System.Guid CreateChildrenChannel(JalneBex.UnifiedConnectorModel.ContainerEntry rootContainer)
	    {
		    return base.Channel.CreateChildrenChannel(rootContainer);
	    }
	
	    public System.Collections.Generic.IList<JalneBex.UnifiedConnectorModel.ContainerEntry> GetChildren(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.GetChildren(cookie, pageSize);
	    }
	
	    public JalneBex.UnifiedConnectorModel.SystemEntry CreateObject(Request createRequest, System.Collections.Generic.List<string> attributesToLoad)
	    {
		    return base.Channel.CreateObject(createRequest, attributesToLoad);
	    }
	
	    public JalneBex.UnifiedConnectorModel.SystemEntry ModifyObject(JalneBex.UnifiedConnectorModel.SystemEntry targetObject, Request modifyRequest, System.Collections.Generic.List<string> attributesToLoad)
	    {
		    return base.Channel.ModifyObject(targetObject, modifyRequest, attributesToLoad);
	    }
	
	    public JalneBex.UnifiedConnectorModel.SystemEntry MoveObject(JalneBex.UnifiedConnectorModel.SystemEntry targetObject, Request moveRequest, System.Collections.Generic.List<string> attributesToLoad)
	    {
		    return base.Channel.MoveObject(targetObject, moveRequest, attributesToLoad);
	    }
	
	    public JalneBex.UnifiedConnectorModel.SystemEntry RenameObject(JalneBex.UnifiedConnectorModel.SystemEntry targetObject, Request renameRequest, System.Collections.Generic.List<string> attributesToLoad)
	    {
		    return base.Channel.RenameObject(targetObject, renameRequest, attributesToLoad);
	    }
	
	    public void DeleteObject(JalneBex.UnifiedConnectorModel.SystemEntry targetObject)
	    {
		    base.Channel.DeleteObject(targetObject);
	    }
	
	    /// <summary>
	    /// Releases the remote state behind a cookie returned by any of the Create...Channel
	    /// methods. Every cookie-based call takes the Guid as its only handle, so a cookie that is
	    /// never passed here has no other call on this client that releases it.
	    /// </summary>
	    public bool DisposeChannel(System.Guid cookie)
	    {
		    return base.Channel.DisposeChannel(cookie);
	    }
	
	    public System.Guid CreateServersChannel()
	    {
		    return base.Channel.CreateServersChannel();
	    }
	
	    public System.Collections.Generic.IList<string> GetServers(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.GetServers(cookie, pageSize);
	    }
	
	    public System.Guid CreateDatabasesChannel(JalneBex.UnifiedConnectorModel.IConnectionParameterCollection connectionParameters)
	    {
		    return base.Channel.CreateDatabasesChannel(connectionParameters);
	    }
	
	    public System.Collections.Generic.IList<string> GetDatabases(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.GetDatabases(cookie, pageSize);
	    }
	
	    public System.Guid CreateTablesChannel(JalneBex.UnifiedConnectorModel.IConnectionParameterCollection connectionParameters)
	    {
		    return base.Channel.CreateTablesChannel(connectionParameters);
	    }
	
	    public System.Collections.Generic.IList<string> GetTables(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.GetTables(cookie, pageSize);
	    }
	
	    /// <summary>
	    /// limitCount is sent as given to the remote side as a separate value from the pageSize
	    /// that PreviewQuery later passes with the cookie.
	    /// </summary>
	    public System.Guid CreatePreviewQueryChannel(string queryContainer, int limitCount)
	    {
		    return base.Channel.CreatePreviewQueryChannel(queryContainer, limitCount);
	    }
	
	    /// <summary>
	    /// Each row arrives as an object array, so the element types depend on what the remote side
	    /// puts in them.
	    /// </summary>
	    public System.Collections.Generic.IList<object[]> PreviewQuery(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.PreviewQuery(cookie, pageSize);
	    }
	
	    /// <summary>
	    /// Returns a cookie for listing saved connection points, which are read with
	    /// EnumerateConnectionPoints.
	    /// </summary>
	    public System.Guid CreateConnectionPointsChannel(System.Guid protocolGuid)
	    {
		    return base.Channel.CreateConnectionPointsChannel(protocolGuid);
	    }
	
	    public System.Collections.Generic.IList<JalneBex.UnifiedConnectorModel.IConnectionPointDescription> EnumerateConnectionPoints(System.Guid cookie, int pageSize)
	    {
		    return base.Channel.EnumerateConnectionPoints(cookie, pageSize);
	    }
	
	    public void SaveConnectionPoint(JalneBex.UnifiedConnectorModel.IConnectionPointDescription connectionPointDescription)
	    {
		    base.Channel.SaveConnectionPoint(connectionPointDescription);
	    }
	
	    public void DeleteConnectionPoint(JalneBex.UnifiedConnectorModel.IConnectionPointDescription connectionPointDescription)
	    {
		    base.Channel.DeleteConnectionPoint(connectionPointDescription);
	    }
	    public void HandleObjectSyncStatus(JalneBex.UnifiedConnectorModel.ObjectSyncStatus status)
	    {
		    base.Channel.HandleObjectSyncStatus(status);
	    }
        /// <summary>
        /// Opens a paged read of the objects referenced by one attribute of targetObject. The
        /// values are read with GetObjectReferenceAttributeValues using the returned cookie.
        /// </summary>
        public System.Guid CreateObjectReferenceAttributValuesChannel(JalneBex.UnifiedConnectorModel.SystemEntry targetObject, string attributeName, System.Collections.Generic.List<string> attributesToLoad)
        {
            return base.Channel.CreateObjectReferenceAttributValuesChannel(targetObject, attributeName, attributesToLoad);
        }

        public System.Collections.Generic.IList<JalneBex.UnifiedConnectorModel.SystemEntry> GetObjectReferenceAttributeValues(System.Guid cookie, int pageSize)
        {
            return base.Channel.GetObjectReferenceAttributeValues(cookie, pageSize);
        }

        /// <summary>
        /// Takes a cookie along with the target object, attribute name and operation, and passes
        /// all four to the remote side as given.
        /// </summary>
        public void UpdateObjectReferenceAttributeValues(JalneBex.UnifiedConnectorModel.SystemEntry targetObject, string attributeName, JalneBex.UnifiedConnectorModel.QcAttributeOperation operation, System.Guid cookie)
        {
            base.Channel.UpdateObjectReferenceAttributeValues(targetObject, attributeName, operation, cookie);
        }
    }
}
