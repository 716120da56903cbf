/*
 * Plain settable record for a group of nested operations: a cookie, the source and target object
 * types, a display name and a count.
 */
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class NestedOperationsDescriptor
    {
        public string Cookie { get; set; }
        public string TargetObjectsType { get; set; }
        public string SourceObjectsType { get; set; }
        public string DisplayName { get; set; }
        public int OperationsCount { get; set; }
    }
}
