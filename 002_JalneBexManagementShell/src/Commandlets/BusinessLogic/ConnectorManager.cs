using System;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// Connectors of the service for Get-QCConnector: all of them, the one given by Connector, or
    /// the ones that the connections given by Identity use.
    /// </summary>
    internal class ConnectorManager : BaseManager
    {
        public ConnectorManager(object connection, IParameterCollection parameteCollection) : base(connection, parameteCollection)
        {
        }

        /// <summary>
        /// The connector id that a cmdlet argument names: the id itself or a connector.
        /// </summary>
        internal static string GetConnectorId(object connector)
        {
            connector = ConnectionManager.AsItems(connector).SingleOrDefault();
            return connector is QCConnector ? (connector as QCConnector).Id : connector?.ToString();
        }

        public List<QCConnector> GetConnector()
        {
            List<QCConnector> result = QCConnector.GetConnectorList(Service.GetConnectors());
            ParameterValue connector = Parametes.Get(ParameterId.Connector);
            if (!connector.IsEmpty)
            {
                string connectorId = GetConnectorId(connector.Value);
                result = result.Where(c => string.Equals(c.Id, connectorId, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            ParameterValue identity = Parametes.Get(ParameterId.Connections);
            if (!identity.IsEmpty)
            {
                var connectorIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (object item in ConnectionManager.AsItems(identity.Value))
                {
                    QCConnection connection = item as QCConnection ?? ConnectionManager.Find(item, Service);
                    if (connection != null)
                    {
                        connectorIds.Add(connection.Connector);
                    }
                }
                result = result.Where(c => connectorIds.Contains(c.Id)).ToList();
            }
            return result;
        }
    }
}
