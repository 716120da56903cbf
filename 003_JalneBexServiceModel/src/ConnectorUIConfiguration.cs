using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Encapsulates UI configuration for a given connector.
    /// </summary>
    public class ConnectorUIConfiguration : IXmlSerializable
    {
        /// <summary>
        /// Starts as the empty string, so it stays empty when the XML has no such element.
        /// </summary>
        private string implementationDll = string.Empty;

        /// <summary>
        /// Get the dll containing the UI for this connector.
        /// </summary>
        public String ImplementationDll
        {
            get { return this.implementationDll; }
        }

        private string implementationType = string.Empty;

        /// <summary>
        /// Get the type name for UI implementation for this connector.
        /// </summary>
        public String ImplementationType
        {
            get { return this.implementationType; }
        }

        #region IXMLSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads to the end of the input and takes the last "ImplementationDll" and
        /// "ImplementationType" elements it finds at any depth; other elements are ignored.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "ImplementationDll") implementationDll = reader.ReadString();
                    else if (reader.Name == "ImplementationType") implementationType = reader.ReadString();
                    //Don't care about other elements for now
                }
            }
        }

        /// <summary>
        /// Writes bare elements with no wrapper; the caller supplies the enclosing element.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteElementString("ImplementationDll", this.implementationDll);
            writer.WriteElementString("ImplementationType", this.implementationType);
        }

        #endregion
    }
}
