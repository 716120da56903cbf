/*
 * Describes a connector: its identity, the assembly and type that implement it, the features it
 * supports and per-key configuration tables. Version, ConnectorPack and ConnectorPackVersion each
 * have an Is…ExplicitlySpecified flag beside them. SupportsNames and SupportsContainers each have
 * a collection of object types named as exceptions. The dictionaries map a string key to password,
 * account control, deprovision and license entries.
 */
using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
	public interface IQcConnectorInfo
	{
		string Id { get; }

		string Description { get; }

		string Name { get; }

		ConnectorUIConfiguration UIConfiguration { get; }

		string Version { get; }

		bool IsVersionExplicitlySpecified { get; }

		string ConnectorPack { get; }

		bool IsConnectorPackExplicitlySpecified { get; }

		bool IsSyncEngineConnector { get; }

		string ConnectorPackVersion { get; }

		bool IsConnectorPackVersionExplicitlySpecified { get; }

		string ImplementationDll { get; }

		string ImplementationType { get; }

		/// <summary>
		/// A list, so more than one name can be given.
		/// </summary>
		IList<string> UniqueID { get; }

		bool CanChangeUniqueID { get; }

		bool SupportsNames { get; }

		ICollection<string> SupportsNamesExceptObjectTypes { get; }

		bool SupportsProvisionNames { get; }

		bool SupportsContainers { get; }

		ICollection<string> SupportsContainersExceptObjectTypes { get; }

		bool SupportsMove { get; }

		bool SupportsRename { get; }

		bool SupportsExport { get; }

		bool SupportsDeltaImport { get; }

		bool SupportsSyncStatusHandler { get; }

		bool CanBePasswordSyncTarget { get; }

		bool PasswordSyncIsOnByDefault { get; }

		IDictionary<string, PasswordSourceConfigurationEntry> PasswordsSourceConfiguration { get; }

		IDictionary<string, PasswordConfigurationEntry> PasswordsConfiguration { get; }

		IDictionary<string, AccountControlConfigurationEntry> AccountControlConfiguration { get; }

		IDictionary<string, DeprovisionConfigurationEntry> DeprovisionConfiguration { get; }

		IDictionary<string, LicenseConfigurationEntry> LicenseConfigurationEntries { get; }

		IEnumerable<ConnectionParameterDefinition> ConnectionParameterDefinitions { get; }

		string ConnectorPath { get; }

		bool SupportsConnectionPoints { get; }

		bool IsNotLicensed { get; }

		bool SupportsCascadeImport { get; }

		bool SupportsSharing { get; }

		bool SupportsMultithreading { get; }

		ICollection<string> GetListFromSemicolonSeparatedString(string src);

		/// <summary>
		/// Every class inherits ToString from object, so this member needs no extra code; declaring
		/// it only lists it in the contract.
		/// </summary>
		string ToString();
	}
}
