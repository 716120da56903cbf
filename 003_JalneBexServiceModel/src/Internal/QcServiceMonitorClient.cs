using System;
using System.ServiceModel;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Reflection.Emit;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Provides a client for sending instructions to the target QC Service.
    /// </summary>
    public class QcServiceMonitorClient : DuplexClientBase<IQcServiceMonitor>, IQcServiceMonitor
    {
        /// <summary>
        /// Initializes a new instance of the QcServiceMonitorClient class.
        /// </summary>
        /// <param name="callbackInstance">The callback instance to use.</param>
        public QcServiceMonitorClient(InstanceContext callbackInstance)
            : base(callbackInstance)
        {
        }

#if NETFRAMEWORK
        /// <summary>
        /// Initializes a new instance of the QcServiceMonitorClient class.
        /// </summary>
        /// <param name="callbackInstance">The callback instance to use.</param>
        /// <param name="endpointConfigurationName">The endpoint configuration name to use.</param>
        public QcServiceMonitorClient(InstanceContext callbackInstance, string endpointConfigurationName)
            : base(callbackInstance, endpointConfigurationName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the QcServiceMonitorClient class.
        /// </summary>
        /// <param name="callbackInstance">The callback instance to use.</param>
        /// <param name="endpointConfigurationName">The endpoint configuration name to use.</param>
        /// <param name="remoteAddress">The target address to use.</param>
        public QcServiceMonitorClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress)
            : base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance of the QcServiceMonitorClient class.
        /// </summary>
        /// <param name="callbackInstance">The callback instance to use.</param>
        /// <param name="endpointConfigurationName">The endpoint configuration name to use.</param>
        /// <param name="remoteAddress">The target address to use.</param>
        public QcServiceMonitorClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }
#endif

        /// <summary>
        /// Initializes a new instance of the QcServiceMonitorClient class.
        /// </summary>
        /// <param name="callbackInstance">The callback instance to use.</param>
        /// <param name="binding">The binding to use.</param>
        /// <param name="remoteAddress">The target address to use.</param>
        public QcServiceMonitorClient(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
            : base(callbackInstance, binding, remoteAddress)
        {
        }

        /// <summary>
        /// Starts monitoring service instructions from the QC Service.
        /// </summary>
        public void StartMonitoring()
        {
            // Every exception is passed on to the caller, so the caller learns when the service
            // did not receive the request. This call goes through the duplex channel, so the
            // instructions that follow arrive on the callback instance passed to the constructor.
            // That instance must be ready to handle them before this call is made.
            this.Channel.StartMonitoring();
        }

        /// <summary>
        /// Stops monitoring service instructions from the QC Service.
        /// </summary>
        public void StopMonitoring()
        {
            // Failures are ignored here, unlike in StartMonitoring. Callers can therefore call
            // this during shutdown even when the connection is already broken or the service is
            // gone.
            try
            {
                // When this fails silently, the service may go on sending instructions to the
                // callback instance until the client is closed or aborted.
                this.Channel.StopMonitoring();
            }
            catch (Exception)
            {
            }
        }
    }
}
