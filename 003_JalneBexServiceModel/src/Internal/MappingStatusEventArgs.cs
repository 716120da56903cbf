/*
 * Immutable event data that pairs a mapping status with the time it was reported. The two Guid
 * properties are not stored here; they are read from the status on each access.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    public class MappingStatusEventArgs : EventArgs
    {
        private readonly DateTime time;
        private readonly MappingStatus status;

        public MappingStatusEventArgs(DateTime time, MappingStatus status)
        {
            this.time = time;
            this.status = status;
        }

        public MappingStatus Status
        {
            get { return status; }
        }

        public Guid LinkedConnectionsPairId
        {
            get { return status.LinkedConnectionsPairId; }
        }

        public Guid LinkedObjectTypesPairId
        {
            get { return status.LinkedObjectTypesPairId; }
        }

        public DateTime Time
        {
            get { return time; }
        }
    }
}
