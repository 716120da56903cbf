/*
 * Immutable event data for a test-mode counter update: the report time, the mapping run id it
 * belongs to and the counter collection. Each is set once in the constructor and exposed
 * read-only.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    public class TestModeMappingCountersChangedEventArgs : EventArgs
    {
        private readonly DateTime time;

        private readonly long mappingRunId;

        private readonly QcCounterCollection counters;

        public TestModeMappingCountersChangedEventArgs(DateTime time, long mappingRunId, QcCounterCollection counters)
        {
            this.time = time;
            this.mappingRunId = mappingRunId;
            this.counters = counters;
        }

        public DateTime Time
        {
            get { return time; }
        }

        public long MappingRunId
        {
            get { return mappingRunId; }
        }

        public QcCounterCollection Counters
        {
            get { return counters; }
        }
    }
}
