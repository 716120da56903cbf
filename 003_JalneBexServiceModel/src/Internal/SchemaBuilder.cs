using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;

using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Both factories return schemas already locked, so callers cannot change them afterwards.
    /// </summary>
    public static class SchemaBuilder
    {
        /// <summary>
        /// Creates a schema from a XmlRepresentation string.
        /// </summary>
        /// <param name="xmlRepresentation">XmlRepresentation string</param>
        /// <returns>Schema</returns>
        public static Schema CreateSchema(string xmlRepresentation)
        {
            Schema schema = XmlTools.CreateFromXmlString<Schema>(xmlRepresentation);
            // Locked after loading, because locking first would make the load itself throw.
            schema.MakeReadOnly();
            return schema;
        }

        /// <summary>
        /// Creates a schema for the specified class and attributes.
        /// NOTE: We need to do it since Schema object does not have ctor that accepts Unified COnnector schema information.
        /// </summary>
        /// <param name="classes">Class schema objects.</param>
        /// <param name="attributes">Atribute schemas for each class.</param>
        /// <returns>Schema instance.</returns>
        public static Schema CreateSchema(IEnumerable<ClassSchemaDefinition> classes, IDictionary<string, IEnumerable<AttributeSchemaDefinition>> attributes)
        {
            var schema = new Schema();

            foreach (var classSchemaDefinition in classes)
            {
                IEnumerable<AttributeSchemaDefinition> attrs;
                // A class that has no entry in the attribute map gets an empty attribute list
                // instead of failing.
                if (!attributes.TryGetValue(classSchemaDefinition.Name, out attrs))
                {
                    attrs = EmptyArray<AttributeSchemaDefinition>.Instance;
                }

                schema.AddClass(new ClassSchema(classSchemaDefinition, attrs));
            }

            // The lock comes only after every class has been added; AddClass throws once the
            // schema is locked.
            schema.MakeReadOnly();
            return schema;
        }
    }
}
