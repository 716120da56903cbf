using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents Quick Connect service interface.
    /// </summary>
    public interface IQcService : IDisposable
    {
        /// <summary>
        /// Enumerates installed connectors.
        /// </summary>
        /// <returns>List of installed connectors.</returns>
        IEnumerable<IQcConnectorInfo> GetConnectors();

        /// <summary>
        /// Gets specified installed connector.
        /// </summary>
        /// <param name="connectorId">Connector identifier.</param>
        /// <returns>Connector information.</returns>
        IQcConnectorInfo GetConnector(string connectorId);
      
        /// <summary>
        /// Creates history synchronization manager.
        /// </summary>
        IQcSyncHistoryManager CreateSyncHistoryManager();

        /// <summary>
        /// Creates execution monitoring object.
        /// </summary>
        IQcExecutionMonitor CreateExecutionMonitor();

        /// <summary>
        /// Creates manual commits object.
        /// </summary>
        IQcRollbackManager CreateRollbackManager();
        
        /// <summary>
        /// Creates new connection.
        /// </summary>
        /// <param name="connectorInfo">Connector information.</param>
        /// <returns>Connection.</returns>
        IQcConnection CreateConnection(IQcConnectorInfo connectorInfo);

        /// <summary>
        /// Gets all available connections.
        /// </summary>
        /// <returns>All available connections.</returns>
        IEnumerable<IQcConnection> GetConnections();

        /// <summary>
        /// Gets specified connection.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        /// <returns>Connection with the specified connection identfier.</returns>
        IQcConnection GetConnection(Guid connectionId);

        /// <summary>
        /// Gets specified connection.
        /// </summary>
        /// <param name="connectionName">Connection name.</param>
        /// <returns>Connection with the specified name.</returns>
        IQcConnection GetConnection(string connectionName);

        /// <summary>
        /// Deletes specified connection.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        void DeleteConnection(Guid connectionId);

        /// <summary>
        /// Deletes specified connection.
        /// </summary>
        /// <param name="connectionName">Connection name.</param>
        void DeleteConnection(string connectionName);

        /// <summary>
        /// Creates new workflow.
        /// </summary>
        /// <returns>Workflow.</returns>
        IQcWorkflow CreateWorkflow();

        /// <summary>
        /// Gets available workflows.
        /// </summary>
        /// <returns>Available workflows.</returns>
        IEnumerable<IQcWorkflow> GetWorkflows();

        /// <summary>
        /// Gets specified workflow.
        /// </summary>
        /// <param name="workflowId">Workflow identifier.</param>
        /// <returns>Workflow with the specified identifier.</returns>
        IQcWorkflow GetWorkflow(Guid workflowId);

        /// <summary>
        /// Gets specified workflow.
        /// </summary>
        /// <param name="workflowName">Workflow name.</param>
        /// <returns>Workflow with the specified name.</returns>
        IQcWorkflow GetWorkflow(string workflowName);

        /// <summary>
        /// Deletes specified workflow.
        /// </summary>
        /// <param name="workflowId">Workflow identifier.</param>
        void DeleteWorkflow(Guid workflowId);

        /// <summary>
        /// Deletes specified workflow.
        /// </summary>
        /// <param name="workflowName">Workflow name.</param>
        void DeleteWorkflow(string workflowName);

        /// <summary>
        /// Gets available mapping pairs.
        /// </summary>
        /// <returns>Available mappings.</returns>
        IEnumerable<IQcMappingPair> GetMappingPairs();

        /// <summary>
        /// Gets available mapping pairs.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        /// <returns>Available mappings.</returns>
        IEnumerable<IQcMappingPair> GetMappingPairs(Guid connectionId);

        /// <summary>
        /// Gets available mapping pairs.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        /// <param name="objectType">Object type.</param>
        /// <returns>Available mappings.</returns>
        IEnumerable<IQcMappingPair> GetMappingPairs(Guid connectionId, String objectType);

        /// <summary>
        /// Gets available mappings.
        /// </summary>
        /// <param name="connectionId1">Connection identifier.</param>
        /// <param name="connectionId2">Connection identifier.</param>
        /// <returns>Available mappings.</returns>
        IEnumerable<IQcMappingPair> GetMappingPairs(Guid connectionId1, Guid connectionId2);

        /// <summary>
        /// Gets specified mapping.
        /// </summary>
        /// <param name="connectionId1">Connection identifier.</param>
        /// <param name="connectionId2">Connection identifier.</param>
        /// <param name="objectType1">Object type.</param>
        /// <param name="objectType2">Object type.</param>
        /// <returns>Specified mapping.</returns>
        IQcMappingPair GetMappingPair(Guid connectionId1, Guid connectionId2, String objectType1, String objectType2);

        /// <summary>
        /// Deletes specified mapping.
        /// </summary>
        /// <param name="connectionId1">Connection identifier.</param>
        /// <param name="connectionId2">Connection identifier.</param>
        /// <param name="objectType1">Object type.</param>
        /// <param name="objectType2">Object type.</param>
        void DeleteMappingPair(Guid connectionId1, Guid connectionId2, String objectType1, String objectType2);

        /// <summary>
        /// Gets the identifier of the QC service.
        /// </summary>
        Guid ServiceId { get; }

        /// <summary>
        /// Gets the version of the QC service.
        /// </summary>
        String ServiceVersion { get; }
      
        /// <summary>
        /// Re-create the current profile for the new service.
        /// </summary>
        /// <param name="sqlConfiguration">SQL server to connect to</param>
        /// <param name="configurationProfileFile">The file path to the configuration profile to be imported.
        /// The operation overwrites whatever config profile the service is currently configured to use.</param>
        /// <param name="filePassword">The password used to encrypt/decrypt the configuration profile file.</param>
        void CreateNewConfiguration(QcSqlConfiguration sqlConfiguration, String configurationProfileFile, String filePassword);
        /// <summary>
        /// Configures current service to obtain the profile from another running service.
        /// </summary>
        /// <param name="configurationProfileFile">Configuration profile file created at another service.</param>
        /// <param name="filePassword">Password to configuration profile file.</param>
        /// <param name="sqlCredentials">The credentials for the running service that is being cloned.</param>
        void ShareExistingConfiguration(String configurationProfileFile, String filePassword, QcSqlCredentials sqlCredentials);
        /// <summary>
        /// Provides the ability to change the profile for an orphaned engine, given a configuration profile. Compare this to CreateNewConfiguration which will wipe any profile the service is already configured to use.
        /// </summary>
        /// <param name="configurationProfileFile">File path and name of Configuration Profile to be imported</param>
        /// <param name="filePassword">File password</param>
        /// <param name="sqlCredentials">Credentials that will be used to connect to the orphaned engines SQL instance and find the configuration profile.</param>
        void UseAbandonedConfiguration(String configurationProfileFile, String filePassword, QcSqlCredentials sqlCredentials);
        /// <summary>
        /// Provides the ability to change the Profile for an Orphaned Engine, given the information required to connect and find the profile. Compare this to CreateNewConfiguration which will wipe any profile the service is already configured to use.
        /// </summary>
        /// <param name="sqlConfiguration">SQL connection information for the engine and database where the profile was created.</param>
        void UseAbandonedConfiguration(QcSqlConfiguration sqlConfiguration);
        /// <summary>
        ///  Export the current configuration profile to specified file.
        /// </summary>
        /// <param name="configurationProfileFile">Path to file to write profile.</param>
        /// <param name="filePassword">Password that will be protecting the exported config file.</param>
        void ExportConfigurationProfile(String configurationProfileFile, String filePassword);

        /// <summary>
        /// Creates new password synchronization rule.
        /// </summary>
        IQcPasswordSynchronizationRule CreatePasswordSyncRule();

        /// <summary>
        /// Gets available password synchronization rules.
        /// </summary>
        IEnumerable<IQcPasswordSynchronizationRule> GetPasswordSyncRules();

        /// <summary>
        /// Gets specified password sync rule.
        /// </summary>
        /// <param name="passwordSyncRuleId">Password synchronization rule identifier.</param>
        IQcPasswordSynchronizationRule GetPasswordSyncRule(Guid passwordSyncRuleId);

        /// <summary>
        /// Deletes specified password sync rule.
        /// </summary>
        /// <param name="passwordSyncRuleId">Password synchronization rule identifier.</param>
        void DeletePasswordSyncRule(Guid passwordSyncRuleId);

        /// <summary>
        /// Enumerates available extensions.
        /// </summary>
        ExtensionInfo[] EnumerateExtensions();
    }
}
