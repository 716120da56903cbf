/*
 * Abstract data contract base for every sync history run record. It holds the service identity,
 * start and end times and an error message. Derived classes supply the name, run type and status,
 * and their Status getters read ErrorMessage from here.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContractAttribute]
    public abstract class SyncHistoryRunBase : ISyncHistoryRun
    {
        [DataMemberAttribute]
        private Guid serviceId;
        [DataMemberAttribute]
        private string serviceName;
        [DataMemberAttribute]
        private DateTime startTime;
        [DataMemberAttribute]
        private DateTime endTime;

        [DataMemberAttribute]
        private string errorMessage;

        abstract public string RunName { get; }

        abstract public SyncHistoryRunType RunType { get; }

        public abstract RunStatus Status { get; }

        public Guid ServiceId
        {
            get { return serviceId; }
            set { serviceId = value; }
        }

        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// DateTime.MinValue is the default for a DateTime, so a run whose EndTime was never set
        /// counts as unfinished. Setting EndTime back to MinValue makes the run unfinished again.
        /// </summary>
        public bool IsFinished
        {
            get { return endTime != DateTime.MinValue; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
