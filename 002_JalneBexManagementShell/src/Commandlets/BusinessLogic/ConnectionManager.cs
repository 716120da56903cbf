using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// Connections of the service for the connection cmdlets. As with workflows, a lookup that the
    /// service answers with ArgumentException finds nothing, while any other error propagates.
    /// </summary>
    internal class ConnectionManager : BaseManager
    {
        public ConnectionManager(object connection, IParameterCollection parameteCollection) : base(connection, parameteCollection)
        {
        }

        public static QCConnection GetConnection(string name, QcService service)
        {
            if (name == null)
            {
                return null;
            }
            try
            {
                return new QCConnection(service.GetConnection(name));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static QCConnection GetConnection(Guid guid, QcService service)
        {
            try
            {
                return new QCConnection(service.GetConnection(guid));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The connections named by Identity (names, Guids or connections; all of them when it is
        /// not given), of the connector given by Connector when there is one.
        /// </summary>
        public List<QCConnection> GetConnection()
        {
            List<QCConnection> result = null;
            ParameterValue identity = Parametes.Get(ParameterId.Connections);
            if (identity.IsEmpty)
            {
                result = QCConnection.GetConnectionList(Service.GetConnections());
            }
            else
            {
                foreach (object item in AsItems(identity.Value))
                {
                    AddToList(ref result, Find(item, Service), (x, y) => x.Id == y.Id);
                }
            }
            ParameterValue connector = Parametes.Get(ParameterId.ConnectorSingle);
            if (result != null && !connector.IsEmpty)
            {
                string connectorId = ConnectorManager.GetConnectorId(connector.Value);
                result = result.Where(c => string.Equals(c.Connector, connectorId, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            return result;
        }

        /// <summary>
        /// Creates a connection of the connector with the given name, settings, unique attributes
        /// and scope, saves it and reads it back from the service.
        /// </summary>
        public QCConnection NewConnection()
        {
            string connectorId = ConnectorManager.GetConnectorId(Parametes.Get(ParameterId.ConnectorSingle).Value);
            var connection = new QCConnection(Service.CreateConnection(Service.GetConnector(connectorId)));
            connection.SetName(Parametes.Get<string>(ParameterId.Name));
            Apply(connection);
            connection.Save();
            return GetConnection(connection.Id, Service);
        }

        /// <summary>
        /// Changes the given connection with what was given of name, settings, unique attributes
        /// and scope, saves it and reads it back from the service.
        /// </summary>
        public QCConnection SetConnection()
        {
            var connection = GetConnection(Parametes.Get<QCConnection>(ParameterId.ConnectionReference).Id, Service);
            if (connection == null)
            {
                throw new Exception("Connection with the specified identity not found. Specify an existing connection.");
            }
            if (!Parametes.Get(ParameterId.Name).IsEmpty)
            {
                connection.SetName(Parametes.Get<string>(ParameterId.Name));
            }
            Apply(connection);
            connection.Save();
            return GetConnection(connection.Id, Service);
        }

        public void RemoveConnection()
        {
            Service.DeleteConnection(Parametes.Get<QCConnection>(ParameterId.ConnectionReference).Id);
        }

        private void Apply(QCConnection connection)
        {
            if (!Parametes.Get(ParameterId.Settings).IsEmpty)
            {
                connection.SetSettings(Parametes.Get<Hashtable>(ParameterId.Settings));
            }
            if (!Parametes.Get(ParameterId.UniqueAttributes).IsEmpty)
            {
                connection.SetUniqueIdAttributes(Parametes.Get<string[]>(ParameterId.UniqueAttributes));
            }
            if (!Parametes.Get(ParameterId.Scope).IsEmpty)
            {
                connection.SetScope(Parametes.Get<Hashtable>(ParameterId.Scope));
            }
        }

        /// <summary>
        /// The connection that a cmdlet argument names: a connection (read again), a Guid, or a
        /// name or Guid as text; null when the service has none.
        /// </summary>
        internal static QCConnection Find(object item, QcService service)
        {
            if (item is QCConnection)
            {
                return GetConnection((item as QCConnection).Id, service);
            }
            if (item is Guid)
            {
                return GetConnection((Guid)item, service);
            }
            Guid guid;
            return Guid.TryParse(item.ToString(), out guid) ? GetConnection(guid, service) : GetConnection(item.ToString(), service);
        }

        /// <summary>
        /// A single value or the items of a list, with the shell's wrappers taken off.
        /// </summary>
        internal static IEnumerable<object> AsItems(object value)
        {
            value = Unwrap(value);
            if (value is IEnumerable && !(value is string))
            {
                return (value as IEnumerable).Cast<object>().Select(Unwrap).Where(x => x != null);
            }
            return value == null ? Enumerable.Empty<object>() : new[] { value };
        }

        private static object Unwrap(object value)
        {
            return value is System.Management.Automation.PSObject ? (value as System.Management.Automation.PSObject).BaseObject : value;
        }
    }
}
