/*
 * Holds one rule that puts a generated value into a target attribute, with an optional target
 * object rule and options for syncing references, and moves it to and from XML. ReadXml walks
 * forward through every element the reader yields and sets fields by tag name, so nesting and
 * order do not matter for reading. WriteXml emits an attrRule element holding the nested rules,
 * and adds reference options only when they differ from defaults. Absent attributes leave field
 * values untouched, so a fresh instance keeps its initializer defaults. ToString builds a short
 * label from the value rule, the target object rule and the target attribute.
 */
using System;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using System.Xml;

namespace JalneBex.ServiceModel
{
	public class AttributeGenerationRule : ConfigurationObject<AttributeGenerationRule> 
	{
        private const string attrRuleTag = "attrRule";
        private const string valueRuleTag = "valueRule";
        private const string targetObjectRuleTag = "targetObjectRule";
        private const string referencesSyncOptionsTag = "referencesSyncOptions";
        private const string ignoredSourceTypesTag = "ignoredSourceTypes";
        private const string ignoredTargetTypesTag = "ignoredTargetTypes";
        private const string ignoredTypeTag = "ignoredType";

        private const string targetAttrAttributeName = "targetAttr";
        private const string attrOperationAttributeName = "attrOperation";
        private const string notMappedActionAttributeName = "notMappedAction";
        private const string isBackSyncAttributeName = "backSync";
        private const string enabledAttributeName = "enabled";
        private const string invertAttributeName = "invert";

        /// <summary>
        /// Starts empty rather than null; WriteXml always writes it as the targetAttr attribute,
        /// even when empty.
        /// </summary>
        private string targetAttributeName = String.Empty;
        private ValueGenerationRule valueRule;
        private ObjectRule targetObjectRule;
        /// <summary>
        /// Readonly and created up front; ReadXml fills this same instance in place, and the
        /// property hands callers that instance to change.
        /// </summary>
        private readonly ReferencesSyncOptions referencesSyncOptions = new ReferencesSyncOptions();
        /// <summary>
        /// Update is the default, and WriteXml leaves out the attribute for this value, so reading
        /// falls back to it.
        /// </summary>
        private QcAttributeOperation attributeOperation = QcAttributeOperation.Update;
        private bool isBackSyncRule;
        
        /// <summary>
        /// Leaves valueRule null; ReadXml is expected to fill it, and ToString dereferences
        /// ValueRule.
        /// </summary>
        public AttributeGenerationRule()
        {
        }
        
        public AttributeGenerationRule(ValueGenerationRule valueRule)
			: this(valueRule, String.Empty)
		{
		}

        /// <summary>
        /// Requires a non-null valueRule whose InnerRule is also non-null, otherwise it throws
        /// before any field is set.
        /// </summary>
        public AttributeGenerationRule(ValueGenerationRule valueRule, string targetAttributeName)
        {
            if (valueRule == null)
                throw new ArgumentNullException("value");
            if (valueRule.InnerRule == null)
                throw new ArgumentException("invalid valueRule", "valueRule.InnerRule");
            this.valueRule = valueRule;
            this.targetAttributeName = targetAttributeName;
        }
        
        public AttributeGenerationRule(ValueGenerationRule valueRule, ObjectRule targetObjectRule, string targetAttributeName)
            : this(valueRule, targetAttributeName)
        {
            this.targetObjectRule = targetObjectRule;
        }
        
        public string TargetAttributeName
        {
            get { return targetAttributeName; }
            set { targetAttributeName = value; }
        }

        public ObjectRule TargetObjectRule
        {
            get { return targetObjectRule; }
        }

        public QcAttributeOperation AttributeOperation
        {
            get { return attributeOperation; }
            set { attributeOperation = value; }
        }

        public ValueGenerationRule ValueRule
        {
            get { return valueRule; }
        }
        
        public ReferencesSyncOptions ReferencesSyncOptions
		{
			get { return referencesSyncOptions; }
		}
        
        public bool IsReverseSyncRule
        {
            get { return isBackSyncRule; }
            set { isBackSyncRule = value; }
        }
        
