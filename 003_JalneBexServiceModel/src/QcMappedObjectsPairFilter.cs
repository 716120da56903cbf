/*
 * Pairs a connection Guid with a QcEntryFilter, both plain settable properties.
 */
using System.ServiceModel;
using System;

namespace JalneBex.ServiceModel
{
    public class QcMappedObjectsPairFilter
    {
        public Guid ConnectionId { get; set; }

        public QcEntryFilter ObjectFilter { get; set; }
    }
}
