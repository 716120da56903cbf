using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// Represents the schema for a repository.
	/// </summary>
    public sealed class Schema : IXmlSerializable
	{
        /// <summary>
        /// Filled through AddClass and locked by MakeReadOnly; reading it from AllClasses gives the
        /// live collection.
        /// </summary>
        private ClassSchemaCollection classes = new ClassSchemaCollection();
        
        /// <summary>
        /// Ctor.
        /// </summary>
        public Schema()
        {
        }

        /// <summary>
        /// Attempts to retrieve the class schema specified by the class name.
        /// </summary>
        /// <param name="name">Name of the class to return the schema for.</param>
        /// <returns>The schema if the class name was found, null if it was not found</returns>
        public ClassSchema GetClass(string name)
        {
            // Gives null for an unknown name rather than throwing.
            ClassSchema result;
            classes.TryGetValue(name, out result);
            return result;
        }

        /// <summary>
        /// Determines whether or not schema information is available for a specified class.
        /// </summary>
        /// <param name="name">Name of the class to check for.</param>
        /// <returns>True if class schema information is available, otherwise false.</returns>
        public bool ContainsClass(string name)
        {
            return classes.Contains(name);
        }
        
        /// <summary>
		/// Gets all class in the schema.
		/// </summary>
		public ClassSchemaCollection AllClasses
		{
            get { return classes; }
		}

		/// <summary>
		/// Merges attributes across all classes, keeping the first one found for each name
		/// (ignoring case). It builds a new unlocked collection on every call.
		/// </summary>
		public AttributeSchemaCollection AllAttributes
		{
			get
			{
				var attributes = new AttributeSchemaCollection();
				foreach (ClassSchema cs in classes)
				{
					foreach (AttributeSchema attr in cs.Attributes)
					{
						if (!attributes.Contains(attr.Name))
						{
							attributes.Add(attr);
						}
					}
				}
				return attributes;
			}
		}

        /// <summary>
        /// Gets the XmlSerializable representation of this object.
        /// </summary>
        public string XmlRepresentation
        {
            get { return XmlTools.GetXmlRepresentation(this); }
        }

        /// <summary>
        /// Throws once the schema is read-only, or when a class with the same name is already
        /// present.
        /// </summary>
        internal void AddClass(ClassSchema classSchema)
        {
            classes.Add(classSchema);
        }

        internal void MakeReadOnly()
        {
            classes.MakeReadOnly();
        }

        #region Implementation of IXmlSerializable
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "schema":
                                // NOTE: Just skip to the next element.
                                break;

                            // Classes are added one by one through AddClass, so a name already
                            // present throws.
                            case "classes":
                                ClassSchemaCollection cls = XmlTools.CreateFromReader<ClassSchemaCollection>(reader);
                                foreach (ClassSchema cs in cls)
                                {
                                    AddClass(cs);
                                }
                                break;
                        }
                        break;
                }
            }
        }

		public void WriteXml(XmlWriter writer)
		{
		    // Output is a "schema" root around the "classes" element, which matches what ReadXml
		    // looks for.
		    writer.WriteStartElement("schema");

		    classes.WriteXml(writer);

		    writer.WriteEndElement();
		}
        #endregion
    }
}
