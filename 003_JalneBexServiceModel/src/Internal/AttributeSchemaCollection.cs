/*
 * Holds attribute schemas keyed by name, with lookup that ignores case, and reads and writes them
 * as an "attrs" XML element. Every mutation path of the base collection goes through a read-only
 * check. After MakeReadOnly, any add, insert, replace, remove or clear throws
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
    /// Specifies a collection of attribute schemas.
    /// </summary>
    public class AttributeSchemaCollection : KeyedCollection<string, AttributeSchema>, IXmlSerializable
    {
        bool _isReadOnly;

        /// <summary>
        /// Ctor.
        /// </summary>
        public AttributeSchemaCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// The key is the schema Name, so adding a second schema whose name differs only in case
        /// throws, because the base collection uses the ignore-case comparer.
        /// </summary>
        protected override string GetKeyForItem(AttributeSchema item)
        {
            return item.Name;
        }

        protected override void SetItem(int index, AttributeSchema item)
        {
            CheckReadOnly();
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            CheckReadOnly();
            base.ClearItems();
        }

        protected override void InsertItem(int index, AttributeSchema item)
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

        /// <summary>
        /// Makes the collection read-only. Not thread safe!
        /// </summary>
        public void MakeReadOnly()
        {
            // This is a one-way switch: nothing clears the flag, so a frozen collection stays
            // frozen.
            _isReadOnly = true;
        }

        public bool TryGetValue(string name, out AttributeSchema attributeSchema)
        {
            // The base lookup dictionary is created on the first add. An empty collection has
            // none, so this returns false with a null result instead of throwing.
            IDictionary<string, AttributeSchema> dictionary = Dictionary;
            if (dictionary != null)
            {
                return dictionary.TryGetValue(name, out attributeSchema);
            }
            attributeSchema = null;
            return false;
        }

        #region Implementation of IXmlSerializable
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "attrs":
                                // Each "a" child is parsed into one schema and added. The loop
                                // relies on every parse moving the reader past the element it
                                // read, and a duplicate name or a frozen collection makes Add
                                // throw.
                                if (reader.ReadToDescendant("a"))
                                {
                                    while (reader.IsStartElement("a"))
                                    {
                                        AttributeSchema attr = XmlTools.CreateFromReader<AttributeSchema>(reader);
                                        Add(attr);
                                    }
                                }
                                break;
                        }
                        break;
                }
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Schemas are written in collection order, each through its own WriteXml, inside one
            // "attrs" element; an empty collection still yields an empty element.
            writer.WriteStartElement("attrs");

            foreach (var attr in this)
            {
                attr.WriteXml(writer);
            }

            writer.WriteEndElement();
        }
        #endregion
    }
}
