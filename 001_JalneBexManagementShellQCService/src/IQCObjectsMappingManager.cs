/*
 * Contract for mapping two objects to each other and for removing that mapping.
 */
namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCObjectsMappingManager
    {
        void MapQCObjects(object obj1, object obj2);
        void UnmapQCObjects(object obj1, object obj2);
    }
}
