/*
 * Names a source attribute and a MergeMethod; DisplayView shows only the attribute name.
 */
namespace JalneBex.ServiceModel
{
    public class MergeValueRule : ValueGenerationRuleBase
    {
        /// <summary>
        /// The class has no initializer here and is not partial, so this stays the zero value of
        /// MergeMethod.
        /// </summary>
        public static readonly MergeMethod DefaultMergeMethod;

        internal MergeValueRule()
        {
            this.SourceAttributeName = string.Empty;
            this.MethodToMerge = DefaultMergeMethod;
        }

        public string SourceAttributeName { get; set; }

        public MergeMethod MethodToMerge { get; set; }

        public override ValueGenerationRuleType RuleType
        {
            get { return ValueGenerationRuleType.MergeRule; }
        }

        public override string DisplayView
        {
            get { return this.SourceAttributeName; }
        }
    }
}
