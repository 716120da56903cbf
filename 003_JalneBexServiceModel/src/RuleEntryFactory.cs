/*
 * Lets code outside the assembly create a text or an attribute rule entry, each wrapped in a new
 * RuleEntry with default settings.
 */
namespace JalneBex.ServiceModel
{
    public static class RuleEntryFactory
    {
        public static RuleEntry CreateTextRuleEntry()
        {
            return new RuleEntry(new TextRuleEntry());
        }
     

        public static RuleEntry CreateAttributeRuleEntry()
        {
            return new RuleEntry(new AttributeRuleEntry());
        }
    }
}
