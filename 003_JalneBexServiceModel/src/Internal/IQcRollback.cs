using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Defines the interface of the QC rollback service
    /// </summary>
    [ServiceContract(Namespace = "JalneBex.ServiceModel.Internal.IQcRollback")]
    public interface IQcRollback
    {
        #region Operation Contracts
        /// <summary>
        /// Reverts one recorded sync history operation. The contract has no session, so each call
        /// stands alone.
        /// </summary>
        [OperationContract]
        void Rollback(SyncHistoryOperation operation);
        #endregion
    }
}
