/*
 * Forms the abstract base for counter keys: it stores a counter type and leaves equality to each
 * subclass.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
  /// <summary>
  /// Lists both subclasses so the data contract serializer can write and read a descriptor through
  /// a base-typed reference.
  /// </summary>
  [KnownType(typeof(OperationsCounterDescriptor))]
  [KnownType(typeof(ObjectsCounterDescriptor))]
  [DataContract]
  public abstract class CounterDescriptor : IEquatable<CounterDescriptor>
  {
    [DataMember]
    private readonly QcCounterType counterType;

    /// <summary>
    /// Subclasses decide which fields take part in equality, and collections keyed by descriptors
    /// depend on that choice.
    /// </summary>
    public abstract bool Equals(CounterDescriptor other);
    
    public CounterDescriptor(QcCounterType counterType)
    {
      this.counterType = counterType;
    }

    public QcCounterType CounterType
    {
      get
      {
        return this.counterType;
      }
    }
  }
}
