/*
 * Converts attribute collections to and from XML: an "attributes" element that holds one "attr"
 * element per entry, with optional type, secure, encrypted, operation and srcAttrName XML
 * attributes and a "values" child of "value" elements. The WriteXml extension methods write each
 * entry's header attributes themselves and hand its values to WriteValuesXml. The ReadXml
 * counterparts scan the reader for "attr" elements and pass each one to ReadQcAttribute, which
 * returns the header fields and the typed values. Defaults (String type, Replace operation, false
 * flags) are left out on write and restored on read, so both directions must agree on them. Binary
 * and encrypted values travel as hyphen-separated hex pairs made by BitConverter.ToString and
 * parsed back by GetBytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace JalneBex.UnifiedConnectorModel.Internal
{
    public static class SerializationHelper
    {
        #region Constants

        /// <summary>
        /// Element names shared by the readers and writers; renaming one on only one side breaks
        /// round-tripping.
        /// </summary>
        private const string attributesTag = "attributes";
        private const string attrTag = "attr";
        private const string valuesTag = "values";
        private const string valueTag = "value";

        /// <summary>
        /// XML attribute names placed on "attr" and "value" elements; the reader finds them by
        /// exact, case-sensitive name.
        /// </summary>
        private const string countAttributeName = "count";
        private const string nameAttributeName = "name";
        private const string srcAttrNameAttributeName = "srcAttrName";
        private const string typeAttributeName = "type";
        private const string operationAttributeName = "operation";
        private const string encodedValueAttributeName = "encodedValue";
        private const string secureAttributeName = "secure";
        private const string encryptedAttributeName = "encrypted";

        #endregion Constants

        #region Public methods

        /// <summary>
        /// Reads until reader.Read returns false, so it consumes the rest of the reader rather than
        /// stopping at the closing "attributes" tag. An "attr" element without a name is skipped
        /// silently, and any other element name is ignored.
        /// </summary>
        public static void ReadXml(this QcAttributeNameCollection collection, XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case attributesTag:
                            break;

                        case attrTag:
                            if (reader.MoveToAttribute(nameAttributeName))
                            {
                                string attrName = reader.ReadContentAsString();
                                collection.Add(attrName);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A missing name makes ReadQcAttribute throw. The operation and source name it returns are
        /// discarded, because a plain attribute carries neither.
        /// </summary>
        public static void ReadXml(this QcAttributeCollection collection, XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case attributesTag:
                            break;

                        case attrTag:
                            string attrName;
                            QcAttributeType qcAttributeType;
                            QcAttributeOperation operation;
                            string sourceAttributeName;
                            ICollection values;
                            bool secure, encrypted;
                            // ReadQcAttribute advances the reader to the end tag of this "attr"
                            // element, so the outer loop resumes with the next sibling.
                            ReadQcAttribute(reader, out attrName, out qcAttributeType, out operation, out values, out secure, out encrypted, out sourceAttributeName);
                            collection.Add(new QcAttribute(attrName, qcAttributeType, values, secure, encrypted));
                            break;
                    }
                }
            }
        }

        public static void ReadXml(this QcAttributeModificationCollection collection, XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case attributesTag:
                            break;

                        case attrTag:
                            string attrName;
                            QcAttributeType qcAttributeType;
                            QcAttributeOperation operation;
                            string sourceAttributeName;
                            ICollection values;
                            bool secure, encrypted;
                            ReadQcAttribute(reader, out attrName, out qcAttributeType, out operation, out values, out secure, out encrypted, out sourceAttributeName);
                            // The kind of object depends only on whether srcAttrName was present:
                            // an empty srcAttrName still produces a merge modification, because
                            // only null is tested.
                            QcAttributeModification modification = sourceAttributeName != null ? 
                                    new QcMergeAttributeModification(attrName, qcAttributeType, values, operation, sourceAttributeName, secure, encrypted) : 
                                    new QcAttributeModification(attrName, qcAttributeType, values, operation, secure, encrypted);
                            collection.Add(modification);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Output looks like &lt;attributes&gt;&lt;attr name="a" /&gt;&lt;/attributes&gt;. An empty
        /// collection still writes the enclosing "attributes" element.
        /// </summary>
        public static void WriteXml(this QcAttributeNameCollection collection, XmlWriter writer)
        {
            writer.WriteStartElement(attributesTag);
            foreach (string attributeName in collection)
            {
                writer.WriteStartElement(attrTag);
                writer.WriteAttributeString(nameAttributeName, attributeName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public static void WriteXml(this QcAttributeCollection collection, XmlWriter writer)
        {
            writer.WriteStartElement(attributesTag);
            foreach (QcAttribute attribute in collection)
            {
                writer.WriteStartElement(attrTag);
                writer.WriteAttributeString(nameAttributeName, attribute.Name);
                // String is the default type, so it is omitted here and restored as the default by
                // ReadQcAttribute.
                if (attribute.Type != QcAttributeType.String)
                {
                    writer.WriteAttributeString(typeAttributeName, Enum.GetName(typeof(QcAttributeType), attribute.Type));
                }
                if (attribute.Secure)
                {
                    // Writes "True", which Boolean.Parse accepts on read. False is never written,
                    // because the reader defaults to false.
                    writer.WriteAttributeString(secureAttributeName, attribute.Secure.ToString());
                }
                if (attribute.Encrypted)
                {
                    writer.WriteAttributeString(encryptedAttributeName, attribute.Encrypted.ToString());
                }

                // WriteValuesXml may add a count attribute to this still-open "attr" element, so
                // it must run after the header attributes and before any child content.
                attribute.WriteValuesXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public static void WriteXml(this QcAttributeModificationCollection collection, XmlWriter writer)
        {
            writer.WriteStartElement(attributesTag);
            foreach (QcAttributeModification modification in collection)
            {
                writer.WriteStartElement(attrTag);
                writer.WriteAttributeString(nameAttributeName, modification.Name);
                if (modification.Type != QcAttributeType.String)
                {
                    writer.WriteAttributeString(typeAttributeName, Enum.GetName(typeof(QcAttributeType), modification.Type));
                }
                if (modification.Secure)
                {
                    writer.WriteAttributeString(secureAttributeName, modification.Secure.ToString());
                }
                if (modification.Encrypted)
                {
                    writer.WriteAttributeString(encryptedAttributeName, modification.Encrypted.ToString());
                }
                // Replace is the reader's default operation, so it is only written when it
                // differs.
                if (modification.Operation != QcAttributeOperation.Replace)
                {
                    writer.WriteAttributeString(operationAttributeName, Enum.GetName(typeof(QcAttributeOperation), modification.Operation));
                }
                // Only merge modifications get srcAttrName, and ReadXml uses its presence to
                // rebuild the merge subtype.
                if (modification is QcMergeAttributeModification)
                {
                    writer.WriteAttributeString(srcAttrNameAttributeName, (modification as QcMergeAttributeModification).SourceAttributeName);
                }

                modification.WriteValuesXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Expects the reader to be positioned on an "attr" start element. It reads that element's
        /// XML attributes, then its "value" children up to the matching end tag, and converts the
        /// collected strings according to the encrypted flag and the type.
        /// </summary>
        private static void ReadQcAttribute(XmlReader reader, out string attrName, out QcAttributeType qcAttributeType, out QcAttributeOperation operation,
            out ICollection values, out bool secure, out bool encrypted, out string sourceAttributeName)
        {
            // Captured before any MoveToAttribute, because once the reader sits on an attribute
            // node IsEmptyElement reports false. For a self-closing <attr name="a"/> this skips
            // the value loop and yields no values.
            bool isTagEmpty = reader.IsEmptyElement;

            if (!reader.MoveToAttribute(nameAttributeName))
            {
                throw new InvalidOperationException("Attribute name is absent!");
            }
            attrName = reader.ReadContentAsString();

            qcAttributeType = QcAttributeType.String;
            if (reader.MoveToAttribute(typeAttributeName))
            {
                string type = reader.ReadContentAsString();
                // Enum.Parse throws on a name that is not a member of the enum, so an unknown type
                // stops the whole read.
                qcAttributeType = (QcAttributeType)Enum.Parse(typeof(QcAttributeType), type);
            }

            operation = QcAttributeOperation.Replace;
            if (reader.MoveToAttribute(operationAttributeName))
            {
                string stringValue = reader.ReadContentAsString();
                operation = (QcAttributeOperation)Enum.Parse(typeof(QcAttributeOperation), stringValue);
            }

            secure = false;
            if (reader.MoveToAttribute(secureAttributeName))
            {
                string stringValue = reader.ReadContentAsString();
                secure = Boolean.Parse(stringValue);
            }

            encrypted = false;
            if (reader.MoveToAttribute(encryptedAttributeName))
            {
                string stringValue = reader.ReadContentAsString();
                encrypted = Boolean.Parse(stringValue);
            }

            sourceAttributeName = null;
            if (reader.MoveToAttribute(srcAttrNameAttributeName))
            {
                sourceAttributeName = reader.ReadContentAsString();
            }

            var valuesList = new List<string>();
            // Runs until the closing "attr" tag is seen or the reader runs out of input.
            while (!isTagEmpty)
            {
                // When Read returns false, the flag ends the loop after this pass, so truncated
                // input yields whatever values were collected so far.
                isTagEmpty = !reader.Read();
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case valueTag:
                                string stringValue = null;
                                // encodedValue is honoured only for String attributes and takes
                                // precedence over the element text. The text was written as an
                                // XML-corrected approximation, while the attribute keeps the exact
                                // original.
                                if (qcAttributeType == QcAttributeType.String &&
                                                reader.MoveToAttribute(encodedValueAttributeName))
                                {
                                    string encodedStringValue = reader.ReadContentAsString();
                                    stringValue = StringUtility.Base64DecodeString(encodedStringValue);
                                    // Returns from the attribute node to the element, so the next
                                    // Read continues inside the "value" element. Its text node and
                                    // end tag then fall through the switch unused.
                                    reader.MoveToElement();
                                }
                                if (stringValue == null)
                                {
                                    // An empty <value/>, which is how the writer emits a null
                                    // value, reads back as an empty string.
                                    stringValue = reader.ReadString();
                                }
                                valuesList.Add(stringValue);
                                break;
                        }
                        break;

                    case XmlNodeType.EndElement:
                        // End tags of "value" and "values" also arrive here, but only the closing
                        // "attr" tag ends the loop.
                        if (reader.Name == attrTag)
                        {
                            isTagEmpty = true;
                        }
                        break;
                }
            }

            // Encrypted values are always returned as byte arrays, whatever type is declared,
            // matching the hex form WriteValuesXml uses for EncryptedValues.
            if (encrypted)
            {
                values = valuesList.Select(GetBytes).ToArray();
            }
            else switch (qcAttributeType)
                {
                    case QcAttributeType.Binary:
                        values = valuesList.Select(GetBytes).ToArray();
                        break;
                    case QcAttributeType.Boolean:
                        values = valuesList.Select(Boolean.Parse).ToArray();
                        break;
                    case QcAttributeType.DateTime:
                        // DateTime.Parse uses the current culture, just as the writer's
                        // value.ToString() does, so values only round-trip between processes using
                        // the same culture.
                        values = valuesList.Select(DateTime.Parse).ToArray();
                        break;
                    case QcAttributeType.Integer:
                        values = valuesList.Select(Int32.Parse).ToArray();
                        break;
                    case QcAttributeType.LargeInteger:
                        values = valuesList.Select(Int64.Parse).ToArray();
                        break;
                    case QcAttributeType.String:
                        // String values come back as the List<string> itself, while the other
                        // types come back as arrays.
                        values = valuesList;
                        break;
                    // Any other type keeps its values as raw strings.
                    default:
                        values = valuesList;
                        break;
                }
        }

        /// <summary>
        /// Writes a count attribute on the open "attr" element, then a "values" element with one
        /// "value" child per entry. With no values nothing is written at all, and the reader then
        /// returns an empty collection.
        /// </summary>
        private static void WriteValuesXml(this QcAttribute attribute, XmlWriter writer)
        {
            if (attribute.Encrypted)
            {
                byte[][] values = attribute.EncryptedValues;
                if (values == null || values.Length == 0) return;

                // The count is informational: ReadQcAttribute collects values until the end tag
                // and never reads it.
                writer.WriteAttributeString(countAttributeName, XmlConvert.ToString(values.Length));
                writer.WriteStartElement(valuesTag);
                for (int i = 0; i < values.Length; i++)
                {
                    writer.WriteStartElement(valueTag);
                    var value = values[i];
                    if (value != null)
                    {
                        // For example, bytes {0x0A, 0xFF} become "0A-FF", which GetBytes turns
                        // back into {10, 255}.
                        string eValue = BitConverter.ToString(value);
                        writer.WriteString(eValue);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                return;
            }

            var valuesCollection = attribute.Values;
            if (valuesCollection.Count == 0) return;

            writer.WriteAttributeString(countAttributeName, XmlConvert.ToString(valuesCollection.Count));
            writer.WriteStartElement(valuesTag);
            for (int i = 0; i < valuesCollection.Count; i++)
            {
                writer.WriteStartElement(valueTag);
                var value = valuesCollection[i];
                // A null entry still produces an empty "value" element, so positions are kept but
                // the null reads back as an empty string or an empty byte array.
                if (value != null)
                {
                    string stringValue;
                    switch (attribute.Type)
                    {
                        case QcAttributeType.String:
                            stringValue = value.ToString();
                            // These strings would not survive XML text as-is: invalid characters
                            // cannot be written, whitespace-only text may be dropped, and line-end
                            // handling turns "\r" into "\n" on read. Base64 in encodedValue
                            // preserves them exactly, and it is written before WriteString because
                            // attributes cannot follow element content.
                            if (!XmlTools.IsValidXmlString(stringValue) ||
                                XmlTools.IsWhiteSpaceXmlString(stringValue) ||
                                stringValue.Contains("\r"))
                            {
                                string encodedValue = StringUtility.Base64EncodeString(stringValue);
                                writer.WriteAttributeString(encodedValueAttributeName, encodedValue);
                                stringValue = XmlTools.CorrectXmlStringToMakeValid((stringValue));
                            }
                            break;
                        case QcAttributeType.Binary:
                            // Binary values must be byte arrays; the cast throws for anything
                            // else.
                            byte[] data = (byte[])value;
                            stringValue = BitConverter.ToString(data);
                            break;
                        default:
                            stringValue = value.ToString();
                            break;
                    }

                    writer.WriteString(stringValue);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Inverse of BitConverter.ToString. For example, "0A-FF" splits into "0A" and "FF" and
        /// parses as hex to {10, 255}. Null or empty input gives an empty array, and
        /// AllowHexSpecifier accepts digits only, without a "0x" prefix.
        /// </summary>
        private static byte[] GetBytes(string stringValue)
        {
            if (string.IsNullOrEmpty(stringValue)) return new byte[0];
            string[] stringNumbers = stringValue.Split('-');
            byte[] result = new byte[stringNumbers.Length];
            for (int i = 0; i < stringNumbers.Length; i++)
            {
                result[i] = Byte.Parse(stringNumbers[i], NumberStyles.AllowHexSpecifier);
            }
            return result;
        }

        #endregion Private methods
    }
}
