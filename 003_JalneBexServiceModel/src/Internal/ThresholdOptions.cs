namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Holds error and threshold limits. By default the operation stops after errors, with an error
    /// count of 1000, and threshold stopping is off with a count of 0.
    /// </summary>
    public class ThresholdOptions
    {
        private bool stopOnError = true;
        private int errorCount = 1000;
        private bool stopOnThreshold;
        private int thresholdCount;
        private ThresholdType type;

        internal ThresholdOptions()
        {
        }
     

        /// <summary>
        /// Gets or sets whether the operation should be stopped when the set threshold is exceeded.
        /// </summary>
        public bool StopOnThreshold
        {
            get { return stopOnThreshold; }
            set { stopOnThreshold = value; }
        }
     

        /// <summary>
        /// Gets or sets the threshold count.
        /// </summary>
        public int ThresholdCount
        {
            get { return thresholdCount; }
            set { thresholdCount = value; }
        }
     

        /// <summary>
        /// Gets or sets the threshold type.
        /// </summary>
        public ThresholdType Type
        {
            get { return type; }
            set { type = value; }
        }
     

        /// <summary>
        /// Gets or sets whether the operation should be stopped on errors.
        /// </summary>
        public bool StopOnError
        {
            get { return stopOnError; }
            set { stopOnError = value; }
        }


        /// <summary>
        /// Gets or sets the acceptable error number.
        /// </summary>
        public int ErrorCount
        {
            get { return errorCount; }
            set { errorCount = value; }
        }
    }
}
