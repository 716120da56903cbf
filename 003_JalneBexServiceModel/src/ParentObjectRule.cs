/*
 * A settings-free rule of kind ParentObject, serialized as an empty element and shown with a fixed
 * label.
 */
namespace JalneBex.ServiceModel
{
    public class ParentObjectRule : ValueGenerationRuleBase
    {
        internal ParentObjectRule()
        {
        }

        public override ValueGenerationRuleType RuleType
        {
            get { return ValueGenerationRuleType.ParentObject; }
        }

        public override string DisplayView
        {
            get { return "<Container mapped to source object’s parent>"; }
        }
    }
}
