/*
 * Condition tests, each followed by its negated form; the default value is Contains.
 */
namespace JalneBex.ServiceModel
{
	public enum ConditionOperator
	{
		Contains,
		NotContain,
		Equals,
		NotEqual,
		BeginsWith,
		NotBeginWith,
		EndsWith,
		NotEndWith,
		IsPresent,
		IsNotPresent
	}
}
