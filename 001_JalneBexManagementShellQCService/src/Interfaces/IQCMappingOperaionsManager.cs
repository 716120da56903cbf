/*
 * Contract for mapping or unmapping two QCObjects, returning success as a bool with an
 * errorMessage.
 */
namespace JalneBex.ManagementShell.QCServiceClient.Interfaces
{
    public interface IQCMappingOperaionsManager
    {
        bool Map(QCObject obj1, QCObject obj2, out string errorMessage);
        bool Unmap(QCObject obj1, QCObject obj2, out string errorMessage);
    }
}
