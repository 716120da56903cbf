/*
 * Stores counters keyed by their descriptor and gives them a hand-written XML form. GetKeyForItem
 * takes each counter's Descriptor as its key, so the descriptor classes' Equals and GetHashCode
 * decide what counts as a duplicate, and adding a duplicate key throws. WriteXml writes a counters
 * element holding one counter element per item, with the descriptor and state stored as
 * attributes. ReadXml rebuilds each counter as a QcCounterImpl from those attributes and adds it.
 * The methods in QcCounterCollectionUtils then query and merge these collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	public class QcCounterCollection : KeyedCollection<CounterDescriptor, IQcCounter>, IXmlSerializable
	{
		#region Constants
		private const string countersTag = "counters";

		private const string counterTag = "counter";

		private const string typeAttributeName = "type";

		private const string counterTypeAttributeName = "counterType";

		private const string connectionIdAttributeName = "connectionId";

		private const string valueAttributeName = "value";

		private const string isCompletedAttributeName = "isCompleted";

		private const string isResultsAvailableAttributeName = "isResultsAvailable";

		/// <summary>
		/// These type names come from the class names. Renaming either descriptor class changes the
		/// XML that gets written and stops earlier XML from being read.
		/// </summary>
		private static readonly string objectsCounterDescriptorTypeName = typeof(ObjectsCounterDescriptor).Name;

		private static readonly string operationsCounterDescriptorTypeName = typeof(OperationsCounterDescriptor).Name;

		#endregion

		#region Constructors
		public QcCounterCollection()
		{
		}
		#endregion

		/// <summary>
		/// KeyedCollection creates its lookup dictionary only once items are added, and Dictionary
		/// is null before that. An empty collection therefore reports not found without trying a
		/// lookup.
		/// </summary>
		public bool TryGetValue(CounterDescriptor key, out IQcCounter value)
		{
			IDictionary<CounterDescriptor, IQcCounter> d = Dictionary;
			if (d == null)
			{
				value = null;
				return false;
			}

			return d.TryGetValue(key, out value);
		}

		/// <summary>
		/// Items are added one by one. A duplicate descriptor throws partway through, and the items
		/// added before it stay in the collection.
		/// </summary>
		public void AddRange(IEnumerable<IQcCounter> source)
		{
			foreach (IQcCounter item in source)
			{
				Add(item);
			}
		}

		protected override CounterDescriptor GetKeyForItem(IQcCounter item)
		{
			return item.Descriptor;
		}

		#region Implementation of IXmlSerializable
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads until the reader runs out of nodes. The counters element itself is skipped, and so
		/// is any element name other than counter. Each counter element becomes one QcCounterImpl
		/// added to this collection.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						string elementName = reader.Name;
						switch (elementName)
						{
							case countersTag:
								{
									// Empty tag `counters`
									break;
								}
							case counterTag:
								{
									// A missing or unknown type attribute makes this throw. It
									// returns null only when an objects counter has a counterType
									// that cannot be parsed, and then that element is silently
									// skipped.
									CounterDescriptor counterDescriptor = ReadCounterDescriptor(reader);
									if (counterDescriptor != null)
									{
										QcCounterImpl counter = new QcCounterImpl(counterDescriptor);
										// Any of these attributes may be missing, and then the
										// counter keeps its default of 0 or false.
										if (reader.MoveToAttribute(valueAttributeName))
										{
											counter.Value = reader.ReadContentAsInt();
										}

										if (reader.MoveToAttribute(isCompletedAttributeName))
										{
											counter.IsCompleted = reader.ReadContentAsBoolean();
										}

										if (reader.MoveToAttribute(isResultsAvailableAttributeName))
										{
											counter.IsCounterResultsAvailable = reader.ReadContentAsBoolean();
										}

										// A descriptor that is already in the collection makes Add
										// throw, so XML with a repeated counter fails to load.
										Add(counter);
									}

									break;
								}
						}
						break;
					}
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(countersTag);
			foreach (IQcCounter counter in this)
			{
				writer.WriteStartElement(counterTag);
				// Only the two known descriptor types can be written. Any other type throws, after
				// the preceding counters and the start of this element have already been written.
				if (counter.Descriptor is ObjectsCounterDescriptor)
				{
					writer.WriteAttributeString(typeAttributeName, objectsCounterDescriptorTypeName);
					ObjectsCounterDescriptor objectsCounterDescriptor = counter.Descriptor as ObjectsCounterDescriptor;
					writer.WriteAttributeString(counterTypeAttributeName, objectsCounterDescriptor.CounterType.ToString());
					// Format "B" writes the GUID in braces, and the Guid string constructor used
					// in ReadObjectsCounterDescriptor accepts that form when reading it back.
					writer.WriteAttributeString(connectionIdAttributeName, objectsCounterDescriptor.ConnectionId.ToString("B"));

				}
				else if (counter.Descriptor is OperationsCounterDescriptor)
				{
					writer.WriteAttributeString(typeAttributeName, operationsCounterDescriptorTypeName);
					OperationsCounterDescriptor operationResultsCounterDescriptor = counter.Descriptor as OperationsCounterDescriptor;
					writer.WriteAttributeString(counterTypeAttributeName, operationResultsCounterDescriptor.CounterType.ToString());

				}
				else
				{
					throw new InvalidOperationException("unknown counter descriptor type");
				}

				// XmlConvert writes culture-independent text: booleans become "true" or "false",
				// which ReadContentAsBoolean and ReadContentAsInt read back.
				writer.WriteAttributeString(valueAttributeName, XmlConvert.ToString(counter.Value));
				writer.WriteAttributeString(isCompletedAttributeName, XmlConvert.ToString(counter.IsCompleted));
				writer.WriteAttributeString(isResultsAvailableAttributeName, XmlConvert.ToString(counter.IsCounterResultsAvailable));

				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}


		private CounterDescriptor ReadCounterDescriptor(XmlReader reader)
		{
			// The type attribute picks the subclass to build, and any value other than the two
			// known names falls through to the exception.
			if (reader.MoveToAttribute(typeAttributeName))
			{
				var typeName = reader.ReadContentAsString();
				if (typeName == objectsCounterDescriptorTypeName)
				{
					return ReadObjectsCounterDescriptor(reader);
				}
				else if (typeName == operationsCounterDescriptorTypeName)
				{
					return ReadOperationsCounterDescriptor(reader);
				}
			}

			throw new InvalidOperationException("can't read counter descriptor");
		}

		/// <summary>
		/// A missing counterType falls back to ImportedObjects, and a missing connectionId falls
		/// back to Guid.Empty. A counterType that Enum.TryParse rejects returns null, so the caller
		/// skips the element. TryParse also accepts numeric strings.
		/// </summary>
		private ObjectsCounterDescriptor ReadObjectsCounterDescriptor(XmlReader reader)
		{
			var counterType = QcCounterType.ImportedObjects;
			var connectionId = Guid.Empty;
			if (reader.MoveToAttribute(counterTypeAttributeName))
			{
				string counterTypeString = reader.ReadContentAsString();
				if (!Enum.TryParse(counterTypeString, out counterType))
				{
					return null;
				}
			}

			if (reader.MoveToAttribute(connectionIdAttributeName))
			{
				// A malformed connection id throws FormatException, which stops the whole read.
				connectionId = new Guid(reader.ReadContentAsString());
			}

			return new ObjectsCounterDescriptor(counterType, connectionId);
		}

		/// <summary>
		/// This is stricter than the objects reader. A missing counterType throws
		/// InvalidOperationException, and an unknown name makes Enum.Parse throw.
		/// </summary>
		private OperationsCounterDescriptor ReadOperationsCounterDescriptor(XmlReader reader)
		{
			if (reader.MoveToAttribute(counterTypeAttributeName))
			{
				var counterTypeString = reader.ReadContentAsString();
				var counterType = (QcCounterType)Enum.Parse(typeof(QcCounterType), counterTypeString);
				return new OperationsCounterDescriptor(counterType);
			}
			throw new InvalidOperationException("can't read counter descriptor");
		}
		#endregion
	}
}
