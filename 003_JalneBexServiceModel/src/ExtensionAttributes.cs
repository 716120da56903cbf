/*
 * Attributes that extension classes use to describe themselves and to mark the members that the
 * reflection-based configurators and adapter read. QcExtensionAttribute on a class supplies the
 * id, name, description and target flags. QcExtensionParameterAttribute marks a configurable
 * property, and QcAliasAttribute gives it extra lookup names. The three data-less marker
 * attributes tag the property that supplies the display view and the properties that supply the
 * used source and target attribute names.
 */
using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// The adapter reads one public property carrying this marker, and returns its value's
    /// ToString() as the display view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class QcExtensionDisplayViewAttribute : Attribute
    {
        public QcExtensionDisplayViewAttribute()
        {
        }
    }
    
    [AttributeUsage(AttributeTargets.Class)]
    public class QcExtensionAttribute : Attribute
    {
        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public ExtensionTargets ExtensionUsage { get; private set; }

        public QcExtensionAttribute(string id, string name, string description, ExtensionTargets extensionUsage)
        {
            Id = id;
            Name = name;
            Description = description;
            ExtensionUsage = extensionUsage;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class QcExtensionParameterAttribute : Attribute
    {
        /// <summary>
        /// When both pipeline flags are set, ValueFromPipeline wins and the whole input object is
        /// assigned.
        /// </summary>
        public bool Mandatory { get; set; }
        public bool ValueFromPipelineByPropertyName { get; set; }
        public bool ValueFromPipeline { get; set; }

        public QcExtensionParameterAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class QcAliasAttribute : Attribute
    {
        public System.Collections.Generic.IList<string> AliasNames { get; private set; }

        public QcAliasAttribute(params string[] aliasNames)
        {
            // An explicit null array becomes an empty list, so AliasNames is never null.
            AliasNames = aliasNames != null ? aliasNames : new string[0];
        }
    }

    /// <summary>
    /// The tagged property may hold a QcAttributeNameCollection, a single string or an array; other
    /// value types yield null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class QcExtensionUsedSourceAttributesAttribute : Attribute
    {
        public QcExtensionUsedSourceAttributesAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class QcExtensionUsedTargetAttributesAttribute : Attribute
    {
        public QcExtensionUsedTargetAttributesAttribute()
        {
        }
    }
}
