/*
 * Implements the monitor callback interface by raising one .NET event per notification, each with
 * its own EventArgs type. Each method copies the event's handler to a local before the null check,
 * so an unsubscribe between the check and the call cannot cause a null invocation. Any exception a
 * handler throws is caught and dropped, so the caller of the callback never sees it.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    public class QcServiceMonitorCallback : IQcServiceMonitorCallback
    {
        public event EventHandler<WorkflowStatusEventArgs> OnWorkflowStatusChanged;
        public event EventHandler<MappingStatusEventArgs> OnMappingStatusChanged;
        public event EventHandler<TestModeMappingCountersChangedEventArgs> OnTestModeMappingCountersChanged;

        public void WorkflowStatusChanged(DateTime time, WorkflowStatus status)
        {
            // The catch surrounds the whole multicast call, so one handler that throws also stops
            // the handlers after it in the list from running.
            try
            {
                var callbackEvent = OnWorkflowStatusChanged;
                if (callbackEvent != null)
                {
                    callbackEvent(this, new WorkflowStatusEventArgs(time, status));
                }
            }
            catch (Exception)
            {
            }
        }

        public void MappingStatusChanged(DateTime time, MappingStatus status)
        {
            try
            {
                var callbackEvent = OnMappingStatusChanged;
                if (callbackEvent != null)
                {
                    callbackEvent(this, new MappingStatusEventArgs(time, status));
                }
            }
            catch (Exception)
            {
            }
        }

        public void TestModeMappingCountersChanged(DateTime time, long mappingRunId, QcCounterCollection counters)
        {
            try {
                var callbackEvent = OnTestModeMappingCountersChanged;
                if (callbackEvent != null) {
                    callbackEvent(this, new TestModeMappingCountersChangedEventArgs(time, mappingRunId, counters));
                }
            }
            catch (Exception) {
            }
        }
    }
}
