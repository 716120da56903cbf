namespace JalneBex.ServiceModel.Internal
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Wraps information exposed by SyncEngine Service instance in order to provide monitoring
  /// capabilities.
  /// </summary>
  [DataContract]
	public class ServiceInstanceInfo
	{
    /// <summary>
    /// Data members are the fields, so the serialized names are serviceId, computerName and
    /// serviceVersion. computerName and serviceVersion are public fields and also sit behind
    /// properties, so both routes read and write the same value.
    /// </summary>
    [DataMember]
		private Guid serviceId;

    [DataMember]
    public string computerName;

    [DataMember]
    public string serviceVersion;

		/// <summary>
		/// The setter accepts any Guid, Guid.Empty included.
		/// </summary>
		public Guid ServiceId
		{
			get
			{
				return serviceId;
			}

			set
			{
				this.serviceId = value;
			}
		}

		public string ComputerName
		{
			get
			{
				return this.computerName;
			}

			set
			{
				this.computerName = value;
			}
		}

		public string ServiceVersion
		{
			get
			{
				return this.serviceVersion;
			}

			set
			{
				this.serviceVersion = value;
			}
		}
	}
}
