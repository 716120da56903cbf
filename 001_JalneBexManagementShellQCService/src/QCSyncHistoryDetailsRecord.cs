/*
 * Read-only view of one sync history operation. It gives the source and target objects with their
 * connections and types, the request issued, the counter the operation falls under and any error.
 * Target members read the operation's Dst fields.
 */
using System;

using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCSyncHistoryDetailsRecord
    {
        private QCSyncHistoryOperation SyncOperation
        {
            get;
            set;
        }

        /// <summary>
        /// Internal, so records are only created inside this assembly.
        /// </summary>
        internal QCSyncHistoryDetailsRecord(QCSyncHistoryOperation inputObject)
        {
            SyncOperation = inputObject;
        }

        public string SrcConnectionName
        {
            get { return SyncOperation.SrcConnectionName; }
        }

        /// <summary>
        /// Returns null when the operation has no source object, rather than throwing.
        /// TgtObjectType follows the same rule for the target.
        /// </summary>
        public string SrcObjectType
        {
            get { return SyncOperation.SrcObject != null ? SyncOperation.SrcObject.ObjectType : null ; }
        }

        public SystemEntry SrcObject
        {
            get { return SyncOperation.SrcObject; }
        }

        public string TgtConnectionName
        {
            get { return SyncOperation.DstConnectionName; }
        }

        public string TgtObjectType
        {
            get { return SyncOperation.DstObject != null ? SyncOperation.DstObject.ObjectType : null; }
        }

        public SystemEntry TgtObject
        {
            get { return  SyncOperation.DstObject; }
        }

        /// <summary>
        /// Null when no request was recorded; otherwise the RequestType member name of the
        /// request's Type.
        /// </summary>
        public string RequestType
        {
            get { return SyncOperation.Request != null ? Enum.GetName(typeof(RequestType), SyncOperation.Request.Type) : null;  }
        }

        public Request Request
        {
            get { return SyncOperation.Request; }
        }

        public string ObjectCategoryId
        {
            get { return SyncOperation.CounterName; }
        }

        /// <summary>
        /// Resolved through QCCounterDescriptions, and an unknown counter name gives null.
        /// </summary>
        public string ObjectCategoryDescription
        {
            get { return QCCounterDescriptions.GetCounterDescription(SyncOperation.CounterName); }
        }

        public string StepType
        {
            // The SyncSettingsType member name, or null for a value with no named member.
            get { return Enum.GetName(typeof(SyncSettingsType), SyncOperation.StepType); }
        }

        public string StepName
        {
            get { return SyncOperation.StepName; }
        }

        public int StepNumber
        {
            get { return SyncOperation.StepNumber; }
        }

        public string ErrorMessage
        {
            get { return SyncOperation.ErrorMessage; }
        }
    }
}
