using System;
using System.Runtime.Serialization;
using JalneBex.UnifiedConnectorModel;


namespace JalneBex.ServiceModel
{
	/// <summary>
	/// <para>
	/// Represents an entry of a QuestConnect connection that can be projected to clients.
	/// </para>
	/// 
	/// </summary>
	[DataContract]
	public class ConnectionEntry
	{
		/// <summary>
		/// <para>
		/// Gets the identifier of the connection.
		/// </para>
		/// <para>
		/// This field is unique across projects and connections.
		/// </para>
		/// </summary>
	   [DataMember]
		public String id;

		/// <summary>
		/// <para>
		/// Gets the identifier of the project.
		/// </para>
		/// </summary>
		[DataMember]
		public Guid projectId;

		/// <summary>
		/// <para>
		/// Gets the identifier of the type processor.
		/// </para>
		/// </summary>
		[DataMember] 
		public Guid typeProcessorId;

		/// <summary>
		/// <para>
		/// Gets the identifier of the connector information.
		/// </para>
		/// </summary>
		[DataMember]
		public String connectorInfoId;

		/// <summary>
		/// <para>
		/// Gets the name of the connection.
		/// </para>
		/// </summary>
		[DataMember]
		public String name;

		/// <summary>
		/// <para>
		/// Gets the description of the connection.
		/// </para>
		/// </summary>
		[DataMember]
		public String description;

		/// <summary>
		/// <para>
		/// Gets the target object type of the connection.
		/// </para>
		/// </summary>
		[DataMember]
		public String targetObjectType;

		/// <summary>
		/// <para>
		/// Gets a boolean value indicating whether the connection assoicated with the object type supports ResetPassword.
		/// </para>
		/// </summary>
		[DataMember]
		public Boolean isCanResetPassword;

		/// <summary>
		/// <para>
		/// Gets a boolean value indicating whether the connection assoicated with the object type supports ChangeUserPassword.
		/// </para>
		/// </summary>
		[DataMember]
		public Boolean isCanChangePassword;


	}
}
