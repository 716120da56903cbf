/*
 * Holds class schemas keyed by name, with lookup that ignores case, and reads and writes them as a
 * "classes" XML element. It can be frozen together with every schema it contains. All mutation
 * overrides pass a read-only check first, so once frozen any change throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Specifies a collection of class schemas.
    /// </summary>
    public class ClassSchemaCollection : KeyedCollection<string, ClassSchema>, IXmlSerializable
    {
        bool _isReadOnly;

        /// <summary>
        /// Ctor.
        /// </summary>
        public ClassSchemaCollection()
            :base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Keys are the schema names, so a second class whose name differs only in case makes Add
        /// throw.
        /// </summary>
        protected override string GetKeyForItem(ClassSchema item)
        {
            return item.Name;
        }

        protected override void SetItem(int index, ClassSchema item)
        {
            CheckReadOnly();
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            CheckReadOnly();
            base.ClearItems();
        }

        protected override void InsertItem(int index, ClassSchema item)
        {
            CheckReadOnly();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckReadOnly();
            base.RemoveItem(index);
        }

        private void CheckReadOnly()
        {
            if (_isReadOnly)
            {
                throw new InvalidOperationException();
            }
        }

        internal void MakeReadOnly()
        {
            // Each schema's attributes are frozen first and then the collection itself. Afterwards
            // neither the set of classes nor any class's attributes can change.
            foreach (var cs in this)
            {
                cs.MakeReadOnly();
            }

            _isReadOnly = true;
        }

        public bool TryGetValue(string name, out ClassSchema classSchema)
        {
            // The base dictionary exists only after the first add, so an empty collection returns
            // false and null here rather than throwing.
            IDictionary<string, ClassSchema> dictionary = Dictionary;
            if (dictionary != null)
            {
                return dictionary.TryGetValue(name, out classSchema);
            }
            classSchema = null;
            return false;
        }

        /// <summary>
        /// Gets the XmlSerializable representation of this object.
        /// </summary>
        public string XmlRepresentation
        {
            get { return XmlTools.GetXmlRepresentation(this); }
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
                            case "classes":
                                // Each "class" child is parsed into its own ClassSchema and added
                                // in document order. The loop depends on each parse leaving the
                                // reader past that element, and a duplicate name makes Add throw.
                                if (reader.ReadToDescendant("class"))
                                {
                                    while (reader.IsStartElement("class"))
                                    {
                                        ClassSchema classSchema = XmlTools.CreateFromReader<ClassSchema>(reader);
                                        Add(classSchema);
                                    }
                                }
                                break;
                        }
                        break;
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes every class in collection order inside the single "classes" element that
            // ReadXml looks for.
            writer.WriteStartElement("classes");

            foreach (var classSchema in this)
            {
                classSchema.WriteXml(writer);
            }

            writer.WriteEndElement();
        }
        #endregion
    }
}
