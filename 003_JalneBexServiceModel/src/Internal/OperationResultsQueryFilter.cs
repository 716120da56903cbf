/*
 * Bundles the parameters for querying operation results into a serializable filter: a connection
 * id, a side flag, an object type, a date range and an array of property filters. Every property
 * is a plain auto-property with no validation, so an inverted date range or a null Filter passes
 * through unchanged.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System;
  using System.Runtime.Serialization;

  [DataContractAttribute]
  public class OperationResultsQueryFilter
  {
    [DataMemberAttribute]
    public Guid ConnectionId
    {
      get;
      set;
    }

    [DataMemberAttribute]
    public bool QueryBySourceSide
    {
      get;
      set;
    }
    
    [DataMemberAttribute]
    public string ObjectType
    {
      get;
      set;
    }

    [DataMemberAttribute]
    public DateTime FromDate
    {
      get;
      set;
    }

    [DataMemberAttribute]
    public DateTime ToDate
    {
      get;
      set;
    }

    [DataMemberAttribute]
    public OperationPropertyFilter[] Filter { get; set; }
  }
}
