using System.Collections.Generic;
using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Defines the interface of the QC connector enumeration service
    /// </summary>
    [ServiceContract(Namespace = "JalneBex.ServiceModel.IQcConnectorsEnumeratorService",
        SessionMode = SessionMode.Required)]
    public interface IQcConnectorsEnumeratorService
    {
        #region Operation Contracts
        /// <summary>
        /// Replaces the obsolete EnumerateConnectors on the main service contract; the session lets
        /// one channel serve repeated calls.
        /// </summary>
        [OperationContract]
        List<QcConnectorInfo> EnumerateConnectors();
        #endregion
    }
}
