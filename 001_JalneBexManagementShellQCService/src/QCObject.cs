/*
 * Wraps a QCObjectEntry read from the service and exposes its fields read-only; the entry is kept
 * internally so ConverterForQCObjects can return it unchanged.
 */
using System;
using JalneBex.UnifiedConnectorModel;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCObject
    {
        internal QCObjectEntry QCEntry { get; private set; }

        internal QCObject(QCObjectEntry qcObjectEntry)
        {
            QCEntry = qcObjectEntry;
        }

        public String ConnectionName { get { return QCEntry.ConnectionName; } }

        public Guid ConnectionId { get { return QCEntry.ConnectionId; } }
        public SystemEntry ObjectEntry { get { return QCEntry.ObjectEntry; } }

        /// <summary>
        /// Gives null when the entry has no ObjectEntry, instead of throwing.
        /// </summary>
        public string ObjectType { get { return QCEntry.ObjectEntry == null ? null : QCEntry.ObjectEntry.ObjectType; } }
    }
}
