/*
 * Holds one connector's identity, capability flags and per-object-type configuration, and moves it
 * to and from XML through IXmlSerializable. ReadXml finds the next ConnectorInfo element and fills
 * private fields from its child elements by name. The public getters then work out effective
 * values: unset nullable flags fall back to related flags, and an empty version or pack falls back
 * according to isSyncEngineConnector. WriteXml writes only values that were set explicitly or
 * differ from their defaults, so a reload goes through the same fallbacks. ReadXml adds to the
 * collections without clearing them, so it is meant for a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    [Serializable]
    public class QcConnectorInfo : IQcConnectorInfo, IXmlSerializable

    {
        #region Constants

        /// <summary>
        /// Effective ConnectorPack for a connector that has no explicit pack and is not a
        /// sync-engine connector. A connector in that state also counts as IsNotLicensed.
        /// </summary>
        public const string NotSpecifiedConnectorPack = "Other Connectors";
        /// <summary>
        /// Effective ConnectorPack for a sync-engine connector that has no explicit pack.
        /// </summary>
        public const string SyncEngineConnectorPack = "Built-in Connectors";

        #endregion

        /// <summary>
        /// Returns null and empty input as the shared EmptyArray instance. As an array, that
        /// instance's ICollection.Add throws NotSupportedException. Other input is split on ';'
        /// without dropping empty entries and put into a new case-insensitive set. For example,
        /// "user;User;group" gives two items, and "a;" gives "a" plus an empty string. Each call
        /// builds a new set, so a caller that changes it does not change this instance.
        /// </summary>
        public ICollection<string> GetListFromSemicolonSeparatedString(string src)
        {
            if (!string.IsNullOrEmpty(src))
            {
                try
                {
                    var res = src.Split(";".ToCharArray());
                    return new HashSet<string>(res, StringComparer.OrdinalIgnoreCase);
                }
                catch
                {
                }
            }
            return EmptyArray<string>.Instance;
        }
        public string Id => id;
        public string Description => description;
        public string Name => name;
        public ConnectorUIConfiguration UIConfiguration => uiConfiguration;
        /// <summary>
        /// For example, with no Version element and IsSyncEngineConnector True, this gives the
        /// product version with its build number. A connector that is not a sync-engine connector
        /// gives "". WriteXml omits an empty version, so the fallback is computed again after each
        /// reload rather than being saved.
        /// </summary>
        public string Version => IsVersionExplicitlySpecified ? version : IsSyncEngineConnector ? SolutionWideGlobals.ProductVersionWithBuildNumber : String.Empty;
        public bool IsVersionExplicitlySpecified => !String.IsNullOrEmpty(version);
        /// <summary>
        /// Uses the explicit pack if there is one. Otherwise a sync-engine connector gets "Built-in
        /// Connectors" and any other connector gets "Other Connectors".
        /// </summary>
        public string ConnectorPack => IsConnectorPackExplicitlySpecified ? connectorPack : IsSyncEngineConnector ? SyncEngineConnectorPack : NotSpecifiedConnectorPack;
        public bool IsConnectorPackExplicitlySpecified => !String.IsNullOrEmpty(connectorPack);
        public bool IsSyncEngineConnector => isSyncEngineConnector;

        /// <summary>
        /// Uses the same three-way fallback as Version, but based on connectorPackVersion.
        /// </summary>
        public string ConnectorPackVersion => IsConnectorPackVersionExplicitlySpecified ? connectorPackVersion : IsSyncEngineConnector ? SolutionWideGlobals.ProductVersionWithBuildNumber : String.Empty;
        public bool IsConnectorPackVersionExplicitlySpecified => !String.IsNullOrEmpty(connectorPackVersion);
        public string ImplementationDll => implementationDll;
        public string ImplementationType => implementationType;
        /// <summary>
        /// Returns the field's array itself, so a caller that assigns an element changes this
        /// instance. Because arrays are fixed-size, Add through IList throws.
        /// </summary>
        public IList<string> UniqueID => defaultAnchor;
        public bool CanChangeUniqueID => canChangeAnchor;

        /// <summary>
        /// A null supportsNames means the element was absent, and then the value follows
        /// supportsContainers.
        /// </summary>
        public bool SupportsNames => supportsNames ?? supportsContainers;
        public ICollection<string> SupportsNamesExceptObjectTypes
        {
            // Builds a new set on every read from the raw attribute text kept by ReadXml.
            get { return GetListFromSemicolonSeparatedString(supportsNamesExceptObjectTypes); }
        }
        /// <summary>
        /// Falls back to the effective SupportsNames, so the chain can end at supportsContainers.
        /// For example, with only SupportsContainers=True in the XML, this, SupportsNames,
        /// SupportsMove and SupportsRename are all true.
        /// </summary>
        public bool SupportsProvisionNames => supportsProvisionNames ?? SupportsNames;

        public bool SupportsContainers => supportsContainers;
        public ICollection<string> SupportsContainersExceptObjectTypes
        {
            get { return GetListFromSemicolonSeparatedString(supportsContainersExceptObjectTypes); }
        }
        /// <summary>
        /// Falls back to supportsContainers directly, not to SupportsNames.
        /// </summary>
        public bool SupportsMove => supportsMove ?? supportsContainers;

        /// <summary>
        /// Falls back to the effective SupportsNames, so an explicit SupportsNames=False turns this
        /// off even when containers are supported.
        /// </summary>
        public bool SupportsRename => supportsRename ?? SupportsNames;

        public bool SupportsExport => supportsExport;

        public bool SupportsDeltaImport => supportsDeltaImport;
        public bool SupportsSyncStatusHandler => supportsSyncStatusHandler;
        public bool CanBePasswordSyncTarget => canBePasswordSyncTarget;
        public bool PasswordSyncIsOnByDefault => passwordSyncIsOnByDefault;
        /// <summary>
        /// All five dictionaries are the instance's own objects, not copies. Changes made through
        /// them show up in what WriteXml writes.
        /// </summary>
        public IDictionary<string, PasswordSourceConfigurationEntry> PasswordsSourceConfiguration => passwordsSourceConfiguration;
        public IDictionary<string, PasswordConfigurationEntry> PasswordsConfiguration => passwordsConfiguration;
        public IDictionary<string, AccountControlConfigurationEntry> AccountControlConfiguration => accountControlConfiguration;
        public IDictionary<string, DeprovisionConfigurationEntry> DeprovisionConfiguration => deprovisionConfiguration;

        public IDictionary<string, LicenseConfigurationEntry> LicenseConfigurationEntries => licenseConfigurationEntries;
        public IEnumerable<ConnectionParameterDefinition> ConnectionParameterDefinitions => customParameters;

        /// <summary>
        /// Apart from ReadXml, this is the only way to change the instance after it is built.
        /// </summary>
        public string ConnectorPath
        {
            get { return connectorPath; }
            set { connectorPath = value; }
        }

        public bool SupportsConnectionPoints => supportsConnectionPoints;
        /// <summary>
        /// Only ReadXml sets this, and WriteXml writes it only when it is true.
        /// </summary>
        public bool SupportsSharing { get; private set; }
        public bool SupportsMultithreading { get; private set; }
        /// <summary>
        /// True when IsNotLicensed was set, and also for any connector that is neither a
        /// sync-engine connector nor has an explicit pack. For example, a connector without
        /// ConnectorPack and IsSyncEngineConnector elements counts as not licensed even if there is
        /// no IsNotLicensed element.
        /// </summary>
        public bool IsNotLicensed => isNotLicensed || (!IsSyncEngineConnector && !IsConnectorPackExplicitlySpecified);

        public bool SupportsCascadeImport { get { return _isSupportsCascadeImport; } }



        /// <summary>
        /// All string fields start empty, so the IsXExplicitlySpecified checks are false until
        /// ReadXml reads a non-empty value.
        /// </summary>
        private string id = string.Empty;
        private string name = string.Empty;
        private string version = string.Empty;
        private string connectorPack = string.Empty;
        private string connectorPackVersion = string.Empty;
        private string implementationDll = string.Empty;
        private string implementationType = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Starts as the shared empty array, so WriteXml's Length check needs no null test.
        /// </summary>
        private string[] defaultAnchor = EmptyArray<string>.Instance;
        private bool canChangeAnchor;
        /// <summary>
        /// Nullable flags use null to mean "not given". This drives the fallbacks in the getters,
        /// and WriteXml writes these flags only when they are non-null.
        /// </summary>
        private bool? supportsNames;
        private bool supportsContainers;
        /// <summary>
        /// Raw semicolon-separated text from the ExceptObjectTypes attribute. It is parsed on every
        /// read of the matching getter.
        /// </summary>
        private string supportsContainersExceptObjectTypes;
        private string supportsNamesExceptObjectTypes;
        private bool? supportsProvisionNames;
        private bool? supportsMove;
        private bool? supportsRename;
        /// <summary>
        /// These two default to true, so WriteXml writes them only when false. A missing element
        /// reads back as true.
        /// </summary>
        private bool supportsExport = true;
        private bool supportsDeltaImport = true;
        private bool supportsSyncStatusHandler;
        private bool canBePasswordSyncTarget;
        private bool passwordSyncIsOnByDefault;
        /// <summary>
        /// Keyed by object type and case-insensitive.
        /// </summary>
        private readonly DictionaryWithSuperKey<string, PasswordSourceConfigurationEntry> passwordsSourceConfiguration = new DictionaryWithSuperKey<string, PasswordSourceConfigurationEntry>(StringComparer.OrdinalIgnoreCase, string.Empty);
        private readonly DictionaryWithSuperKey<string, PasswordConfigurationEntry> passwordsConfiguration = new DictionaryWithSuperKey<string, PasswordConfigurationEntry>(StringComparer.OrdinalIgnoreCase, string.Empty);
        /// <summary>
        /// Plain case-insensitive dictionaries. A second entry whose ObjectType differs only in
        /// case makes Add in ReadXml throw ArgumentException.
        /// </summary>
        private readonly Dictionary<string, AccountControlConfigurationEntry> accountControlConfiguration = new Dictionary<string, AccountControlConfigurationEntry>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, DeprovisionConfigurationEntry> deprovisionConfiguration = new Dictionary<string, DeprovisionConfigurationEntry>(StringComparer.OrdinalIgnoreCase);
        private readonly DictionaryWithSuperKey<string, LicenseConfigurationEntry> licenseConfigurationEntries = new DictionaryWithSuperKey<string, LicenseConfigurationEntry>(StringComparer.OrdinalIgnoreCase, string.Empty);


        /// <summary>
        /// Keeps entries in the order ReadXml reads them, and WriteXml writes them back in that
        /// order.
        /// </summary>
        private readonly List<ConnectionParameterDefinition> customParameters = new List<ConnectionParameterDefinition>();

        /// <summary>
        /// Indicates whether the connector supports callbacks into the engine, for example cascade import.
        /// Off by default.
        /// </summary>
        private bool supportsConnectionPoints;
        private bool isNotLicensed;
        private bool isSyncEngineConnector;
        private bool _isSupportsCascadeImport;

        private ConnectorUIConfiguration uiConfiguration;
        private string connectorPath;

        /// <summary>
        /// Gives the Id, which is an empty string until ReadXml sets it.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }
        /// <summary>
        /// Returning null here is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            // Moves forward to the next ConnectorInfo element. If none follows, nothing is read
            // and every field keeps its default.
            if (reader.ReadToFollowing("ConnectorInfo"))
            {
                // Runs until Read returns false. Non-element nodes, including end tags, are passed
                // over, so each element is matched by its local name alone.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "Id")
                        {
                            // ReadString joins the element's text and stops at the first markup,
                            // so this reads the simple value of a leaf element.
                            id = reader.ReadString();
                        }
                        else if (reader.Name == "Name")
                        {
                            name = reader.ReadString();
                        }
                        else if (reader.Name == "ConnectorPath")
                        {
                            connectorPath = reader.ReadString();
                        }
                        else if (reader.Name == "Version")
                        {
                            version = reader.ReadString();
                        }
                        else if (reader.Name == "ConnectorPack")
                        {
                            connectorPack = reader.ReadString();
                        }
                        else if (reader.Name == "ConnectorPackVersion")
                        {
                            connectorPackVersion = reader.ReadString();
                        }
                        else if (reader.Name == "ImplementationDll")
                        {
                            implementationDll = reader.ReadString();
                        }
                        else if (reader.Name == "ImplementationType")
                        {
                            implementationType = reader.ReadString();
                        }
                        else if (reader.Name == "Description")
                        {
                            description = reader.ReadString();
                        }
                        else if (reader.Name == "CanChangeUniqueID")
                        {
                            // bool.Parse accepts "True" or "False" in any case, with surrounding
                            // whitespace. Any other text throws FormatException and stops the
                            // whole read. WriteXml writes bool.ToString(), which gives text that
                            // this accepts.
                            canChangeAnchor = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsNames")
                        {
                            // Reads the optional ExceptObjectTypes attribute before the element
                            // text. Its raw text is kept and parsed later by
                            // SupportsNamesExceptObjectTypes.
                            if (reader.MoveToAttribute("ExceptObjectTypes"))
                            {
                                supportsNamesExceptObjectTypes = reader.ReadContentAsString();
                            }
                            supportsNames = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsProvisionNames")
                        {
                            supportsProvisionNames = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsContainers")
                        {
                            // Works the same way as SupportsNames, reading the attribute for
                            // SupportsContainersExceptObjectTypes.
                            if (reader.MoveToAttribute("ExceptObjectTypes"))
                            {
                                supportsContainersExceptObjectTypes = reader.ReadContentAsString();
                            }
                            supportsContainers = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsMove")
                        {
                            supportsMove = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsRename")
                        {
                            supportsRename = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsExport")
                        {
                            supportsExport = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsDeltaImport")
                        {
                            supportsDeltaImport = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsSyncStatusHandler")
                        {
                            supportsSyncStatusHandler = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "CanBePasswordSyncTarget")
                        {
                            canBePasswordSyncTarget = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "PasswordSyncIsOnByDefault")
                        {
                            passwordSyncIsOnByDefault = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsConnectionPoints")
                        {
                            supportsConnectionPoints = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "IsNotLicensed")
                        {
                            isNotLicensed = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "IsSyncEngineConnector")
                        {
                            isSyncEngineConnector = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsCascadeImport")
                        {
                            _isSupportsCascadeImport = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "UniqueID")
                        {
                            // Splitting with RemoveEmptyEntries turns "a;;b;" into ["a","b"] and
                            // an empty element into an empty array. WriteXml joins the array back
                            // with ';'.
                            string anchorString = reader.ReadString();
                            defaultAnchor = anchorString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        else if (reader.Name == "UI")
                        {
                            uiConfiguration = XmlTools.CreateFromReader<ConnectorUIConfiguration>(reader, false);
                        }
                        else if (reader.Name == "PasswordsSourceConfiguration")
                        {
                            // ReadToDescendant moves to the first child with the entry name. The
                            // loop then goes on while the reader is on another entry start tag.
                            // Each CreateFromReader call must leave the reader past the entry it
                            // read, or the same entry would be seen again.
                            if (reader.ReadToDescendant("PasswordSourceConfigurationEntry"))
                            {
                                while (reader.IsStartElement("PasswordSourceConfigurationEntry"))
                                {
                                    PasswordSourceConfigurationEntry passwordSourceConfigurationEntry = XmlTools.CreateFromReader<PasswordSourceConfigurationEntry>(reader);
                                    // Adds through the interface property, which is the same
                                    // object as the passwordsSourceConfiguration field. Entries
                                    // are keyed by their ObjectType.
                                    PasswordsSourceConfiguration.Add(passwordSourceConfigurationEntry.ObjectType, passwordSourceConfigurationEntry);
                                }
                            }
                        }
                        else if (reader.Name == "PasswordsConfiguration")
                        {
                            if (reader.ReadToDescendant("PasswordConfigurationEntry"))
                            {
                                while (reader.IsStartElement("PasswordConfigurationEntry"))
                                {
                                    PasswordConfigurationEntry passwordConfigurationEntry = XmlTools.CreateFromReader<PasswordConfigurationEntry>(reader);
                                    passwordsConfiguration.Add(passwordConfigurationEntry.ObjectType, passwordConfigurationEntry);
                                }
                            }
                        }
                        else if (reader.Name == "AccountControlConfiguration")
                        {
                            if (reader.ReadToDescendant("AccountControlConfigurationEntry"))
                            {
                                while (reader.IsStartElement("AccountControlConfigurationEntry"))
                                {
                                    AccountControlConfigurationEntry accountControlConfigurationEntry = XmlTools.CreateFromReader<AccountControlConfigurationEntry>(reader);
                                    accountControlConfiguration.Add(accountControlConfigurationEntry.ObjectType, accountControlConfigurationEntry);
                                }
                            }
                        }
                        else if (reader.Name == "DeprovisionConfiguration")
                        {
                            if (reader.ReadToDescendant("DeprovisionConfigurationEntry"))
                            {
                                while (reader.IsStartElement("DeprovisionConfigurationEntry"))
                                {
                                    DeprovisionConfigurationEntry deprovisionConfigurationEntry = XmlTools.CreateFromReader<DeprovisionConfigurationEntry>(reader);
                                    deprovisionConfiguration.Add(deprovisionConfigurationEntry.ObjectType, deprovisionConfigurationEntry);
                                }
                            }
                        }
                        else if (reader.Name == "LicenseConfiguration")
                        {
                            if (reader.ReadToDescendant("LicenseConfigurationEntry"))
                            {
                                while (reader.IsStartElement("LicenseConfigurationEntry"))
                                {
                                    LicenseConfigurationEntry licenseConfigurationEntry = XmlTools.CreateFromReader<LicenseConfigurationEntry>(reader);
                                    licenseConfigurationEntries.Add(licenseConfigurationEntry.ObjectType, licenseConfigurationEntry);
                                }
                            }
                        }
                        else if (reader.Name == "ConnectionParameterDefinitions")
                        {
                            if (reader.ReadToDescendant("ConnectionParameterDefinition"))
                            {
                                while (reader.IsStartElement("ConnectionParameterDefinition"))
                                {
                                    // Kept in document order, with no key, so duplicates are kept.
                                    customParameters.Add(XmlTools.CreateFromReader<ConnectionParameterDefinition>(reader));
                                }
                            }
                        }
                        else if (reader.Name == "SupportsSharing")
                        {
                            SupportsSharing = bool.Parse(reader.ReadString());
                        }
                        else if (reader.Name == "SupportsMultithreading")
                        {
                            SupportsMultithreading = bool.Parse(reader.ReadString());
                        }
                        else
                        {
                            // Back Compat - Skip subtree if we no longer know this
                            using (reader.ReadSubtree())
                            {
                                
                            }
                        }
                    }
                }
            }
        }
        public void WriteXml(XmlWriter writer)
        {
            // Writes its own ConnectorInfo wrapper, which is the element ReadXml looks for.
            writer.WriteStartElement("ConnectorInfo");
            writer.WriteElementString("Id", id);
            writer.WriteElementString("Name", name);
            writer.WriteElementString("ConnectorPath", connectorPath);
            // Optional strings are written only when non-empty, so a reload recomputes the
            // Version, ConnectorPack and ConnectorPackVersion fallbacks instead of storing
            // computed values.
            if (IsVersionExplicitlySpecified)
            {
                writer.WriteElementString("Version", version);
            }
            if (IsConnectorPackExplicitlySpecified)
            {
                writer.WriteElementString("ConnectorPack", connectorPack);
            }
            if (IsConnectorPackVersionExplicitlySpecified)
            {
                writer.WriteElementString("ConnectorPackVersion", connectorPackVersion);
            }
            writer.WriteElementString("ImplementationDll", implementationDll);
            writer.WriteElementString("ImplementationType", implementationType);
            if (!string.IsNullOrEmpty(description))
            {
                writer.WriteElementString("Description", description);
            }
            if (defaultAnchor.Length > 0)
            {
                writer.WriteElementString("UniqueID", string.Join(";", defaultAnchor));
            }
            // Boolean flags whose default is false are written only when true. ReadXml leaves
            // missing flags at their defaults, so omitting them does not change the values.
            if (canChangeAnchor)
            {
                writer.WriteElementString("CanChangeUniqueID", canChangeAnchor.ToString());
            }
            // A null value is omitted so that after a reload it is still null and the fallback
            // still applies. An explicit False is written and kept.
            if (supportsNames != null)
            {
                writer.WriteStartElement("SupportsNames");
                if (!string.IsNullOrEmpty(supportsNamesExceptObjectTypes))
                {
                    writer.WriteAttributeString("ExceptObjectTypes", supportsNamesExceptObjectTypes);
                }
                // bool.ToString gives "True" or "False", which bool.Parse in ReadXml reads back.
                writer.WriteString(supportsNames.Value.ToString());
                writer.WriteEndElement();
            }
            if (supportsProvisionNames != null)
            {
                writer.WriteElementString("SupportsProvisionNames", supportsProvisionNames.Value.ToString());
            }
            // The ExceptObjectTypes attribute goes inside the SupportsContainers element, so it is
            // written only when the element itself is written.
            if (supportsContainers)
            {
                writer.WriteStartElement("SupportsContainers");
                if (!string.IsNullOrEmpty(supportsContainersExceptObjectTypes))
                {
                    writer.WriteAttributeString("ExceptObjectTypes", supportsContainersExceptObjectTypes);
                }
                writer.WriteString(supportsContainers.ToString());
                writer.WriteEndElement();
            }
            if (supportsMove != null)
            {
                writer.WriteElementString("SupportsMove", supportsMove.Value.ToString());
            }
            if (supportsRename != null)
            {
                writer.WriteElementString("SupportsRename", supportsRename.Value.ToString());
            }
            if (isSyncEngineConnector)
            {
                writer.WriteElementString("IsSyncEngineConnector", isSyncEngineConnector.ToString());
            }
            if (supportsConnectionPoints)
            {
                writer.WriteElementString("SupportsConnectionPoints", supportsConnectionPoints.ToString());
            }
            if (isNotLicensed)
            {
                writer.WriteElementString("IsNotLicensed", isNotLicensed.ToString());
            }
            // These two default to true, so they are written only when false.
            if (supportsExport == false)
            {
                writer.WriteElementString("SupportsExport", supportsExport.ToString());
            }
            if (supportsDeltaImport == false)
            {
                writer.WriteElementString("SupportsDeltaImport", supportsDeltaImport.ToString());
            }
            if (supportsSyncStatusHandler)
            {
                writer.WriteElementString("SupportsSyncStatusHandler", supportsSyncStatusHandler.ToString());
            }
            if (SupportsSharing)
            {
                writer.WriteElementString("SupportsSharing", SupportsSharing.ToString());
            }
            if (SupportsMultithreading)
            {
                writer.WriteElementString("SupportsMultithreading", SupportsMultithreading.ToString());
            }
            if (canBePasswordSyncTarget)
            {
                writer.WriteElementString("CanBePasswordSyncTarget", canBePasswordSyncTarget.ToString());
            }
            if (passwordSyncIsOnByDefault)
            {
                writer.WriteElementString("PasswordSyncIsOnByDefault", passwordSyncIsOnByDefault.ToString());
            }
            if(_isSupportsCascadeImport)
            {
                writer.WriteElementString("SupportsCascadeImport", _isSupportsCascadeImport.ToString());
            }
            // Writes the UI wrapper and lets the configuration write its contents. ReadXml hands
            // the element back to XmlTools when it meets "UI".
            if (uiConfiguration != null)
            {
                writer.WriteStartElement("UI");
                uiConfiguration.WriteXml(writer);
                writer.WriteEndElement();
            }
            // Each container element is written only when it has entries. Every entry writes
            // itself, and ReadXml expects children named after the entry type. For a round trip,
            // each entry's WriteXml output must use that element name.
            if (PasswordsSourceConfiguration.Count > 0)
            {
                writer.WriteStartElement("PasswordsSourceConfiguration");
                foreach (var passwordSourceConfigurationEntry in PasswordsSourceConfiguration.Values)
                {
                    passwordSourceConfigurationEntry.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            if (PasswordsConfiguration.Count > 0)
            {
                writer.WriteStartElement("PasswordsConfiguration");
                foreach (var passwordConfigurationEntry in PasswordsConfiguration.Values)
                {
                    passwordConfigurationEntry.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            if (AccountControlConfiguration.Count > 0)
            {
                writer.WriteStartElement("AccountControlConfiguration");
                foreach (var accountControlConfigurationEntry in AccountControlConfiguration.Values)
                {
                    accountControlConfigurationEntry.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            if (DeprovisionConfiguration.Count > 0)
            {
                writer.WriteStartElement("DeprovisionConfiguration");
                foreach (var deprovisionConfigurationEntry in DeprovisionConfiguration.Values)
                {
                    deprovisionConfigurationEntry.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            if (LicenseConfigurationEntries.Count > 0)
            {
                // The element is named LicenseConfiguration, not after the property, to match the
                // name ReadXml tests.
                writer.WriteStartElement("LicenseConfiguration");
                foreach (var licenseConfigurationEntry in LicenseConfigurationEntries.Values)
                {
                    licenseConfigurationEntry.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            if (customParameters.Count > 0)
            {
                writer.WriteStartElement("ConnectionParameterDefinitions");
                // Goes through the same list as customParameters, using the public property.
                foreach (var customParameter in ConnectionParameterDefinitions)
                {
                    customParameter.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            // Closes ConnectorInfo.
            writer.WriteEndElement();
        }
    }
}
