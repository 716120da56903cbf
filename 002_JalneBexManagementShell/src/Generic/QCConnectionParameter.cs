/*
 * Read-only view of one parameter that a connector accepts: its name, description, default value,
 * and its encrypted and required flags.
 */
using JalneBex.ServiceModel;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    internal class QCConnectionParameter : QCBase
    {
        private readonly ConnectionParameterDefinition source;

        internal QCConnectionParameter(ConnectionParameterDefinition source) : base(source)
        {
            this.source = source;
        }

        public string Name => source.Name;

        public string Description => source.Description;

        public string DefaultValue => source.DefaultValue;

        public bool IsEncrypted => source.IsEncrypted;

        public bool Required => source.Required;

        /// <summary>
        /// Wraps each definition in the order the sequence yields them. A null sequence throws as
        /// soon as the loop starts.
        /// </summary>
        internal static List<QCConnectionParameter> GetConnectionParameter(
            IEnumerable<ConnectionParameterDefinition> parameterDefinition)
        {
            List<QCConnectionParameter> result = new List<QCConnectionParameter>();
            foreach (ConnectionParameterDefinition definition in parameterDefinition)
            {
                result.Add(new QCConnectionParameter(definition));
            }
            return result;
        }
    }
}
