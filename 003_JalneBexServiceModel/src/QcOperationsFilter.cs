/*
 * Pairs two QcEntryFilter instances, SrcFilter and DstFilter, as settable properties.
 */
namespace JalneBex.ServiceModel
{
    public class QcOperationsFilter
    {
        public QcEntryFilter SrcFilter { get; set; }
        public QcEntryFilter DstFilter { get; set; }
    }
}
