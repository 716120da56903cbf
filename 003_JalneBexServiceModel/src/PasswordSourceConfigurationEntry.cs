/*
 * Holds a single configuration value, an object type, and moves it to and from XML by hand through
 * IXmlSerializable. WriteXml puts the value in an ObjectType child of a
 * PasswordSourceConfigurationEntry wrapper element. ReadXml searches for that wrapper and takes
 * the value from the ObjectType elements after it. With no setter, ReadXml is the only way to
 * change the value.
 */
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace  JalneBex.ServiceModel
{
	[System.Serializable()]
	public class PasswordSourceConfigurationEntry : IXmlSerializable
	{
        /// <summary>
        /// Starts empty, so a missing ObjectType element leaves an empty string rather than null.
        /// </summary>
        private string objectType = string.Empty;


        public string ObjectType
        {
            get
            {
                return objectType; 
            }
        }


        #region IXmlSerializable Members

        /// <summary>
        /// Этот метод зарезервирован и не должен использоваться. При реализации 
        /// IXmlSerializable следует возвращать null вместо XmlSchema
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }


        public void ReadXml(System.Xml.XmlReader reader)
        {
            // If no wrapper element follows the reader's position, nothing is read and objectType
            // keeps its current value.
            if (reader.ReadToFollowing("PasswordSourceConfigurationEntry"))
            {
                // Reading goes on until the reader has no more nodes. Each ObjectType element met
                // replaces the value from the one before, and other elements are passed over.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "ObjectType")
                            objectType = reader.ReadString();
                    }
                }
            }
        }


        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // This wrapper name must match the one ReadXml searches for, or a round trip would
            // leave ObjectType empty.
            writer.WriteStartElement("PasswordSourceConfigurationEntry");
            writer.WriteElementString("ObjectType", objectType);
            writer.WriteEndElement();
        }
        #endregion
    }
}
