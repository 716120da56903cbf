/*
 * Pairs a property descriptor with the string value to filter it by. Both are set in the
 * constructor and then exposed only through getters.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System.Runtime.Serialization;

  using JalneBex.UnifiedConnectorModel;

  [DataContract]
  public class PropertyFilter
  {
    [DataMember]
    private QcPropertyDescriptor propertyDescriptor;

    [DataMember]
    private string filterValue;

    /// <summary>
    /// Neither argument is checked, so a null descriptor or value is stored as given.
    /// </summary>
    public PropertyFilter(QcPropertyDescriptor propertyDescriptor, string filterValue)
    {
      this.propertyDescriptor = propertyDescriptor;
      this.filterValue = filterValue;
    }

    public string FilterValue
    {
      get
      {
        return this.filterValue;
      }
    }

    public QcPropertyDescriptor PropertyDescriptor
    {
      get
      {
        return this.propertyDescriptor;
      }
    }
  }
}
