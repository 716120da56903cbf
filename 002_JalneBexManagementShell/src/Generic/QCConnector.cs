/*
 * Wraps a QcConnectorInfo so the shell can show a connector's id, name and parameter definitions.
 * It also builds lists of wrappers from a single connector or from a sequence.
 */
using System.Collections.Generic;
using JalneBex.ServiceModel;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    internal class QCConnector : QCBase
    {
        private readonly QcConnectorInfo source;

        internal QCConnector(QcConnectorInfo source) : base(source)
        {
            this.source = source;
        }

        public string Id => source.Id;

        public string Name => source.Name;

        /// <summary>
        /// Rebuilt from the definitions on every read, so each access returns a new array of new
        /// wrappers.
        /// </summary>
        public QCConnectionParameter[] Parameters => QCConnectionParameter
            .GetConnectionParameter(source.ConnectionParameterDefinitions).ToArray();

        internal QcConnectorInfo Source => source;

        /// <summary>
        /// Gives a single connector the same list shape as the sequence overload, so callers can
        /// handle both the same way.
        /// </summary>
        internal static List<QCConnector> GetConnectorList(QcConnectorInfo connector)
        {
            return new List<QCConnector>
            {
                new QCConnector(connector)
            };
        }

        internal static List<QCConnector> GetConnectorList(IEnumerable<QcConnectorInfo> connectors)
        {
            List<QCConnector> result = new List<QCConnector>();
            foreach (QcConnectorInfo connector in connectors)
            {
                result.Add(new QCConnector(connector));
            }
            return result;
        }
    }
}
