/*
 * Creates ValueGenerationRule wrappers around new rules of every kind, including extension, script
 * and merge rules, and attribute rules preset with an object rule.
 */
namespace JalneBex.ServiceModel
{
    public static class ValueGenerationRuleFactory
    {
        public static ValueGenerationRule CreateStringValueRule()
        {
            return new ValueGenerationRule(new StringValueRule());
        }

        public static ValueGenerationRule CreateNullValueRule()
        {
            return new ValueGenerationRule(new NullValueRule());
        }

        public static ValueGenerationRule CreateAttributeValueRule()
        {
            return new ValueGenerationRule(new AttributeValueRule());
        }

        public static ValueGenerationRule CreateByRuleValueRule()
        {
            return new ValueGenerationRule(new ByRuleValueRule());
        }

        public static ValueGenerationRule CreateParentObjectRule()
        {
            return new ValueGenerationRule(new ParentObjectRule());
        }

        public static ValueGenerationRule CreateExtensionRule()
        {
            return new ValueGenerationRule(new ExtensionRule());
        }

        public static ValueGenerationRule CreateAttributeOfReferenceObjectValueRule()
        {
            // With an object rule present, DisplayView is built from that rule and the source
            // attribute rather than from the attribute name alone. It stays empty until the names
            // it needs are set.
            return new ValueGenerationRule(new AttributeValueRule(ObjectRule.CreateReferencedObjectRule()));
        }

        public static ValueGenerationRule CreateAttributeOfParentObjectValueRule()
        {
            // For a parent-container rule the label becomes Parent. followed by the source
            // attribute once the container type is set.
            return new ValueGenerationRule(new AttributeValueRule(ObjectRule.CreateParentContainerRule()));
        }

        public static ValueGenerationRule CreateScriptRule()
        {
            return new ValueGenerationRule(new ScriptRule());
        }

        public static ValueGenerationRule CreateMergeValueRule()
        {
            return new ValueGenerationRule(new MergeValueRule());
        }
    }
}
