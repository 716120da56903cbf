/*
 * Base for configuration types that save themselves as XML. The self-referencing type parameter
 * lets Clone return the derived type. Clone writes this instance to XML text and parses that text
 * back, so a clone holds only what WriteXml writes and ReadXml reads.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    public abstract class ConfigurationObject<TypeOf> : IXmlSerializable
        where TypeOf : ConfigurationObject<TypeOf>, new()
    {
        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);

        public string XmlRepresentation
        {
            get { return XmlTools.GetXmlRepresentation(this); }
        }

        public TypeOf Clone()
        {
            return XmlTools.CreateFromXmlString<TypeOf>(XmlRepresentation);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
