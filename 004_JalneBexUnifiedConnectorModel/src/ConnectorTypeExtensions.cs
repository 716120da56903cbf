/*
 * Declares the contracts a connector can implement, one capability per interface: connecting with
 * a named parameter collection, browsing containers, importing and exporting entries, reading
 * schema, storing connection points and reporting sync status. Connect takes the same
 * IConnectionParameterCollection type that the IDBConnector lookups take. Create, Modify, Move,
 * Rename and ReimportObject each take a QcAttributeNameCollection and return a SystemEntry.
 */
namespace JalneBex.UnifiedConnectorModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Containers can be found by id or by path. IsParent is overloaded so that either a container
    /// or a plain SystemEntry can be tested as the child.
    /// </summary>
    public interface IBrowse
    {
        ContainerEntry LookupContainerById(string containerId);

        ContainerEntry LookupContainerByPath(string path);

        IEnumerable<ContainerEntry> GetChildren(ContainerEntry rootContainer);

        bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer);

        bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild);
    }

    public interface IConnect
    {
        /// <summary>
        /// The parameters arrive as a collection keyed by name, so an implementation looks up each
        /// value it needs through the string indexer.
        /// </summary>
        void Connect(IConnectionParameterCollection connectionParameters);

        void Disconnect();

        bool IsConnected();
    }

    /// <summary>
    /// Only Value can be set. Name and IsEncrypted are fixed once the parameter exists, and the
    /// three-argument Add is the only member shown that takes an encryption flag.
    /// </summary>
    public interface IConnectionParameter
    {
        string Name { get; }

        string Value { get; set; }

        bool IsEncrypted { get; }
    }

    /// <summary>
    /// Each Add overload returns the parameter it created, so a caller can add a name first and set
    /// its Value later. Remove reports through its bool whether a parameter of that name was
    /// removed.
    /// </summary>
    public interface IConnectionParameterCollection : IEnumerable<IConnectionParameter>
    {
        IConnectionParameter this[string parameterName] { get; }

        bool Contains(string parameterName);

        IConnectionParameter Add(string parameterName);

        IConnectionParameter Add(string parameterName, string parameterValue);

        IConnectionParameter Add(string parameterName, string parameterValue, bool encryptValue);

        bool Remove(string parameterName);

        int Count { get; }

        void Clear();

        IConnectionParameterCollection Clone();
    }

    /// <summary>
    /// Every member is read-only, so implementations of IConnectionPointSupport receive a finished
    /// description to save or delete.
    /// </summary>
    public interface IConnectionPointDescription
    {
        string CompanyName { get; }

        string ProductName { get; }

        string ProductVersion { get; }

        System.Guid ProtocolVersion { get; }

        string ServiceURL { get; }

        System.Guid ConnectionId { get; }

        string QuickConnectServiceDNSName { get; }

        System.DateTime LastUpdated { get; }

        System.Guid ReplicationGroupId { get; }

        string Site { get; }

        System.Guid ServiceId { get; }

        IList<string> SupportedActions { get; }

        int UpdatePeriod { get; }
    }

    public interface IConnectionPointSupport
    {
        /// <summary>
        /// Connection points are listed per protocol, and the protocol is chosen by Guid rather
        /// than by name.
        /// </summary>
        IEnumerable<IConnectionPointDescription> EnumerateConnectionPoints(System.Guid protocolGuid);

        void SaveConnectionPoint(IConnectionPointDescription connectionPointDescription);

        void DeleteConnectionPoint(IConnectionPointDescription connectionPointDescription);
    }

    /// <summary>
    /// The input to IExport.Create carries the parent path, the name, alternative names, the object
    /// type and the initial attributes in a single object.
    /// </summary>
    public interface ICreateRequest
    {
        string            ParentPath          { get; }
        string            Name                { get; }
        IList<string>     AlternativeNames    { get; }
        string            ObjectType          { get; }
        QcAttributeCollection Attributes      { get; }
    }

    public interface IDBConnector
    {
        IEnumerable<string> GetDatabases(IConnectionParameterCollection connectionParameters);

        IEnumerable<string> GetServers();

        IEnumerable<string> GetTables(IConnectionParameterCollection connectionParameters);

        /// <summary>
        /// Each preview row comes back as an object array.
        /// </summary>
        IEnumerable<object[]> PreviewQuery(string queryContainer, int limitCount);
    }

    /// <summary>
    /// The operation applied to reference values in UpdateObjectReferenceAttributeValues.
    /// </summary>
    public enum QcAttributeOperation
    {
        Add,
        Delete,
        Replace,
        /// <summary>
        /// Sets the attribute to the generated value; the default operation of an attribute rule.
        /// </summary>
        Update
    }

    /// <summary>
    /// Move and Rename receive their new parent path or name through request objects. Every write
    /// except Delete returns the resulting SystemEntry.
    /// </summary>
    public interface IExport
    {
        SystemEntry Create(ICreateRequest request, QcAttributeNameCollection attributesToLoad);

        SystemEntry Modify(SystemEntry targetObject, IModifyAttributesRequest request,
            QcAttributeNameCollection attributesToLoad);

        SystemEntry Move(SystemEntry targetObject, IMoveRequest request, QcAttributeNameCollection attributesToLoad);

        SystemEntry Rename(SystemEntry targetObject, IRenameRequest request, QcAttributeNameCollection attributesToLoad);

        void Delete(SystemEntry targetObject);
    }

    public interface IImport
    {
        IEnumerable<SystemEntry> Import(ImportContext context);

        SystemEntry ReimportObject(SystemEntry objectToReimport, QcAttributeNameCollection attributesToLoad);
    }

    /// <summary>
    /// The property is write-only, so the id attribute names can be handed to the connector but
    /// never read back through this interface.
    /// </summary>
    public interface IInitialization
    {
        QcAttributeNameCollection IdAttributes { set; }
    }

    public interface IModifyAttributesRequest
    {
        QcAttributeModificationCollection Attributes { get; }
    }

    public interface IMoveRequest
    {
        string ParentPath { get; }
    }

    /// <summary>
    /// Reference-valued attributes are read as SystemEntry objects and written through a
    /// QcAttributeOperation, not through the Modify request.
    /// </summary>
    public interface IObjectReferenceAttributesSupport
    {
        IEnumerable<SystemEntry> GetObjectReferenceAttributeValues(SystemEntry targetObject,
            string attributeName, QcAttributeNameCollection attributesToLoad);

        void UpdateObjectReferenceAttributeValues(SystemEntry targetObject, string attributeName,
            QcAttributeOperation operation, IEnumerable<SystemEntry> values);
    }

    public interface IRenameRequest
    {
        string Name { get; }

        IList<string> AlternativeNames { get; }
    }

    /// <summary>
    /// Attributes are listed per class, and the class is named by a string.
    /// </summary>
    public interface ISchema
    {
        IEnumerable<ClassSchemaDefinition> GetClasses();

        IEnumerable<AttributeSchemaDefinition> GetAttributes(string className);
    }

    /// <summary>
    /// Marks a scope entry as included or excluded.
    /// </summary>
    public enum ScopeEntryType
    {
        Include,
        Exclude,
    }

    /// <summary>
    /// How far a search reaches below its base: the base entry alone, the entries directly in it,
    /// or everything under it.
    /// </summary>
    public enum QuestSearchScope
    {
        Base,
        OneLevel,
        Subtree
    }

    /// <summary>
    /// Defines a set of methods, a <see cref="IConnector"/> object can keep up-to-date with
    /// changes in actual objects properties.
    /// </summary>
    public interface ISyncStatusHandler
    {
        /// <summary>
        /// Updates an object's synchronization status.
        /// </summary>
        /// <param name="status">Object synchronization status.</param>
        void HandleObjectSyncStatus(ObjectSyncStatus status);
    }

    /// <summary>
    /// The values an ObjectSyncStatus report can carry.
    /// </summary>
    public enum SyncStatusType
    {
        OutOfSyncScope,
        UpToDate,
        SuccessSynced,
        SyncError
    }

    public enum QcAttributeType
    {
        Unspecified,
        String,
        Boolean,
        Integer,
        LargeInteger,
        DateTime,
        Binary,
        /// <summary>
        /// Plain string values that are carried as they are; the type that Encryption accepts.
        /// </summary>
        COMMON
    }
}
