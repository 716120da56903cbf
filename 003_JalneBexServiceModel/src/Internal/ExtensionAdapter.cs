/*
 * Wraps one QcExtension instance behind IExtensionAdapter. The constructor builds an
 * ExtensionConfigurator for that instance and keeps the ExtensionInfo it read from the class
 * attribute. Id, Name, Description and ExtensionUsage therefore come from that snapshot rather
 * than from the extension. Configuration and processing calls pass straight through to the
 * configurator or the extension. The display view and the used source and target attribute names
 * are read by reflection from properties tagged with the marker attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalneBex.UnifiedConnectorModel;
using System.Runtime.CompilerServices;

namespace JalneBex.ServiceModel.Internal
{
    internal class ExtensionAdapter : IExtensionAdapter
    {
        QcExtension extension;
        ExtensionInfo extensionInfo;
        ExtensionConfigurator extensionConfigurator;

        public ExtensionAdapter(QcExtension extension)
        {
            this.extension = extension;
            extensionConfigurator = new ExtensionConfigurator(this.extension);
            // The configurator already read the class attribute in its own constructor; this only
            // fetches that cached result.
            extensionInfo = extensionConfigurator.GetExtensionInfo();
        }

        public QcExtension QcExtension
        {
            get
            {
                return extension;
            }
        }

        public ExtensionInfo ExtensionInfo
        {
            get
            {
                return extensionInfo;
            }
        }

        public ExtensionConfigurator ExtensionConfigurator
        {
            get
            {
                return extensionConfigurator;
            }
        }

        public IList<QcExtensionPage> GetUIPages()
        {
            return extension.GetUIPages();
        }

        public IQcExtensionServices ExtensionServices
        {
            get {
                return extension.ExtensionServices;
            }
            set
            {
                extension.ExtensionServices = value;
            }
        }

        public string GetDisplayView()
        {
            string result = null;
            // The lookup ignores inherited attribute declarations and takes one matching public
            // property. The result is null when no property is tagged or its value is null.
            PropertyInfo usedAttrsProperty = extension.GetType().GetProperties().Where(o => o.GetCustomAttributes(typeof(QcExtensionDisplayViewAttribute), false).Length > 0).
                    FirstOrDefault();
            if (usedAttrsProperty != null)
            {
                object propVal = usedAttrsProperty.GetValue(extension, null);
                if (propVal != null)
                    result = propVal.ToString();
            }

            return result;
        }

        public QcAttributeNameCollection GetUsedSourceAttributes()
        {
            QcAttributeNameCollection result = null;
            PropertyInfo usedAttrsProperty = extension.GetType().GetProperties().Where(o => o.GetCustomAttributes(typeof(QcExtensionUsedSourceAttributesAttribute), false).Length > 0).
                    FirstOrDefault();
            if (usedAttrsProperty != null)
            {
                object propVal = usedAttrsProperty.GetValue(extension, null);
                if (propVal != null)
                {
                    // A collection value is returned as the same instance, so changes to the
                    // result are visible through the extension's property. A string becomes a
                    // one-item collection. For an array, only its string elements are kept, e.g.
                    // object[] { "a", 5, "b" } gives "a", "b".
                    if (propVal is QcAttributeNameCollection)
                        result = (QcAttributeNameCollection) propVal;
                    else if (propVal is string)
                    {
                        result = new QcAttributeNameCollection() { (string) propVal };
                    }
                    else if (propVal is Array)
                    {
                        result = new QcAttributeNameCollection();
                        result.AddRange(((Array) propVal).OfType<string>());
                    }
                }
            }

            return result;
        }

        public QcAttributeNameCollection GetUsedTargetAttributes()
        {
            PropertyInfo usedAttrsProperty = extension.GetType().GetProperties().Where(o => o.GetCustomAttributes(typeof(QcExtensionUsedTargetAttributesAttribute), false).Length > 0).
                    FirstOrDefault();
            // Target attributes use the shared conversion in GetUsedAttributes, while source
            // attributes repeat it inline.
            return GetUsedAttributes(usedAttrsProperty);
        }

        /// <summary>
        /// A null property value matches none of the type checks and gives null, as does any type
        /// other than a collection, string or array.
        /// </summary>
        private QcAttributeNameCollection GetUsedAttributes(PropertyInfo usedAttrsProperty)
        {
            QcAttributeNameCollection result = null;
            if (usedAttrsProperty != null)
            {
                object propVal = usedAttrsProperty.GetValue(extension, null);
                if (propVal is QcAttributeNameCollection)
                    result = (QcAttributeNameCollection) propVal;
                if (propVal is string)
                {
                    result = new QcAttributeNameCollection() { (string) propVal };
                }
                else if (propVal is Array)
                {
                    result = new QcAttributeNameCollection();
                    result.AddRange(((Array) propVal).OfType<string>());
                }
            }

            return result;
        }


        /// <summary>
        /// If the extension class has no QcExtensionAttribute, these four properties return
        /// whatever ExtensionInfo holds by default.
        /// </summary>
        public string Id
        {
            get {
                return extensionInfo.Id;
            }
        }

        public string Name
        {
            get
            {
                return extensionInfo.Name;
            }

        }

        public string Description
        {
            get
            {
                return extensionInfo.Description;
            }
        }

        public ExtensionTargets ExtensionUsage
        {
            get
            {
                return extensionInfo.ExtensionUsage;
            }
        }


        public void BeginProcessing()
        {
            extension.BeginProcessing();
        }

        public void EndProcessing()
        {
            extension.EndProcessing();
        }

        public void ProcessRecord()
        {
            extension.ProcessRecord();
        }


        /// <summary>
        /// Only parameters present in the command are applied; properties without a matching entry
        /// keep their current values.
        /// </summary>
        public void SetConfiguration(ExtensionCommand extensionCommand)
        {
            extensionConfigurator.SetConfiguration(extensionCommand);
        }

        public void SetPipelineConfiguration(object inputObject)
        {
            extensionConfigurator.SetPipelineConfiguration(inputObject);
        }

        public ExtensionCommand GetConfiguration()
        {
            return extensionConfigurator.GetConfiguration();
        }
    }
}
