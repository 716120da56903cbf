using System.Xml;
using System.Xml.Schema;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Base class for all object rules.
    /// </summary>
    public abstract class ObjectRuleBase
    {
        /// <summary>
        /// Gets rule's type.
        /// </summary>
        /// <value>The type of the rule.</value>
        public abstract ObjectRuleType RuleType { get; }
    }

    #region Rule types

    /// <summary>
    /// Object rule that references some object by an attribute.
    /// </summary>
    public class ReferencedObjectRule : ObjectRuleBase
    {
        /// <summary>
        /// Gets or sets the name of the reference attribute.
        /// </summary>
        /// <value>The value of the reference attribute.</value>
        public string ReferenceAttribute { get; set; }

        /// <summary>
        /// Gets or sets the type of the referenced object.
        /// </summary>
        /// <value>The type of the referenced object.</value>
        public string ReferencedObjectType { get; set; }

        /// <summary>
        /// Gets the <see cref="ObjectRuleType.ReferencedObject"/> value.
        /// </summary>
        /// <value><see cref="ObjectRuleType.ReferencedObject"/>.</value>
        public override ObjectRuleType RuleType
        {
            get
            {
                // ObjectRuleSerializer.WriteXml switches on this value and casts to
                // ReferencedObjectRule, so the value must stay tied to this class.
                return ObjectRuleType.ReferencedObject;
            }
        }
    }

    /// <summary>
    /// Object rule based on parent container. Object should be located in a container of the specified type.
    /// </summary>
    public class ParentContainerRule : ObjectRuleBase
    {
        /// <summary>
        /// Gets or sets the parent container object type.
        /// </summary>
        /// <value>The type of the parent container object.</value>
        public string ParentContainerType { get; set; }

        /// <summary>
        /// Gets the <see cref="ObjectRuleType.ParentContainer"/> value.
        /// </summary>
        /// <value><see cref="ObjectRuleType.ParentContainer"/>.</value>
        public override ObjectRuleType RuleType
        {
            get
            {
                // The same pairing holds for ParentContainerRule.
                return ObjectRuleType.ParentContainer;
            }
        }
    }

    #endregion

    /// <summary>
    /// Object rule.
    /// </summary>
    public class ObjectRule : ConfigurationObject<ObjectRule>
    {
        /// <summary>
        /// This is null after the parameterless constructor until ReadXml sets it. Until then
        /// RuleType throws NullReferenceException and the As properties return null.
        /// </summary>
        private ObjectRuleBase innerRule;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectRule"/> class.
        /// </summary>
        public ObjectRule()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectRule"/> class.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <exception cref="System.ArgumentNullException">Throws if rule is null.</exception>
        internal ObjectRule(ObjectRuleBase rule)
        {
            // Only this constructor rejects null. The public one leaves the rule for ReadXml to
            // fill.
            if (rule == null)
            {
                throw new System.ArgumentNullException();
            }
            innerRule = rule;
        }

        #endregion

        /// <summary>
        /// Gets the object rule's type.
        /// </summary>
        /// <value>The type of the rule.</value>
        public ObjectRuleType RuleType
        {
            get
            {
                return innerRule.RuleType;
            }
        }

        /// <summary>
        /// Returns rule as <see cref="ReferencedObjectRule"/> or <c>null</c> if <see cref="RuleType"/> is not <see cref="ObjectRuleType.ReferencedObject"/>.
        /// </summary>
        /// <value><see cref="ReferencedObjectRule"/> object as <see cref="ReferencedObjectRule"/> or <c>null</c>.</value>
        public ReferencedObjectRule AsReferencedObjectRule
        {
            get
            {
                // The as-cast gives null for the other rule kind instead of throwing.
                return innerRule as ReferencedObjectRule;
            }
        }

        /// <summary>
        /// Returns rule as <see cref="ParentContainerRule"/> or <c>null</c> if <see cref="RuleType"/> is not <see cref="ObjectRuleType.ParentContainer"/>.
        /// </summary>
        /// <value><see cref="ParentContainerRule"/> object as <see cref="ParentContainerRule"/> or <c>null</c>.</value>
        public ParentContainerRule AsParentContainerRule
        {
            get
            {
                return innerRule as ParentContainerRule;
            }
        }

        /// <summary>
        /// Creates a new referenced object rule.
        /// </summary>
        /// <returns>A new referenced object rule.</returns>
        public static ObjectRule CreateReferencedObjectRule()
        {
            // The properties of the new inner rule start null.
            return new ObjectRule(new ReferencedObjectRule());
        }

        /// <summary>
        /// Creates a new parent container rule.
        /// </summary>
        /// <returns>A new parent container rule.</returns>
        public static ObjectRule CreateParentContainerRule()
        {
            return new ObjectRule(new ParentContainerRule());
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public override void ReadXml(XmlReader reader)
        {
            // This replaces the inner rule, which becomes null if the XML holds neither rule
            // element.
            innerRule = ObjectRuleSerializer.ReadXml(reader);
        }

        /// <summary>
        /// Converts an item of this configuration object to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public override void WriteXml(XmlWriter writer)
        {
            // An unknown rule type makes the serializer throw InvalidOperationException.
            ObjectRuleSerializer.WriteXml(writer, innerRule);
        }


        internal ObjectRuleBase InnerRule
        {
            get
            {
                // Returns the held instance itself, so changes made through it show in this
                // object.
                return innerRule;
            }
        }
    }
}
