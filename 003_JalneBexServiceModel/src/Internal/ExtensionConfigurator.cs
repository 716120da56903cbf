/*
 * Moves parameter values between one extension object and an ExtensionCommand. The constructor
 * scans the public properties tagged QcExtensionParameterAttribute and creates one
 * ParameterConfigurator per property, holding its name plus any aliases. It also reads the id,
 * name, description and usage from the class-level QcExtensionAttribute. The set methods push
 * values into the extension, while GetConfiguration builds a fresh command from its current state.
 * Extensions that implement IDynamicParameters also exchange a separate name-to-SecureValue list
 * through the command's DynamicParameters.
 */
using System.Reflection;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using System.Linq;

namespace JalneBex.ServiceModel.Internal
{
    internal class ExtensionConfigurator
    {
        QcExtension extension;
        private ExtensionInfo extensionInfo;

        List<ParameterConfigurator> configurators = new List<ParameterConfigurator>();

        public ExtensionConfigurator(QcExtension extension)
        {
            this.extension = extension;
            IEnumerable<PropertyInfo> propInfos = extension.GetType().GetProperties().Where(o => o.GetCustomAttributes(typeof(QcExtensionParameterAttribute), false).Length > 0);
            foreach (PropertyInfo propInfo in propInfos)
            {
                
                // AllowMultiple is false, so at most one attribute instance is present.
                QcExtensionParameterAttribute attribute = propInfo.GetCustomAttributes(typeof(QcExtensionParameterAttribute), false).
                    Cast<QcExtensionParameterAttribute>().FirstOrDefault();

                QcAliasAttribute aliasAttribute = propInfo.GetCustomAttributes(typeof(QcAliasAttribute), false).
                        Cast<QcAliasAttribute>().FirstOrDefault();
                string[] aliases = null;
                if (aliasAttribute != null)
                    aliases = aliasAttribute.AliasNames.ToArray();

                configurators.Add(new ParameterConfigurator(attribute, propInfo, aliases));
            }

            // The info is read once and cached; later changes cannot alter it because it comes
            // from the type's attributes.
            extensionInfo = ReadExtensionInfo();
        }

        /// <summary>
        /// Static parameters are applied first, then the dynamic list is handed over in one call.
        /// </summary>
        public void SetConfiguration(ExtensionCommand extensionCommand)
        {
            foreach (ParameterConfigurator configurator in configurators)
            {
                configurator.SetConfiguration(extension, extensionCommand);
            }

            SetDynamicConfiguration(extensionCommand);
        }
                
        /// <summary>
        /// Pipeline input only reaches static parameters that opted in through the attribute's
        /// pipeline flags; dynamic parameters are not involved.
        /// </summary>
        public void SetPipelineConfiguration(object inputObject)
        {
            foreach (ParameterConfigurator configurator in configurators)
            {
                configurator.SetPipelineConfiguration(extension, inputObject);
            }
        }


        public ExtensionCommand GetConfiguration()
        {
            // Every tagged property is written, even when null, so the command lists all static
            // parameters.
            ExtensionCommand result = new ExtensionCommand()
            {
                Id = extensionInfo.Id,
            };

            foreach (ParameterConfigurator configurator in configurators)
            {
                configurator.GetConfiguration(extension, result);
            }

            GetDynamicConfiguration(result);

            return result;
        }


        public ExtensionInfo GetExtensionInfo()
        {
            return extensionInfo;
        }


        private void SetDynamicConfiguration(ExtensionCommand extensionCommand)
        {
            if (extension is IDynamicParameters)
            {
                IDynamicParameters dynamicParameters = (IDynamicParameters) extension;
                // Each ExtensionParameter is passed as its SecureValue base, keyed by its Name.
                var parameters = extensionCommand.DynamicParameters.Select(o => new KeyValuePair<string, SecureValue>(o.Name, o)).ToArray();
                dynamicParameters.SetDynamicParameters(parameters);
            }
        }

        private void GetDynamicConfiguration(ExtensionCommand extensionCommand)
        {
            if (extension is IDynamicParameters)
            {
                IDynamicParameters dynamicParameters = (IDynamicParameters) extension;
                var parameters = dynamicParameters.GetDynamicParameters();
                // A null result adds no dynamic parameters.
                if (parameters != null)
                {
                    ExtensionParameter parameter = null;
                    foreach (var p in parameters)
                    {
                        // An ExtensionParameter returned by the extension is reused and renamed to
                        // its key, which changes the extension's own object. Any other SecureValue
                        // is copied into a new ExtensionParameter using its plain Value and
                        // MustBeEncrypted.
                        if (p.Value is ExtensionParameter)
                        {
                            parameter = p.Value as ExtensionParameter;
                            parameter.Name = p.Key;
                        }
                        else
                        {
                            parameter = new ExtensionParameter(p.Key, p.Value.Value, p.Value.MustBeEncrypted);
                        }
                        extensionCommand.DynamicParameters.Add(parameter);
                    }
                }
            }
        }

        private ExtensionInfo ReadExtensionInfo()
        {
            ExtensionInfo result = new ExtensionInfo();

            // Without the class attribute, the returned ExtensionInfo keeps its default field
            // values.
            QcExtensionAttribute extensionAttribute = extension.GetType().GetCustomAttributes(typeof(QcExtensionAttribute), false).
                Cast<QcExtensionAttribute>().FirstOrDefault();
            if (extensionAttribute != null)
            {
                result.Id = extensionAttribute.Id;
                result.Name = extensionAttribute.Name;
                result.Description = extensionAttribute.Description;
                result.ExtensionUsage = extensionAttribute.ExtensionUsage;
            }
            return result;
        }
    }
}
