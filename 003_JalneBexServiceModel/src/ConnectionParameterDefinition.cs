using System;
using JalneBex.UnifiedConnectorModel;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace JalneBex.ServiceModel
{
	/// <summary>
	/// <para>
	/// Represents detailed information about a connector parameter including its data type.
	/// </para>
	/// 
	/// </summary>
	
	[Serializable]
	public class ConnectionParameterDefinition : IXmlSerializable
	{
		/// <summary>
		/// <para>
		/// Gets the private field name value of the ConnectionParameterDefinition element in the ControlData.xml/ ControlData tag/ ConnectionParternDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string Name { get { return name; } }

		/// <summary>
		/// <para>
		/// Gets the private field description value of the Description element in the ControlData.xml/ ControlData tag/ ConnectionParternDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string Description { get { return description; } }

		/// <summary>
		/// <para>
		/// Gets the private field defaultValue value of the DefaultValue element in the ControlData.xml/ ControlData tag/ ConnectionParternDescriptor.
		/// </para>
		/// 
		/// </summary>
		public string DefaultValue { get { return defaultValue; } }

		/// <summary>
		/// <para>
		/// Gets the private field isEncrypted value of the isEncrypted element in the ControlData.xml/ ControlData tag/ ConnectionParternDescriptor.
		/// </para>
		/// 
		/// </summary>
		public bool IsEncrypted { get { return isEncrypted; } }

		/// <summary>
		/// <para>
		/// Gets the private field required value of the Required element in the ControlData.xml/ ControlData tag/ ConnectionParternDescriptor.
		/// </para>
		/// 
		/// </summary>
		public bool Required { get { return required; } }


		/// <summary>
		/// The booleans default to false when their elements are absent from the XML.
		/// </summary>
		private bool isEncrypted;
		private bool required;
		private string name = string.Empty;
		private string description = string.Empty;
		private string defaultValue = string.Empty;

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
		/// Reads the XML corresponding to the ConnectionParameterDefinition.
		/// </para>
		/// 
		/// </summary>
		public void ReadXml(XmlReader reader)
		{

			// Reads from the first definition element onward; with no such element every field
			// keeps its default.
			if (reader.ReadToFollowing("ConnectionParameterDefinition"))
			{

				while (reader.Read())
				{

					if (reader.NodeType == XmlNodeType.Element)
					{

						if (reader.Name == "Name")
						{
							this.name = reader.ReadString();
						}
						else if (reader.Name == "Description")
						{
							this.description = reader.ReadString();
						}
						else if (reader.Name == "DefaultValue")
						{
							this.defaultValue = reader.ReadString();
						}
						else if (reader.Name == "IsEncrypted")
						{
							// Boolean.Parse accepts only "True" or "False" in any case, with
							// surrounding spaces allowed; other text, including an empty element,
							// throws FormatException.
							this.isEncrypted = Boolean.Parse(reader.ReadString());
						}
						else if (reader.Name == "Required")
						{
							this.required = Boolean.Parse(reader.ReadString());
						}
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Writes the XML corresponding to the ConnectionParameterDefinition.
		/// </para>
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("ConnectionParameterDefinition");
			writer.WriteElementString("Name", this.name);
			writer.WriteElementString("Description", this.description);
			writer.WriteElementString("DefaultValue", this.defaultValue);
			// bool.ToString writes "True" or "False", which Boolean.Parse in ReadXml reads back.
			writer.WriteElementString("IsEncrypted", this.isEncrypted.ToString());
			writer.WriteElementString("Required", this.required.ToString());
			writer.WriteEndElement();   // ConnectionParameterDefinition
		}
	}
}
