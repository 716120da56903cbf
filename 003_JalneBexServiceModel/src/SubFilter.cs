/*
 * A list of conditions that forwards every IList operation to a private ConditionCollection, whose
 * validation also requires a non-null SourceRule. It serializes as a subFilter element with one
 * child per condition. WriteXml always emits the element, empty when there are no conditions, and
 * ReadXml skips an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    public class SubFilter : ConfigurationObject<SubFilter>, IList<Condition>
    {
        /// <summary>
        /// Typed as IList so the wrapper delegates through the interface; the concrete
        /// ConditionCollection supplies the SourceRule check.
        /// </summary>
        readonly IList<Condition> conditions = new ConditionCollection();

        const string subFilterTag = "subFilter";

        /// <summary>
        /// Conditions read here are appended to those already held, because the list is not cleared
        /// first.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case subFilterTag:
                            // After Read moves onto the first child, each start element becomes
                            // one Condition. The loop stops at the closing subFilter tag and
                            // relies on CreateFromReader moving past what it consumed.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                while (reader.IsStartElement())
                                {
                                    conditions.Add(reader.CreateFromReader<Condition>());
                                }
                            }
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(subFilterTag);
            foreach (var condition in conditions)
                condition.WriteXml(writer);
            writer.WriteEndElement();
        }

        public int IndexOf(Condition item)
        {
            return conditions.IndexOf(item);
        }

        public void Insert(int index, Condition item)
        {
            conditions.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            conditions.RemoveAt(index);
        }

        public Condition this[int index]
        {
            get
            {
                return conditions[index];
            }
            set
            {
                conditions[index] = value;
            }
        }

        public void Add(Condition item)
        {
            conditions.Add(item);
        }

        public void Clear()
        {
            conditions.Clear();
        }

        public bool Contains(Condition item)
        {
            return conditions.Contains(item);
        }

        public void CopyTo(Condition[] array, int arrayIndex)
        {
            conditions.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return conditions.Count; }
        }

        public bool IsReadOnly
        {
            get { return conditions.IsReadOnly; }
        }

        public bool Remove(Condition item)
        {
            return conditions.Remove(item);
        }

        public IEnumerator<Condition> GetEnumerator()
        {
            return conditions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        class ConditionCollection : ConfigurationObjectsCollection<Condition>
        {
            public ConditionCollection() : base() { }
            /// <summary>
            /// Runs the base checks first, then rejects a condition whose SourceRule is null with
            /// ArgumentException.
            /// </summary>
            protected override void ValidateItem(Condition item)
            {
                base.ValidateItem(item);
                if (item.SourceRule == null)
                    throw new System.ArgumentException("invalid Condition", "item.SourceRule");
            }
        }
    }
}
