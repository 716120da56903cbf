/*
 * Holds a lazily loaded array of adapters, one per extension returned by
 * QcExtensionsLoader.LoadExtensions(null). The array is built on first access or when
 * ReloadExtensions is called. Lookups filter the adapters by target flags or find one by id. The
 * create methods build a new extension instance of the matching type, so the shared adapters are
 * left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Security.Cryptography;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    public class QcExtensionsManager : IQcExtensionsManager
    {
        public const string PowerShellScriptExtensionId = "PowerShell script";
        private ExtensionAdapter[] extensionAdapters;

        public void ReloadExtensions()
        {
            extensionAdapters = QcExtensionsLoader.LoadExtensions(null).Select(o => new ExtensionAdapter(o)).ToArray();
        }

        public IExtensionAdapter[] ExtensionAdapters
        {
            get
            {
                return CheckExtensionAdapters();
            }
        }

        public IList<IExtensionAdapter> GetExtensionAdapters(ExtensionTargets targets)
        {
            // Matching is by any overlapping flag, e.g. a targets value combining two flags
            // returns extensions that declare either one.
            return ExtensionAdapters.Where(w => (w.ExtensionUsage & targets) != 0).ToList();
        }

        public IList<ExtensionInfo> GetExtensionInfos(ExtensionTargets targets)
        {
            return ExtensionAdapters.Cast<ExtensionAdapter>().Where(w => (w.ExtensionUsage & targets) != 0).Select(w => w.ExtensionInfo).ToList();
        }

        public IExtensionAdapter FindExtensionAdapter(ExtensionCommand extensionCommand)
        {
            // Ids are compared with ordinal, case-sensitive string equality; null is returned when
            // nothing matches.
            return ExtensionAdapters.FirstOrDefault(o => o.Id == extensionCommand.Id);
        }

        public IExtensionAdapter CreateExtensionAdapter(ExtensionCommand extensionCommand)
        {
            return CreateExtensionAdapter(extensionCommand.Id);
        }

        public IExtensionAdapter CreateExtensionAdapter(string id)
        {
            // The extension type needs a public parameterless constructor for
            // Activator.CreateInstance. An unknown id throws ApplicationException.
            ExtensionAdapter oldAdapter = CheckExtensionAdapters().FirstOrDefault(e => e.Id.Equals(id));
            if (oldAdapter != null)
            {
                // Creation invokes a real constructor and allows to create two different instances for the same extension.
                return new ExtensionAdapter((QcExtension)Activator.CreateInstance(oldAdapter.QcExtension.GetType()));
            }
            else
                throw new ApplicationException(String.Format("Can't find extension with Id = {0}", id));
        }

        /// <summary>
        /// Uses the fixed script extension id constant, so the loader must provide an extension
        /// with exactly that id.
        /// </summary>
        public IExtensionAdapter CreatePowerShellScriptExtensionAdapter()
        {
            return CreateExtensionAdapter(PowerShellScriptExtensionId);
        }


        /// <summary>
        /// Returns null only if the loader itself produced nothing assignable.
        /// </summary>
        private ExtensionAdapter[] CheckExtensionAdapters()
        {
            if (extensionAdapters == null)
                ReloadExtensions();

            return extensionAdapters;
        }
    }
}
