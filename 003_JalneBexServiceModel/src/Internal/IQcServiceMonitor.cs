/*
 * WCF duplex contract for monitoring over a required session. StopMonitoring ends the session once
 * it returns, and the service reaches the client through IQcServiceMonitorCallback.
 */
using System.ServiceModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Defines the interface of the QC monitor service
    /// </summary>
    [ServiceContract(Namespace = "QcService.IQcServiceMonitor", SessionMode = SessionMode.Required, CallbackContract=typeof(IQcServiceMonitorCallback))]
    public interface IQcServiceMonitor
    {
        #region Operation Contracts
        [OperationContract(IsInitiating = true)]
        void StartMonitoring();
        [OperationContract(IsTerminating = true)]
        void StopMonitoring();
        #endregion //Operation Contracts
    }
}
