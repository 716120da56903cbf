/*
 * Carries one password change as a serializable record: a UTC timestamp, the object's id and type,
 * and the password.
 */
namespace JalneBex.ServiceModel
{
  using System;
  using System.Runtime.Serialization;

  [DataContract]
  public class ChangePasswordEntry
  {
    [DataMember]
    public DateTime UtcTime;

    [DataMember]
    public string Id;

    [DataMember]
    public string ObjectType;

    [DataMember]
    public string Password;
  }
}
