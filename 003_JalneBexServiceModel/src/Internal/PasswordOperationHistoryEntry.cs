/*
 * Records the outcome of a password-synchronization operation. One object plays both roles: it is
 * the operation and also the result of that operation. It carries the original operation's
 * identifying data, the connections, objects and requests, plus the outcome: the operation time,
 * error message, failure flag, executing service, and the result and back-sync result objects. No
 * password member is present.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System;
  using System.Runtime.Serialization;

  using JalneBex.UnifiedConnectorModel;

  /// <summary>
  /// Entry for <see cref="OperationType.PasswordSynchronization"/>
  /// </summary>
  [DataContract]
  public class PasswordOperationHistoryEntry : IOperation, IOperationResult, IOperationResult<IOperation>
  {
    /// <summary>
    /// This value is fixed and not serialized, so every history entry reports
    /// PasswordSynchronization.
    /// </summary>
    public OperationType Type
    {
      get
      {
        return OperationType.PasswordSynchronization;
      }
    }

    [DataMember]
    public long InputId { get; set; }

    [DataMember]
    public DateTime OriginalUtcTime { get; set; }

    [DataMember]
    public Guid SourceConnectionId { get; set; }

    [DataMember]
    public Guid TargetConnectionId { get; set; }

    [DataMember]
    public SystemEntry SourceObject { get; set; }

    [DataMember]
    public SystemEntry TargetObject { get; set; }

    [DataMember]
    public Guid SourceObjectId { get; set; }

    [DataMember]
    public Guid TargetObjectId { get; set; }

    [DataMember]
    public Request OperationRequest { get; set; }

    [DataMember]
    public Request BackSyncRequest { get; set; }

    /// <summary>
    /// Returns this same instance rather than a separate operation object. Code that reads the
    /// result's Operation therefore sees, and can change, the entry itself.
    /// </summary>
    public IOperation Operation
    {
      get
      {
        return this;
      }
    }

    [DataMember]
    public DateTime OperationTime { get; set; }

    [DataMember]
    public string ErrorMessage { get; set; }

    [DataMember]
    public bool IsFailed { get; set; }

    [DataMember]
    public Guid ServiceId { get; set; }

    [DataMember]
    public string ServiceName { get; set; }

    [DataMember]
    public SystemEntry ResultObject { get; set; }

    [DataMember]
    public SystemEntry BackSyncResultObject { get; set; }
  }
}
