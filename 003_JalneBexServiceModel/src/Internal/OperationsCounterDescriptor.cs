/*
 * Describes a counter identified by its counter type alone. It adds no data members to the base,
 * so serializing it carries only the type.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System.Runtime.Serialization;

  [DataContract]
	public class OperationsCounterDescriptor : CounterDescriptor
	{
		public OperationsCounterDescriptor(QcCounterType counterType)
			: base(counterType)
		{
		}

		/// <summary>
		/// Any two instances with the same counter type are equal. An ObjectsCounterDescriptor
		/// never equals one of these, because the `as` cast rejects it.
		/// </summary>
		public override bool Equals(CounterDescriptor other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}

			OperationsCounterDescriptor operationResultsCounterDescriptor = other as OperationsCounterDescriptor;
			if (operationResultsCounterDescriptor == null)
			{
				return false;
			}

			return this.CounterType == operationResultsCounterDescriptor.CounterType;
		}

		public override int GetHashCode()
		{
			// Hashes only the counter type, which matches Equals, so each counter type maps to one
			// key.
			return this.CounterType.GetHashCode();
		}
	}
}
