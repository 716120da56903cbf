/*
 * Represents a pending password-synchronization operation. It records its ids, the original UTC
 * time, an optional apply time, the rule, source and target connections and objects, the operation
 * and back-sync requests, failure and retry state, and the service id. All members are plain
 * settable properties; the class does no logic of its own.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System;
  using System.Runtime.Serialization;

  using JalneBex.UnifiedConnectorModel;

  /// <summary>
  /// Entry for <see cref="OperationType.PasswordSynchronization"/> operation
  /// </summary>
  [DataContract]
  public class PasswordOperationEntry : IOperation
  {
    /// <summary>
    /// This property has no setter and no DataMember attribute, so every instance reports
    /// PasswordSynchronization and the value is never serialized.
    /// </summary>
    public OperationType Type
    {
      get
      {
        return OperationType.PasswordSynchronization;
      }
    }

    [DataMember]
    public long Id { get; set; }

    [DataMember]
    public long InputId { get; set; }

    [DataMember]
    public DateTime OriginalUtcTime { get; set; }
    
    /// <summary>
    /// This is nullable, unlike OriginalUtcTime, so null can stand for "no apply time set".
    /// </summary>
    [DataMember]
    public DateTime? ApplyTime { get; set; }

    [DataMember]
    public Guid RuleId { get; set; }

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
    /// Password has no DataMember attribute, and the class uses a DataContract. Data contract
    /// serialization therefore leaves this value out, so it exists only in memory.
    /// </summary>
    public string Password { get; set; }

    [DataMember]
    public bool IsFailed { get; set; }

    [DataMember]
    public int RetryCount { get; set; }

    [DataMember]
    public Guid ServiceId { get; set; }
  }
}
