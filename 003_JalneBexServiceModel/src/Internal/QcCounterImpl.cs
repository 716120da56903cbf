/*
 * Implements a counter as a mutable value tied to a fixed descriptor: an int value plus completed
 * and results-available flags. The constructors chain, each adding one more value, and anything
 * not passed stays at 0 or false.
 */
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	[DataContract]
	public class QcCounterImpl : IQcCounter
	{
		/// <summary>
		/// The descriptor is readonly and is the key in QcCounterCollection, so it cannot change
		/// while the counter is in a collection.
		/// </summary>
		[DataMember]
		private readonly CounterDescriptor descriptor;

		/// <summary>
		/// The value and the two flags have public setters. ReadXml and other code can change them
		/// in place without changing the counter's key.
		/// </summary>
		[DataMember]
		private int counterValue;

		[DataMember]
		private bool isCompleted;

		[DataMember]
		private bool isCounterResultsAvailable;


		public QcCounterImpl(CounterDescriptor descriptor)
		{
			this.descriptor = descriptor;
		}

		public QcCounterImpl(CounterDescriptor descriptor, int counterValue)
			: this(descriptor)
		{
			this.counterValue = counterValue;
		}

		public QcCounterImpl(CounterDescriptor descriptor, int counterValue, bool isCompleted)
			: this(descriptor, counterValue)
		{
			this.isCompleted = isCompleted;
		}

		public QcCounterImpl(CounterDescriptor descriptor, int counterValue, bool isCompleted, bool isCounterResultsAvailable)
			: this(descriptor, counterValue, isCompleted)
		{
			this.isCounterResultsAvailable = isCounterResultsAvailable;
		}

		public CounterDescriptor Descriptor
		{
			get { return descriptor; }
		}

		public int Value
		{
			get
			{
				return counterValue;
			}

			set
			{
				counterValue = value;
			}
		}


		public bool IsCompleted
		{
			get { return isCompleted; }
			set { isCompleted = value; }
		}

		public bool IsCounterResultsAvailable
		{
			get { return isCounterResultsAvailable; }
			set { isCounterResultsAvailable = value; }
		}
	}
}
