/*
 * Enumerations that choose the mail transport, the workflow outcomes that send e-mail, and whether
 * clearing sync history removes all records or only older ones.
 */
using System.ServiceModel;

namespace JalneBex.ServiceModel.Internal
{
    #region Email

    public enum EmailConfigType
    {
        Smtp,
        Exchange
    }

    public enum EMailNotificationEvents
    {
        WorkflowCompleted,
        WorkflowCompletedWithError
    }

    #endregion

    #region ClearSyncHistory
    public enum ClearSyncHistorySettingsType
    {
        AllRecords,
        OlderThanDays
    }
    #endregion
}
