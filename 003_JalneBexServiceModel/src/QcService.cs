/*
 * Wraps two service clients behind one object: one serves connectors, connections, workflows,
 * mapping pairs, password sync rules and extensions, and the other serves database setup and
 * instance info. The public constructors all chain down to the internal one, which asks the
 * factory for both clients once; Dispose releases them. Query methods fetch records through the
 * service client and wrap each one together with this instance. Connector, connection and workflow
 * lookups throw ArgumentException when nothing matches, while the password rule lookup returns
 * null. The configuration methods build a pair of database settings from one server and one set of
 * credentials and pass them, with a shared key, to the configuration client, reading or writing a
 * profile file where asked.
 */
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace JalneBex.ServiceModel
{
  /// <summary>
  /// Public methods return concrete wrapper types. The explicit IQcService members delegate to
  /// them, or repeat their logic, and return the interface types.
  /// </summary>
  public class QcService : IQcService, IDisposable
  {
    /// <summary>
    /// Client for connector, connection, workflow, mapping pair, password rule and extension calls.
    /// It is created once in the constructor and disposed in Dispose.
    /// </summary>
    private readonly ClientWrapper<Internal.IQcService> serviceClient;
    /// <summary>
    /// Client for database creation, sharing, profile export and instance info calls. It is created
    /// right after serviceClient and disposed after it.
    /// </summary>
    private readonly ClientWrapper<IQcServiceConfiguration> serviceConfigurationClient;
    /// <summary>
    /// Only handed out through ConnectionParameters. The public constructors pass this same object
    /// to the factory they build.
    /// </summary>
    private readonly QcServiceConnectionParameters connectionParameters;
    /// <summary>
    /// Supplies both clients, plus the sync history manager, execution monitor and rollback
    /// manager.
    /// </summary>
    private readonly IQcClientManagersFactory clientManagersFactory;

    /// <summary>
    /// Both clients are requested from the factory here, once, and every later call reuses them.
    /// </summary>
    internal QcService (QcServiceConnectionParameters connectionParameters, IQcClientManagersFactory clientManagersFactory)
    {
      this.connectionParameters = connectionParameters;
      this.clientManagersFactory = clientManagersFactory;

      this.serviceClient = this.clientManagersFactory.CreateQcServiceClient();
      this.serviceConfigurationClient = this.clientManagersFactory.CreateQcServiceConfigurationClient();
    }

    /// <summary>
    /// Builds the default client factory from the same parameter object, so the factory and this
    /// instance share it.
    /// </summary>
    internal QcService (QcServiceConnectionParameters connectionParameters)
      : this (connectionParameters, new QcClientManagersFactory (connectionParameters))
    {
    }

    /// <summary>
    /// Uses the parameters' default constructor and the default factory.
    /// </summary>
    public QcService()
      : this (new QcServiceConnectionParameters())
    {
    }

    /// <summary>
    /// Passes only the server name; the other five parameter slots are null.
    /// </summary>
    public QcService (string serverName)
      : this (new QcServiceConnectionParameters (serverName, null, null, null, null, null))
    {
    }

    /// <summary>
    /// Same as the server-name overload, but also passes the port; the four remaining slots are
    /// null.
    /// </summary>
    public QcService (string serverName, int port)
      : this (new QcServiceConnectionParameters (serverName, port, null, null, null, null))
    {
    }

    /// <summary>
    /// Reads Client from the wrapper on each access. All connection, workflow, mapping and rule
    /// calls below go through it.
    /// </summary>
    internal Internal.IQcService QcServiceClient
    {
      get { return this.serviceClient.Client; }
    }

    /// <summary>
    /// Exposes the factory that created both clients.
    /// </summary>
    internal IQcClientManagersFactory QcServiceClientsFactory
    {
      get { return this.clientManagersFactory; }
    }

    /// <summary>
    /// Exposes the parameters this instance was built with.
    /// </summary>
    internal QcServiceConnectionParameters ConnectionParameters
    {
      get { return this.connectionParameters; }
    }

    /// <summary>
    /// Exposes the configuration client for internal callers.
    /// </summary>
    internal IQcServiceConfiguration QcServiceConfigurationClient
    {
      get { return this.serviceConfigurationClient.Client; }
    }

    /// <summary>
    /// Returns a list of all connectors supported by the service
    /// </summary>
    /// <returns>List of <see cref="QcConnectorInfo"/></returns>
    public IEnumerable<QcConnectorInfo> GetConnectors()
    {
      // Returns the service's connector list exactly as the client gives it.
      return this.QcServiceClient.EnumerateConnectors();
    }

    IEnumerable<IQcConnectorInfo> IQcService.GetConnectors()
    {
      // The cast is lazy and runs as the caller enumerates. It succeeds because each
      // QcConnectorInfo is also an IQcConnectorInfo, as the explicit GetConnector below relies on.
      return GetConnectors().Cast<IQcConnectorInfo>();
    }

    /// <summary>
    /// Returns connector information for the specified connector.
    /// </summary>
    /// <param name="connectorId">Connector identifier returned by <see cref="QcConnectorInfo.Id"/></param>
    /// <returns>Connector information</returns>
    public QcConnectorInfo GetConnector (string connectorId)
    {
      // Fetches the full connector list on every call and indexes it by Id with the default,
      // case-sensitive comparer. If two connectors share an Id, the later one overwrites the
      // earlier.
      var cache = new Dictionary<string, QcConnectorInfo>();

      foreach (var connectorInfo in GetConnectors())
      {
        cache[connectorInfo.Id] = connectorInfo;
      }

      QcConnectorInfo connector;

      // A missing id raises ArgumentException naming it. A null connectorId makes TryGetValue
      // throw ArgumentNullException before that.
      if (!cache.TryGetValue (connectorId, out connector))
      {
        throw new ArgumentException (string.Format ("Connector with id '{0}' is not found.", connectorId));
      }

      return connector;
    }

    IQcConnectorInfo IQcService.GetConnector (string connectorId)
    {
      return GetConnector (connectorId);
    }

    public QcSyncHistoryManager CreateSyncHistoryManager()
    {
      // Casts the factory's result to the concrete type. A factory returning another
      // IQcSyncHistoryManager implementation would throw InvalidCastException here.
      return (QcSyncHistoryManager) this.clientManagersFactory.GetQCSyncHistoryManager();
    }

    IQcSyncHistoryManager IQcService.CreateSyncHistoryManager()
    {
      return CreateSyncHistoryManager();
    }

    public QcExecutionMonitor CreateExecutionMonitor()
    {
      // Same cast rule as CreateSyncHistoryManager: only a QcExecutionMonitor from the factory
      // passes.
      return (QcExecutionMonitor) this.clientManagersFactory.CreateExecutionMonitor();
    }

    IQcExecutionMonitor IQcService.CreateExecutionMonitor()
    {
      return CreateExecutionMonitor();
    }

    public QcRollbackManager CreateRollbackManager()
    {
      // Same cast rule: only a QcRollbackManager from the factory passes.
      return (QcRollbackManager) this.clientManagersFactory.CreateRollbackManager();
    }

    IQcRollbackManager IQcService.CreateRollbackManager()
    {
      return CreateRollbackManager();
    }

    /// <summary>
    /// Builds a new connection configuration from the connector's defaults and wraps it. Nothing in
    /// this method sends it to the service.
    /// </summary>
    public QcConnection CreateConnection (QcConnectorInfo connectorInfo)
    {
      Connection connection = new Connection
      {
        ConnectorId = connectorInfo.Id,
        Description = connectorInfo.Description
      };

      // Appends the connector's unique id attribute names to the connection's list.
      connection.UniqueIdAttributes.AddRange (connectorInfo.UniqueID);

      // Only connectors that support cascade import get MandatoryMerge. Otherwise
      // DupAnchorStrategy keeps whatever value Connection starts with.
      if (connectorInfo.SupportsCascadeImport)
      {
        connection.DupAnchorStrategy = AnchorStrategy.MandatoryMerge;
      }

      // Password sync starts enabled only when the connector can be a target and also defaults it
      // on. For example, true and false gives false.
      connection.PasswordSyncOptions.IsPasswordSyncEnabled = connectorInfo.CanBePasswordSyncTarget && connectorInfo.PasswordSyncIsOnByDefault;

      connection.IsShared = connectorInfo.SupportsSharing;

      var qcConnection = new ApiQcConnection (this, connection);

      return qcConnection;
    }

    /// <summary>
    /// Applies the same defaults from the interface's members, so both entry points produce the
    /// same Connection for the same connector values.
    /// </summary>
    IQcConnection IQcService.CreateConnection (IQcConnectorInfo connectorInfo)
    {
      var connection = new Connection
      {
        ConnectorId = connectorInfo.Id,
        Description = connectorInfo.Description
      };

      connection.UniqueIdAttributes.AddRange (connectorInfo.UniqueID);

      if (connectorInfo.SupportsCascadeImport)
      {
        connection.DupAnchorStrategy = AnchorStrategy.MandatoryMerge;
      }

      connection.PasswordSyncOptions.IsPasswordSyncEnabled = connectorInfo.CanBePasswordSyncTarget && connectorInfo.PasswordSyncIsOnByDefault;

      connection.IsShared = connectorInfo.SupportsSharing;

      var qcConnection = new ApiQcConnection (this, connection);

      return qcConnection;
    }

    /// <summary>
    /// Returns a list of all connections defined in the service
    /// </summary>
    /// <returns>List of <see cref="QcConnection"/></returns>
    public IEnumerable<QcConnection> GetConnections()
    {
      // ToArray builds the wrappers now, so enumerating the result twice does not call the service
      // again.
      return this.QcServiceClient.EnumerateConnections().Select (connectionConfig => new ApiQcConnection (this, connectionConfig)).ToArray();
    }

    IEnumerable<IQcConnection> IQcService.GetConnections()
    {
      return GetConnections().Cast<IQcConnection>();
    }

    public QcConnection GetConnection (Guid connectionId)
    {
      // A null result from the service is turned into ArgumentException naming the id.
      Connection connection = this.QcServiceClient.GetConnectionById (connectionId);

      if (connection == null)
      {
        throw new ArgumentException (string.Format ("Connection with id '{0}' is not found.", connectionId));
      }

      return new ApiQcConnection (this, connection);
    }

    IQcConnection IQcService.GetConnection (Guid connectionId)
    {
      return GetConnection (connectionId);
    }

    public QcConnection GetConnection (string connectionName)
    {
      // Uses only the first element the name filter returns. A null or empty result throws
      // ArgumentException.
      Connection[] connection = this.QcServiceClient.GetConnectionsByNameFilter (connectionName);

      if (connection == null || connection.Length < 1)
      {
        throw new ArgumentException (string.Format ("Connection with name '{0}' is not found.", connectionName));
      }

      return new ApiQcConnection (this, connection[0]);
    }

    IQcConnection IQcService.GetConnection (string connectionName)
    {
      return GetConnection (connectionName);
    }

    /// <summary>
    /// Searches the objects that the service holds for a connection in its connection cache, of
    /// every object type, below the entry at basePath (the whole connection when it is empty), as
    /// far as scope reaches. Only the attributes named in attributesToLoad are kept, or all of
    /// them when none are named.
    /// </summary>
    public IEnumerable<SystemEntry> SearchEntry (string[] attributesToLoad, Guid connectionId, QuestSearchScope scope, string basePath)
    {
      // The connection is fetched by id, so an unknown id throws ArgumentException before any
      // search. The connection is disposed as soon as its cache has been read.
      List<SystemEntry> entries;
      using (QcConnection connection = GetConnection (connectionId))
      {
        IQcConnectionCache cache = connection.Cache;
        // Loads every object of every object type the cache offers, passing null as the second
        // argument. ToList forces the read inside the using block; a lazy query would run only
        // after the connection was disposed.
        entries = cache.AvailableObjectTypes().SelectMany (objectType => cache.GetObjects (objectType, null)).ToList();
      }
      // Path index, ignoring case, that IsInScope uses to climb to parents. Entries without a Path
      // stay out of it, and for duplicate paths the last entry seen wins.
      var byPath = new Dictionary<string, SystemEntry> (StringComparer.OrdinalIgnoreCase);
      foreach (SystemEntry entry in entries.Where (e => e.Path != null))
      {
        byPath[entry.Path] = entry;
      }
      // A null basePath is treated as empty. For the subtree scope, that selects every entry.
      var result = entries.Where (entry => IsInScope (entry, byPath, scope, basePath ?? string.Empty)).ToList();
      // A null or empty attributesToLoad keeps all attributes. Otherwise each result entry's own
      // Attributes list is trimmed in place to the listed names, compared ignoring case.
      if (attributesToLoad != null && attributesToLoad.Length > 0)
      {
        foreach (SystemEntry entry in result)
        {
          entry.Attributes.RemoveAll (a => !attributesToLoad.Contains (a.Name, StringComparer.OrdinalIgnoreCase));
        }
      }
      return result;
    }

    /// <summary>
    /// Decides whether one entry falls under basePath for the given scope. Base matches the entry
    /// itself, OneLevel its direct children, and any other scope value the whole subtree.
    /// </summary>
    private static bool IsInScope (SystemEntry entry, IDictionary<string, SystemEntry> byPath, QuestSearchScope scope, string basePath)
    {
      switch (scope)
      {
        case QuestSearchScope.Base:
          // Paths are compared ignoring case, and an entry with a null Path never matches here.
          return string.Equals (entry.Path, basePath, StringComparison.OrdinalIgnoreCase);
        case QuestSearchScope.OneLevel:
          // Direct children only: the entry's ParentPath must equal basePath.
          return string.Equals (entry.ParentPath, basePath, StringComparison.OrdinalIgnoreCase);
        default:
          // With an empty base, every entry is in the subtree, so no walk is needed.
          if (basePath.Length == 0)
          {
            return true;
          }
          // Walks up through the parents that the connection holds, so a loop of paths ends.
          var seen = new HashSet<string> (StringComparer.OrdinalIgnoreCase);
          // Worked example with base A: an entry with Path C and ParentPath B fails both checks.
          // The walk then moves to the entry at B, whose ParentPath is A, so the result is true. A
          // null Path is recorded in the seen set as an empty string.
          for (SystemEntry current = entry; current != null && seen.Add (current.Path ?? string.Empty); )
          {
            // Matching on ParentPath lets a direct child count even when no entry at basePath
            // itself is held.
            if (string.Equals (current.Path, basePath, StringComparison.OrdinalIgnoreCase) ||
                string.Equals (current.ParentPath, basePath, StringComparison.OrdinalIgnoreCase))
            {
              return true;
            }
            // A null ParentPath is replaced by an empty string before the lookup. When no parent
            // is found, TryGetValue sets current to null, the loop ends and the method returns
            // false.
            byPath.TryGetValue (current.ParentPath ?? string.Empty, out current);
          }
          return false;
      }
    }

    public void DeleteConnection (Guid connectionId)
    {
      // Passes the id straight to the client, with no existence check here, unlike the name
      // overload.
      this.QcServiceClient.DeleteConnection (connectionId);
    }

    public void DeleteConnection (string connectionName)
    {
      // Looks up by name first; no match throws ArgumentException, and only the first match is
      // deleted, by its Id.
      var connection = this.QcServiceClient.GetConnectionsByNameFilter (connectionName);

      if (connection == null || connection.Length < 1)
      {
        throw new ArgumentException (string.Format ("Connection with name '{0}' is not found.", connectionName));
      }

      this.QcServiceClient.DeleteConnection (connection[0].Id);
    }

    public QcWorkflow CreateWorkflow()
    {
      // A fresh, empty workflow configuration; nothing is sent to the service here.
      var workflowConfig = new Workflow();

      return new QcWorkflow (this, workflowConfig);
    }

    IQcWorkflow IQcService.CreateWorkflow()
    {
      return CreateWorkflow();
    }

    /// <summary>
    /// Returns a list of all workflows defined in the service
    /// </summary>
    /// <returns>List of <see cref="QcWorkflow"/></returns>
    public IEnumerable<QcWorkflow> GetWorkflows()
    {
      // Built eagerly with ToArray, like GetConnections.
      return this.QcServiceClient.EnumerateWorkflows().Select (workflowConfig => new QcWorkflow (this, workflowConfig)).ToArray();
    }

    IEnumerable<IQcWorkflow> IQcService.GetWorkflows()
    {
      return GetWorkflows().Cast<IQcWorkflow>();
    }

    public QcWorkflow GetWorkflow (Guid workflowId)
    {
      // A null result from the service is turned into ArgumentException naming the id.
      Workflow workflowConfig = this.QcServiceClient.GetWorkflowById (workflowId);

      if (workflowConfig == null)
      {
        throw new ArgumentException (string.Format ("Workflow with id '{0}' is not found.", workflowId));
      }

      return new QcWorkflow (this, workflowConfig);
    }

    IQcWorkflow IQcService.GetWorkflow (Guid workflowId)
    {
      return GetWorkflow (workflowId);
    }

    public QcWorkflow GetWorkflow (string workflowName)
    {
      // Uses only the first element the name filter returns; a null or empty result throws
      // ArgumentException.
      Workflow[] workflowConfig = this.QcServiceClient.GetWorkflowsByNameFilter (workflowName);

      if (workflowConfig == null || workflowConfig.Length < 1)
      {
        throw new ArgumentException (string.Format ("Workflow with name '{0}' is not found.", workflowName));
      }

      return new QcWorkflow (this, workflowConfig[0]);
    }

    IQcWorkflow IQcService.GetWorkflow (string workflowName)
    {
      return GetWorkflow (workflowName);
    }

    public void DeleteWorkflow (Guid workflowId)
    {
      // Passes the id straight to the client, with no existence check here.
      this.QcServiceClient.DeleteWorkflow (workflowId);
    }

    public void DeleteWorkflow (string workflowName)
    {
      // Looks up by name first; no match throws ArgumentException, and only the first match is
      // deleted, by its Id.
      Workflow[] workflowConfig = this.QcServiceClient.GetWorkflowsByNameFilter (workflowName);

      if (workflowConfig == null || workflowConfig.Length < 1)
      {
        throw new ArgumentException (string.Format ("Workflow with name '{0}' is not found.", workflowName));
      }

      this.QcServiceClient.DeleteWorkflow (workflowConfig[0].Id);
    }

    public IEnumerable<QcMappingPair> GetMappingPairs()
    {
      // Turns each linked connections pair into one QcMappingPair per linked object type pair. For
      // example, two connection pairs holding 3 and 1 type pairs give 4 mapping pairs.
      return this.QcServiceClient.EnumerateLinkedConnectionsPairs().SelectMany (linkedConnectionsPair => linkedConnectionsPair.LinkedObjectTypePairs, (linkedConnectionsPair, linkedObjectTypesPair) => new QcMappingPair (this, linkedConnectionsPair, linkedObjectTypesPair)).ToArray();
    }

    IEnumerable<IQcMappingPair> IQcService.GetMappingPairs()
    {
      return GetMappingPairs().Cast<IQcMappingPair>();
    }

    /// <summary>
    /// Returns a list of all mapping pairs defined for the specified connection
    /// </summary>
    /// <returns>List of <see cref="QcMappingPair"/> describing each defined mapping pair</returns>
    public IEnumerable<QcMappingPair> GetMappingPairs (Guid connectionId)
    {
      // Keeps connection pairs where the id appears on either side, then expands them as the
      // parameterless overload does.
      return this.QcServiceClient.EnumerateLinkedConnectionsPairs().Where (pair => pair.Connection1Id == connectionId || pair.Connection2Id == connectionId)
        .SelectMany (linkedConnectionsPair => linkedConnectionsPair.LinkedObjectTypePairs,
                     (linkedConnectionsPair, linkedObjectTypesPair) => new QcMappingPair (this, linkedConnectionsPair, linkedObjectTypesPair)).ToArray();
    }

    IEnumerable<IQcMappingPair> IQcService.GetMappingPairs (Guid connectionId)
    {
      return GetMappingPairs (connectionId).Cast<IQcMappingPair>();
    }

    public IEnumerable<QcMappingPair> GetMappingPairs (Guid connectionId, string objectType)
    {
      // Also keeps only type pairs whose object type for connectionId, read by indexing ObjectType
      // with that id, equals objectType ignoring case. A null objectType matches nothing.
      return this.QcServiceClient.EnumerateLinkedConnectionsPairs().Where (pair => pair.Connection1Id == connectionId || pair.Connection2Id == connectionId)
        .SelectMany (linkedConnectionsPair => linkedConnectionsPair.LinkedObjectTypePairs.Where (typesPair => typesPair.ObjectType[connectionId].Equals (objectType, StringComparison.OrdinalIgnoreCase)),
                     (linkedConnectionsPair, linkedObjectTypesPair) => new QcMappingPair (this, linkedConnectionsPair, linkedObjectTypesPair)).ToArray();
    }

    IEnumerable<IQcMappingPair> IQcService.GetMappingPairs (Guid connectionId, string objectType)
    {
      return GetMappingPairs (connectionId, objectType).Cast<IQcMappingPair>();
    }

    public IEnumerable<QcMappingPair> GetMappingPairs (Guid connectionId1, Guid connectionId2)
    {
      LinkedConnectionsPair connectionsPair;
      // Looks up the connection pair for the two ids. When none is found, an empty array is
      // returned instead of an exception.
      if (LinkedConnectionsPairUtils.TryGetItem (this.QcServiceClient.EnumerateLinkedConnectionsPairs(), connectionId1, connectionId2, out connectionsPair))
      {
        LinkedObjectTypesPairCollection linkedObjectTypesPairCollection = connectionsPair.LinkedObjectTypePairs;

        // No ToArray here, so the Select is lazy and each enumeration creates new QcMappingPair
        // objects over the same collection.
        return linkedObjectTypesPairCollection.Select (
          linkedObjectTypesPair => new QcMappingPair (this, connectionsPair, linkedObjectTypesPair));
      }

      return EmptyArray<QcMappingPair>.Instance;
    }

    IEnumerable<IQcMappingPair> IQcService.GetMappingPairs (Guid connectionId1, Guid connectionId2)
    {
      return GetMappingPairs (connectionId1, connectionId2).Cast<IQcMappingPair>();
    }

    public QcMappingPair GetMappingPair (Guid connectionId1, Guid connectionId2, string objectType1, string objectType2)
    {
      bool newConnectionsPair;
      bool newObjectTypesPair;

      LinkedConnectionsPair[] linkedConnectionsPairs = this.QcServiceClient.EnumerateLinkedConnectionsPairs();

      // Gets the connection pair, then the type pair inside it, through the
      // GetExistingOrCreateNewItem helpers. Nothing is saved to the service in this method.
      LinkedConnectionsPair connectionsPair = LinkedConnectionsPairUtils.GetExistingOrCreateNewItem (linkedConnectionsPairs, connectionId1, connectionId2, out newConnectionsPair);
      LinkedObjectTypesPair typesPair = connectionsPair.LinkedObjectTypePairs.GetExistingOrCreateNewItem (connectionId1, connectionId2, objectType1, objectType2, out newObjectTypesPair);

      return new QcMappingPair (this, connectionsPair, typesPair);
    }

    IQcMappingPair IQcService.GetMappingPair (Guid connectionId1, Guid connectionId2, string objectType1, string objectType2)
    {
      return GetMappingPair (connectionId1, connectionId2, objectType1, objectType2);
    }

    public void DeleteMappingPair (Guid connectionId1, Guid connectionId2, string objectType1, string objectType2)
    {
      LinkedConnectionsPair[] linkedConnectionsPairs = this.QcServiceClient.EnumerateLinkedConnectionsPairs();

      LinkedConnectionsPair linkedConnectionsPair;
      LinkedObjectTypesPair linkedObjectTypesPair;
      // Finds the type pair and the connection pair that holds it. If none matches, the method
      // returns without error.
      if (LinkedConnectionsPairUtils.TryGetTypesPair (linkedConnectionsPairs, connectionId1, connectionId2, objectType1, objectType2, out linkedObjectTypesPair, out linkedConnectionsPair))
      {
        // When this is the only type pair, the whole connection pair is deleted. Otherwise only
        // the type pair is removed by Id and the changed connection pair is saved.
        if (linkedConnectionsPair.LinkedObjectTypePairs.Count == 1)
        {
          this.QcServiceClient.DeleteLinkedConnectionsPair (linkedConnectionsPair.Id);
        }
        else
        {
          linkedConnectionsPair.LinkedObjectTypePairs.Remove (linkedObjectTypesPair.Id);
          this.QcServiceClient.SaveLinkedConnectionsPair (linkedConnectionsPair);
        }
      }
    }

    /// <summary>
    /// Create a Password Synchronization Rule
    /// </summary>
    /// <returns>Instance of <see cref="IQcPasswordSynchronizationRule"/>.</returns>
    public IQcPasswordSynchronizationRule CreatePasswordSyncRule()
    {
      // A new, empty rule wrapped with this instance; nothing is sent to the service here.
      var rule = new PasswordSynchronizationRule();

      return new QcPasswordSynchronizationRule (this, rule);
    }

    /// <summary>
    /// Retrieves a list of all the Password Synchronization Rules in the service
    /// </summary>
    /// <returns>IEnumerable list of <see cref="IQcPasswordSynchronizationRule"/>.</returns>
    public IEnumerable<IQcPasswordSynchronizationRule> GetPasswordSyncRules()
    {
      // The rule dictionary is fetched when this method runs, but the Select is lazy. Wrappers are
      // built during enumeration, with new ones each time.
      return this.QcServiceClient.GetPasswordSynchronizationRules().Select (s => new QcPasswordSynchronizationRule (this, s.Value));
    }

    /// <summary>
    /// Retrieves a Password Synchronization Rule in the service
    /// </summary>
    /// <returns>Instance of <see cref="IQcPasswordSynchronizationRule"/>, or null if the rule cannot be found.</returns>
    public IQcPasswordSynchronizationRule GetPasswordSyncRule (Guid passwordSyncRuleId)
    {
      // Unlike the connection and workflow lookups, a missing id returns null instead of throwing.
      Dictionary<Guid, PasswordSynchronizationRule> passwordSyncIdToPasswordRuleMap = this.QcServiceClient.GetPasswordSynchronizationRules();
      if (passwordSyncIdToPasswordRuleMap.ContainsKey (passwordSyncRuleId))
      {
        return new QcPasswordSynchronizationRule (this, passwordSyncIdToPasswordRuleMap[passwordSyncRuleId]);
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Deletes the password synchronization rule
    /// </summary>
    public void DeletePasswordSyncRule (Guid passwordSyncRuleId)
    {
      // Passes the id straight to the client.
      this.QcServiceClient.DeletePasswordSynchronizationRule (passwordSyncRuleId);
    }

    /// <summary>
    /// Unique identifier of the current QuickConnect service instance
    /// </summary>
    public Guid ServiceId
    {
      // Each read calls GetServiceInstanceInfo, so reading both ServiceId and ServiceVersion makes
      // two calls.
      get { return this.serviceConfigurationClient.Client.GetServiceInstanceInfo().ServiceId; }
    }

    /// <summary>
    /// Version of the QuickConnect service
    /// </summary>
    public string ServiceVersion
    {
      // Makes its own GetServiceInstanceInfo call on each read, separate from ServiceId's.
      get { return this.serviceConfigurationClient.Client.GetServiceInstanceInfo().ServiceVersion; }
    }

    /// <summary>
    /// Creates the configuration and execution databases on one server with one set of credentials.
    /// It then optionally writes a profile file holding their names, the server and the generated
    /// key.
    /// </summary>
    public void CreateNewConfiguration (QcSqlConfiguration sqlConfiguration, string configurationProfileFile = null, string filePassword = null)
    {
      // With Windows authentication, IntegratedSecurity is 1 and user and password are null.
      // Otherwise it is 0 and the SQL user name and password are passed.
      var configurationDbConnection = new DbConfig
      {
        Database = sqlConfiguration.ConfigurationDatabase,
        DataSource = sqlConfiguration.SqlServer,
        IntegratedSecurity = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? 1 : 0,
        UserId = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserName,
        ClearTextPassword = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserPassword
      };

      // Same server and credential rule as the configuration database; only the database name
      // differs.
      var executionDbConnection = new DbConfig
      {
        Database = sqlConfiguration.ExecutionDatabase,
        DataSource = sqlConfiguration.SqlServer,
        IntegratedSecurity = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? 1 : 0,
        UserId = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserName,
        ClearTextPassword = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserPassword
      };

      // One new key serves both the database creation and the profile file, so a saved file
      // carries the key the databases were created with.
      var key = DbWizardUtils.CreateSharedKey();

      this.serviceConfigurationClient.Client.CreateDbsWithSharedKey (configurationDbConnection, executionDbConnection, key);

      // A null path skips the file. Because the file is written only after CreateDbsWithSharedKey
      // returns, a creation that throws leaves no profile behind.
      if (configurationProfileFile != null)
      {
        var codeFile = new CodeFile
        {
          ConfigurationDb = sqlConfiguration.ConfigurationDatabase,
          ExecutionDb = sqlConfiguration.ExecutionDatabase,
          DataSource = sqlConfiguration.SqlServer,
          EncryptionKey = key
        };

        DbWizardUtils.SaveCodeFile (configurationProfileFile, filePassword, codeFile);
      }
    }

    /// <summary>
    /// Shares existing QuickConnect configuration with the current service.
    /// Supplied SQL Server login credentials will be encrypted and stored inside the QuickConnect service.
    /// Client applications will have to supply SQL login to access the configuration.
    /// </summary>
    /// <param name="configurationProfileFile">Full path to the QuickConnect configuration profile</param>
    /// <param name="sqlCredentials">SQL Server credentials to access the configuration and mapping execution databases</param>    
    public void ShareExistingConfiguration (string configurationProfileFile, string filePassword, QcSqlCredentials sqlCredentials)
    {
      CodeFile codeFile;
      string errorMessage, errorDetails;

      // Database names, server and key come from the profile file; only the credentials come from
      // the caller.
      if (DbWizardUtils.TryReadCodeFile (configurationProfileFile, filePassword, out codeFile, out errorMessage, out errorDetails))
      {
        var configurationDbConnection = new DbConfig
        {
          Database = codeFile.ConfigurationDb,
          DataSource = codeFile.DataSource,
          IntegratedSecurity = sqlCredentials.UseWindowsAuthentication ? 1 : 0,
          UserId = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserName,
          ClearTextPassword = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserPassword
        };

        var executionDbConnection = new DbConfig
        {
          Database = codeFile.ExecutionDb,
          DataSource = codeFile.DataSource,
          IntegratedSecurity = sqlCredentials.UseWindowsAuthentication ? 1 : 0,
          UserId = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserName,
          ClearTextPassword = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserPassword
        };

        // The key read from the file is passed on together with both connection settings.
        this.serviceConfigurationClient.Client.ShareExistingDbs (configurationDbConnection, executionDbConnection, codeFile.EncryptionKey);
      }
      else
      {
        // An unreadable file raises ApplicationException whose message is the error message, a
        // period and a space, then the details.
        throw new ApplicationException (string.Format ("{0}. {1}", errorMessage, errorDetails));
      }
    }

    /// <summary>
    /// Assigns the service to use existing QuickConnect configuration.
    /// If currently used configuration is new and empty, service will use exiting configuration and will abandon it, which means that only one service instance will be able to own this configuration.
    /// If currently used configuration is not new or empty, specified QuickConnect configuration will be shared with the service.
    /// </summary>
    /// <param name="configurationProfileFile">Full path to the QuickConnect configuration profile</param>
    /// <param name="sqlCredentials">SQL Server credentials to access the configuration and mapping execution databases</param>    
    public void UseAbandonedConfiguration (string configurationProfileFile, string filePassword, QcSqlCredentials sqlCredentials)
    {
      CodeFile codeFile;
      string errorMessage, errorDetails;

      // Same file reading and credential handling as ShareExistingConfiguration, but the settings
      // go to TakeExistingDbs.
      if (DbWizardUtils.TryReadCodeFile (configurationProfileFile, filePassword, out codeFile, out errorMessage, out errorDetails))
      {
        var configurationDbConnection = new DbConfig
                                          {
                                            Database = codeFile.ConfigurationDb,
                                            DataSource = codeFile.DataSource,
                                            IntegratedSecurity = sqlCredentials.UseWindowsAuthentication ? 1 : 0,
                                            UserId = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserName,
                                            ClearTextPassword = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserPassword
                                          };

        var executionDbConnection = new DbConfig
                                      {
                                        Database = codeFile.ExecutionDb,
                                        DataSource = codeFile.DataSource,
                                        IntegratedSecurity = sqlCredentials.UseWindowsAuthentication ? 1 : 0,
                                        UserId = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserName,
                                        ClearTextPassword = sqlCredentials.UseWindowsAuthentication ? null : sqlCredentials.SqlUserPassword
                                      };

        // Unlike the SQL-configuration overload, this passes the key from the file and false as
        // the last argument.
        this.serviceConfigurationClient.Client.TakeExistingDbs (configurationDbConnection, executionDbConnection, codeFile.EncryptionKey, false);
      }
      else
      {
        // Same message format as ShareExistingConfiguration: message, a period and a space, then
        // details.
        throw new ApplicationException (string.Format ("{0}. {1}", errorMessage, errorDetails));
      }
    }

    /// <summary>
    /// Assigns the service to use existing QuickConnect configuration.
    /// If currently used configuration is new and empty, service will use exiting configuration and will abandon it, which means that only one service instance will be able to own this configuration.
    /// If currently used configuration is not new or empty, specified QuickConnect configuration will be shared with the service.
    /// </summary>
    /// <param name="sqlConfiguration">QuickConnect SQL configuration</param>    
    public void UseAbandonedConfiguration (QcSqlConfiguration sqlConfiguration)
    {
      // Server, database names and credentials all come from sqlConfiguration, with the same
      // Windows authentication rule as CreateNewConfiguration.
      var configurationDbConnection = new DbConfig
      {
        Database = sqlConfiguration.ConfigurationDatabase,
        DataSource = sqlConfiguration.SqlServer,
        IntegratedSecurity = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? 1 : 0,
        UserId = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserName,
        ClearTextPassword = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserPassword
      };

      var executionDbConnection = new DbConfig
      {
        Database = sqlConfiguration.ExecutionDatabase,
        DataSource = sqlConfiguration.SqlServer,
        IntegratedSecurity = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? 1 : 0,
        UserId = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserName,
        ClearTextPassword = sqlConfiguration.SqlCredentials.UseWindowsAuthentication ? null : sqlConfiguration.SqlCredentials.SqlUserPassword
      };

      // A newly created key and true are passed, in contrast to the profile-file overload, which
      // reuses the file's key and passes false.
      var key = DbWizardUtils.CreateSharedKey();

      this.serviceConfigurationClient.Client.TakeExistingDbs (configurationDbConnection, executionDbConnection, key, true);
    }

    /// <summary>
    /// Saves current QuickConnect configuration profile to a file.
    /// As the output profile always contains an encrypted reference to configuration and execution databases,
    /// SQL Server login should not be supplied in order for this method to work.
    /// All credentials stored by the QuickConnect service will be used to access databases.
    /// </summary>
    /// <param name="configurationProfileFile">Full path to the file where configuration profile should be saved</param>
    public void ExportConfigurationProfile (string configurationProfileFile, string filePassword)
    {
      // Reads the current databases and key from the service. DataSource is taken from the
      // configuration database only, and no credentials go into the file. Call this only after
      // IsConfigured returns true, since a null configuration database would fail when DataSource
      // is read.
      DbConfig configurationDatabase = this.serviceConfigurationClient.Client.GetCurrentConfigurationDb();
      DbConfig executionDatabase = this.serviceConfigurationClient.Client.GetCurrentExecutionDb();
      string encryptionKey = this.serviceConfigurationClient.Client.GetCurrentSharedKey();

      var codeFile = new CodeFile
                       {
                         DataSource = configurationDatabase.DataSource,
                         ConfigurationDb = configurationDatabase.Database,
                         ExecutionDb = executionDatabase.Database,
                         EncryptionKey = encryptionKey
                       };

      DbWizardUtils.SaveCodeFile (configurationProfileFile, filePassword, codeFile);
    }

    /// <summary>
    /// Checks whether the service has already been configured or still in the initial state.
    /// </summary>
    /// <returns>True if configured</returns>
    public bool IsConfigured()
    {
      // True as soon as the service reports any current configuration database.
      var configurationDb = this.serviceConfigurationClient.Client.GetCurrentConfigurationDb();

      return configurationDb != null;
    }

    public ExtensionInfo[] EnumerateExtensions()
    {
      // Returns the service's extension list as given.
      return this.QcServiceClient.EnumerateExtensions();
    }

    public void Dispose()
    {
      // Releases both clients created in the constructor, the service client first.
      this.serviceClient.Dispose();
      this.serviceConfigurationClient.Dispose();
    }
  }
}
