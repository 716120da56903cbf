/*
 * Contract for one loaded extension. It exposes identity and usage targets, display text and UI
 * pages, the source and target attribute names the extension reads, and hooks named after
 * PowerShell cmdlet processing. Its configuration goes in and out as an ExtensionCommand, or is
 * set from a pipeline input object.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Defines the interface of an extension adapter
    /// </summary>
    public interface IExtensionAdapter
    {
        #region Properties
        string Id { get; }
        string Name { get; }
        string Description { get; }
        ExtensionTargets ExtensionUsage { get; }
        IQcExtensionServices ExtensionServices { get; set; }

        #endregion

        string GetDisplayView();
        QcAttributeNameCollection GetUsedSourceAttributes();
        QcAttributeNameCollection GetUsedTargetAttributes();
        IList<QcExtensionPage> GetUIPages();

        #region PowerShell Methods
        void BeginProcessing();
        void EndProcessing();
        void ProcessRecord();

        void SetConfiguration(ExtensionCommand extensionCommand);
        void SetPipelineConfiguration(object inputObject);

        ExtensionCommand GetConfiguration();
        #endregion //PowerShell Methods
    }
}