        public override void ReadXml(XmlReader reader)
        {
            // Reads until the reader is exhausted, so every matching element in the stream is
            // applied, including ones nested inside another tag.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case attrRuleTag:
                            // All attributes are optional; a missing one keeps the current field
                            // value.
                            if (reader.MoveToAttribute(targetAttrAttributeName))
                                targetAttributeName = reader.ReadContentAsString();
                            if (reader.MoveToAttribute(attrOperationAttributeName))
                            {
                                string attributeOperationName = reader.ReadContentAsString();
                                // Parsing ignores case, and a name that is not a
                                // QcAttributeOperation member makes Enum.Parse throw.
                                attributeOperation = (QcAttributeOperation)Enum.Parse(typeof(QcAttributeOperation), attributeOperationName, true);
                            }

                            if (reader.MoveToAttribute(isBackSyncAttributeName))
                                isBackSyncRule = reader.ReadContentAsBoolean();
                            break;
                        case valueRuleTag:
                            // A self-closing valueRule has no child, and a Read here would step
                            // onto whatever follows.
                            if (!reader.IsEmptyElement)
                            {
                                // IsStartElement skips whitespace to the child element, so
                                // CreateFromReader starts on the nested rule element.
                                if (reader.Read() && reader.IsStartElement())
                                    valueRule = XmlTools.CreateFromReader<ValueGenerationRule>(reader);
                            }
                            break;
                        case targetObjectRuleTag:
                            if (!reader.IsEmptyElement)
                            {
                                if (reader.Read() && reader.IsStartElement())
                                {
                                    ObjectRule candidate = XmlTools.CreateFromReader<ObjectRule>(reader);
                                    // A parsed object rule without an InnerRule is dropped,
                                    // leaving targetObjectRule as it was (null on a fresh
                                    // instance).
                                    if (candidate.InnerRule != null)
                                        targetObjectRule = candidate;
                                }
                            }
                            break;
                        case referencesSyncOptionsTag:
                            {
                                // After MoveToAttribute the reader sits on an attribute; the outer
                                // Read then moves past this element to its children, so nested
                                // ignoredSourceTypes and ignoredTargetTypes are still visited.
                                if (reader.MoveToAttribute(notMappedActionAttributeName))
                                {
                                    string notMapped = reader.ReadContentAsString();
                                    referencesSyncOptions.NotMappedAction
                                        = (NotMappedReferencesAction)Enum.Parse(
                                            typeof(NotMappedReferencesAction), notMapped, true);
                                }
                                break;
                            }
                        case ignoredSourceTypesTag:
                            {
                                if (reader.MoveToAttribute(enabledAttributeName))
                                    referencesSyncOptions.IgnoredSourceTypesEnabled = reader.ReadContentAsBoolean();
                                if (reader.MoveToAttribute(invertAttributeName))
                                    referencesSyncOptions.InvertIgnoredSourceTypes = reader.ReadContentAsBoolean();

                                // Returns from the attribute to the element, because
                                // IsEmptyElement reads false on an attribute and a self-closing
                                // element would then be treated as having content.
                                reader.MoveToElement();
                                if (!reader.IsEmptyElement && reader.Read())
                                {
                                    // Each ReadElementString consumes one ignoredType element and
                                    // moves past its end tag, so the loop stops at the first node
                                    // that is not another ignoredType.
                                    while (reader.IsStartElement(ignoredTypeTag))
                                    {
                                        string ignoredType = reader.ReadElementString();
                                        referencesSyncOptions.IgnoredSourceTypes.Add(ignoredType);
                                    }
                                }
                                break;
                            }
                        case ignoredTargetTypesTag:
                            {
                                if (reader.MoveToAttribute(enabledAttributeName))
                                    referencesSyncOptions.IgnoredTargetTypesEnabled = reader.ReadContentAsBoolean();
                                if (reader.MoveToAttribute(invertAttributeName))
                                    referencesSyncOptions.InvertIgnoredTargetTypes = reader.ReadContentAsBoolean();

                                reader.MoveToElement();
                                // Same pattern as the source list: move back to the element, skip
                                // self-closing ones, then collect each ignoredType child.
                                if (!reader.IsEmptyElement && reader.Read())
                                {
                                    while (reader.IsStartElement(ignoredTypeTag))
                                    {
                                        string ignoredType = reader.ReadElementString();
                                        referencesSyncOptions.IgnoredTargetTypes.Add(ignoredType);
                                    }
                                }
                                break;
                            }
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(attrRuleTag);
            // Written unconditionally, so the element always carries a target attribute name.
            writer.WriteAttributeString(targetAttrAttributeName, targetAttributeName);

            // Only non-default values are written, keeping the output small; ReadXml restores the
            // default by leaving the field alone.
            if (attributeOperation != QcAttributeOperation.Update)
                writer.WriteAttributeString(attrOperationAttributeName, attributeOperation.ToString());

            if (isBackSyncRule)
                writer.WriteAttributeString(isBackSyncAttributeName, XmlConvert.ToString(isBackSyncRule));

            // The target object rule is written before the value rule, but ReadXml dispatches on
            // tag names and needs no particular order.
            if (targetObjectRule != null)
            {
                writer.WriteStartElement(targetObjectRuleTag);
                targetObjectRule.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (valueRule != null)
			{
				writer.WriteStartElement(valueRuleTag);
				valueRule.WriteXml(writer);
				writer.WriteEndElement();
			}
            
            // The options block is written only if the not-mapped action differs from its default,
            // or a list is enabled or non-empty. Invert flags alone do not trigger it, so they are
            // stored only alongside another non-default option.
            if (referencesSyncOptions.NotMappedAction != ReferencesSyncOptions.DefaultNotMappedAction ||
                referencesSyncOptions.IgnoredSourceTypesEnabled || referencesSyncOptions.IgnoredSourceTypes.Count != 0 ||
                referencesSyncOptions.IgnoredTargetTypesEnabled || referencesSyncOptions.IgnoredTargetTypes.Count != 0)
            {
                writer.WriteStartElement(referencesSyncOptionsTag);
            
                if (referencesSyncOptions.NotMappedAction != ReferencesSyncOptions.DefaultNotMappedAction)
                {
                    writer.WriteAttributeString( notMappedActionAttributeName,
                        referencesSyncOptions.NotMappedAction.ToString() );
                }

                // Once the block is entered, both ignored-type elements are always written with
                // explicit enabled and invert values, even when their lists are empty.
                writer.WriteStartElement(ignoredSourceTypesTag);
                writer.WriteAttributeString(enabledAttributeName, XmlConvert.ToString( referencesSyncOptions.IgnoredSourceTypesEnabled ) );
                writer.WriteAttributeString(invertAttributeName, XmlConvert.ToString(referencesSyncOptions.InvertIgnoredSourceTypes));
                foreach (string ignoredType in referencesSyncOptions.IgnoredSourceTypes)
                    writer.WriteElementString(ignoredTypeTag, ignoredType);
                writer.WriteEndElement();

                writer.WriteStartElement(ignoredTargetTypesTag);
                writer.WriteAttributeString(enabledAttributeName, XmlConvert.ToString( referencesSyncOptions.IgnoredTargetTypesEnabled ));
                writer.WriteAttributeString(invertAttributeName, XmlConvert.ToString(referencesSyncOptions.InvertIgnoredTargetTypes));
                foreach (string ignoredType in referencesSyncOptions.IgnoredTargetTypes)
                    writer.WriteElementString(ignoredTypeTag, ignoredType);
                writer.WriteEndElement();
   
                
                // Closes referencesSyncOptions; the two ignored-type elements sit inside it, and
                // ReadXml still finds them because it scans every element.
                writer.WriteEndElement();
            }

			writer.WriteEndElement();
		}
        
        public override string ToString()
        {
            string ruleTypeText = "";
            // Only a ReferencedObject target rule adds a "Type.Attribute" part; other rule kinds
            // and a null rule add nothing.
            if (targetObjectRule != null && targetObjectRule.RuleType == ObjectRuleType.ReferencedObject)
                ruleTypeText = string.Format( "{0}.{1}", targetObjectRule.AsReferencedObjectRule.ReferencedObjectType,
                    targetObjectRule.AsReferencedObjectRule.ReferenceAttribute );
            
            // ValueRule must be set here. Example: DisplayView "X", referenced type "Defect",
            // reference attribute "Owner", target "Name" gives "X_Defect.OwnerName". With no
            // referenced rule the result is "X_Name".
            return string.Format("{0}_{1}{2}", this.ValueRule.DisplayView, ruleTypeText, this.targetAttributeName);
        }
	}
}
