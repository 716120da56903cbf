using System;
using JalneBex.UnifiedConnectorModel;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace JalneBex.ServiceModel
{
	/// <summary>
	/// <para>
	/// Represents set of entries corresponding to a unique source and target type pair having knowledge to reset or change password for a particular object type.
	/// </para>
	/// 
	/// </summary>
	
	[Serializable]
	public class PasswordConfigurationEntry : IXmlSerializable
	{
		/// <summary>
		/// <para>
		/// Gets the private field objectType value of the ObjectType element in the ControlData.xml/ ControlData tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string ObjectType { get { return objectType; } }

		/// <summary>
		/// <para>
		/// Gets the private field pwdAttr value of the PwdAttr element in the ControlData.xml/ ControlData tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string PwdAttr { get { return pwdAttr; } }

		/// <summary>
		/// <para>
		/// Gets the private field oldPwdAttr value of the OldPwdAttr element in the ControlData.xml/ ControlData tag/ PasswordDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string OldPwdAttr { get { return oldPwdAttr; } }

		/// <summary>
		/// Empty defaults keep WriteXml from writing null values when the XML leaves elements out.
		/// </summary>
		private string objectType = string.Empty;
		private string pwdAttr = string.Empty;
		private string oldPwdAttr = string.Empty;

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
		/// Reads the XML corresponding to the PasswordConfigurationEntry.
		/// </para>
		/// 
		/// </summary>
		public void ReadXml(XmlReader reader)
		{

			// If no entry element follows, all three fields stay empty.
			if (reader.ReadToFollowing("PasswordConfigurationEntry"))
			{

				while (reader.Read())
				{

					if (reader.NodeType == XmlNodeType.Element)
					{

						// The order of the checks does not matter; each element is matched by its
						// exact name.
						if (reader.Name == "ObjectType")
						{
							this.objectType = reader.ReadString();
						}
						else if (reader.Name == "OldPwdAttr")
						{
							this.oldPwdAttr = reader.ReadString();
						}
						else if (reader.Name == "PwdAttr")
						{
							this.pwdAttr = reader.ReadString();
						}
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Writes the XML corresponding to the PasswordConfigurationEntry.
		/// </para>
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			// Writes PwdAttr before OldPwdAttr; ReadXml matches by name, so the order is free.
			writer.WriteStartElement("PasswordConfigurationEntry");
			writer.WriteElementString("ObjectType", objectType);
			writer.WriteElementString("PwdAttr", pwdAttr);
			writer.WriteElementString("OldPwdAttr", oldPwdAttr);
			writer.WriteEndElement();   // PasswordConfigurationEntry
		}
	}
}
