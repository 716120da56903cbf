/*
 * Stores a container with its scope entry type and serializes both as a scopeNode element. The
 * type attribute carries the enum name, and the first child holds the container. The container is
 * set only by a constructor or by ReadXml, while the type also has a setter. The parameterless
 * constructor leaves the container null, and WriteXml then omits it.
 */
using System;
using System.Xml;

using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// One scope entry: a container and how it is included, defaulting to ScopeEntryType.Include
    /// when built from a container alone.
    /// </summary>
    public class ScopeNode : ConfigurationObject<ScopeNode>
    {
        ContainerNode container;
        ScopeEntryType type;

        const string scopeNodeTag = "scopeNode";
        const string typeAttributeName = "type";

        public ScopeNode()
        {
        }

        public ScopeNode(ContainerNode container)
            : this(container, ScopeEntryType.Include)
        {
        }

        public ScopeNode(ContainerNode container, ScopeEntryType type)
        {
            // A scope node built from a container must have one; only the parameterless
            // constructor or a ReadXml that finds no child can leave it null.
            if (container == null)
                throw new ArgumentNullException("container");

            this.container = container;
            this.type = type;
        }

        public ContainerNode Container
        {
            get { return container; }
        }

        public ScopeEntryType Type
        {
            get { return type; }
            set { type = value; }
        }

        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case scopeNodeTag:
                            // Enum.Parse here is case-sensitive and throws ArgumentException for a
                            // name that is not a ScopeEntryType member; for example,
                            // type="Include" gives ScopeEntryType.Include. Without the attribute
                            // the current type stays. MoveToElement returns to the element so that
                            // IsEmptyElement checks the element, not the attribute.
                            if (reader.MoveToAttribute(typeAttributeName))
                                type = (ScopeEntryType)Enum.Parse(typeof(ScopeEntryType),
                                    reader.ReadContentAsString());
                            reader.MoveToElement();

                            if (!reader.IsEmptyElement && reader.Read()
                                && reader.IsStartElement())
                            {
                                container = reader.CreateFromReader<ContainerNode>();
                            }
                            break;
                        default: break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(scopeNodeTag);
            writer.WriteAttributeString(typeAttributeName, type.ToString());

            if (container != null)
                container.WriteXml(writer);

            writer.WriteEndElement();
        }
    }
}
