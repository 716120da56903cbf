using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Counter object
    /// </summary>
    public class QcCounter
    {
        /// <summary>
        /// Internal counter
        /// </summary>
        private readonly IQcCounter internalCounter;

        /// <summary>
        /// Counter's description.
        /// </summary>
        private readonly string description;

        /// <summary>
        /// Initializes a new instance of the <see cref="QcCounter"/> class.
        /// </summary>
        /// <param name="counter">The counter.</param>
        /// <param name="description">The description.</param>
        internal QcCounter(IQcCounter counter, string description)
        {
            this.internalCounter = counter;
            this.description = description;
        }

        /// <summary>
        /// Gets the counter's value.
        /// </summary>
        /// <value>The counter's value.</value>
        public int Value
        {
            get
            {
                // Counters missing from a run's results come in as null, so zero is reported
                // instead of throwing.
                if (this.internalCounter == null)
                {
                    return 0;
                }

                return this.internalCounter.Value;
            }
        }

        /// <summary>
        /// The counter's description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Whether the counter has a final value or not (final value can be changed during execution).
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                if (this.internalCounter == null)
                {
                    // A missing counter never becomes final, so it reports not completed.
                    return false;
                }

                return this.internalCounter.IsCompleted;
            }
        }

        /// <summary>
        /// Whether the counter has more details.
        /// </summary>
        public bool DetailsAvailable
        {
            get
            {
                if (this.internalCounter == null)
                {
                    return false;
                }

                return this.internalCounter.IsCounterResultsAvailable;
            }
        }

        /// <summary>
        /// Internal counter.
        /// </summary>
        internal IQcCounter InternalCounter
        {
            get { return this.internalCounter; }
        }
    }
}
