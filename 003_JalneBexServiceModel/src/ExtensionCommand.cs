/*
 * Holds one extension's configuration: its id plus static and dynamic parameter collections keyed
 * by parameter name, compared case-insensitively, so "Port" and "port" name the same entry.
 */
using System;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    public class ExtensionCommand
    {
        public string Id { get; set; }
        public ConfigurationObjectsKeyedCollection<string, ExtensionParameter> Parameters { get; private set; }

        public ConfigurationObjectsKeyedCollection<string, ExtensionParameter> DynamicParameters { get; private set; }

        public ExtensionCommand()
        {
            Parameters = new ConfigurationObjectsKeyedCollection<string, ExtensionParameter>(o => o.Name,
                StringComparer.OrdinalIgnoreCase);
            DynamicParameters = new ConfigurationObjectsKeyedCollection<string, ExtensionParameter>(o => o.Name,
                StringComparer.OrdinalIgnoreCase);
        }
    }
}
