/*
 * A Connection holds the configuration of one named connection. That covers its Guid identity,
 * connector id, description and shared flag, plus local and remote parameter lists, unique-id
 * attribute names, scope nodes, filters per object type, a password-sync flag, a duplicate-anchor
 * strategy and extension handlers. The collections are created once and exposed only through
 * getters, so callers change them in place. WriteXml writes one "connection" element with a child
 * section for each part. ReadXml finds those sections by tag name in one flat scan, and hands each
 * nested item to XmlTools.CreateFromReader for its own type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using QC = JalneBex.UnifiedConnectorModel;
using Q3 = JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class Connection : IdentifiedConfigurationObject<Connection>
    {
        #region Constructors
        public Connection()
        {
        }

        public Connection(Guid id)
            : base(id)
        {
        }
        #endregion

        const String connectionTag = "connection";
        const String uniqueIdTag = "uniqueId";
        const String uniqueIdAttributeTag = "uniqueIdAttr";
        const String connectionParamsTag = "connectionParams";
        const String connectionParamsRemoteTag = "connectionParamsRemoted";
        const String scopeTag = "scope";
        const String filtersTag = "filters";
        const String objectTypeFilterTag = "objectTypeFilter";
        const String pwdSyncOptionsTag = "pwdSyncOptions";
        const String pwdSyncScriptTag = "pwdSyncScript";
        const String extensionHandlersTag = "extensionHandlers";
        const String idAttributeName = "id";
        const String nameAttributeName = "name";
        const String descriptionAttributeName = "description";
        const String isSharedName = "isShared";
        const String connectorIdAttributeName = "connectorId";
        const String objectTypeAttributeName = "objectType";
        const String isPwdSyncEnabledAttributeName = "isPwdSyncEnabled";
        const String runScriptAttributeName = "runScript";
        const String dupAnchorStrategyTag = "dupAnchorStrategy";
        /// <summary>
        /// Holds the enum's default value until it is set or read from XML.
        /// </summary>
        AnchorStrategy dupAnchorStrategy;

        String name = String.Empty;
        String description = String.Empty;
        String connectorId = String.Empty;
        /// <summary>
        /// These collections are never replaced, and ReadXml only adds to them, so reading into a
        /// Connection that already holds entries keeps the earlier entries.
        /// </summary>
        readonly ConnectionParameterCollection connectionParams = new ConnectionParameterCollection();
        readonly ConnectionParameterCollection connectionParamsRemote = new ConnectionParameterCollection();
        readonly QC.QcAttributeNameCollection uniqueIdAttributes = new QC.QcAttributeNameCollection();
        readonly ScopeNodeCollection scope = new ScopeNodeCollection();
        /// <summary>
        /// Keys are object type names compared without regard to case and kept sorted. "User" and
        /// "user" are therefore one key, and WriteXml writes filters in key order.
        /// </summary>
        readonly IDictionary<String, Filter> filters = new SortedDictionary<String, Filter>(StringComparer.OrdinalIgnoreCase);
        readonly PasswordSynchronizationOptions passSyncOptions = new PasswordSynchronizationOptions();
        ConnectionExtensionHandlers extensionHandlers = new ConnectionExtensionHandlers();

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        public String ConnectorId
        {
            get { return connectorId; }
            set { connectorId = value; }
        }

        public ConnectionParameterCollection ConnectionParameters
        {
            get { return connectionParams; }
        }

        public ConnectionParameterCollection RemoteAccessParameters
        {
            get { return connectionParamsRemote; }
        }

        public QC.QcAttributeNameCollection UniqueIdAttributes
        {
            get { return uniqueIdAttributes; }
        }

        public ScopeNodeCollection Scope
        {
            get { return scope; }
        }

        public IDictionary<String, Filter> Filters
        {
            get { return filters; }
        }

        public PasswordSynchronizationOptions PasswordSyncOptions
        {
            get { return passSyncOptions; }
        }

        public AnchorStrategy DupAnchorStrategy
        {
            get { return dupAnchorStrategy; }
            set { dupAnchorStrategy = value; }
        }

        public ConnectionExtensionHandlers ExtensionHandlers
        {
            get { return extensionHandlers; }
        }

        public Boolean IsShared { get; set; }


        /// <summary>
        /// True only when the remote parameters hold "useRemotedConnector" and its value parses as
        /// a Boolean true. Boolean.TryParse accepts "true" or "True", but "1" or "yes" give false,
        /// as does a missing parameter.
        /// </summary>
        public Boolean UseRemoteConnector
        {
            get
            {
                ConnectionParameter param;
                Boolean bVal = false;
                if (RemoteAccessParameters.TryGetValue("useRemotedConnector", out param))
                {
                    String sVal = param.Value;
                    Boolean.TryParse(sVal, out bVal);
                }
                return bVal;
            }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads nodes until the reader is exhausted and dispatches on element name alone. The
            // wrapper elements uniqueId and filters have no case, so the scan goes straight to
            // their child elements.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case connectionTag:
                            if (reader.MoveToAttribute(idAttributeName))
                                Id = new Guid(reader.ReadContentAsString());
                            if (reader.MoveToAttribute(nameAttributeName))
                                name = reader.ReadContentAsString();
                            if (reader.MoveToAttribute(connectorIdAttributeName))
                                connectorId = reader.ReadContentAsString();
                            if (reader.MoveToAttribute(descriptionAttributeName))
                                description = reader.ReadContentAsString();
                            // Parsed leniently: any text that is not a Boolean leaves IsShared
                            // false. By contrast, the password-sync flag below throws on bad
                            // input.
                            if (reader.MoveToAttribute(isSharedName))
                            {
                                string sVal = reader.ReadContentAsString();
                                Boolean bVal = false;
                                Boolean.TryParse(sVal, out bVal);
                                this.IsShared = bVal;
                            }
                            break;
                        // Each uniqueIdAttr element adds one name. Repeated names are added again,
                        // unless the collection itself refuses them.
                        case uniqueIdAttributeTag:
                            uniqueIdAttributes.Add(reader.ReadString());
                            break;
                        case connectionParamsTag:
                            // Without this guard, Read on an empty <connectionParams/> would move
                            // past it, and the loop would take the following sibling elements as
                            // parameters.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // IsStartElement first skips whitespace and comments. The loop
                                // stops at the first node that is not a start element, normally
                                // the section's end tag, so every item must be consumed by
                                // CreateFromReader for the loop to advance.
                                while (reader.IsStartElement())
                                {
                                    connectionParams.Add(QC.Internal.XmlTools.CreateFromReader<ConnectionParameter>(reader));
                                }
                            }
                            break;
                        case connectionParamsRemoteTag:
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                while (reader.IsStartElement())
                                {
                                    connectionParamsRemote.Add(QC.Internal.XmlTools.CreateFromReader<ConnectionParameter>(reader));
                                }
                            }
                            break;
                        case scopeTag:
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                while (reader.IsStartElement())
                                {
                                    scope.Add(QC.Internal.XmlTools.CreateFromReader<ScopeNode>(reader));
                                }
                            }
                            break;
                        // The objectType attribute is required. Read moves from the attribute to
                        // the next node, and only a start element there is parsed as the Filter.
                        // Dictionary Add throws ArgumentException on a repeated object type,
                        // including one that differs only in case.
                        case objectTypeFilterTag:
                            if (reader.MoveToAttribute(objectTypeAttributeName))
                            {
                                String objectType = reader.ReadContentAsString();
                                if (reader.Read() && reader.IsStartElement())
                                {
                                    Filter filter = QC.Internal.XmlTools.CreateFromReader<Filter>(reader);
                                    filters.Add(objectType, filter);
                                }
                            }
                            break;
                        case pwdSyncOptionsTag:
                            if (reader.MoveToAttribute(isPwdSyncEnabledAttributeName))
                            {
                                // ReadContentAsBoolean accepts "true", "false", "1" or "0", and
                                // throws FormatException on anything else.
                                this.passSyncOptions.IsPasswordSyncEnabled = reader.ReadContentAsBoolean();
                            }
                            break;
                        case dupAnchorStrategyTag:
                            // An empty element leaves the strategy unchanged. A name that is
                            // present must match an AnchorStrategy member exactly, or Enum.Parse
                            // throws.
                            String strategy = reader.ReadString();
                            if( !String.IsNullOrEmpty(strategy) ) 
                                this.dupAnchorStrategy = (AnchorStrategy) Enum.Parse(typeof(AnchorStrategy), strategy);
                            break;
                        case extensionHandlersTag:
                            // The same empty-element guard as the parameter sections, applied to
                            // extension handlers.
                            if (!reader.IsEmptyElement)
                            {
                                if ((reader.Read()))
                                {
                                    while (reader.IsStartElement())
                                    {
                                        extensionHandlers.Add(QC.Internal.XmlTools.CreateFromReader<ConnectionExtensionHandler>(reader));
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(connectionTag);
            writer.WriteAttributeString(idAttributeName, Id.ToString("B"));
            writer.WriteAttributeString(nameAttributeName, name);
            writer.WriteAttributeString(connectorIdAttributeName, connectorId);
            writer.WriteAttributeString(descriptionAttributeName, description);
            // Boolean.ToString writes "True" or "False", both of which Boolean.TryParse reads
            // back.
            writer.WriteAttributeString(isSharedName, IsShared.ToString());
            // The uniqueId wrapper is written even though ReadXml only looks at its uniqueIdAttr
            // children.
            writer.WriteStartElement(uniqueIdTag);
            foreach (String attr in uniqueIdAttributes)
                writer.WriteElementString(uniqueIdAttributeTag, attr);
            writer.WriteEndElement();
            writer.WriteStartElement(connectionParamsTag);
            foreach (ConnectionParameter param in connectionParams)
                param.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement(connectionParamsRemoteTag);
            foreach (ConnectionParameter param in connectionParamsRemote)
                param.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement(scopeTag);
            foreach (ScopeNode base_ in scope)
                base_.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement(filtersTag);
            foreach (KeyValuePair<String, Filter> pair in filters)
            {
                writer.WriteStartElement(objectTypeFilterTag);
                writer.WriteAttributeString(objectTypeAttributeName, pair.Key);
                pair.Value.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement(pwdSyncOptionsTag);
            writer.WriteAttributeString(isPwdSyncEnabledAttributeName, XmlConvert.ToString(passSyncOptions.IsPasswordSyncEnabled));
            writer.WriteEndElement();
            // Written as element text holding the enum name, which is the form ReadXml passes to
            // Enum.Parse.
            writer.WriteElementString(dupAnchorStrategyTag, this.dupAnchorStrategy.ToString() );
            writer.WriteStartElement(extensionHandlersTag);
            foreach (ConnectionExtensionHandler handler in extensionHandlers)
            {
                handler.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
