/*
 * Contract for the set of extension adapters. It reloads the set, lists adapters or their
 * ExtensionInfo descriptions filtered by ExtensionTargets, and finds or creates an adapter from a
 * saved ExtensionCommand, from an id, or as a PowerShell script adapter.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Defines the interface of an extensions manager
    /// </summary>
    public interface IQcExtensionsManager
    {
        void ReloadExtensions();
        IExtensionAdapter[] ExtensionAdapters { get; }
        IList<IExtensionAdapter> GetExtensionAdapters(ExtensionTargets targets);
        IList<ExtensionInfo> GetExtensionInfos(ExtensionTargets targets);
        IExtensionAdapter FindExtensionAdapter(ExtensionCommand extensionCommand);
        IExtensionAdapter CreateExtensionAdapter(ExtensionCommand extensionCommand);
        IExtensionAdapter CreateExtensionAdapter(string id);
        IExtensionAdapter CreatePowerShellScriptExtensionAdapter();
    }
}
