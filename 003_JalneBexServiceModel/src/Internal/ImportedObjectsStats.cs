/*
 * Data-contract record of imported-object figures: mean, maximum and last values, the number of
 * executions and an optional last run time. No values are computed here; callers set each of them.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class ImportedObjectsStats
    {
        #region Fields

        /// <summary>
        /// DataMember is on the private fields, so the data contract serializer reads and writes
        /// the fields directly and the properties take no part in the format. Renaming a field
        /// changes its member name in serialized data.
        /// </summary>
        [DataMember]
        private int _meanValue;

        [DataMember]
        private int _maximumValue;

        [DataMember]
        private int _lastValue;

        [DataMember]
        private int _executionsCount;

        [DataMember]
        private DateTime? _lastRunDate;

        #endregion //Fields

        #region Properties

        public int MeanValue { 
            get { return _meanValue; }
            set { _meanValue = value; } }

        public int MaximumValue { 
            get { return _maximumValue; }
            set { _maximumValue = value; } }

        public int LastValue { 
            get { return _lastValue; } 
            set { _lastValue = value; } }

        public int ExecutionsCount { 
            get { return _executionsCount; }
            set { _executionsCount = value; } }

        public DateTime? LastRunDate { 
            get { return _lastRunDate; } 
            set { _lastRunDate = value; } }

        #endregion // Properties
    }
}
