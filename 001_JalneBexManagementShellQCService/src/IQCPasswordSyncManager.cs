/*
 * Contract for setting or resetting a QC object's password given as SecureString values, reporting
 * success as a bool plus an errorMessage.
 */
using System.Security;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCPasswordSyncManager
    {
        bool SetObjectPassword(QCObject qcObject, SecureString oldPassword, SecureString newPassword, out string errorMessage);
        bool ResetObjectPassword(QCObject qcObject, SecureString newPassword, out string errorMessage);
    }
}
