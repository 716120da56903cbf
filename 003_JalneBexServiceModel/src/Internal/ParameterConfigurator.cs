/*
 * Binds one tagged extension property to values stored under its property name or aliases.
 * SetConfiguration takes the value from a command's parameters. SetPipelineConfiguration takes it
 * from a pipeline input object, either the whole object or one of its properties. GetConfiguration
 * writes the property's current value back into a command. SetParameterValue adapts incoming
 * values to the property type, and GetParameterValue wraps the current value in an
 * ExtensionParameter.
 */
using System.Reflection;
using JalneBex.UnifiedConnectorModel;
using System.Linq;
using System;

namespace JalneBex.ServiceModel.Internal
{
    internal class ParameterConfigurator
    {
        private QcExtensionParameterAttribute attribute;
        PropertyInfo propertyInfo;
        string[] names;

        public ParameterConfigurator(QcExtensionParameterAttribute attribute, PropertyInfo propertyInfo, string[] aliases = null)
        {
            this.attribute = attribute;
            this.propertyInfo = propertyInfo;
            // The property name comes first, then aliases in declared order. For example, property
            // Server with alias Host takes Server when a command holds both names. Matching
            // against the command is case-insensitive through the collection's comparer.
            names = new string[] { this.propertyInfo.Name };
            if (aliases != null)
                names = names.Concat(aliases).ToArray();
        }

        /// <summary>
        /// Returns whether a value was found; when none is found, the property is left untouched.
        /// </summary>
        public bool SetConfiguration(QcExtension extension, ExtensionCommand extensionCommand)
        {
            bool valueWasFound = false;
            object value = null;

            // Parameters that is passed
            string parameterName = names.Where(o => extensionCommand.Parameters.Contains(o)).FirstOrDefault();
            if (parameterName != null)
            {
                valueWasFound = true;
                value = extensionCommand.Parameters[parameterName];
            }

            if (valueWasFound)
                SetParameterValue(extension, value);

            return valueWasFound;
        }

        public bool SetPipelineConfiguration(QcExtension extension, object inputObject)
        {
            bool valueWasFound = false;
            object value = null;

            // A null input object sets nothing. With ValueFromPipeline, the whole object is
            // assigned regardless of name.
            if ((inputObject != null) && attribute.ValueFromPipeline)
            {
                valueWasFound = true;
                value = inputObject;
            }
            else if ((inputObject != null) && attribute.ValueFromPipelineByPropertyName)
            {
                PropertyInfo propertyInfoFromPipelineObject =
                    names.Select(n => inputObject.GetType().GetProperty(n)).Where(p => (p != null)).FirstOrDefault();
                if (propertyInfoFromPipelineObject != null)
                {
                    valueWasFound = true;
                    value = propertyInfoFromPipelineObject.GetValue(inputObject, null);
                }
            }

            if (valueWasFound)
                SetParameterValue(extension, value);

            return valueWasFound;
        }

        public void GetConfiguration(QcExtension extension, ExtensionCommand extensionCommand)
        {
            ExtensionParameter value = GetParameterValue(extension);
            // Removing by name first makes this a replace, so an existing entry with the same name
            // is overwritten rather than duplicated.
            extensionCommand.Parameters.Remove(value.Name);
            extensionCommand.Parameters.Add(value);
        }

        private void SetParameterValue(QcExtension extension, object value)
        {
            Type propertyType = propertyInfo.PropertyType;
            // An ExtensionParameter is kept whole when the property type can hold a SecureValue,
            // such as SecureValue itself or object. Otherwise its string Value is used.
            if (value is ExtensionParameter)
            {
                ExtensionParameter extensionParameter = (ExtensionParameter) value;
                if (propertyType.IsAssignableFrom(typeof(SecureValue)))
                {
                    value = extensionParameter;
                }
                else
                {
                    value = extensionParameter.Value;
                }
            }

            if (value == null)
            {
                propertyInfo.SetValue(extension, null, null);
            }
            else if (propertyType.IsAssignableFrom(value.GetType()))
            {
                propertyInfo.SetValue(extension, value, null);
            }
            else
            {
                // Values of another type go through Convert.ChangeType, e.g. "8080" becomes int
                // 8080 for an int property. Unconvertible text throws.
                propertyInfo.SetValue(extension, Convert.ChangeType(value, propertyType), null);
            }
        }

        private ExtensionParameter GetParameterValue(QcExtension extension)
        {
            ExtensionParameter value = null;

            object valueObject = propertyInfo.GetValue(extension, null);
            // A null property value still produces an entry, named after the property, with a null
            // value and no encryption request.
            if (valueObject == null)
            {
                value = new ExtensionParameter(propertyInfo.Name, null, false);
            }
            else
            {
                Type propertyType = propertyInfo.PropertyType;
                // The declared property type decides the path. A type that can hold an
                // ExtensionParameter returns the stored object itself.
                if (propertyType.IsAssignableFrom(typeof(ExtensionParameter)))
                {
                    value = (ExtensionParameter) valueObject;
                }
                else if (propertyType.IsAssignableFrom(typeof(SecureValue)))
                {
                    SecureValue secureValue = (SecureValue) valueObject;
                    // An encrypted SecureValue gives a null value. Either way, the copy asks for
                    // encryption.
                    value = new ExtensionParameter(propertyInfo.Name, secureValue.IsEncrypted ? null : secureValue.Value, true);
                }
                else
                    value = new ExtensionParameter(propertyInfo.Name, valueObject.ToString(), false);
            }

            return value;
        }


    }
}
