/*
 * Records one operation on a reference attribute: the referenced entry, the entry it replaces, and
 * the kind of operation. Each value is held in a private field behind a plain get/set property.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System.Runtime.Serialization;

  using JalneBex.UnifiedConnectorModel;

  [DataContract]
  public class RefAttributeOperationValue : IRefAttributeOperationValue
  {
    /// <summary>
    /// Data members sit on the fields, so the serialized names follow the field names. For example,
    /// ValueSystemEntry travels as systemEntry.
    /// </summary>
    [DataMember]
    private SystemEntry systemEntry;

    [DataMember]
    private SystemEntry replacedSystemEntry;

    [DataMember]
    private QcAttributeOperation operation;

    public SystemEntry ValueSystemEntry
    {
      get
      {
        return this.systemEntry;
      }

      set
      {
        this.systemEntry = value;
      }
    }

    public SystemEntry ReplacedValueSystemEntry
    {
      get
      {
        return this.replacedSystemEntry;
      }

      set
      {
        this.replacedSystemEntry = value;
      }
    }

    public QcAttributeOperation AttributeOperation
    {
      get
      {
        return this.operation;
      }

      set
      {
        this.operation = value;
      }
    }
  }
}
