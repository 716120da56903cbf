using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Common.Configuration
{
    /// <summary>
    /// The latest statistic information about imported objects.
    /// </summary>
    [DataContract]
    public class ImportedObjectsStats
    {
        /// <summary>
        /// The private fields, not the properties, carry the data contract, so renaming a field
        /// changes the serialized member name and breaks exchange with peers that use the old name.
        /// </summary>
        [DataMember]
        private int _meanValue;
        [DataMember]
        private int _maximumValue;
        [DataMember]
        private int _lastValue;
        [DataMember]
        private int _executionsCount;
        /// <summary>
        /// Nullable so that an unset value stays distinguishable from a real date, meaning
        /// statistics with no recorded run.
        /// </summary>
        [DataMember]
        private DateTime? _lastRunDate;

        /// <summary>
        /// Gets or sets the mean value.
        /// </summary>
        /// <value>
        /// The mean value.
        /// </value>
        public int MeanValue
        {
            get
            {
                return _meanValue;
            }
            set
            {
                _meanValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public int MaximumValue
        {
            get
            {
                return _maximumValue;
            }
            set
            {
                _maximumValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the last value.
        /// </summary>
        /// <value>
        /// The last value.
        /// </value>
        public int LastValue
        {
            get
            {
                return _lastValue;
            }
            set
            {
                _lastValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the executions count.
        /// </summary>
        /// <value>
        /// The executions count.
        /// </value>
        public int ExecutionsCount
        {
            get
            {
                return _executionsCount;
            }
            set
            {
                _executionsCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the last run date.
        /// </summary>
        /// <value>
        /// The last run date.
        /// </value>
        public DateTime? LastRunDate
        {
            get
            {
                return _lastRunDate;
            }
            set
            {
                _lastRunDate = value;
            }
        }
    }


}
