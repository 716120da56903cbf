namespace JalneBex.UnifiedConnectorModel
{
    using System.Collections.Generic;

    /// <summary>
    /// An object of a connected system as the connectors hand it on: where it stands, its type and
    /// the attributes that were loaded for it.
    /// </summary>
    public class SystemEntry
    {
        private QcAttributeCollection attributes = new QcAttributeCollection();

        public string Name { get; set; }

        /// <summary>
        /// The full path of the entry; ParentPath is the path of the container that holds it.
        /// </summary>
        public string Path { get; set; }

        public string ParentPath { get; set; }

        public string ObjectType { get; set; }

        /// <summary>
        /// Never null: setting null leaves an empty collection.
        /// </summary>
        public QcAttributeCollection Attributes
        {
            get { return attributes; }
            set { attributes = value ?? new QcAttributeCollection(); }
        }
    }

    /// <summary>
    /// A container found by browsing, known by its connector-specific id and its path.
    /// </summary>
    public class ContainerEntry
    {
        public string Id { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// One container of an import scope, known by its id, included or excluded with what lies
    /// under it.
    /// </summary>
    public class ScopeEntry
    {
        public string ContainerId { get; set; }

        public ScopeEntryType Type { get; set; }
    }

    /// <summary>
    /// What IConnector.Import is handed for one import.
    /// </summary>
    public class ImportContext
    {
    }

    /// <summary>
    /// The synchronization outcome of one object, reported through ISyncStatusHandler.
    /// </summary>
    public class ObjectSyncStatus
    {
        public SystemEntry Entry { get; set; }

        public SyncStatusType Status { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// An object class of a connected system's schema.
    /// </summary>
    public class ClassSchemaDefinition
    {
        private IDictionary<string, string> metaData = new Dictionary<string, string>();

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public IDictionary<string, string> MetaData
        {
            get { return metaData; }
            set { metaData = value ?? new Dictionary<string, string>(); }
        }
    }

    /// <summary>
    /// An attribute of a connected system's schema. Like AttributeSchema, it is single-valued and of
    /// type String unless told otherwise.
    /// </summary>
    public class AttributeSchemaDefinition : ClassSchemaDefinition
    {
        public AttributeSchemaDefinition()
        {
            IsSingleValued = true;
            Type = QcAttributeType.String;
        }

        public QcAttributeType Type { get; set; }

        public bool IsSingleValued { get; set; }

        public bool IsObjectReference { get; set; }
    }
}
