/*
 * Models where an object is placed: a ContainerRule holds either one fixed ContainerNode or a
 * ValueGenerationRule, and both forms round-trip through XML. ContainerRule.WriteXml wraps each
 * part that is set in its own element and lets ContainerNode.WriteXml or the rule's WriteXml write
 * the inner content. ReadXml walks the same structure and passes the reader, positioned on the
 * first child element, to XmlTools.CreateFromReader. ContainerNode carries only a string id,
 * written as an attribute, and ContainerNodeCollection indexes nodes by that id.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using System.Diagnostics.CodeAnalysis;
using JalneBex.UnifiedConnectorModel.Internal;


namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Identifies a container by its id alone; the parameterless constructor leaves the id empty
    /// until ReadXml fills it.
    /// </summary>
    public class ContainerNode : ConfigurationObject<ContainerNode>
    {
        private string containerId = string.Empty;

        private const string containerTag = "container";
        private const string idAttributeName = "id";

        public ContainerNode()
        {
        }

        public ContainerNode( string containerId )
        {
            this.containerId = containerId;
        }

        public string ContainerId
        {
            get { return containerId; }
        }

        public override void ReadXml( XmlReader reader )
        {
            // Scans every remaining node instead of stopping at the first match, so when several
            // container elements appear, the id of the last one that has an id attribute is kept;
            // a container without the attribute leaves the current id unchanged.
            while ( reader.Read() )
            {
                if ( reader.NodeType == XmlNodeType.Element )
                {
                    switch ( reader.Name )
                    {
                        case containerTag:
                            if ( reader.MoveToAttribute( idAttributeName ) )
                                containerId = reader.ReadContentAsString();
                            break;
                    }
                }
            }
        }

        public override void WriteXml( XmlWriter writer )
        {
            // Emits one empty element of the form container with an id attribute, which is exactly
            // the shape ReadXml looks for.
            writer.WriteStartElement( containerTag );
            writer.WriteAttributeString( idAttributeName, containerId );
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The key selector passed to the base makes ContainerId the key of each node held here.
    /// </summary>
    public class ContainerNodeCollection :
        ConfigurationObjectsKeyedCollection<string, ContainerNode>
    {
        internal ContainerNodeCollection() :
            base( node => node.ContainerId )
        {
        }
    }


    /// <summary>
    /// The public constructors each accept exactly one of the two alternatives, so only a
    /// default-constructed rule, before ReadXml fills it, has neither part set.
    /// </summary>
    public class ContainerRule : ConfigurationObject<ContainerRule>
    {
        private ContainerNode fixedContainer;
        private ValueGenerationRule rule;

        private const string containerRuleTag = "containerRule";
        private const string fixedContainerTag = "fixedContainer";
        private const string ruleTag = "rule";

        public ContainerRule()
        {
        }

        public ContainerRule( ContainerNode fixedContainer )
        {
            // The tag constant doubles as the parameter name, since both read fixedContainer.
            if ( fixedContainer == null )
                throw new ArgumentNullException( fixedContainerTag );

            this.fixedContainer = fixedContainer;
        }

        public ContainerRule( ValueGenerationRule rule )
        {
            if ( rule == null )
                throw new ArgumentNullException( ruleTag );
            // A rule without an InnerRule is rejected up front, so a rule set through this
            // constructor always has one.
            if ( rule.InnerRule == null )
                throw new ArgumentException( "invalid rule", "rule.InnerRule" );

            this.rule = rule;
        }

        public ContainerNode FixedContainer
        {
            get { return fixedContainer; }
        }

        public ValueGenerationRule Rule
        {
            get { return rule; }
        }

        public bool IsFixedContainer
        {
            get { return fixedContainer != null; }
        }

        public bool IsValueGenerationRule
        {
            get { return rule != null; }
        }

        [SuppressMessage( "Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "reviewed" )]
        public override void ReadXml( XmlReader reader )
        {
            while ( reader.Read() )
            {
                if ( reader.NodeType == XmlNodeType.Element )
                {
                    switch ( reader.Name )
                    {
                        case containerRuleTag:
                            break;
                        case fixedContainerTag:
                            // For a non-empty fixedContainer element, Read advances to its first
                            // child, and the reader is handed on only if that child is a start
                            // element; an empty fixedContainer element leaves the field null.
                            if ( !reader.IsEmptyElement
                                 && reader.Read()
                                 && reader.IsStartElement()
                                )
                                fixedContainer = XmlTools.CreateFromReader<ContainerNode>( reader );
                            break;
                        case ruleTag:
                            // Same step-in pattern as fixedContainer, producing a
                            // ValueGenerationRule from the first child element.
                            if ( !reader.IsEmptyElement
                                 && reader.Read()
                                 && reader.IsStartElement()
                                )
                                rule = XmlTools.CreateFromReader<ValueGenerationRule>( reader );
                            break;
                    }
                }
            }
        }

        public override void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( containerRuleTag );

            // Parts that are not set are omitted, so a rule with neither part is written as an
            // empty containerRule element and reads back unconfigured.
            if ( fixedContainer != null )
            {
                writer.WriteStartElement( fixedContainerTag );
                fixedContainer.WriteXml( writer );
                writer.WriteEndElement();
            }

            if ( rule != null )
            {
                writer.WriteStartElement( ruleTag );
                rule.WriteXml( writer );
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public override string ToString()
        {
            // Returns null when nothing is set; otherwise the fixed-container check comes first,
            // so a rule that ReadXml filled with both parts reports FixedContainer.
            if ( !IsConfigured )
                return null;
            if ( !IsFixedContainer )
                return rule.RuleType.ToString();
            return "FixedContainer";
        }

        internal bool IsConfigured
        {
            get { return fixedContainer != null || rule != null; }
        }
    }
}
