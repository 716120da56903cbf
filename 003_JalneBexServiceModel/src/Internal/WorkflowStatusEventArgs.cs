/*
 * Immutable event data that pairs a workflow status with the time it was reported. WorkflowId is
 * not stored; it is read from the status on each access.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    public class WorkflowStatusEventArgs : EventArgs
    {
        private readonly DateTime time;
        private readonly WorkflowStatus status;

        public WorkflowStatusEventArgs(DateTime time, WorkflowStatus status)
        {
            this.time = time;
            this.status = status;
        }

        public WorkflowStatus Status
        {
            get { return status; }
        }

        public Guid WorkflowId
        {
            get { return status.WorkflowId; }
        }

        public DateTime Time
        {
            get { return time; }
        }
    }
}
