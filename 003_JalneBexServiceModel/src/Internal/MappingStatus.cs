/*
 * Describes one mapping run between two linked connections as an immutable snapshot. It records
 * the run's ids, the two connections' ids, names and object types, the stage and mode, counters,
 * any error, the executing service and the start and end times. Per-connection names and object
 * types are kept in slots 1 and 2 and looked up by connection id. IsFinished and Status are worked
 * out from the stored end time, error message and counters, not stored themselves.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System;
  using System.Runtime.Serialization;

  [DataContract]
  public class MappingStatus
  {
    [DataMember]
    private readonly long runId;

    [DataMember]
    private readonly bool isUnmappingRun;

    [DataMember]
    private readonly Guid connectionsPairId;

    [DataMember]
    private readonly Guid typesPairId;

    [DataMember]
    private readonly Guid connection1Id;

    [DataMember]
    private readonly Guid connection2Id;

    [DataMember]
    private readonly string connection1Name;

    [DataMember]
    private readonly string connection2Name;

    [DataMember]
    private readonly string objectType1;

    [DataMember]
    private readonly string objectType2;

    [DataMember]
    private readonly ExecutionStage stage;

    [DataMember]
    private readonly ExecutionMode mode;

    [DataMember]
    private readonly QcCounterCollection counters;

    [DataMember]
    private readonly string errorMessage;

    [DataMember]
    private readonly Guid serviceId;

    [DataMember]
    private readonly string serviceName;

    [DataMember]
    private bool isScheduled;

    [DataMember]
    private readonly DateTime startTime;

    [DataMember]
    private readonly DateTime endTime;

    /// <summary>
    /// The parameter order differs from the field order: mode comes before stage, and typesPairId
    /// comes before the connection ids. Callers must match this order, because several neighbouring
    /// parameters share a type. Every value is stored as given, with no checks.
    /// </summary>
    public MappingStatus(
      long runId,
      bool isUnmappingRun,
      Guid connectionsPairId,
      Guid typesPairId,
      Guid connection1Id,
      Guid connection2Id,
      string connection1Name,
      string connection2Name,
      string objectType1,
      string objectType2,
      ExecutionMode mode,
      ExecutionStage stage,
      QcCounterCollection counters,
      string errorMessage,
      Guid serviceId,
      string serviceName,
      bool isScheduled,
      DateTime startTime,
      DateTime endTime)
    {
      this.runId = runId;
      this.isUnmappingRun = isUnmappingRun;
      this.connectionsPairId = connectionsPairId;
      this.connection1Id = connection1Id;
      this.connection2Id = connection2Id;
      this.connection1Name = connection1Name;
      this.connection2Name = connection2Name;
      this.objectType1 = objectType1;
      this.objectType2 = objectType2;
      this.typesPairId = typesPairId;
      this.mode = mode;
      this.stage = stage;
      this.counters = counters;
      this.errorMessage = errorMessage;
      this.serviceId = serviceId;
      this.serviceName = serviceName;
      this.isScheduled = isScheduled;
      this.startTime = startTime;
      this.endTime = endTime;
    }

    public long RunId
    {
      get
      {
        return this.runId;
      }
    }

    public bool IsUnmappingRun
    {
      get
      {
        return this.isUnmappingRun;
      }
    }

    /// <summary>
    /// This exposes the connectionsPairId field under a longer name, and LinkedObjectTypesPairId
    /// below does the same for typesPairId.
    /// </summary>
    public Guid LinkedConnectionsPairId
    {
      get
      {
        return this.connectionsPairId;
      }
    }

    public Guid LinkedObjectTypesPairId
    {
      get
      {
        return this.typesPairId;
      }
    }

    public Guid Connection1Id
    {
      get
      {
        return this.connection1Id;
      }
    }

    public Guid Connection2Id
    {
      get
      {
        return this.connection2Id;
      }
    }

    /// <summary>
    /// Slot 1 is checked first, so if both connection ids are equal, connection1Name is always
    /// returned. An id that matches neither slot throws ArgumentOutOfRangeException instead of
    /// returning null. For example, with slot ids A and B, the lookup for A returns
    /// connection1Name, and the lookup for a third id C throws.
    /// </summary>
    public string ConnectionName(Guid connectionId)
    {
      if (this.connection1Id == connectionId)
      {
        return this.connection1Name;
      }

      if (this.connection2Id == connectionId)
      {
        return this.connection2Name;
      }

      throw new ArgumentOutOfRangeException("connectionId");
    }

    /// <summary>
    /// Uses the same slot lookup as ConnectionName: slot 1 wins on a tie, and an unknown id throws.
    /// </summary>
    public string ObjectType(Guid connectionId)
    {
      if (this.connection1Id == connectionId)
      {
        return this.objectType1;
      }

      if (this.connection2Id == connectionId)
      {
        return this.objectType2;
      }

      throw new ArgumentOutOfRangeException("connectionId");
    }

    public ExecutionStage Stage
    {
      get
      {
        return this.stage;
      }
    }

    public ExecutionMode Mode
    {
      get
      {
        return this.mode;
      }
    }

    public QcCounterCollection Counters
    {
      get
      {
        return this.counters;
      }
    }

    public string ErrorMessage
    {
      get
      {
        return this.errorMessage;
      }
    }

    public Guid ServiceId
    {
      get
      {
        return this.serviceId;
      }
    }

    public string ServiceName
    {
      get
      {
        return this.serviceName;
      }
    }

    public bool IsScheduled
    {
      get
      {
        return this.isScheduled;
      }
    }

    public DateTime StartTime
    {
      get
      {
        return this.startTime;
      }
    }

    public DateTime EndTime
    {
      get
      {
        return this.endTime;
      }
    }

    /// <summary>
    /// DateTime.MinValue, the default DateTime, marks a run that has no end time yet.
    /// </summary>
    public bool IsFinished
    {
      get { return endTime != DateTime.MinValue; }
    }

    /// <summary>
    /// Checks run in priority order. Any non-empty error message gives Failed, whatever the
    /// counters say. Otherwise, an error-type counter with a value above 0 gives PartialSuccess.
    /// For example, FailedOperations at 3 gives PartialSuccess, and the same counter at 0 gives
    /// Success. Counters must be non-null whenever ErrorMessage is empty, because the collection is
    /// enumerated on that path.
    /// </summary>
    public RunStatus Status
    {
      get
      {
        if (!string.IsNullOrEmpty(ErrorMessage))
        {
          return RunStatus.Failed;
        }

        if (counters.HasErrorCounters())
        {
          return RunStatus.PartialSuccess;
        }

        return RunStatus.Success;
      }
    }
  }
}
