/*
 * Copies a connection point description into a mutable object and turns it into XML and back
 * through IXmlSerializable. One constructor copies every value from another
 * IConnectionPointDescription. The parameterless one sets empty strings, empty GUIDs,
 * DateTime.MinValue and an empty action list; ReadXml depends on that list because it appends
 * supported actions to it. WriteXml emits a connection-point-description element with one child
 * per property. ReadXml finds that element and matches the children by name, so their order
 * doesn't matter. XmlRepresentation hands the instance to XmlTools to get its XML text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel.Internal;
using JalneBex.UnifiedConnectorModel;
using System.Globalization;

namespace JalneBex.ServiceModel.Internal
{
    public class ConnectionPointDescriptionRemote : IConnectionPointDescription, IXmlSerializable
    {
        /// <summary>
        /// Creates new connection point description from remote description
        /// </summary>
        public ConnectionPointDescriptionRemote(IConnectionPointDescription connectionPoint)
        {
            // Each value is assigned as is; SupportedActions takes the source's list reference, so
            // both objects share one list.
            CompanyName = connectionPoint.CompanyName;
            ProductName = connectionPoint.ProductName;
            ProductVersion = connectionPoint.ProductVersion;
            ProtocolVersion = connectionPoint.ProtocolVersion;
            ServiceURL = connectionPoint.ServiceURL;
            ConnectionId = connectionPoint.ConnectionId;
            QuickConnectServiceDNSName = connectionPoint.QuickConnectServiceDNSName;
            LastUpdated = connectionPoint.LastUpdated;
            ReplicationGroupId = connectionPoint.ReplicationGroupId;
            Site = connectionPoint.Site;
            ServiceId = connectionPoint.ServiceId;
            SupportedActions = connectionPoint.SupportedActions;
            UpdatePeriod = connectionPoint.UpdatePeriod;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless form. It starts every property at an empty value
        /// so elements missing from the XML keep defined defaults. SupportedActions must be a live
        /// list because ReadXml adds to it.
        /// </summary>
        public ConnectionPointDescriptionRemote()
        {
            CompanyName = string.Empty;
            ProductName = string.Empty;
            ProductVersion = string.Empty;
            ProtocolVersion = Guid.Empty;
            ServiceURL = string.Empty;
            ConnectionId = Guid.Empty;
            QuickConnectServiceDNSName = string.Empty;
            LastUpdated = DateTime.MinValue;
            ReplicationGroupId = Guid.Empty;
            ServiceId = Guid.Empty;
            Site = string.Empty;
            SupportedActions = new List<string>();
            UpdatePeriod = 0;
        }

        /// <summary>
        /// Recomputed through XmlTools on every read; nothing is cached.
        /// </summary>
        public string XmlRepresentation
        {
            get
            {
                return XmlTools.GetXmlRepresentation(this);
            }
        }

        /// <summary>
        /// IXmlSerializable implementations conventionally return null here, so no schema is
        /// offered.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Advances to the first connection-point-description element and changes nothing if there
        /// is none. After that it walks every following node, fills the property whose element name
        /// matches and skips unknown names. Guid and int values are parsed directly, so malformed
        /// text throws FormatException, while an unparsable last-updated value is silently ignored.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.ReadToFollowing("connection-point-description"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "company-name")
                        {
                            CompanyName = reader.ReadString();
                        }
                        else if (reader.Name == "product-name")
                        {
                            ProductName = reader.ReadString();
                        }
                        else if (reader.Name == "product-version")
                        {
                            ProductVersion = reader.ReadString();
                        }
                        else if (reader.Name == "protocol-version")
                        {
                            // The Guid constructor accepts the braced B form that WriteXml writes,
                            // as well as other standard forms.
                            ProtocolVersion = new Guid(reader.ReadString());
                        }
                        else if (reader.Name == "service-url")
                        {
                            ServiceURL = reader.ReadString();
                        }
                        else if (reader.Name == "connection-id")
                        {
                            ConnectionId = new Guid(reader.ReadString());
                        }
                        else if (reader.Name == "qc-service-dns-name")
                        {
                            QuickConnectServiceDNSName = reader.ReadString();
                        }
                        else if (reader.Name == "last-updated")
                        {
                            DateTime date;
                            var strDate = reader.ReadString();
                            // Text without an offset is taken as UTC and the result is normalized
                            // to UTC, which matches the offset-free UTC text WriteXml produces.
                            if (DateTime.TryParse(strDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date))
                            {
                                LastUpdated = date.ToUniversalTime();
                            }
                        }
                        else if (reader.Name == "replication-group-id")
                        {
                            ReplicationGroupId = new Guid(reader.ReadString());
                        }
                        else if (reader.Name == "service-id")
                        {
                            ServiceId = new Guid(reader.ReadString());
                        }
                        else if (reader.Name == "site")
                        {
                            Site = reader.ReadString();
                        }
                        else if (reader.Name == "supported-action")
                        {
                            // Appends, so each supported-action element adds one entry to whatever
                            // the list already holds.
                            SupportedActions.Add(reader.ReadString());
                        }
                        else if (reader.Name == "update-period")
                        {
                            // int.Parse throws on empty or non-numeric text.
                            UpdatePeriod = int.Parse(reader.ReadString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the wrapper element that ReadXml searches for and then one child per property.
        /// Supported actions go last with one element each, so an empty list writes none.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("connection-point-description");
            writer.WriteElementString("company-name", CompanyName);
            writer.WriteElementString("product-name", ProductName);
            writer.WriteElementString("product-version", ProductVersion);
            // Format B writes the GUID as hyphenated hex digits wrapped in braces.
            writer.WriteElementString("protocol-version", ProtocolVersion.ToString("B"));
            writer.WriteElementString("service-url", ServiceURL);
            writer.WriteElementString("connection-id", ConnectionId.ToString("B"));
            writer.WriteElementString("qc-service-dns-name", QuickConnectServiceDNSName);
            // Converted to UTC and formatted with the invariant culture so the text doesn't depend
            // on the machine's culture; the text carries no offset, which ReadXml handles with
            // AssumeUniversal.
            writer.WriteElementString("last-updated", LastUpdated.ToUniversalTime().ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("replication-group-id", ReplicationGroupId.ToString("B"));
            writer.WriteElementString("service-id", ServiceId.ToString("B"));
            writer.WriteElementString("site", Site);
            writer.WriteElementString("update-period", UpdatePeriod.ToString());
            foreach (var action in SupportedActions)
            {
                writer.WriteElementString("supported-action", action);
            }
            writer.WriteEndElement();
        }

        #region IConnectionPointDescription Members

        public string CompanyName
        {
            get;
            set;
        }

        public string ProductName
        {
            get;
            set;
        }

        public string ProductVersion
        {
            get;
            set;
        }

        public Guid ProtocolVersion
        {
            get;
            set;
        }

        public string ServiceURL
        {
            get;
            set;
        }

        public Guid ConnectionId
        {
            get;
            set;
        }

        public string QuickConnectServiceDNSName
        {
            get;
            set;
        }

        public DateTime LastUpdated
        {
            get;
            set;
        }

        public Guid ReplicationGroupId
        {
            get;
            set;
        }

        public Guid ServiceId
        {
            get;
            set;
        }

        public string Site
        {
            get;
            set;
        }

        /// <summary>
        /// Must be non-null and writable before ReadXml runs, because reading adds to it rather
        /// than replacing it.
        /// </summary>
        public IList<string> SupportedActions
        {
            get;
            set;
        }

        public int UpdatePeriod
        {
            get;
            set;
        }
        #endregion
    }

}
