/*
 * License configuration entry naming one object type, read from and written to XML as a
 * LicenseConfigurationEntry element with an ObjectType child.
 */
using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using JalneBex.ServiceModel;
namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents a license configuration entry for a given object.
    /// </summary>
    [Serializable]
    public class LicenseConfigurationEntry : IXmlSerializable
    {
        private string objectType = string.Empty;

        /// <summary>
        /// Gets the object type associated with this license configuration entry.
        /// </summary>
        public string ObjectType
        {
            get
            {
                return this.objectType;
            }
        }

        #region IXMLSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Skips ahead to the first entry element; if none is found, the object type stays
            // empty. After that it reads until the reader has no more nodes, so when several
            // ObjectType elements follow, including any beyond the entry element, the last one
            // wins.
            if (reader.ReadToFollowing("LicenseConfigurationEntry"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "ObjectType") objectType = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("LicenseConfigurationEntry");
            writer.WriteElementString("ObjectType", this.objectType);
            writer.WriteEndElement();
        }

        #endregion

    }
}
