/*
 * Holds the settings for one mapping run between two linked connections. For each side it keeps a
 * connection, its connector settings, and two dictionaries keyed by object type name: used
 * attribute schemas and attributes for import. Callers set LinkedTypesPairConfiguration first and
 * then fill each side with SetOneSideConfig, which picks side 1 or 2 by comparing the connection's
 * id with the pair's two ids. Every lookup method resolves its id against the stored connection
 * objects, so a side whose connection is not stored yet yields null. The same state round-trips
 * through XML, with WriteXml emitting tagged elements and ReadXml rebuilding the fields from them.
 */
using System;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
	public class MappingRunConfigurationImpl :
		IMappingRunConfiguration, IXmlSerializable
	{
		#region ctors

		/// <summary>
		/// Starts with no connections and four empty dictionaries whose object type keys are
		/// compared ignoring case, so "Task" and "task" name the same entry.
		/// </summary>
		public MappingRunConfigurationImpl()
		{
			usedAttributes1 = new Dictionary<string, AttributeSchemaCollection>(StringComparer.OrdinalIgnoreCase);
			usedAttributes2 = new Dictionary<string, AttributeSchemaCollection>(StringComparer.OrdinalIgnoreCase);
			attributesForImport1 = new Dictionary<string, QcAttributeNameCollection>(StringComparer.OrdinalIgnoreCase);
			attributesForImport2 = new Dictionary<string, QcAttributeNameCollection>(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Copies another configuration for the two connection ids named in its type pair, so the
		/// pair must be read first. The source must return non-null dictionaries for both ids,
		/// because the dictionary copy constructor throws on null. The new dictionaries are
		/// separate from the source's, but their collection values are the same objects.
		/// </summary>
		public MappingRunConfigurationImpl(IMappingRunConfiguration from)
		{
			this.LinkedTypesPairConfiguration = from.LinkedTypesPairConfiguration;
			this.connection1 = from.Connection(LinkedTypesPairConfiguration.Connection1Id);
			this.connection2 = from.Connection(LinkedTypesPairConfiguration.Connection2Id);
			this.connectorConfig1 = from.ConnectorConfig(LinkedTypesPairConfiguration.Connection1Id);
			this.connectorConfig2 = from.ConnectorConfig(LinkedTypesPairConfiguration.Connection2Id);
			this.usedAttributes1 = new Dictionary<string, AttributeSchemaCollection>(from.UsedAttributes(LinkedTypesPairConfiguration.Connection1Id), StringComparer.OrdinalIgnoreCase);
			this.usedAttributes2 = new Dictionary<string, AttributeSchemaCollection>(from.UsedAttributes(LinkedTypesPairConfiguration.Connection2Id), StringComparer.OrdinalIgnoreCase);
			this.attributesForImport1 = new Dictionary<string, QcAttributeNameCollection>(from.AttributesForImport(LinkedTypesPairConfiguration.Connection1Id), StringComparer.OrdinalIgnoreCase);
			this.attributesForImport2 = new Dictionary<string, QcAttributeNameCollection>(from.AttributesForImport(LinkedTypesPairConfiguration.Connection2Id), StringComparer.OrdinalIgnoreCase);
		}

		#endregion

		/// <summary>
		/// Element and attribute names shared by WriteXml and ReadXml. Renaming one on a single
		/// side leaves XML written by the other unreadable for that part.
		/// </summary>
		private const string mappingRunConfigTag = "mappingRunConfig";
		private const string typesPairTag = "typesPair";
		private const string connection1Tag = "connection1";
		private const string connection2Tag = "connection2";
		private const string connectorConfig1Tag = "connectorConfig1";
		private const string connectorConfig2Tag = "connectorConfig2";
		private const string usedAttrs1Tag = "usedAttrs1";
		private const string usedAttrs2Tag = "usedAttrs2";
		private const string attrsForImport1Tag = "attrsForImport1";
		private const string attrsForImport2Tag = "attrsForImport2";
		private const string objectTypeAttrName = "objectType";

		#region Private fields

		/// <summary>
		/// Side 1 and side 2 fields. Which side a connection lands on is decided by the pair's
		/// Connection1Id and Connection2Id in SetOneSideConfig, not by the order of the calls.
		/// </summary>
		private Connection connection1;
		private Connection connection2;
		private QcConnectorInfo connectorConfig1;
		private QcConnectorInfo connectorConfig2;
		private readonly IDictionary<string, AttributeSchemaCollection> usedAttributes1 = new Dictionary<string, AttributeSchemaCollection>(StringComparer.OrdinalIgnoreCase);
		private readonly IDictionary<string, AttributeSchemaCollection> usedAttributes2 = new Dictionary<string, AttributeSchemaCollection>(StringComparer.OrdinalIgnoreCase);
		private readonly IDictionary<string, QcAttributeNameCollection> attributesForImport1 = new Dictionary<string, QcAttributeNameCollection>(StringComparer.OrdinalIgnoreCase);
		private readonly IDictionary<string, QcAttributeNameCollection> attributesForImport2 = new Dictionary<string, QcAttributeNameCollection>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region IMappingRunConfiguration

		public LinkedObjectTypesPair LinkedTypesPairConfiguration
		{
			get;
			set;
		}

		/// <summary>
		/// Compares against the stored connection objects rather than the pair's ids, so it returns
		/// null until SetOneSideConfig or ReadXml has stored that side. If both sides carry the
		/// same id, side 1 is returned.
		/// </summary>
		public Connection Connection(Guid connectionId)
		{
			if (connection1 != null && connection1.Id == connectionId)
				return connection1;

			if (connection2 != null && connection2.Id == connectionId)
				return connection2;

			return null;
		}

		/// <summary>
		/// Uses the same id test as Connection, so the connector settings returned are those stored
		/// with the matching connection, or null.
		/// </summary>
		public QcConnectorInfo ConnectorConfig(Guid connectionId)
		{
			if (connection1 != null && connection1.Id == connectionId)
				return connectorConfig1;

			if (connection2 != null && connection2.Id == connectionId)
				return connectorConfig2;

			return null;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy, so callers that add to it change this
		/// configuration. SetOneSideConfig relies on that to store its entry.
		/// </summary>
		public IDictionary<string, AttributeSchemaCollection> UsedAttributes(Guid connectionId)
		{
			if (connection1 != null && connection1.Id == connectionId)
				return usedAttributes1;

			if (connection2 != null && connection2.Id == connectionId)
				return usedAttributes2;

			return null;
		}

		public IDictionary<string, QcAttributeNameCollection> AttributesForImport(Guid connectionId)
		{
			if (connection1 != null && connection1.Id == connectionId)
				return attributesForImport1;

			if (connection2 != null && connection2.Id == connectionId)
				return attributesForImport2;

			return null;
		}

		/// <summary>
		/// Throws InvalidOperationException if the type pair is unset or the connection id matches
		/// neither of its ids.
		/// </summary>
		public void SetOneSideConfig(Connection connection, QcConnectorInfo connectorConfig,
			AttributeSchemaCollection usedAttributes, QcAttributeNameCollection attributesForImport)
		{
			if (LinkedTypesPairConfiguration == null)
				throw new InvalidOperationException("LinkedTypesPairConfiguration property is not initialized.");

			// Side 1 is tested first, so a connection whose id equals both pair ids always fills
			// side 1.
			if (connection.Id == LinkedTypesPairConfiguration.Connection1Id)
			{
				connection1 = connection;
				connectorConfig1 = connectorConfig;
			}
			else if (connection.Id == LinkedTypesPairConfiguration.Connection2Id)
			{
				connection2 = connection;
				connectorConfig2 = connectorConfig;
			}
			else
			{
				throw new InvalidOperationException("invalid connection.Id");
			}
			// The connection must already be stored above this line. Otherwise UsedAttributes and
			// AttributesForImport return null and the indexer assignments throw. Entries are keyed
			// by the pair's object type for this connection, so a repeat call for the same side
			// overwrites rather than adds.
			var type = this.LinkedTypesPairConfiguration.ObjectType[connection.Id];
			this.UsedAttributes(connection.Id)[type] = usedAttributes;

			this.AttributesForImport(connection.Id)[type] = attributesForImport;
		}

		#endregion

		#region IXmlSerializable Members

		/// <summary>
		/// Returning null is the usual IXmlSerializable answer when no schema is supplied.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Walks every node until the reader is exhausted and dispatches on element names, matched
		/// case-sensitively. It does not stop at the closing mappingRunConfig tag, and unknown
		/// elements are skipped by the loop.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// The outer wrapper carries no data; its children are picked up by later
						// iterations of the loop.
						case mappingRunConfigTag:
							break;
						case typesPairTag:
							// Non-empty wrappers hold one child element. The reader is stepped
							// onto it, and the typed reader builds the value from that position.
							if (!reader.IsEmptyElement)
							{
								if (reader.Read() && reader.IsStartElement())
									this.LinkedTypesPairConfiguration = XmlTools.CreateFromReader<LinkedObjectTypesPair>(reader);
							}
							break;
						case connection1Tag:
							if (!reader.IsEmptyElement)
							{
								if (reader.Read() && reader.IsStartElement())
									connection1 = XmlTools.CreateFromReader<Connection>(reader);
							}
							break;
						case connection2Tag:
							if (!reader.IsEmptyElement)
							{
								if (reader.Read() && reader.IsStartElement())
									connection2 = XmlTools.CreateFromReader<Connection>(reader);
							}
							break;
						case connectorConfig1Tag:
							if (!reader.IsEmptyElement)
							{
								if (reader.Read() && reader.IsStartElement())
									connectorConfig1 = XmlTools.CreateFromReader<QcConnectorInfo>(reader);
							}
							break;
						case connectorConfig2Tag:
							if (!reader.IsEmptyElement)
							{
								if (reader.Read() && reader.IsStartElement())
									connectorConfig2 = XmlTools.CreateFromReader<QcConnectorInfo>(reader);
							}
							break;
						case usedAttrs1Tag:
							{
								// Without an objectType attribute the key falls back to the pair's
								// object type for side 1. That needs typesPair and connection1 to
								// have been read earlier in the input, which WriteXml ensures by
								// writing them first.
								var type = reader.MoveToAttribute(objectTypeAttrName) ?
									reader.ReadContentAsString() : this.LinkedTypesPairConfiguration.ObjectType[connection1.Id];
								// Returns from the attribute to its element so that IsEmptyElement
								// and Read act on the element itself.
								reader.MoveToElement();
								if (!reader.IsEmptyElement)
								{
									if (reader.Read() && reader.IsStartElement())
										this.usedAttributes1[type] = XmlTools.CreateFromReader<AttributeSchemaCollection>(reader);
								}
							}
							break;
						case usedAttrs2Tag:
							{
								var type = reader.MoveToAttribute(objectTypeAttrName) ?
									reader.ReadContentAsString() : this.LinkedTypesPairConfiguration.ObjectType[connection2.Id];
								reader.MoveToElement();
								if (!reader.IsEmptyElement)
								{
									if (reader.Read() && reader.IsStartElement())
										this.usedAttributes2[type] = XmlTools.CreateFromReader<AttributeSchemaCollection>(reader);
								}
							}
							break;
						case attrsForImport1Tag:
							{
								var type = reader.MoveToAttribute(objectTypeAttrName) ?
									reader.ReadContentAsString() : this.LinkedTypesPairConfiguration.ObjectType[connection1.Id];
								reader.MoveToElement();
								if (!reader.IsEmptyElement)
								{
									if (reader.Read() && reader.IsStartElement())
									{
										// The import attribute collection is read through
										// SerializationHelper inside ReadInOuterScope, which is
										// given a fresh collection. Its result is stored under the
										// resolved object type.
										this.attributesForImport1[type] = XmlTools.ReadInOuterScope(reader,
											new QcAttributeNameCollection(),
											(r, col) => { SerializationHelper.ReadXml(col, r); });
									}
								}
							}
							break;
						case attrsForImport2Tag:
							{
								var type = reader.MoveToAttribute(objectTypeAttrName) ?
									reader.ReadContentAsString() : this.LinkedTypesPairConfiguration.ObjectType[connection2.Id];
								reader.MoveToElement();
								if (!reader.IsEmptyElement)
								{
									if (reader.Read() && reader.IsStartElement())
									{
										this.attributesForImport2[type] = XmlTools.ReadInOuterScope(reader,
											new QcAttributeNameCollection(),
											(r, col) => { SerializationHelper.ReadXml(col, r); });
									}
								}
							}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Wraps everything in its own mappingRunConfig element and leaves out parts that are null.
		/// The type pair and connections are written before the attribute dictionaries, because
		/// ReadXml's fallback key needs them.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(mappingRunConfigTag);
			if (this.LinkedTypesPairConfiguration != null)
			{
				writer.WriteStartElement(typesPairTag);
				this.LinkedTypesPairConfiguration.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (connection1 != null)
			{
				writer.WriteStartElement(connection1Tag);
				connection1.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (connection2 != null)
			{
				writer.WriteStartElement(connection2Tag);
				connection2.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (connectorConfig1 != null)
			{
				writer.WriteStartElement(connectorConfig1Tag);
				connectorConfig1.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (connectorConfig2 != null)
			{
				writer.WriteStartElement(connectorConfig2Tag);
				connectorConfig2.WriteXml(writer);
				writer.WriteEndElement();
			}

			// One element per dictionary entry, with the key in the objectType attribute. For
			// example, two object types on side 1 produce two usedAttrs1 elements, and ReadXml
			// adds each back under its own key.
			foreach (var usedAttr in this.usedAttributes1)
			{
				writer.WriteStartElement(usedAttrs1Tag);
				writer.WriteAttributeString(objectTypeAttrName, usedAttr.Key);
				usedAttr.Value.WriteXml(writer);
				writer.WriteEndElement();
			}
			foreach (var usedAttr in this.usedAttributes2)
			{
				writer.WriteStartElement(usedAttrs2Tag);
				writer.WriteAttributeString(objectTypeAttrName, usedAttr.Key);
				usedAttr.Value.WriteXml(writer);
				writer.WriteEndElement();
			}
			// The import collections go through SerializationHelper, not a WriteXml method on the
			// collection, mirroring the read side.
			foreach (var attributes in this.attributesForImport1)
			{
				writer.WriteStartElement(attrsForImport1Tag);
				writer.WriteAttributeString(objectTypeAttrName, attributes.Key);
				SerializationHelper.WriteXml(attributes.Value, writer);
				writer.WriteEndElement();
			}
			foreach (var attributes in this.attributesForImport2)
			{
				writer.WriteStartElement(attrsForImport2Tag);
				writer.WriteAttributeString(objectTypeAttrName, attributes.Key);
				SerializationHelper.WriteXml(attributes.Value, writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		#endregion
	}
}
