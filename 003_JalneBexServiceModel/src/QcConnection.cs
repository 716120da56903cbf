using System;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// <para>
    /// Represents a connection used to directly access that connection.
    /// </para>
    /// <para>
    /// Objects of this type are returned
    /// directly from QcService.GetConnection and QcConnection.GetConnection() calls and
    /// must be disposed to release resources.
    /// </para>
    /// </summary>
    public abstract class QcConnection : IQcConnection, IDisposable
    {
        #region Public properties

        /// <summary>
        /// <para>
        /// Gets or sets the name of the connection.
        /// </para>
        /// </summary>
        public abstract string Name { get; set;}

        /// <summary>
        /// <para>
        /// Gets or sets the description of the connection.
        /// </para>
        /// </summary>
        public abstract string Description { get; set; }

        /// <summary>
        /// <para>
        /// Gets the identifier of the connection.
        /// </para>
        /// </summary>
        public abstract Guid Id { get; }

        /// <summary>
        /// <para>
        /// Gets the guid as a string of the QcConnector required by the connection object.
        /// </para>
        /// </summary>
        public abstract string ConnectorId { get; }

        /// <summary>
        /// <para>
        ///  Gets the collection containing the connection options.
        /// </para>
        /// </summary>
        public abstract IConnectionParameterCollection ConnectionParameters { get; }

        /// <summary>
        /// <para>
        ///  Gets the collection containing attribute data that identifies when two objects
        ///  are actually the same object even if they have different ids.  For example, for Active
        ///  Directory the attributes that would make up a IUniqueIdAttributes object would likely incude at
        ///  least sourceAnchor for the user object being examined..
        /// </para>
        /// </summary>
        public abstract QcAttributeNameCollection UniqueIdAttributes { get; }

        /// <summary>
        /// <para>
        ///  Gets the scope collection, a set of include and exclude rulesets.  Scoping is applied to all
        ///  imports, mappings, reconcile, find, enumerate and resolve calls executed by the connector.
        /// </para>
        /// </summary>
        public abstract ScopeNodeCollection Scope { get; }

        /// <summary>
        /// <para>
        ///  Gets the collection of filters for specific object types.
        /// </para>
        /// </summary>
        public abstract IDictionary<string, Filter> Filters { get; }

        /// <summary>
        /// <para>
        /// Gets the connection cache.
        /// </para>
        /// </summary>
        public abstract IQcConnectionCache Cache { get; }

        /// <summary>
        /// <para>
        /// Gets the idenfitifers for the extension handlers.
        /// </para>
        /// </summary>
        public abstract ConnectionExtensionHandlers ExtensionHandlers { get; }

        /// <summary>
        /// <para>
        /// Gets the remote access parameters.
        /// </para>
        /// </summary>
        public abstract RemoteAccessParameters RemoteAccessParameters { get; }

        /// <summary>
        /// <para>
        /// Gets or sets whether we should share the connection and the cache with other connections.
        /// </para>
        /// </summary>
        public abstract bool IsShared { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets how to handle duplicates.
        /// </para>
        /// </summary>
        public abstract DuplicatesAction DuplicatesProcessing { get; set; }

        #endregion

        #region Schema functions

        /// <summary>
        /// <para>
        /// Gets all the classes supported by the connection.
        /// </para>
        /// </summary>
        /// <returns>An enumerable classname collection.</returns>
        public abstract IEnumerable<ClassSchemaDefinition> GetClasses();

        /// <summary>
        /// <para>
        /// Gets all the attributes supported by the connection for a particular class.
        /// </para>
        /// </summary>
        /// <param name="className">The className being examined.</param>
        /// <returns>An enumerable attribute collection.</returns>
        public abstract IEnumerable<AttributeSchemaDefinition> GetAttributes(string className);

        #endregion

        #region Read functions

        /// <summary>
        /// <para>
        /// Retrieves a specified container.
        /// </para>
        /// </summary>
        /// <param name="containerId">The unique identifier of the container to be retrieved.</param>
        /// <returns>The container.</returns>
        public abstract ContainerEntry LookupContainerById(string containerId);

        /// <summary>
        /// <para> Retrieves a specified container.</para>
        /// </summary>
        /// <param name="path">The unique path to the container to be retrieved.</param>
        /// <returns></returns>
        public abstract ContainerEntry LookupContainerByPath(string path);

        /// <summary>
        /// <para>
        /// Determines whether a container is a parent of an object.
        /// </para>
        /// </summary>
        /// <param name="parentContainer">The container to check as a parent.</param>
        /// <param name="possibleChild">The object to verify as a child.</param>
        /// <returns>Boolean value indicating whether the parent container is the parent of the object or not.</returns>
        public abstract bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild);

        /// <summary>
        /// <para>
        /// Determines whether a container is a parent of another container.
        /// </para>
        /// </summary>
        /// <param name="parentContainer">The container to check as a parent.</param>
        /// <param name="possibleChildContainer">The container to verify as a child.</param>
        /// <returns>Boolean value indicating whether the parent container is the parent of the object or not.</returns>
        public abstract bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer);

        /// <summary>
        /// <para>
        /// Gets the child containers of a specified container.
        /// </para>
        /// </summary>
        /// <param name="rootContainer">The container whose child containers are to be enumerated.</param>
        /// <returns>A containers enumerator having the child containers of the parent container.</returns>
        public abstract IEnumerable<ContainerEntry> GetChildren(ContainerEntry rootContainer);
        
        /// <summary>
        /// <para>
        /// Imports objects of the specified class.
        /// </para>
        /// </summary>
        /// <param name="objectType">The type of object to import.</param>
        /// <param name="attributesToLoad">The attributes to load.</param>
        /// <returns>An enumerable SystemEntry collection.</returns>
        public abstract IEnumerable<SystemEntry> Import(string objectType, QcAttributeNameCollection attributesToLoad);

        /// <summary>
        /// <para>
        /// Reimports the specified attributes of the specified system entry instead of performing a complete import and finding that SystemEntry.
        /// </para>
        /// </summary>
        /// <param name="objectToReimport">The system entry that needs to be reimported.</param>
        /// <param name="attributesToLoad">The attributes to be reimported.</param>
        /// <returns>The SystemEntry once the reimport activity has been completed.</returns>
        public abstract SystemEntry ReimportObject(SystemEntry objectToReimport, QcAttributeNameCollection attributesToLoad);
        #endregion // Read functions

        #region Update functions

        /// <summary>
        /// <para>
        /// Creates an object of the specified class in the specified container, with the specified RDN, and attributes.
        /// </para>
        /// </summary>
        /// <param name="objectType">The type of object to create.</param>
        /// <param name="name">The relative name or RDN of the object to be created.</param>
        /// <param name="parentPath">Path to the container in which the object is to be created.</param>
        /// <param name="attributes">The attributes of the object to be created.</param>
        /// <param name="attributesToLoad">The load required for the system entry to be returned after the object is created.</param>
        /// <returns>The new object.</returns>
        public abstract SystemEntry CreateObject(string objectType, string name, string parentPath, QcAttributeCollection attributes, QcAttributeNameCollection attributesToLoad);

        /// <summary>
        /// <para>
        /// Creates an object of the specified class, at the specified path, and with attributes.
        /// </para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// This call will extract the RDN and parent path from the passed in attributes.
        /// </para>
        /// </remarks>
        /// <param name="objectType">The type of object to create.</param>
        /// <param name="attributes">The attributes of the object to be created, including the full target path of the target object.</param>
        /// <param name="attributesToLoad">The load required for the system entry to be returned after the object is created.</param>
        /// <returns>The new object.</returns>
        public abstract SystemEntry CreateObject(string objectType, QcAttributeCollection attributes, QcAttributeNameCollection attributesToLoad);

        /// <summary>
        /// <para>
        /// Updates the attributes of an object.
        /// </para>
        /// </summary>
        /// <param name="targetObject">The object to be modified.</param>
        /// <param name="attributes">The attributes of the object to be modified.</param>
        /// <param name="attributesToLoad">The load required for the system entry to be returned after the object is modified.</param>
        /// <returns>The updated object.</returns>
        public abstract SystemEntry ModifyObject(SystemEntry targetObject, QcAttributeModificationCollection attributes, QcAttributeNameCollection attributesToLoad);

        /// <summary>
        /// <para>
        /// Moves an object to another container.
        /// </para>
        /// </summary>
        /// <param name="targetObject">The object to be moved.</param>
        /// <param name="parentPath">The unique path of the container to which the object is to be moved.</param>
        /// <param name="attributesToLoad">The load required for the system entry to be returned after the object is moved.</param>
        /// <returns>The moved object.</returns>
        public abstract SystemEntry MoveObject(SystemEntry targetObject, string parentPath, QcAttributeNameCollection attributesToLoad);

        /// <summary>
        /// <para>
        /// Renames an object.
        /// </para>
        /// </summary>
        /// <param name="targetObject">The object to be modified.</param>
        /// <param name="name">The new relative distinguished name or RDN of the object.</param>
        /// <param name="attributesToLoad">The load required for the system entry to be returned after the object is renamed.</param>
        /// <returns>The renamed object.</returns>
        public abstract SystemEntry RenameObject(SystemEntry targetObject, string name, QcAttributeNameCollection attributesToLoad);

        /// <summary>
        /// <para>
        /// Deletes an object.
        /// </para>
        /// </summary>
        /// <param name="targetObject">The object to be deleted.</param>
        public abstract void DeleteObject(SystemEntry targetObject);

        #endregion // Update functions

        #region Password-related methods

        /// <summary>
        /// <para>
        /// This method will be used to notify of a password change.
        /// </para>
        /// <param name="targetObject">The object undergoing the password change.</param>
        /// <param name="newPassword">The new password.</param>
        /// </summary>
        public abstract void NotifyPasswordChange(SystemEntry targetObject, string newPassword);

        #endregion // Password-related methods

        #region Persistence functions

        /// <summary>
        /// <para>
        /// Saves the Connection configuration.
        /// </para>
        /// </summary>
        public abstract void SaveConfiguration();

        #endregion

        #region IDisposable

        /// <summary>
        /// <para>
        /// Release all resources used by the underlying connection.
        /// </para>
        /// </summary>
        public abstract void Dispose();

        #endregion
    }
}
