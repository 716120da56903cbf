/*
 * Holds a list of sub-filters and two lists of anchor Guids, one for explicit includes and one for
 * explicit excludes, and reads and writes them as a single filter XML element. The
 * IList<SubFilter> members forward to the inner sub-filter collection, while the anchor lists are
 * exposed directly and edited in place. WriteXml emits the sub-filters first, then an include
 * block and an exclude block, each only when its list is non-empty. ReadXml accepts those children
 * in any order and uses FillGuids to parse each anchor block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    public class Filter : ConfigurationObject<Filter>, IList<SubFilter>
    {
        #region Xml serialization members
        private const string filterTag = "filter";
        private const string explicitlyExcludeTag = "explicitlyExclude";
        private const string explicitlyIncludeTag = "explicitlyInclude";
        private const string filterExplicitlyItemTag = "item";
        private const string filterExplicitlyItemIdAttr = "id";
        #endregion

        /// <summary>
        /// The concrete type is ConfigurationObjectsCollection, so IsReadOnly and any rules on
        /// adding or removing through the IList members come from that collection rather than from
        /// this class.
        /// </summary>
        private readonly IList<SubFilter> subFilters = new ConfigurationObjectsCollection<SubFilter>();
        /// <summary>
        /// Both anchor lists start empty. ReadXml appends to them without clearing, so reading into
        /// an instance that already holds anchors keeps the old entries as well.
        /// </summary>
        private readonly IList<Guid> explicitlyIncludeAnchors = new List<Guid>();
        private readonly IList<Guid> explicitlyExcludeAnchors = new List<Guid>();

        #region implementation of IList<SubFilter>
        public int IndexOf(SubFilter item)
        {
            return subFilters.IndexOf(item);
        }

        public void Insert(int index, SubFilter item)
        {
            subFilters.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            subFilters.RemoveAt(index);
        }

        public SubFilter this[int index]
        {
            get { return subFilters[index]; }
            set { subFilters[index] = value; }
        }

        public void Add(SubFilter item)
        {
            subFilters.Add(item);
        }

        public void Clear()
        {
            subFilters.Clear();
        }

        public bool Contains(SubFilter item)
        {
            return subFilters.Contains(item);
        }

        public void CopyTo(SubFilter[] array, int arrayIndex)
        {
            subFilters.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return subFilters.Count; }
        }

        public bool IsReadOnly
        {
            get { return subFilters.IsReadOnly; }
        }

        public bool Remove(SubFilter item)
        {
            return subFilters.Remove(item);
        }
        #endregion

        /// <summary>
        /// Returns the live list rather than a copy, so anything added here is written out by
        /// WriteXml.
        /// </summary>
        public IList<Guid> ExplExcludeAnchors
        {
            get { return explicitlyExcludeAnchors; }
        }

        public IList<Guid> ExplIncludeAnchors
        {
            get { return explicitlyIncludeAnchors; }
        }

        public IEnumerator<SubFilter> GetEnumerator()
        {
            return subFilters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Reads every item element nested under the current element and appends its id attribute
        /// as a Guid. Items with no id or an empty id are skipped, and an id that is not Guid text
        /// makes the Guid constructor throw FormatException.
        /// </summary>
        private void FillGuids(XmlReader parentReader, IList<Guid> guidList)
        {
            if (parentReader == null)
                throw new ArgumentNullException("parentReader");
            if (guidList == null)
                throw new ArgumentNullException("guidList");

            // The subtree reader is confined to the current element. Disposing it leaves the
            // parent reader on the block's closing tag, or on the element itself if it was empty.
            using (XmlReader r = parentReader.ReadSubtree())
            {
                while (r.Read())
                {
                    // Process elements
                    if (r.NodeType == XmlNodeType.Element)
                    {
                        switch (r.Name)
                        {
                            case filterExplicitlyItemTag:
                                if (r.MoveToAttribute(filterExplicitlyItemIdAttr))
                                {
                                    string id = r.ReadContentAsString();
                                    if (!String.IsNullOrEmpty(id))
                                        guidList.Add(new Guid(id));
                                }
                                break;
                        }
                    }
                }
            }

            // Steps past that node so that ReadXml's IsStartElement loop sees the next sibling
            // instead of re-entering this block.
            parentReader.Read();
        }

        /// <summary>
        /// Scans the whole reader for a filter element and loads its children. Anything outside
        /// that element is ignored, and an empty filter element leaves all lists untouched.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                // Process elements
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case filterTag:
                            {
                                if (!reader.IsEmptyElement)
                                {
                                    // Advance to the first child element
                                    reader.Read();

                                    // Process child nodes
                                    while (reader.IsStartElement())
                                    {
                                        // Each branch has to move the reader past the child it
                                        // handles. Otherwise IsStartElement keeps returning true
                                        // for the same element and the loop does not end.
                                        switch (reader.Name)
                                        {
                                            case "subFilter":
                                                this.subFilters.Add(XmlTools.CreateFromReader<SubFilter>(reader));
                                                break;

                                            case explicitlyIncludeTag:
                                                FillGuids(reader, explicitlyIncludeAnchors);
                                                break;

                                            case explicitlyExcludeTag:
                                                FillGuids(reader, explicitlyExcludeAnchors);
                                                break;

                                            // Unknown children are skipped together with their
                                            // descendants, so extra elements do not stop loading.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Produces the layout ReadXml expects inside one filter element. An empty anchor list
        /// produces no block at all, which reads back as an empty list.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(filterTag);

            foreach (SubFilter item in this.subFilters)
            {
                item.WriteXml(writer);
            }

            if (this.explicitlyIncludeAnchors.Count != 0)
            {
                writer.WriteStartElement(explicitlyIncludeTag);
                foreach (Guid anchor in this.explicitlyIncludeAnchors)
                {
                    writer.WriteStartElement(filterExplicitlyItemTag);
                    // Guid.ToString() gives the hyphenated form without braces, which new
                    // Guid(string) in FillGuids parses back.
                    writer.WriteAttributeString(filterExplicitlyItemIdAttr, anchor.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (this.explicitlyExcludeAnchors.Count != 0)
            {
                writer.WriteStartElement(explicitlyExcludeTag);
                foreach (Guid anchor in this.explicitlyExcludeAnchors)
                {
                    writer.WriteStartElement(filterExplicitlyItemTag);
                    writer.WriteAttributeString(filterExplicitlyItemIdAttr, anchor.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
    }
}
