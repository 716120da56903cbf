using JalneBex.UnifiedConnectorModel;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// Typed WCF proxy for IConnectorProxy; every member forwards to the channel unchanged, so
	/// faults and communication errors surface to the caller.
	/// </summary>
	public class ConnectorProxyClient : ClientBase<IConnectorProxy>, IConnectorProxy
	{
		/// <summary>
		/// Uses the single default endpoint for IConnectorProxy from configuration; more than one
		/// matching endpoint makes construction fail.
		/// </summary>
		public ConnectorProxyClient()
		{
		}

#if NETFRAMEWORK
		public ConnectorProxyClient(string endpointConfigurationName) :
			base(endpointConfigurationName)
		{
		}

		public ConnectorProxyClient(string endpointConfigurationName, string remoteAddress) :
			base(endpointConfigurationName, remoteAddress)
		{
		}

		public ConnectorProxyClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
			base(endpointConfigurationName, remoteAddress)
		{
		}
#endif

		public ConnectorProxyClient(Binding binding, EndpointAddress remoteAddress) :
			base(binding, remoteAddress)
		{
		}

		/// <summary>
		/// Connect must succeed before the lookup, browse, schema and object calls below are used
		/// on this session.
		/// </summary>
		public void Connect(Connection connConfig)
		{
			Channel.Connect(connConfig);
		}

		public void Connect(string connectorId, IConnectionParameterCollection connectionParameters)
		{
			Channel.Connect(connectorId, connectionParameters);
		}

		public void Disconnect()
		{
			Channel.Disconnect();
		}

		public ContainerEntry LookupContainerById(string containerId)
		{
			return Channel.LookupContainerById(containerId);
		}

		public ContainerEntry LookupContainerByPath(string path)
		{
			return Channel.LookupContainerByPath(path);
		}

		public bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer)
		{
			return Channel.IsParent(parentContainer, possibleChildContainer);
		}

		public bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild)
		{
			return Channel.IsParent(parentContainer, possibleChild);
		}

		/// <summary>
		/// BrowseInit starts a paged walk under rootContainer; BrowseNext then returns up to count
		/// entries per call until isLastPage is true.
		/// </summary>
		public bool BrowseInit(ContainerEntry rootContainer)
		{
			return Channel.BrowseInit(rootContainer);
		}

		public List<ContainerEntry> BrowseNext(int count, out bool isLastPage)
		{
			return Channel.BrowseNext(count, out isLastPage);
		}

		public Schema GetSchema()
		{
			return Channel.GetSchema();
		}

		public ClassSchemaCollection GetClasses()
		{
			return Channel.GetClasses();
		}

		public AttributeSchemaCollection GetAttributes(string className)
		{
			return Channel.GetAttributes(className);
		}

		public List<SystemEntry> Preview(string objectType, List<string> attributesToLoad, int maxCount)
		{
			return Channel.Preview(objectType, attributesToLoad, maxCount);
		}

		public SystemEntry ReimportObject(SystemEntry objectToReimport, List<string> attributesToLoad)
		{
			return Channel.ReimportObject(objectToReimport, attributesToLoad);
		}

		/// <summary>
		/// Returns a cookie for a server-side import; pull pages with GetImportedObjects and
		/// release it with DisposeChannel when done.
		/// </summary>
		public Guid CreateImportChannel(string objectType, List<string> attributesToLoad, List<ScopeEntry> scope, Filter filter)
		{
			return Channel.CreateImportChannel(objectType, attributesToLoad, scope, filter);
		}

		public Guid CreateImportChannel(string objectType, List<string> attributesToLoad, List<ScopeEntry> scope, Filter filter, QcAttributeNameCollection uniqueIdAttributes)
		{
			return Channel.CreateImportChannel(objectType, attributesToLoad, scope, filter, uniqueIdAttributes);
		}

		public IList<SystemEntry> GetImportedObjects(Guid cookie, int pageSize)
		{
			return Channel.GetImportedObjects(cookie, pageSize);
		}

		/// <summary>
		/// Same cookie pattern as imports: page with GetChildren, then call DisposeChannel.
		/// </summary>
		public Guid CreateChildrenChannel(ContainerEntry rootContainer)
		{
			return Channel.CreateChildrenChannel(rootContainer);
		}

		public IList<ContainerEntry> GetChildren(Guid cookie, int pageSize)
		{
			return Channel.GetChildren(cookie, pageSize);
		}

		public SystemEntry CreateObject(Request createRequest, List<string> attributesToLoad)
		{
			return Channel.CreateObject(createRequest, attributesToLoad);
		}

		public SystemEntry ModifyObject(SystemEntry targetObject, Request modifyRequest, List<string> attributesToLoad)
		{
			return Channel.ModifyObject(targetObject, modifyRequest, attributesToLoad);
		}

		public SystemEntry MoveObject(SystemEntry targetObject, Request moveRequest, List<string> attributesToLoad)
		{
			return Channel.MoveObject(targetObject, moveRequest, attributesToLoad);
		}

		public SystemEntry RenameObject(SystemEntry targetObject, Request renameRequest, List<string> attributesToLoad)
		{
			return Channel.RenameObject(targetObject, renameRequest, attributesToLoad);
		}

		public void DeleteObject(SystemEntry targetObject)
		{
			Channel.DeleteObject(targetObject);
		}

		/// <summary>
		/// Returns a flag rather than throwing, so check it to know whether the cookie was
		/// released.
		/// </summary>
		public bool DisposeChannel(Guid cookie)
		{
			return Channel.DisposeChannel(cookie);
		}

		public IEnumerable<string> GetServers()
		{
			return Channel.GetServers();
		}

		public IEnumerable<string> GetDatabases(IConnectionParameterCollection connectionParameters)
		{
			return Channel.GetDatabases(connectionParameters);
		}

		public IEnumerable<string> GetTables(IConnectionParameterCollection connectionParameters)
		{
			return Channel.GetTables(connectionParameters);
		}

		/// <summary>
		/// limitCount caps the rows returned; each row is an object array of column values.
		/// </summary>
		public IEnumerable<object[]> PreviewQuery(string queryContainer, int limitCount)
		{
			return Channel.PreviewQuery(queryContainer, limitCount);
		}
	}
}
