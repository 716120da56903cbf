/*
 * Provides extension methods that sort counters into error counters or test-mode counters by their
 * counter type, and merge two counter sets. MappingStatus.Status relies on HasErrorCounters to
 * tell a partial success from a full one.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalneBex.ServiceModel.Internal
{
	public static class QcCounterCollectionUtils
	{
		/// <summary>
		/// This is lazy and keeps every error-type counter, including those whose value is 0.
		/// </summary>
		public static IEnumerable<IQcCounter> ErrorCounters(this QcCounterCollection allCounters)
		{
			return allCounters.Where(IsErrorCounter);
		}

		/// <summary>
		/// Unlike ErrorCounters, a counter counts here only when its value is positive. For
		/// example, AmbiguityObjects at 0 gives false, and at 2 gives true.
		/// </summary>
		public static bool HasErrorCounters(this QcCounterCollection allCounters)
		{
			return allCounters.Any(counter => counter.IsErrorCounter() && counter.Value > 0);
		}

		public static bool IsErrorCounter(this IQcCounter counter)
		{
			return counter.Descriptor.IsErrorCounterDescriptor();
		}

		public static bool IsErrorCounterDescriptor(this CounterDescriptor counterDescriptor)
		{
			switch (counterDescriptor.CounterType)
			{
				// AmbiguityObjects also appears in the test-mode list below, so one counter can be
				// both an error counter and a test-mode counter.
				case QcCounterType.AmbiguityObjects:
				case QcCounterType.OperationCreationErrors:
				case QcCounterType.FailedOperations:
					{
						return true;
					}
				default:
					{
						return false;
					}
			}
		}

		public static bool IsTestModeCounter(this IQcCounter counter)
		{
			return counter.Descriptor.IsTestModeCounterDescriptor();
		}

		public static bool IsTestModeCounterDescriptor(this CounterDescriptor counterDescriptor)
		{
			switch (counterDescriptor.CounterType)
			{
				case QcCounterType.ImportedObjects:
				case QcCounterType.ImportObjectsArrangedFromDuplicates:
				case QcCounterType.FilteredObjects:
				case QcCounterType.NotMappedObjects:
				case QcCounterType.AmbiguityObjects:
				case QcCounterType.NotMappedAndAmbiguityObjects:
				case QcCounterType.AlreadyMappedObjects:
				case QcCounterType.ObjectsToMap:
				case QcCounterType.ObjectsToUnmap:
				case QcCounterType.TestModeOperations:
					{
						return true;
					}
			}
			return false;
		}

		/// <summary>
		/// Counters from `with` take priority. A source counter is added only when its descriptor
		/// is not already present. For example, if the source holds FailedOperations=5 and
		/// ImportedObjects=10 and `with` holds FailedOperations=1, the result is FailedOperations=1
		/// and ImportedObjects=10. The same counter instances are shared with both inputs. A
		/// repeated descriptor inside `with` throws.
		/// </summary>
		public static QcCounterCollection MergeWithCounters(this QcCounterCollection sourceCounters, IEnumerable<IQcCounter> with)
		{
			var merged = new QcCounterCollection();

			merged.AddRange(with);

			foreach (IQcCounter sourceCounter in sourceCounters)
			{
				if (!merged.Contains(sourceCounter.Descriptor))
				{
					merged.Add(sourceCounter);
				}
			}

			return merged;
		}
	}
}
