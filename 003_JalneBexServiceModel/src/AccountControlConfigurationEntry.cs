using System;
using JalneBex.UnifiedConnectorModel;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
namespace JalneBex.ServiceModel
{
	/// <summary>
	/// <para>
	/// Represents set of entries corresponding to a unique source and target type pair having values for each property that controls the account control status of the account like “change password at next logon”, “Cannot change password”, “password never expires”, and “account is disabled”
	/// </para>
	/// 
	/// </summary>
	
	[Serializable]
	public class AccountControlConfigurationEntry : IXmlSerializable
	{
		/// <summary>
		/// <para>
		/// Gets the private field object type value of the PasswordDescriptor element in the AccountControlDescriptor.xml/ AccountControlDescriptor tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string ObjectType { get { return objectType; } }

		/// <summary>
		/// <para>
		/// Gets the private field changePasswordAtNextLogon value of the ChangePasswordAtNextLogon element in the AccountControlDescriptor.xml/ AccountControlDescriptor tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string ChangePasswordAtNextLogon { get { return changePasswordAtNextLogon; } }

		/// <summary>
		/// <para>
		/// Gets the private field cannotChangePassword value of the CannotChangePassword element in the AccountControlDescriptor.xml/ AccountControlDescriptor tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string CannotChangePassword { get { return cannotChangePassword; } }
		
		/// <summary>
		/// <para>
		/// Gets the private field passwordNeverExpires value of the PasswordNeverExpires element in the AccountControlDescriptor.xml/ AccountControlDescriptor tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string PasswordNeverExpires { get { return passwordNeverExpires; } }
		
		/// <summary>
		/// <para>
		/// Gets the private field accountIsDisabled value of the AccountIsDisabled element in the AccountControlDescriptor.xml/ AccountControlDescriptor tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string AccountIsDisabled { get { return accountIsDisabled; } }

		/// <summary>
		/// All fields start as empty strings so WriteXml never writes a null element when ReadXml
		/// did not find the element.
		/// </summary>
		private string objectType = string.Empty;
		private string changePasswordAtNextLogon = string.Empty;
		private string cannotChangePassword = string.Empty;
		private string passwordNeverExpires = string.Empty;
		private string accountIsDisabled = string.Empty;

		/// <summary>
		/// <para>
		/// Returns the XSD schema. Not currently implemented.
		/// </para>
		/// 
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// <para>
		/// Reads the XML corresponding to the AccountControlConfigurationEntry.
		/// </para>
		/// 
		/// </summary>
		public void ReadXml(XmlReader reader)
		{

			// Skips ahead to the first entry element; if none is found the fields keep their empty
			// defaults.
			if (reader.ReadToFollowing("AccountControlConfigurationEntry"))
			{

				// The loop does not stop at the entry's end tag; it reads to the end of the
				// reader, so later elements with the same names overwrite these values.
				while (reader.Read())
				{

					if (reader.NodeType == XmlNodeType.Element)
					{

						// Names are matched case-sensitively and unknown elements are ignored.
						if (reader.Name == "ObjectType")
						{
							this.objectType = reader.ReadString();
						}
						else if (reader.Name == "ChangePasswordAtNextLogon")
						{
							this.changePasswordAtNextLogon = reader.ReadString();
						}
						else if (reader.Name == "CannotChangePassword")
						{
							this.cannotChangePassword = reader.ReadString();
						}
						else if (reader.Name == "PasswordNeverExpires")
						{
							this.passwordNeverExpires = reader.ReadString();
						}
						else if (reader.Name == "AccountIsDisabled")
						{
							this.accountIsDisabled = reader.ReadString();
						}


					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Writes the XML corresponding to the AccountControlConfigurationEntry.
		/// </para>
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			// Element names and order here must match the names ReadXml looks for, or a round trip
			// loses values.
			writer.WriteStartElement("AccountControlConfigurationEntry");
			writer.WriteElementString("ObjectType", this.objectType);
			writer.WriteElementString("ChangePasswordAtNextLogon", this.changePasswordAtNextLogon);
			writer.WriteElementString("CannotChangePassword", this.cannotChangePassword);
			writer.WriteElementString("PasswordNeverExpires", this.passwordNeverExpires);
			writer.WriteElementString("AccountIsDisabled", this.accountIsDisabled);
			writer.WriteEndElement();   // AccountControlConfigurationEntry
		}
	}
}
