/*
 * Contract for fetching QC objects by connection, type and filter, and the objects mapped to one
 * object, each as a sequence of lists.
 */
using System.Collections.Generic;

using JalneBex.ManagementShell.QCServiceClient.Filters;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCObjectsManager
    {
        IEnumerable<IList<QCObject>> GetQCObjects(string qcConnectionName, string qcObjectType, FilterForQCObjects qcObjectsfilter);
        IEnumerable<IList<QCObject>> GetQCMappedObjects(QCObject qcObject);
    }
}
