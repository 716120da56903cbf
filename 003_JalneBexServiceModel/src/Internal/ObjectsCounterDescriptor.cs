/*
 * Describes a counter that belongs to one connection, so it is identified by counter type plus
 * connection id. Two descriptors are equal only when both parts match, and the hash code combines
 * the same two parts so the descriptor works as a dictionary key.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
  [DataContract]
	public class ObjectsCounterDescriptor : CounterDescriptor
	{
		[DataMember]
		private readonly Guid connectionId;

		public ObjectsCounterDescriptor(QcCounterType counterType, Guid connectionId)
			: base(counterType)
		{
			this.connectionId = connectionId;
		}

		public Guid ConnectionId
		{
			get
			{
				return connectionId;
			}
		}

		/// <summary>
		/// Returns true at once for the same instance. Returns false for null and for an
		/// OperationsCounterDescriptor, even one with the same counter type, because the `as` cast
		/// then yields null.
		/// </summary>
		public override bool Equals(CounterDescriptor other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}

			ObjectsCounterDescriptor objectResultsCounterDescriptor = other as ObjectsCounterDescriptor;
			if (objectResultsCounterDescriptor == null)
			{
				return false;
			}

			return this.CounterType == objectResultsCounterDescriptor.CounterType && this.connectionId == objectResultsCounterDescriptor.connectionId;
		}

		public override int GetHashCode()
		{
			// Adds the two hashes. Equal descriptors have equal parts, so they always get equal
			// hashes, which keyed lookups rely on.
			return this.CounterType.GetHashCode() + this.connectionId.GetHashCode();
		}
	}
}
