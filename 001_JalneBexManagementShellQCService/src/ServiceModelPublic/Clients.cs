/*
 * Declares the five public service contracts and the client proxies that call them. Each client
 * derives from PublicClientBase, which wraps ClientBase over a binding and address the caller
 * supplies, and forwards every method unchanged to its channel. The reader contracts and the
 * configuration contract work in two steps: a Create...Channel call returns a Guid, then the
 * matching Get...Page call is repeated with that Guid and a page size. Those contracts require a
 * session, so both steps must go through the same client object. The workflow and password
 * contracts leave SessionMode at its default.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModelPublic
{
    /// <summary>
    /// Reads the sync history: runs, step runs, step counters and their operations, page by page
    /// over channels that the service keeps for the session.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "JalneBex.ServiceModelPublic.IQCSyncHistoryReaderService")]
    [ServiceKnownType(typeof(WorkflowSyncHistoryRun))]
    [ServiceKnownType(typeof(WorkflowStepSyncHistoryRun))]
    public interface IQCSyncHistoryReaderService
    {
        /// <summary>
        /// The interface return type is sent as one of the concrete types listed by
        /// ServiceKnownType, since the serializer cannot create an interface on the receiving side.
        /// </summary>
        [OperationContract]
        IWorkflowSyncHistoryRun GetWorkflowSyncHistoryRun(long runId);

        [OperationContract]
        Guid CreateSyncHistoryWorkflowRunsChannel(string workflowName, FilterForRuns filter);

        [OperationContract]
        IList<IWorkflowSyncHistoryRun> GetWorkflowSyncHistoryRunsPage(Guid channelId, int pageSize);

        /// <summary>
        /// Step runs can be paged from one run by its id, or across the runs of a workflow picked
        /// by name and FilterForRuns (next operation); both kinds of id are read with
        /// GetWorkflowSyncHistoryStepRunsPage.
        /// </summary>
        [OperationContract]
        Guid CreateSyncHistoryWorkflowStepsRunsChannel(long workflowRunId);

        [OperationContract]
        Guid CreateSyncHistoryWorkflowsStepsRunsChannel(string workflowName, FilterForRuns filter);

        [OperationContract]
        IList<IWorkflowStepSyncHistoryRun> GetWorkflowSyncHistoryStepRunsPage(Guid channelId, int pageSize);

        /// <summary>
        /// Counters follow the same two ways in as step runs, by one run id or by workflow name and
        /// filter, and both are read with GetWorkflowSyncHistoryStepCountersPage.
        /// </summary>
        [OperationContract]
        Guid CreateSyncHistoryWorkflowStepsCountersChannel(long workflowRunId);

        [OperationContract]
        Guid CreateSyncHistoryWorkflowsStepsCountersChannel(string workflowName, FilterForRuns filter);

        [OperationContract]
        IList<QCSyncHistoryStepCounter> GetWorkflowSyncHistoryStepCountersPage(Guid channelId, int pageSize);

        /// <summary>
        /// The counter read from a counters page is passed back whole, carrying its RunId,
        /// StepRunId, step fields and Name along with the filter.
        /// </summary>
        [OperationContract]
        Guid CreateSyncHistoryWorkflowStepCounterOperationsChannel(QCSyncHistoryStepCounter stepCounter, FilterForOperations filter);

        [OperationContract]
        IList<QCSyncHistoryOperation> GetWorkflowSyncHistoryOperationsPage(Guid channelId, int pageSize);
    }

    /// <summary>
    /// Reads the objects of connections and maps or unmaps pairs of them.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "JalneBex.ServiceModelPublic.IQCObjectsReaderService")]
    public interface IQCObjectsReaderService
    {
        [OperationContract]
        Guid CreateObjectsChannel(string connectionName, string objectType, FilterForObjects filter);

        /// <summary>
        /// Takes an entry as GetObjectsPage returned it; the objects mapped to it are read through
        /// that same page method.
        /// </summary>
        [OperationContract]
        Guid CreateMappedObjectsChannel(QCObjectEntry objectEntry);

        [OperationContract]
        IList<QCObjectEntry> GetObjectsPage(Guid channelId, int pageSize);

        [OperationContract]
        void CloseSyncHistoryChannel(Guid channelId);

        /// <summary>
        /// The bool gives the outcome and errorMessage brings text back in the same reply, since
        /// WCF carries out parameters in the response message.
        /// </summary>
        [OperationContract]
        bool MapObjects(QCObjectEntry object1, QCObjectEntry object2, out string errorMessage);

        [OperationContract]
        bool UnmapObjects(QCObjectEntry object1, QCObjectEntry object2, out string errorMessage);
    }

    /// <summary>
    /// Starts workflows and reports their status, by workflow name.
    /// </summary>
    [ServiceContract(Namespace = "JalneBex.ServiceModelPublic.IQCWorkflowService")]
    public interface IQCWorkflowService
    {
        [OperationContract]
        string GetWorkflowStatus(string workflowName);

        /// <summary>
        /// Returns a long, the same type as the run ids that GetWorkflowSyncHistoryRun and the step
        /// channel methods take.
        /// </summary>
        [OperationContract]
        long StartWorkflowRun(string workflowName);
    }

    /// <summary>
    /// Reads the workflows of the configuration, page by page.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "JalneBex.ServiceModelPublic.IQCConfigurationService")]
    public interface IQCConfigurationService
    {
        [OperationContract]
        Guid CreateWorkflowsChannel(string workflowNameFilter);

        [OperationContract]
        IList<Workflow> GetWorkflowsPage(Guid channelId, int pageSize);
    }

    /// <summary>
    /// Sets an object's password, or resets it, and synchronizes it.
    /// </summary>
    [ServiceContract(Namespace = "JalneBex.ServiceModelPublic.IQCPasswordSyncService")]
    public interface IQCPasswordSyncService
    {
        /// <summary>
        /// Set takes the old password as well as the new one, Reset only the new one; both report
        /// the outcome like MapObjects.
        /// </summary>
        [OperationContract]
        bool SetObjectPassword(QCObjectEntry objectEntry, string oldPassword, string newPassword, out string errorMessage);

        [OperationContract]
        bool ResetObjectPassword(QCObjectEntry objectEntry, string newPassword, out string errorMessage);
    }

    /// <summary>
    /// The base of the public clients. Disposing closes the client, or aborts it once it has
    /// faulted, so that the error of the failed call is the one the caller sees.
    /// </summary>
    public abstract class PublicClientBase<TChannel> : ClientBase<TChannel>, IDisposable
        where TChannel : class
    {
        /// <summary>
        /// ClientBase builds its channel factory from this binding and address rather than from
        /// endpoint configuration.
        /// </summary>
        protected PublicClientBase(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Lets every client be used in a using block.
        /// </summary>
        public void Dispose()
        {
            // Close on a faulted client throws CommunicationObjectFaultedException; thrown from
            // Dispose at the end of a using block, it would replace the exception of the call that
            // faulted.
            if (State == CommunicationState.Faulted)
            {
                // Abort tears the channel down at once, without the close exchange.
                Abort();
            }
            else
            {
                // Close shuts the channel down gracefully and, for the session contracts, ends the
                // session the channel ids were created in.
                Close();
            }
        }
    }

    /// <summary>
    /// Each method forwards its arguments unchanged to Channel, the proxy ClientBase builds; create
    /// a channel and page it through this same instance.
    /// </summary>
    public class QCSyncHistoryReaderClient : PublicClientBase<IQCSyncHistoryReaderService>, IQCSyncHistoryReaderService
    {
        public QCSyncHistoryReaderClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }


        public IWorkflowSyncHistoryRun GetWorkflowSyncHistoryRun(long runId)
        {
            return Channel.GetWorkflowSyncHistoryRun(runId);
        }

        public Guid CreateSyncHistoryWorkflowRunsChannel(string workflowName, FilterForRuns filter)
        {
            return Channel.CreateSyncHistoryWorkflowRunsChannel(workflowName, filter);
        }

        public IList<IWorkflowSyncHistoryRun> GetWorkflowSyncHistoryRunsPage(Guid channelId, int pageSize)
        {
            return Channel.GetWorkflowSyncHistoryRunsPage(channelId, pageSize);
        }

        public Guid CreateSyncHistoryWorkflowStepsRunsChannel(long workflowRunId)
        {
            return Channel.CreateSyncHistoryWorkflowStepsRunsChannel(workflowRunId);
        }

        public Guid CreateSyncHistoryWorkflowsStepsRunsChannel(string workflowName, FilterForRuns filter)
        {
            return Channel.CreateSyncHistoryWorkflowsStepsRunsChannel(workflowName, filter);
        }

        public IList<IWorkflowStepSyncHistoryRun> GetWorkflowSyncHistoryStepRunsPage(Guid channelId, int pageSize)
        {
            return Channel.GetWorkflowSyncHistoryStepRunsPage(channelId, pageSize);
        }

        public Guid CreateSyncHistoryWorkflowStepsCountersChannel(long workflowRunId)
        {
            return Channel.CreateSyncHistoryWorkflowStepsCountersChannel(workflowRunId);
        }

        public Guid CreateSyncHistoryWorkflowsStepsCountersChannel(string workflowName, FilterForRuns filter)
        {
            return Channel.CreateSyncHistoryWorkflowsStepsCountersChannel(workflowName, filter);
        }

        public IList<QCSyncHistoryStepCounter> GetWorkflowSyncHistoryStepCountersPage(Guid channelId, int pageSize)
        {
            return Channel.GetWorkflowSyncHistoryStepCountersPage(channelId, pageSize);
        }

        public Guid CreateSyncHistoryWorkflowStepCounterOperationsChannel(QCSyncHistoryStepCounter stepCounter, FilterForOperations filter)
        {
            return Channel.CreateSyncHistoryWorkflowStepCounterOperationsChannel(stepCounter, filter);
        }

        public IList<QCSyncHistoryOperation> GetWorkflowSyncHistoryOperationsPage(Guid channelId, int pageSize)
        {
            return Channel.GetWorkflowSyncHistoryOperationsPage(channelId, pageSize);
        }
    }

    /// <summary>
    /// Ids from CreateObjectsChannel and CreateMappedObjectsChannel are both read with
    /// GetObjectsPage, and the entries it returns can be passed back to CreateMappedObjectsChannel,
    /// MapObjects and UnmapObjects.
    /// </summary>
    public class QCObjectsReaderClient : PublicClientBase<IQCObjectsReaderService>, IQCObjectsReaderService
    {
        public QCObjectsReaderClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public Guid CreateObjectsChannel(string connectionName, string objectType, FilterForObjects filter)
        {
            return Channel.CreateObjectsChannel(connectionName, objectType, filter);
        }

        public Guid CreateMappedObjectsChannel(QCObjectEntry objectEntry)
        {
            return Channel.CreateMappedObjectsChannel(objectEntry);
        }

        public IList<QCObjectEntry> GetObjectsPage(Guid channelId, int pageSize)
        {
            return Channel.GetObjectsPage(channelId, pageSize);
        }

        public void CloseSyncHistoryChannel(Guid channelId)
        {
            Channel.CloseSyncHistoryChannel(channelId);
        }

        /// <summary>
        /// errorMessage is assigned by the channel call, which meets the out requirement before
        /// returning.
        /// </summary>
        public bool MapObjects(QCObjectEntry object1, QCObjectEntry object2, out string errorMessage)
        {
            return Channel.MapObjects(object1, object2, out errorMessage);
        }

        public bool UnmapObjects(QCObjectEntry object1, QCObjectEntry object2, out string errorMessage)
        {
            return Channel.UnmapObjects(object1, object2, out errorMessage);
        }
    }

    /// <summary>
    /// Without a required session this client can be kept for many independent calls or made for a
    /// single one.
    /// </summary>
    public class QCWorkflowServiceClient : PublicClientBase<IQCWorkflowService>, IQCWorkflowService
    {
        public QCWorkflowServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string GetWorkflowStatus(string workflowName)
        {
            return Channel.GetWorkflowStatus(workflowName);
        }

        public long StartWorkflowRun(string workflowName)
        {
            return Channel.StartWorkflowRun(workflowName);
        }
    }

    /// <summary>
    /// Workflows are read like the history: CreateWorkflowsChannel with a name filter, then
    /// GetWorkflowsPage with its id, on this same instance.
    /// </summary>
    public class QCConfigurationServiceClient : PublicClientBase<IQCConfigurationService>, IQCConfigurationService
    {
        public QCConfigurationServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public Guid CreateWorkflowsChannel(string workflowNameFilter)
        {
            return Channel.CreateWorkflowsChannel(workflowNameFilter);
        }

        public IList<Workflow> GetWorkflowsPage(Guid channelId, int pageSize)
        {
            return Channel.GetWorkflowsPage(channelId, pageSize);
        }
    }

    /// <summary>
    /// Both methods return the service's bool and hand its errorMessage back through the out
    /// parameter.
    /// </summary>
    public class QCPasswordSyncServiceClient : PublicClientBase<IQCPasswordSyncService>, IQCPasswordSyncService
    {
        public QCPasswordSyncServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public bool SetObjectPassword(QCObjectEntry objectEntry, string oldPassword, string newPassword, out string errorMessage)
        {
            return Channel.SetObjectPassword(objectEntry, oldPassword, newPassword, out errorMessage);
        }

        public bool ResetObjectPassword(QCObjectEntry objectEntry, string newPassword, out string errorMessage)
        {
            return Channel.ResetObjectPassword(objectEntry, newPassword, out errorMessage);
        }
    }
}
