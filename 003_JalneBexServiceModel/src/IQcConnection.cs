/*
 * Defines a disposable connection to one external system, identified by Id and ConnectorId, so
 * holders must dispose it. Schema calls list classes and each class's attributes; container calls
 * find containers by id or path and walk the tree. Import and ReimportObject read entries. Create,
 * modify, move and rename each return a SystemEntry loaded with the attributes named in
 * attributesToLoad, while delete and password notice return nothing. Name, IsShared and
 * DuplicatesProcessing have setters beside SaveConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	public interface IQcConnection : IDisposable
	{
		string Name { get; set; }

		Guid Id { get; }

		string ConnectorId { get; }

		IConnectionParameterCollection ConnectionParameters { get; }

		QcAttributeNameCollection UniqueIdAttributes { get; }

		ScopeNodeCollection Scope { get; }

		IDictionary<string, Filter> Filters { get; }

		IQcConnectionCache Cache { get; }

		ConnectionExtensionHandlers ExtensionHandlers { get; }

		RemoteAccessParameters RemoteAccessParameters { get; }

		bool IsShared { get; set; }

		DuplicatesAction DuplicatesProcessing { get; set; }

		IEnumerable<ClassSchemaDefinition> GetClasses();

		IEnumerable<AttributeSchemaDefinition> GetAttributes(string className);

		ContainerEntry LookupContainerById(string containerId);

		ContainerEntry LookupContainerByPath(string path);

		/// <summary>
		/// Two overloads test whether an entry or a container lies under the given parent
		/// container.
		/// </summary>
		bool IsParent(ContainerEntry parentContainer, SystemEntry possibleChild);

		bool IsParent(ContainerEntry parentContainer, ContainerEntry possibleChildContainer);

		IEnumerable<ContainerEntry> GetChildren(ContainerEntry rootContainer);

		IEnumerable<SystemEntry> Import(string objectType, QcAttributeNameCollection attributesToLoad);

		SystemEntry ReimportObject(SystemEntry objectToReimport, QcAttributeNameCollection attributesToLoad);

		SystemEntry CreateObject(string objectType, string name, string parentPath, QcAttributeCollection attributes, QcAttributeNameCollection attributesToLoad);

		/// <summary>
		/// Unlike the overload above, this one takes no name and no parent path.
		/// </summary>
		SystemEntry CreateObject(string objectType, QcAttributeCollection attributes, QcAttributeNameCollection attributesToLoad);

		SystemEntry ModifyObject(SystemEntry targetObject, QcAttributeModificationCollection attributes, QcAttributeNameCollection attributesToLoad);

		SystemEntry MoveObject(SystemEntry targetObject, string parentPath, QcAttributeNameCollection attributesToLoad);

		SystemEntry RenameObject(SystemEntry targetObject, string name, QcAttributeNameCollection attributesToLoad);

		void DeleteObject(SystemEntry targetObject);

		void NotifyPasswordChange(SystemEntry targetObject, string password);

		void SaveConfiguration();
	}
}
