/*
 * Contract for resetting an object's password, or for changing it when the old password is
 * supplied.
 */
namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCObjectPasswordManager
    {
        void ResetQCObjectPassword(object obj, string newPassword);
        void ChangeQCObjectPassword(object obj, string oldPassword, string newPassword);
    }
}
