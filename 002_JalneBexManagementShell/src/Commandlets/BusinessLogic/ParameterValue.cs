/*
 * Holds one parameter value with a flag that tells a stored value, even null, apart from no value
 * at all. Value unwraps IParameterType holders to their inner value.
 */
using JalneBex.ManagementShell;
namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
	public class ParameterValue
	{
		readonly object value;
		readonly bool exist;
		ParameterValue()
		{
		}
		public static ParameterValue Empty {
			get { return new ParameterValue(); }
		}
		public ParameterValue(object value)
		{
			this.value = value;
			exist = true;
		}
		public object Value {
			get {
				if (this.value is IParameterType) {
					return (this.value as IParameterType).Value;
				}
				return this.value;
			}
		}
		public bool IsEmpty {
			get { return !exist; }
		}
	}
}
