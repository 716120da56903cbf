/*
 * Holds two configuration strings, an object type and a deprovision attribute, and moves them to
 * and from XML by hand through IXmlSerializable. WriteXml wraps both values in a
 * DeprovisionConfigurationEntry element with ObjectType and DeprovisionAttr children. ReadXml
 * looks for that same wrapper name and fills the fields from the child elements. The properties
 * are read-only, so ReadXml is the only way to set the values after construction.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

namespace JalneBex.ServiceModel
{
	[System.Serializable()]
	public class DeprovisionConfigurationEntry : IXmlSerializable
	{
        /// <summary>
        /// Both values start empty, so a value whose element is absent from the XML reads back as
        /// an empty string rather than null.
        /// </summary>
        private string objectType = string.Empty;
        
        private string deprovisionAttr = string.Empty;

        public string ObjectType
        {
            get
            {
                return objectType; 
            }
        }

        public string DeprovisionAttr
        {
            get
            {
                return deprovisionAttr;
            }
        }

        /// <summary>
        /// Этот метод зарезервирован и не должен использоваться. При реализации IXmlSerializable
        /// следует возвращать null вместо XmlSchema
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }


        public void ReadXml(System.Xml.XmlReader reader)
        {
            // ReadToFollowing skips forward to the next wrapper element. If there is none, the
            // loop never runs and both fields keep their current values.
            if (reader.ReadToFollowing("DeprovisionConfigurationEntry"))
            {
                // Reading goes on until the reader has no more nodes. Each ObjectType or
                // DeprovisionAttr element it meets sets the matching field, and a later element
                // replaces an earlier one. Elements with any other name are passed over.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "ObjectType")
                            objectType = reader.ReadString();
                        else if (reader.Name == "DeprovisionAttr")
                            deprovisionAttr = reader.ReadString();
                    }
                }
            }
        }


        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The wrapper name written here must match the name ReadXml searches for, or a round
            // trip would leave both values empty.
            writer.WriteStartElement("DeprovisionConfigurationEntry");
            writer.WriteElementString("ObjectType", objectType);
            writer.WriteElementString("DeprovisionAttr", deprovisionAttr);
            writer.WriteEndElement();
        }
    }
}
