using System;
using System.ServiceModel;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Receives the service's status callbacks over the duplex monitor client and raises them as
    /// workflow and mapping events. Monitoring starts when the monitor is created and stops when it
    /// is disposed.
    /// </summary>
    public class QcExecutionMonitor : IQcExecutionMonitor
    {
        private readonly QcServiceMonitorCallback callback = new QcServiceMonitorCallback();
        private readonly ClientWrapper<IQcServiceMonitor> monitorClient;

        public event EventHandler<QcWorkflowEventArgs> OnWorkflowStatusChanged;

        public event EventHandler<QcMappingEventArgs> OnMappingStatusChanged;

        internal QcExecutionMonitor(QcCommunicationProvider communicationProvider, string wcfServiceName, string servicePathLocal)
        {
            callback.OnWorkflowStatusChanged += (sender, e) => OnWorkflowStatusChanged?.Invoke(this, new QcWorkflowEventArgs(e));
            callback.OnMappingStatusChanged += (sender, e) => OnMappingStatusChanged?.Invoke(this, new QcMappingEventArgs(e));

            monitorClient = CommunicationUtils.CreateConfiguredClient<IQcServiceMonitor, QcServiceMonitorClient>(
                new InstanceContext(callback), communicationProvider,
                (context, binding, address) => new QcServiceMonitorClient(context, binding, address),
                wcfServiceName, servicePathLocal);
            monitorClient.Client.StartMonitoring();
        }

        public void Dispose()
        {
            monitorClient.Client.StopMonitoring();
            monitorClient.Dispose();
        }
    }
}
