#pragma warning disable 1591

namespace JalneBex.ServiceModel.Internal {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QcConnectorsEnumeratorServiceClient : System.ServiceModel.ClientBase<IQcConnectorsEnumeratorService>, IQcConnectorsEnumeratorService {
        /// <summary>
        /// One static logger is shared by all instances of this client; it is used only by the
        /// error paths of EnumerateConnectors.
        /// </summary>
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <remarks/>
        public QcConnectorsEnumeratorServiceClient() {
        }

#if NETFRAMEWORK
        /// <remarks/>
        public QcConnectorsEnumeratorServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        /// <remarks/>
        public QcConnectorsEnumeratorServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <remarks/>
        public QcConnectorsEnumeratorServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif

        /// <remarks/>
        public QcConnectorsEnumeratorServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <remarks/>
        public System.Collections.Generic.List<QcConnectorInfo> EnumerateConnectors() {
            // Only this client maps transport failures to user-facing messages; every other proxy
            // here lets WCF exceptions reach the caller unchanged.
            try
            {
                // Calls through the channel go to the endpoint chosen in the constructor; a
                // faulted channel is not reopened here, so a new client is needed after a
                // communication failure.
                return base.Channel.EnumerateConnectors();
            }
            catch (System.ServiceModel.Security.MessageSecurityException ex)
            {
                // The full MessageSecurityException is logged here because the exception thrown
                // next carries only a message and no inner exception, so the log is the only place
                // its details survive.
                log.ErrorException("The specified user account does not have sufficient permissions to access the remote connector", ex);
                // Callers receive a plain System.Exception, so code that catches
                // MessageSecurityException around this call will not see it; the embedded newline
                // is meant for display in a message box or dialog.
                throw new System.Exception("The specified user account does not have sufficient permissions to access the remote connector.\nSpecify a different user account and try again.");
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                // The original EndpointNotFoundException is logged before being replaced, because
                // the replacement does not wrap it.
                log.ErrorException("The computer that hosts the remote connector is inaccessible.", ex);
                // Both causes are listed because the client cannot tell an unreachable host apart
                // from a host whose service is not running; either case surfaces as the same
                // endpoint failure.
                throw new System.Exception("Possible reasons:\n- The computer that hosts the remote connector is inaccessible.\n- The Connector Access Service is not started on the computer that hosts the remote connector.");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QcRollbackClient : System.ServiceModel.ClientBase<IQcRollback>, IQcRollback {
        
        /// <remarks/>
        public QcRollbackClient() {
        }
        
#if NETFRAMEWORK
        /// <remarks/>
        public QcRollbackClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public QcRollbackClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public QcRollbackClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif
        
        /// <remarks/>
        public QcRollbackClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public void Rollback(SyncHistoryOperation operation) {
            // The history operation to undo is passed to the service as given; this client does
            // not check it first.
            base.Channel.Rollback(operation);
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QcServiceHostConfigurationClient : System.ServiceModel.ClientBase<IQcServiceHostConfiguration>, IQcServiceHostConfiguration {
        
        /// <remarks/>
        public QcServiceHostConfigurationClient() {
        }
        
#if NETFRAMEWORK
        /// <remarks/>
        public QcServiceHostConfigurationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public QcServiceHostConfigurationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public QcServiceHostConfigurationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif
        
        /// <remarks/>
        public QcServiceHostConfigurationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.Nullable<int> GetNetTcpBindingPort() {
            // A null result is a valid answer from the service, so callers must handle it rather
            // than assume a port is always set.
            return base.Channel.GetNetTcpBindingPort();
        }
        
        /// <remarks/>
        public JalneBex.ServiceModel.Internal.ServiceHostOpeningStatus ChangeNetTcpBindingPort(System.Nullable<int> port) {
            // A null port is forwarded to the service unchanged; the returned status reports how
            // the service host opened with the new setting.
            return base.Channel.ChangeNetTcpBindingPort(port);
        }
        
        /// <remarks/>
        public JalneBex.ServiceModel.Internal.ServiceHostOpeningStatus GetServiceHostStatus() {
            return base.Channel.GetServiceHostStatus();
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QcServiceConfigurationClient : System.ServiceModel.ClientBase<IQcServiceConfiguration>, IQcServiceConfiguration {
        
        /// <remarks/>
        public QcServiceConfigurationClient() {
        }
        
#if NETFRAMEWORK
        /// <remarks/>
        public QcServiceConfigurationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public QcServiceConfigurationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public QcServiceConfigurationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif
        
        /// <remarks/>
        public QcServiceConfigurationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public void CreateDbs(DbConfig configurationDbConfig, DbConfig executionDbConfig) {
            base.Channel.CreateDbs(configurationDbConfig, executionDbConfig);
        }
        
        /// <remarks/>
        public void CreateDbsWithSharedKey(DbConfig configurationDbConfig, DbConfig executionDbConfig, string sharedKey) {
            // The shared key is sent to the service in the request message, so its protection
            // depends on the binding configured for this client.
            base.Channel.CreateDbsWithSharedKey(configurationDbConfig, executionDbConfig, sharedKey);
        }
        
        /// <remarks/>
        public void ShareExistingDbs(DbConfig configurationDbConfig, DbConfig executionDbConfig, string sharedKey) {
            // Takes the same arguments as CreateDbsWithSharedKey but attaches to databases that
            // already exist instead of creating new ones.
            base.Channel.ShareExistingDbs(configurationDbConfig, executionDbConfig, sharedKey);
        }
        
        /// <remarks/>
        public void TakeExistingDbs(DbConfig configurationDbConfig, DbConfig executionDbConfig, string sharedKey, bool overrideSharedKey) {
            // The overrideSharedKey flag is forwarded to the service as is; how an existing key is
            // treated is decided on the service side.
            base.Channel.TakeExistingDbs(configurationDbConfig, executionDbConfig, sharedKey, overrideSharedKey);
        }
        
        /// <remarks/>
        public DbConfig GetCurrentConfigurationDb() {
            return base.Channel.GetCurrentConfigurationDb();
        }
        
        /// <remarks/>
        public DbConfig GetCurrentExecutionDb() {
            return base.Channel.GetCurrentExecutionDb();
        }
        
        /// <remarks/>
        public string GetCurrentSharedKey() {
            // The current key is returned to the caller as a plain string.
            return base.Channel.GetCurrentSharedKey();
        }
        
        /// <remarks/>
        public ServiceInstanceInfo GetServiceInstanceInfo() {
            return base.Channel.GetServiceInstanceInfo();
        }
        
        /// <remarks/>
        public ServiceLoggingConfigurationInfo GetServiceConfigurationInfo() {
            return base.Channel.GetServiceConfigurationInfo();
        }
        
        /// <remarks/>
        public void SaveServiceConfigurationInfo(ServiceLoggingConfigurationInfo config) {
            base.Channel.SaveServiceConfigurationInfo(config);
        }
        
        /// <remarks/>
        public ServiceInstanceInfo[] EnumerateServiceInstances() {
            // Returns every service instance the service reports, not only the one this client is
            // connected to.
            return base.Channel.EnumerateServiceInstances();
        }
    }
}

namespace JalneBex.ServiceModel {
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PasswordManagerClient : System.ServiceModel.ClientBase<IPasswordManager>, IPasswordManager {
        
        /// <remarks/>
        public PasswordManagerClient() {
        }
        
#if NETFRAMEWORK
        /// <remarks/>
        public PasswordManagerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public PasswordManagerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PasswordManagerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif
        
        /// <remarks/>
        public PasswordManagerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.Collections.Generic.IEnumerable<JalneBex.ServiceModel.ConnectionEntry> GetAllAvailableConnections() {
            // The result is materialized by serialization before it is returned, so the sequence
            // can be enumerated more than once.
            return base.Channel.GetAllAvailableConnections();
        }
        
        /// <remarks/>
        public System.Collections.Generic.IEnumerable<JalneBex.ServiceModel.ConnectionEntry> GetAvailableConnectionsForUser(System.Guid userObjectGuid) {
            return base.Channel.GetAvailableConnectionsForUser(userObjectGuid);
        }
        
        /// <remarks/>
        public bool ResetPassword(System.Guid userObjectGuid, string newPassword, System.Collections.Generic.IEnumerable<JalneBex.ServiceModel.ConnectionEntry> connections, out System.Collections.Generic.IDictionary<string, string> errors) {
            // Failures are reported per connection through the errors dictionary rather than as
            // exceptions, so a false return can still mean that some connections were updated.
            return base.Channel.ResetPassword(userObjectGuid, newPassword, connections, out errors);
        }
        
        /// <remarks/>
        public bool ChangePassword(System.Guid userObjectGuid, string oldPassword, string newPassword, System.Collections.Generic.IEnumerable<JalneBex.ServiceModel.ConnectionEntry> connections, out System.Collections.Generic.IDictionary<string, string> errors) {
            // As with ResetPassword, the bool result and the errors dictionary together describe
            // the outcome; the old password is sent to the service alongside the new one.
            return base.Channel.ChangePassword(userObjectGuid, oldPassword, newPassword, connections, out errors);
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QcPasswordServiceClient : System.ServiceModel.ClientBase<IQcPasswordService>, IQcPasswordService {
        
        /// <remarks/>
        public QcPasswordServiceClient() {
        }
        
#if NETFRAMEWORK
        /// <remarks/>
        public QcPasswordServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public QcPasswordServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public QcPasswordServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif
        
        /// <remarks/>
        public QcPasswordServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public void SyncPassword(System.DateTime utcTime, string id, string objectType, string password, System.Collections.Generic.IList<System.Guid> connectionIds) {
            // The time is passed as UTC, and the password is sent in the message body, so the
            // binding decides how it is protected while in transit.
            base.Channel.SyncPassword(utcTime, id, objectType, password, connectionIds);
        }
        
        /// <remarks/>
        public void SyncPasswords(System.Collections.Generic.IList<JalneBex.ServiceModel.ChangePasswordEntry> entries, System.Collections.Generic.IList<System.Guid> connectionIds) {
            // The same connection list applies to every entry in the batch.
            base.Channel.SyncPasswords(entries, connectionIds);
        }
    }
}

namespace JalneBex.ServiceModel.Internal {
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class QcServiceClient : System.ServiceModel.ClientBase<IQcService>, IQcService {
        
        /// <remarks/>
        public QcServiceClient() {
        }
        
#if NETFRAMEWORK
        /// <remarks/>
        public QcServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public QcServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public QcServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif
        
        /// <remarks/>
        public QcServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<QcConnectorInfo> EnumerateConnectors() {
            // This call has none of the error translation that QcConnectorsEnumeratorServiceClient
            // adds around the same operation.
            return base.Channel.EnumerateConnectors();
        }
        
        /// <remarks/>
        public Connection[] EnumerateConnections() {
            return base.Channel.EnumerateConnections();
        }
        
        /// <remarks/>
        public Connection GetConnectionById(System.Guid id) {
            return base.Channel.GetConnectionById(id);
        }
        
        /// <remarks/>
        public Connection[] GetConnectionsByNameFilter(string nameFilter) {
            // The filter text is passed to the service unchanged, and the service decides how it
            // is matched.
            return base.Channel.GetConnectionsByNameFilter(nameFilter);
        }
        
        /// <remarks/>
        public void SaveConnection(Connection connection) {
            base.Channel.SaveConnection(connection);
        }
        
        /// <remarks/>
        public void DeleteConnection(System.Guid id) {
            base.Channel.DeleteConnection(id);
        }
        
        /// <remarks/>
        public Workflow[] EnumerateWorkflows() {
            return base.Channel.EnumerateWorkflows();
        }
        
        /// <remarks/>
        public Workflow GetWorkflowById(System.Guid id) {
            return base.Channel.GetWorkflowById(id);
        }
        
        /// <remarks/>
        public Workflow[] GetWorkflowsByNameFilter(string nameFilter) {
            // The filter text is passed to the service unchanged, and the service decides how it
            // is matched.
            return base.Channel.GetWorkflowsByNameFilter(nameFilter);
        }
        
        /// <remarks/>
        public void SaveWorkflow(Workflow workflow) {
            base.Channel.SaveWorkflow(workflow);
        }
        
        /// <remarks/>
        public void DeleteWorkflow(System.Guid id) {
            base.Channel.DeleteWorkflow(id);
        }
        
        /// <remarks/>
        public WorkflowScheduleConfiguration GetWorkflowSchedule(System.Guid workflowId) {
            return base.Channel.GetWorkflowSchedule(workflowId);
        }
        
        /// <remarks/>
        public void SaveWorkflowSchedule(WorkflowScheduleConfiguration scheduleConfig) {
            base.Channel.SaveWorkflowSchedule(scheduleConfig);
        }
        
        /// <remarks/>
        public WorkflowScheduleConfiguration[] GetAllWorkflowSchedules() {
            return base.Channel.GetAllWorkflowSchedules();
        }
        
        /// <remarks/>
        public EmailConfig[] EnumerateMailConfigs() {
            return base.Channel.EnumerateMailConfigs();
        }
        
        /// <remarks/>
        public void SaveMailConfig(EmailConfig config) {
            base.Channel.SaveMailConfig(config);
        }
        
        /// <remarks/>
        public void DeleteMailConfig(System.Guid id) {
            base.Channel.DeleteMailConfig(id);
        }
        
        /// <remarks/>
        public LinkedConnectionsPair[] EnumerateLinkedConnectionsPairs() {
            return base.Channel.EnumerateLinkedConnectionsPairs();
        }
        
        /// <remarks/>
        public LinkedConnectionsPair GetLinkedConnectionsPairById(System.Guid id) {
            return base.Channel.GetLinkedConnectionsPairById(id);
        }
        
        /// <remarks/>
        public void SaveLinkedConnectionsPair(LinkedConnectionsPair mappingConfig) {
            base.Channel.SaveLinkedConnectionsPair(mappingConfig);
        }
        
        /// <remarks/>
        public void DeleteLinkedConnectionsPair(System.Guid id) {
            base.Channel.DeleteLinkedConnectionsPair(id);
        }
        
        /// <remarks/>
        public MappingScheduleConfiguration GetMappingSchedule(System.Guid connectionsPairId, System.Guid typesPairId) {
            // A mapping schedule is identified by the pair of connectionsPairId and typesPairId,
            // not by a single id.
            return base.Channel.GetMappingSchedule(connectionsPairId, typesPairId);
        }
        
        /// <remarks/>
        public void SaveMappingSchedule(MappingScheduleConfiguration scheduleConfig) {
            base.Channel.SaveMappingSchedule(scheduleConfig);
        }
        
        /// <remarks/>
        public MappingScheduleConfiguration[] GetAllMappingSchedules() {
            return base.Channel.GetAllMappingSchedules();
        }
        
        /// <remarks/>
        public long StartWorkflowRun(System.Guid workflowId, System.Collections.Generic.IList<System.Guid> stepsFilter, bool commitChanges) {
            // The returned long identifies the run and is the value that StopWorkflowRun and
            // CommitWorkflowRun expect; the stepsFilter list and the commitChanges flag are passed
            // to the service unchanged.
            return base.Channel.StartWorkflowRun(workflowId, stepsFilter, commitChanges);
        }
        
        /// <remarks/>
        public long StartWorkflowQuickRun(System.Guid workflowId, System.Collections.Generic.IList<System.Guid> stepsFilter, bool commitChanges) {
            // Returns a run id in the same way as StartWorkflowRun; any difference between a quick
            // run and a full run is decided by the service.
            return base.Channel.StartWorkflowQuickRun(workflowId, stepsFilter, commitChanges);
        }
        
        /// <remarks/>
        public void StopWorkflowRun(long runId) {
            base.Channel.StopWorkflowRun(runId);
        }
        
        /// <remarks/>
        public void CommitWorkflowRun(long runId) {
            // Commits the run identified by the id that StartWorkflowRun or StartWorkflowQuickRun
            // returned.
            base.Channel.CommitWorkflowRun(runId);
        }
        
        /// <remarks/>
        public JalneBex.UnifiedConnectorModel.SystemEntry RunWorkflowStepWithObject(System.Guid workflowId, System.Guid workflowStepId, JalneBex.UnifiedConnectorModel.SystemEntry sourceObject) {
            // Runs a single workflow step against the supplied object and returns the entry that
            // the service produces from it.
            return base.Channel.RunWorkflowStepWithObject(workflowId, workflowStepId, sourceObject);
        }
        
        /// <remarks/>
        public long StartMappingRun(System.Guid connectionsPairId, System.Guid typesPairId, bool commitChanges) {
            // The pair of ids selects the mapping, and the returned run id is what StopMappingRun,
            // CommitMappingRun and the manual mapping operations take.
            return base.Channel.StartMappingRun(connectionsPairId, typesPairId, commitChanges);
        }
        
        /// <remarks/>
        public long StartQuickMappingRun(System.Guid connectionsPairId, System.Guid typesPairId, bool commitChanges) {
            return base.Channel.StartQuickMappingRun(connectionsPairId, typesPairId, commitChanges);
        }
        
        /// <remarks/>
        public long StartUnmappingRun(System.Guid connectionsPairId, System.Guid typesPairId) {
            // Unlike the other mapping runs, this call has no commitChanges argument.
            return base.Channel.StartUnmappingRun(connectionsPairId, typesPairId);
        }
        
        /// <remarks/>
        public void StopMappingRun(long runId) {
            base.Channel.StopMappingRun(runId);
        }
        
        /// <remarks/>
        public void CommitMappingRun(long runId) {
            // Commits the run identified by the id that a mapping start call returned.
            base.Channel.CommitMappingRun(runId);
        }
        
        /// <remarks/>
        public void SaveManualMappingOperation(long mappingRunId, IMappingOperation operation) {
            // The operation is tied to an existing mapping run through mappingRunId; the id must
            // come from one of the Start*MappingRun calls.
            base.Channel.SaveManualMappingOperation(mappingRunId, operation);
        }
        
        /// <remarks/>
        public void UndoMappingOperation(long mappingRunId, IMappingOperation operation) {
            // Takes the same run id and operation shape as SaveManualMappingOperation.
            base.Channel.UndoMappingOperation(mappingRunId, operation);
        }
        
        /// <remarks/>
        public JalneBex.UnifiedConnectorModel.SystemEntry GetMappedObject(System.Guid connectionsPairId, System.Guid typesPairId, JalneBex.UnifiedConnectorModel.SystemEntry sourceObject, System.Guid sourceConnectionId) {
            // The sourceConnectionId tells the service which side of the connection pair the
            // sourceObject comes from.
            return base.Channel.GetMappedObject(connectionsPairId, typesPairId, sourceObject, sourceConnectionId);
        }
        
        /// <remarks/>
        public ClearSyncHistoryConfiguration GetScheduleClearSyncHistoryConfig() {
            return base.Channel.GetScheduleClearSyncHistoryConfig();
        }
        
        /// <remarks/>
        public void SaveScheduleClearSyncHistoryConfig(ClearSyncHistoryConfiguration configuration) {
            base.Channel.SaveScheduleClearSyncHistoryConfig(configuration);
        }
        
        /// <remarks/>
        public System.Collections.Generic.IEnumerable<ConnectionLicenseInformation> GetLicenseInformation() {
            return base.Channel.GetLicenseInformation();
        }
        
        /// <remarks/>
        public System.Collections.Generic.Dictionary<System.Guid, PasswordSynchronizationRule> GetPasswordSynchronizationRules() {
            // The dictionary is keyed by Guid, the same type of id that
            // DeletePasswordSynchronizationRule takes.
            return base.Channel.GetPasswordSynchronizationRules();
        }
        
        /// <remarks/>
        public void SavePasswordSynchronizationRule(PasswordSynchronizationRule rule) {
            base.Channel.SavePasswordSynchronizationRule(rule);
        }
        
        /// <remarks/>
        public void DeletePasswordSynchronizationRule(System.Guid ruleId) {
            base.Channel.DeletePasswordSynchronizationRule(ruleId);
        }
        
        /// <remarks/>
        public JalneBex.ServiceModel.ExtensionInfo[] EnumerateExtensions() {
            return base.Channel.EnumerateExtensions();
        }
        
        /// <remarks/>
        public string CheckRemoteConnectorSettings(Connection connection) {
            // The service returns its result as a string; the client does not interpret it.
            return base.Channel.CheckRemoteConnectorSettings(connection);
        }
    }
}

#pragma warning restore 1591
