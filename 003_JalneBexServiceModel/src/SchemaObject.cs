/*
 * Base for schema items that holds a name and an optional display name, with helpers that
 * subclasses call to read and write both as XML attributes of their own element.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel
{
    public abstract class SchemaObject
    {
        private string name;
        private string displayName;

        public SchemaObject ()
        {}

        internal SchemaObject (string name, string displayName)
        {
            this.name = name;
            // A display name that is empty or equal to the name is not stored, so DisplayName
            // falls back to the name and WriteXmlAttributes leaves it out.
            if (!string.IsNullOrEmpty(displayName) && displayName != name)
            {
                this.displayName = displayName;
            }
        }

        public string Name
        {
            get { return name; }
        }

        public string DisplayName
        {
            get { return displayName ?? name; }
        }



        protected void ReadXmlAttributes (XmlReader reader)
        {
            if (reader.MoveToAttribute("name"))
            {
                name = reader.ReadContentAsString();
            }

            // Taken as read, without the empty-or-equal check that the constructor applies.
            if (reader.MoveToAttribute("displayName"))
            {
                displayName = reader.ReadContentAsString();
            }
        }


        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "0#",
            Justification = "System.Xml.XmlWriter.WriteAttributeString(System.String,System.String)")]
        protected void WriteXmlAttributes (XmlWriter writer)
        {
            writer.WriteAttributeString("name", name);
            if (displayName != null)
            {
                writer.WriteAttributeString("displayName", displayName);
            }
        }
    }
}
