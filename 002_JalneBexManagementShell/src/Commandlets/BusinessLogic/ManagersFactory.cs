/*
 * Opens a connection to the service, optionally under an Impersonator built from the supplied
 * user, domain and password, and creates the manager objects that work over that connection.
 * CreateServiceConnection picks one of four paths, depending on whether User and Port are set.
 * Each path constructs the service, reads ServiceId, and wraps the result in a ConnectionEntry.
 * Each manager factory passes the same untyped connection and parameter collection to a new
 * manager's constructor. The class holds no state, so the methods can be called in any order.
 */
using JalneBex.ManagementShell.QCServiceClient;

using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    static class ManagersFactory
    {
        /// <summary>
        /// Branches first on User, then on Port. For example, User null and Port 8080 gives
        /// QcService(ServerName, 8080) wrapped in a ConnectionEntry with no impersonator. A
        /// non-null User creates the Impersonator before the service, so the service is built and
        /// ServiceId read while the impersonator exists.
        /// </summary>
        public static ConnectionEntry CreateServiceConnection(Interfaces.IConnectionParameters parameters)
        {
            ServiceModel.QcService service = null;
            Impersonator impersonator = null;
            if (parameters.User != null)
            {
                if (parameters.Port != null)
                {
                    impersonator = new Impersonator(
                    parameters.User,
                    parameters.Domain,
                    ConnectionParameters.ToPlainString(parameters.Password));
                    try
                    {
                        service = new ServiceModel.QcService(parameters.ServerName, (int)parameters.Port);
                        // Reading ServiceId here means any exception it throws comes out of this
                        // method, before a ConnectionEntry is returned, once the impersonation ends.
                        var id = service.ServiceId;
                    }
                    catch
                    {
                        // On any failure building the service or reading ServiceId, the
                        // impersonator is disposed before the exception is rethrown, because no
                        // ConnectionEntry exists yet to hold it.
                        impersonator.Dispose();
                        throw;
                    }
                    // On success the impersonator is handed to the ConnectionEntry together with
                    // the service, so the entry now holds both.
                    return new ConnectionEntry(service, impersonator);
                }
                else
                {
                    impersonator = new Impersonator(
                    parameters.User,
                    parameters.Domain,
                    ConnectionParameters.ToPlainString(parameters.Password));
                    try
                    {
                        // Same as the port branch above, but uses the constructor without a port.
                        service = new ServiceModel.QcService(parameters.ServerName);
                        var id = service.ServiceId;
                    }
                    catch
                    {
                        impersonator.Dispose();
                        throw;
                    }
                    return new ConnectionEntry(service, impersonator);
                }
            }
            else
            {
                if (parameters.Port != null)
                {
                    // There is no impersonator on this path, so an exception from construction or
                    // ServiceId propagates with nothing to release.
                    service = new ServiceModel.QcService(parameters.ServerName, (int)parameters.Port);
                    var id = service.ServiceId;
                    return new ConnectionEntry(service);
                }
                else
                {
                    service = new ServiceModel.QcService(parameters.ServerName);
                    var id = service.ServiceId;
                    return new ConnectionEntry(service);
                }
            }
        }

        /// <summary>
        /// The connection is typed as object here, so whatever the caller passes is forwarded
        /// unchecked to the manager's constructor.
        /// </summary>
        public static WorkflowManager CreateWorkflowManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new WorkflowManager(connection, parameteCollection);
        }

        public static ConnectionManager CreateConnectionManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new ConnectionManager(connection, parameteCollection); 
        }

        public static ConnectorManager CreateConnectorManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new ConnectorManager(connection, parameteCollection);
        }
        public static SyncStepManager CreateSyncStepManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new SyncStepManager(connection, parameteCollection);
        }

        public static NameGenerationRuleManager CreateNameGenerationRuleManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new NameGenerationRuleManager(connection, parameteCollection);
        }

        /// <summary>
        /// Delegates entirely to SyncStepManager, so callers can test a list without creating a
        /// manager.
        /// </summary>
        public static bool IsSyncStepList(object list)
        {
            return SyncStepManager.IsSyncStepList(list);
        }

        public static RuleEntryManager CreateRuleEntryManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new RuleEntryManager(connection, parameteCollection);
        }

        public static ObjectManager CreateObjectManager(
           object connection,
           Interfaces.IParameterCollection parameteCollection)
        {
            return new ObjectManager(connection, parameteCollection);
        }

        /// <summary>
        /// Like the other factories, this returns a new instance on every call and does no caching.
        /// </summary>
        public static SyncHistroryManager CreateSyncHistroryManager(
            object connection,
            Interfaces.IParameterCollection parameteCollection)
        {
            return new SyncHistroryManager(connection, parameteCollection);
        }
    }
}
