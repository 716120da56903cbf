/*
 * Adapts a service-side connection configuration to the QcConnection surface. The settings
 * properties read and write the wrapped Connection object directly, and only SaveConfiguration
 * sends them to the service. Object and schema operations go through a connector proxy client that
 * the Proxy getter creates and connects once, then reuses. Cache opens a cache session the same
 * way. Paged reads run through ReadChannel, which pulls fixed-size pages from a server channel.
 * Dispose disconnects and closes whichever of the two sessions were opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// A connection of the service, as QcService hands it out: the settings are those of the
    /// connection configuration and are stored by SaveConfiguration; the object calls go to the
    /// service's connector proxy, connected to this connection on first use, and the cache to the
    /// service's connection cache.
    /// </summary>
    internal class ApiQcConnection : QcConnection
    {
        /// <summary>
        /// Objects and containers are read from the service's channels in pages of this size; a
        /// shorter page is the last one.
        /// </summary>
        private const int pageSize = 100;

        /// <summary>
        /// Supplies the client factory for the proxy, cache and password clients, and the service
        /// client that saves the configuration.
        /// </summary>
        private readonly QcService qcService;
        /// <summary>
        /// The setters below change this configuration in place; nothing reaches the service until
        /// SaveConfiguration sends the whole object.
        /// </summary>
        private readonly Connection connection;
        /// <summary>
        /// Both stay null until first use and are set back to null by Dispose, so a use after
        /// Dispose opens a fresh session.
        /// </summary>
        private ClientWrapper<IConnectorProxy> connectorProxy;
        private ClientWrapper<IConnectionCache> connectionCache;

        internal ApiQcConnection(QcService qcService, Connection connection)
        {
            this.qcService = qcService;
            this.connection = connection;
        }

        private IConnectorProxy Proxy
        {
            get
            {
                // The client is kept only after Connect succeeds. On failure it is disposed and
                // the exception is rethrown, which leaves the field null so the next access tries
                // again.
                if (connectorProxy == null)
                {
                    var proxy = qcService.QcServiceClientsFactory.CreateConnectorProxyClient();
                    try
                    {
                        proxy.Client.Connect(connection);
                    }
                    catch
                    {
                        proxy.Dispose();
                        throw;
                    }
                    connectorProxy = proxy;
                }
                return connectorProxy.Client;
            }
        }

        public override string Name
        {
            get { return connection.Name; }
            set { connection.Name = value; }
        }

        public override string Description
        {
            get { return connection.Description; }
            set { connection.Description = value; }
        }

        public override Guid Id
        {
            get { return connection.Id; }
        }

        public override string ConnectorId
        {
            get { return connection.ConnectorId; }
        }

        public override IConnectionParameterCollection ConnectionParameters
        {
            get { return connection.ConnectionParameters; }
        }

        public override QcAttributeNameCollection UniqueIdAttributes
        {
            get { return connection.UniqueIdAttributes; }
        }

        public override ScopeNodeCollection Scope
        {
            get { return connection.Scope; }
        }

        public override IDictionary<string, Filter> Filters
        {
            get { return connection.Filters; }
        }

        /// <summary>
        /// The cache session is opened for this connection on first use and closed by Dispose.
        /// </summary>
        public override IQcConnectionCache Cache
        {
            get
            {
                if (connectionCache == null)
                {
                    var cache = qcService.QcServiceClientsFactory.CreateQcConnectionCacheClient();
                    try
                    {
                        cache.Client.Open(connection.Id);
                    }
                    catch
                    {
                        cache.Dispose();
                        throw;
                    }
                    connectionCache = cache;
                }
                // Each read returns a new QcConnectionCache wrapper, but until Dispose all those
                // wrappers share the one opened cache client.
                return new QcConnectionCache(connectionCache.Client);
            }
        }

        public override ConnectionExtensionHandlers ExtensionHandlers
        {
            get { return connection.ExtensionHandlers; }
        }

        public override RemoteAccessParameters RemoteAccessParameters
        {
            // A new RemoteAccessParameters is built from the stored value on every read.
            get { return new RemoteAccessParameters(connection.RemoteAccessParameters); }
        }

        public override bool IsShared
        {
            get { return connection.IsShared; }
            set { connection.IsShared = value; }
        }

        /// <summary>
        /// The connection stores this as its duplicate anchor strategy; a mandatory merge reads as
        /// Merge.
        /// </summary>
        public override DuplicatesAction DuplicatesProcessing
        {
            // This is not a lossless round trip: a stored MandatoryMerge reads as Merge, and
            // writing that back stores plain Merge. Any strategy other than the three named ones,
            // Error included, reads as ReturnError.
            get
            {
                switch (connection.DupAnchorStrategy)
                {
                    case AnchorStrategy.Merge:
                    case AnchorStrategy.MandatoryMerge:
                        return DuplicatesAction.Merge;
                    case AnchorStrategy.Last:
                        return DuplicatesAction.UseMostRecent;
                    default:
                        return DuplicatesAction.ReturnError;
                }
            }
            set
            {
                // Any action other than Merge and UseMostRecent, ReturnError included, stores the
                // Error strategy.
                switch (value)
                {
                    case DuplicatesAction.Merge:
                        connection.DupAnchorStrategy = AnchorStrategy.Merge;
                        break;
                    case DuplicatesAction.UseMostRecent:
                        connection.DupAnchorStrategy = AnchorStrategy.Last;
                        break;
                    default:
                        connection.DupAnchorStrategy = AnchorStrategy.Error;
                        break;
                }
            }
        }

        public override IEnumerable<ClassSchemaDefinition> GetClasses()
        {
            // The results are copied into model definitions with their own metadata dictionaries
            // and put into a list at once, so the proxy call happens during this call, not on
            // enumeration.
            return Proxy.GetClasses().Select(c => new ClassSchemaDefinition
            {
                Name = c.Name,
                DisplayName = c.DisplayName,
                MetaData = new Dictionary<string, string>(c.MetaData)
            }).ToList();
        }

        public override IEnumerable<AttributeSchemaDefinition> GetAttributes(string className)
        {
            return Proxy.GetAttributes(className).Select(a => new AttributeSchemaDefinition
            {
                Name = a.Name,
                DisplayName = a.DisplayName,
                Type = a.Type,
                IsSingleValued = a.IsSingleValued,
                IsObjectReference = a.IsObjectReference,
                MetaData = new Dictionary<string, string>(a.MetaData)
            }).ToList();
        }

        public override ContainerEntry LookupContainerById(string containerId)
        {
            // Container lookups and parent checks pass straight to the proxy, which connects first
            // if no earlier call has done so.
            return Proxy.LookupContainerById(containerId);
        }

        public override ContainerEntry LookupContainerByPath(string path)
        {
            return Proxy.LookupContainerByPath(path);
        }

        public override bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild)
        {
            return Proxy.IsParent(parentContainer, possibleChild);
        }

        public override bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer)
        {
            return Proxy.IsParent(parentContainer, possibleChildContainer);
        }

        public override IEnumerable<ContainerEntry> GetChildren(ContainerEntry rootContainer)
        {
            // The children channel is created when this method is called, while its pages are
            // fetched only as the result is enumerated.
            return ReadChannel(Proxy.CreateChildrenChannel(rootContainer), Proxy.GetChildren);
        }

        /// <summary>
        /// Imports the objects of the type within the connection's scope, through the filter the
        /// connection holds for that type, with the connection's unique id attributes.
        /// </summary>
        public override IEnumerable<SystemEntry> Import(string objectType, QcAttributeNameCollection attributesToLoad)
        {
            // Each scope node is sent to the proxy as its container id and its type.
            var scope = connection.Scope
                .Select(node => new ScopeEntry { ContainerId = node.Container.ContainerId, Type = node.Type })
                .ToList();
            Filter filter;
            // When the connection holds no filter for this object type, filter stays null and the
            // proxy receives null.
            connection.Filters.TryGetValue(objectType, out filter);
            Guid cookie = Proxy.CreateImportChannel(objectType, attributesToLoad.ToList(), scope, filter, connection.UniqueIdAttributes);
            return ReadChannel(cookie, Proxy.GetImportedObjects);
        }

        public override SystemEntry ReimportObject(SystemEntry objectToReimport, QcAttributeNameCollection attributesToLoad)
        {
            return Proxy.ReimportObject(objectToReimport, attributesToLoad.ToList());
        }

        public override SystemEntry CreateObject(string objectType, string name, string parentPath, QcAttributeCollection attributes, QcAttributeNameCollection attributesToLoad)
        {
            // The request is built through SpecializedRequestFactory, and its serializable form is
            // what goes to the proxy. Name and parent path may be null, as the three-argument
            // overload passes them.
            var request = SpecializedRequestFactory.CreateProvisionRequest();
            request.Request.ObjectType = objectType;
            request.Request.Name = name;
            request.Request.ParentPath = parentPath;
            request.Request.Attributes.AddRange(attributes);
            return Proxy.CreateObject(request.SerializableRequest, attributesToLoad.ToList());
        }

        /// <summary>
        /// The connector names and places the object from its attributes.
        /// </summary>
        public override SystemEntry CreateObject(string objectType, QcAttributeCollection attributes, QcAttributeNameCollection attributesToLoad)
        {
            return CreateObject(objectType, null, null, attributes, attributesToLoad);
        }

        public override SystemEntry ModifyObject(SystemEntry targetObject, QcAttributeModificationCollection attributes, QcAttributeNameCollection attributesToLoad)
        {
            // Modify, move and rename each send an update request that carries only what changes:
            // the attribute modifications, the parent path or the name.
            var request = SpecializedRequestFactory.CreateUpdateRequest();
            request.Request.Attributes.AddRange(attributes);
            return Proxy.ModifyObject(targetObject, request.SerializableRequest, attributesToLoad.ToList());
        }

        public override SystemEntry MoveObject(SystemEntry targetObject, string parentPath, QcAttributeNameCollection attributesToLoad)
        {
            var request = SpecializedRequestFactory.CreateUpdateRequest();
            request.Request.ParentPath = parentPath;
            return Proxy.MoveObject(targetObject, request.SerializableRequest, attributesToLoad.ToList());
        }

        public override SystemEntry RenameObject(SystemEntry targetObject, string name, QcAttributeNameCollection attributesToLoad)
        {
            var request = SpecializedRequestFactory.CreateUpdateRequest();
            request.Request.Name = name;
            return Proxy.RenameObject(targetObject, request.SerializableRequest, attributesToLoad.ToList());
        }

        public override void DeleteObject(SystemEntry targetObject)
        {
            Proxy.DeleteObject(targetObject);
        }

        /// <summary>
        /// Hands the new password of the object, known by its path, to the service's password
        /// synchronization for this connection.
        /// </summary>
        public override void NotifyPasswordChange(SystemEntry targetObject, string newPassword)
        {
            using (var passwordService = qcService.QcServiceClientsFactory.CreateQcPasswordServiceClient())
            {
                // A password client is opened for this call alone and disposed after it. The
                // change is stamped with the current UTC time and aimed at this connection only,
                // by its id.
                passwordService.Client.SyncPassword(DateTime.UtcNow, targetObject.Path, targetObject.ObjectType, newPassword, new List<Guid> { connection.Id });
            }
        }

        public override void SaveConfiguration()
        {
            // Sends the whole wrapped Connection, including changes made through the Name,
            // Description, IsShared and DuplicatesProcessing setters.
            qcService.QcServiceClient.SaveConnection(connection);
        }

        public override void Dispose()
        {
            // Disconnect and Close sit in try blocks with finally, so the client wrappers are
            // disposed and the fields cleared even when those calls throw.
            if (connectorProxy != null)
            {
                try
                {
                    connectorProxy.Client.Disconnect();
                }
                finally
                {
                    connectorProxy.Dispose();
                    connectorProxy = null;
                }
            }
            if (connectionCache != null)
            {
                try
                {
                    connectionCache.Client.Close();
                }
                finally
                {
                    connectionCache.Dispose();
                    connectionCache = null;
                }
            }
        }

        /// <summary>
        /// Reads a server-side channel page by page while it is enumerated, and releases it when
        /// the enumeration ends or is abandoned through Dispose.
        /// </summary>
        private IEnumerable<T> ReadChannel<T>(Guid cookie, Func<Guid, int, IList<T>> getPage)
        {
            // As an iterator, nothing here runs until enumeration starts. The finally block runs
            // when the loop ends, when an exception escapes, or when the enumerator is disposed
            // early, for example by a break out of a foreach.
            try
            {
                IList<T> page;
                do
                {
                    // A short page ends the loop: 250 items come as pages of 100, 100 and 50 and
                    // stop after the third call, while 200 items take a third call that returns an
                    // empty page.
                    page = getPage(cookie, pageSize);
                    foreach (T item in page)
                    {
                        yield return item;
                    }
                } while (page.Count == pageSize);
            }
            finally
            {
                Proxy.DisposeChannel(cookie);
            }
        }
    }
}
