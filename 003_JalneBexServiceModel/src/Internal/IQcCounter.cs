namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents counter.
    /// </summary>
    public interface IQcCounter
    {
        /// <summary>
        /// Gets counter descriptor.
        /// </summary>
        CounterDescriptor Descriptor { get; }

        /// <summary>
        /// Gets counter values.
        /// </summary>
        int Value { get; }

        /// <summary>
        /// Gets value indicating whether counter value won't be changed.
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// Gets value indicating whether counter contains errors list.
        /// </summary>
        bool IsCounterResultsAvailable { get; }
    }
}
