/*
 * Read-only view of one attribute definition from a connection's schema: its name, display name,
 * type as text, and whether it is single-valued or an object reference.
 */
using JalneBex.UnifiedConnectorModel;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    internal class QCAttributeSchema : QCBase
    {
        private readonly AttributeSchemaDefinition source;

        internal QCAttributeSchema(AttributeSchemaDefinition source) : base(source)
        {
            this.source = source;
        }

        public string Name => source.Name;

        public string DisplayName => source.DisplayName;

        public string Type => source.Type.ToString();

        public bool IsSingleValued => source.IsSingleValued;

        public bool IsObjectReference => source.IsObjectReference;
    }
}
