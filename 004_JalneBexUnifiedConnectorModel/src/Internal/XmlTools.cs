namespace JalneBex.UnifiedConnectorModel.Internal
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Provides general xml serialization, deserialization and related helper routines.
    /// </summary>
    public static class XmlTools
    {
        /// <summary>
        /// Converts a specified IXmlSerializable object into a XML representation string.
        /// </summary>
        /// <param name="xmlSerializableObject">An object that will be converted into XML representation.</param>
        /// <returns>XML representation string.</returns>
        public static string GetXmlRepresentation(IXmlSerializable xmlSerializableObject)
        {
            // A null object gives null rather than an empty string, so callers must allow for a
            // null representation.
            if (xmlSerializableObject == null)
                return null;

            var sb = new StringBuilder();
            // The builder is read only after both writers are disposed, so any buffered output has
            // been flushed into it.
            using (var stringWriter = new StringWriter(sb))
            using (XmlWriter writer = new XmlTextWriter(stringWriter))
                xmlSerializableObject.WriteXml(writer);
            return sb.ToString();
        }

        /// <summary>
        /// Converts a specified item into a XML representation string.
        /// </summary>
        /// <param name="item">An item that will be converted into XML representation.</param>
        /// <param name="writeFunc">Action that performs writing of item to a given writer.</param>
        /// <returns>XML representation string.</returns>
        public static string GetXmlRepresentation<T>(T item, Action<XmlWriter, T> writeFunc)
        {
            // For a value type T, item is never null and writeFunc always runs.
            if (item == null)
                return null;

            var sb = new StringBuilder();
            using (var stringWriter = new StringWriter(sb))
            using (XmlWriter writer = new XmlTextWriter(stringWriter))
                writeFunc(writer, item);
            return sb.ToString();
        }


        /// <summary>
        /// Creates an instance of specified type by reading its XML representation.
        /// </summary>
        /// <typeparam name="TXmlSerializableType">
        /// A type, that can be represented in XML. This type has to support IXmlSerializable interface.
        /// </typeparam>
        /// <param name="xmlRepresentation">A string with XML representation.</param>
        /// <returns>An instance of <typeparamref name="TXmlSerializableType"/> 
        /// initialized with an XML representation.</returns>
        public static TXmlSerializableType CreateFromXmlString<TXmlSerializableType>(string xmlRepresentation)
            where TXmlSerializableType : IXmlSerializable, new()
        {
            // A null string throws here and is not turned into a null result, unlike the writing
            // methods.
            using (var reader = new StringReader(xmlRepresentation))
            {
                var settings = new XmlReaderSettings();
                // Whitespace-only nodes are skipped, so ReadXml sees the same node sequence
                // whether or not the stored XML was indented.
                settings.IgnoreWhitespace = true;
                using (var xmlReader = XmlReader.Create(reader, settings))
                {
                    var result = new TXmlSerializableType();
                    result.ReadXml(xmlReader);
                    return result;
                }
            }
        }

        /// <summary>
        /// Creates an instance of specified type by reading its XML representation.
        /// </summary>
        /// <typeparam name="TXmlSerializableType">
        /// A type, that can be represented in XML. This type has to support IXmlSerializable interface.
        /// </typeparam>
        /// <param name="fileName">A name of the file with the XML representation of 
        /// instance of <typeparamref name="TXmlSerializableType"/>.</param>
        /// <returns>An instance of <typeparamref name="TXmlSerializableType"/> 
        /// initialized with XML representation from a file.</returns>
        public static TXmlSerializableType CreateFromFile<TXmlSerializableType>(string fileName)
            where TXmlSerializableType : IXmlSerializable, new()
        {
            // Unlike the string overload, these reader settings are default, so whitespace nodes
            // reach ReadXml.
            using (var xmlReader = XmlReader.Create(fileName))
            {
                var result = new TXmlSerializableType();
                result.ReadXml(xmlReader);
                return result;
            }
        }

        /// <summary>
        /// Creates an object from its XML representation. Object must have IXmlSerializable interface.
        /// </summary>
        /// <typeparam name="TXmlSerializableType">
        /// A type, that can be represented in XML. This type has to support IXmlSerializable interface.
        /// </typeparam>
        /// <param name="parentReader">An XmlReader instance, that is used to parse internal representation.</param>
        /// <returns>Typed object loaded from stream.</returns>
        public static TXmlSerializableType CreateFromReader<TXmlSerializableType>(this XmlReader parentReader)
            where TXmlSerializableType : IXmlSerializable, new()
        {
            return CreateFromReader<TXmlSerializableType>(parentReader, true);
        }

        /// <summary>
        /// Creates an object from its XML representation. Object must have IXmlSerializable interface.
        /// </summary>
        /// <typeparam name="TXmlSerializableType">
        /// A type, that can be represented in XML. This type has to support IXmlSerializable interface.
        /// </typeparam>
        /// <param name="parentReader">An XmlReader instance, that is used to parse internal representation.</param>
        /// <param name="readEndElement">Determines, if a method has to read the element, stored after the end
        /// of object's own XML data. If it is true, an end element will be readed with a specified XmlReader.</param>
        /// <returns>Typed object loaded from stream.</returns>
        public static TXmlSerializableType CreateFromReader<TXmlSerializableType>(this XmlReader parentReader, bool readEndElement)
            where TXmlSerializableType : IXmlSerializable, new()
        {
            TXmlSerializableType instance = new TXmlSerializableType();
            // ReadSubtree limits ReadXml to the current element. When the subtree reader is
            // disposed, the parent is left on that element's end tag.
            using (XmlReader reader = parentReader.ReadSubtree())
            {
                instance.ReadXml(reader);
            }
            // Reading once more moves the parent past the end tag to the next sibling. Pass false
            // when the caller consumes the end tag itself.
            if (readEndElement)
                parentReader.Read();
            return instance;
        }

        /// <summary>
        /// Clones a specified instance with XML serialization/deserialization procedure.
        /// </summary>
        /// <typeparam name="TXmlSerializableType">
        /// A type of an object to clone. This type has to support IXmlSerializable interface.
        /// </typeparam>
        /// <param name="objectToClone">An object to clone.</param>
        /// <returns>New instance, clone of <typeparamref name="objectToClone"/>.</returns>
        public static TXmlSerializableType Clone<TXmlSerializableType>(TXmlSerializableType objectToClone)
            where TXmlSerializableType : IXmlSerializable, new()
        {
            // The clone shares no references with the source, but it keeps only what WriteXml
            // writes and ReadXml reads back. A null source makes the string step return null,
            // which the reader then receives.
            string objectToCloneRepresentation = GetXmlRepresentation(objectToClone);
            TXmlSerializableType clone = CreateFromXmlString<TXmlSerializableType>(objectToCloneRepresentation);
            return clone;
        }

        /// <summary>
        /// Reads a specified item with a container XmlReader.
        /// </summary>
        /// <typeparam name="T">A type of container to read.</typeparam>
        /// <param name="xmlRepresentation">XML representation of item.</param>
        /// <param name="item">A container item to read from XmlReader.</param>
        /// <param name="readFunc">A function to read item from XmlReader.</param>
        /// <returns>Same item with values loaded from XML.</returns>
        public static T ReadInOuterScope<T>(string xmlRepresentation, T item, Action<XmlReader, T> readFunc)
        {
            using (var reader = new StringReader(xmlRepresentation))
            {
                var settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                using (var xmlReader = XmlReader.Create(reader, settings))
                {
                    // The item passed in is filled and returned, so the result is the same
                    // instance as the argument.
                    readFunc(xmlReader, item);
                }
            }

            return item;
        }


        /// <summary>
        /// Reads a specified item with a container XmlReader.
        /// </summary>
        /// <typeparam name="T">A type of container to read.</typeparam>
        /// <param name="xmlRepresentation">XML representation of item.</param>
        /// <param name="readFunc">A function to read item from XmlReader.</param>
        public static T ReadInOuterScope<T>(string xmlRepresentation, Func<XmlReader, T> readFunc)
        {
            using (var reader = new StringReader(xmlRepresentation))
            {
                var settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                using (var xmlReader = XmlReader.Create(reader, settings))
                {
                    // The value is returned before the readers are disposed, so readFunc must not
                    // hand out the reader for later use.
                    return readFunc(xmlReader);
                }
            }
        }

        /// <summary>
        /// Reads a specified item at a container XmlReader level.
        /// </summary>
        /// <typeparam name="T">A type of container to read.</typeparam>
        /// <param name="parentReader">A parent container reader to read XML representation from.</param>
        /// <param name="item">A container item to read from XmlReader.</param>
        /// <param name="readFunc">A function to read item from XmlReader.</param>
        /// <returns>Same item with values loaded from XML.</returns>
        public static T ReadInOuterScope<T>(this XmlReader parentReader, T item, Action<XmlReader, T> readFunc)
        {
            return ReadInOuterScope(parentReader, item, readFunc, true);
        }

        /// <summary>
        /// Reads a specified item at a container XmlReader level.
        /// </summary>
        /// <typeparam name="T">A type of container to read.</typeparam>
        /// <param name="parentReader">A parent container reader to read XML representation from.</param>
        /// <param name="item">A container item to read from XmlReader.</param>
        /// <param name="readFunc">A function to read item from XmlReader.</param>
        /// <param name="readEndElement">Determines, if a method has to read the element, stored after the end
        /// of object's own XML data. If it is true, an end element will be readed with a specified XmlReader.</param>
        /// <returns>Same item with values loaded from XML.</returns>
        public static T ReadInOuterScope<T>(this XmlReader parentReader, T item, Action<XmlReader, T> readFunc,
            bool readEndElement)
        {
            // The same subtree and end-tag rules apply as in CreateFromReader. The item is filled
            // in place.
            using (XmlReader reader = parentReader.ReadSubtree())
            {
                readFunc(reader, item);
            }
            if (readEndElement)
                parentReader.Read();
            return item;
        }


        /// <summary>
        /// Determines whether specified xml string is valid utf-8 string and contains
        /// only valid characters.
        /// </summary>
        /// <param name="s">A string to check.</param>
        /// <returns>true if a string is a valid xml string, false otherwise.</returns>
        public static bool IsValidXmlString(string s)
        {
            // This walks UTF-16 code units. Characters below space, other than tab, CR and LF, and
            // anything from 0xD800 to 0xDFFF or 0xFFFE to 0xFFFF, must form part of a valid
            // surrogate pair.
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                // According to http://www.w3.org/TR/REC-xml/#charsets, see definition fo Char 
                // is XML is completely different from System.Char definition.
                // These values per standard can not appear in XML strings, only \t, \r and \n can form
                // a whitespace.
                if (ch < unchecked(' ') || ch > 0xd7FF)
                {
                    if (ch != '\t' && ch != '\r' && ch != '\n')
                    {
                        if (ch < 0xe000 || ch > 0xfffd)
                        {
                            // The second half of a pair is consumed here, so the loop's own
                            // increment then moves past both units.
                            i++;
                            // if we are at the last char, then it is not valid, because it must be 
                            // pair and iteret did not get next char.
                            if (i >= s.Length)
                                return false;

                            char nextch = s[i];
                            // two symbols must define a surrogate pair
                            if (!char.IsSurrogatePair(ch, nextch))
                                return false;

                            // range defined by Unicode specification.
                            int codepoint = char.ConvertToUtf32(ch, nextch);
                            // Any valid surrogate pair decodes to 0x10000 through 0x10FFFF, for
                            // example D83D DE00 gives 0x1F600.
                            if (codepoint < 0x10000 || codepoint > 0x10ffff)
                                return false;
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// This builds a copy that keeps characters allowed by the same ranges as IsValidXmlString
        /// and drops other code units. A null string throws.
        /// </summary>
        public static string CorrectXmlStringToMakeValid(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch >= unchecked(' ') && ch <= 0xd7FF || (ch == '\t' || ch == '\r' || ch == '\n') ||
                    (ch >= 0xe000 && ch <= 0xfffd))
                    sb.Append(ch);
                else
                {
                    // A code unit outside the allowed ranges consumes the following unit as well
                    // only when they form a valid pair, and then both are kept.
                    if (i + 1 < s.Length)
                    {
                        char nextch = s[i + 1];
                        if (char.IsSurrogatePair(ch, nextch))
                        {
                            int codepoint = char.ConvertToUtf32(ch, nextch);
                            if (codepoint >= 0x10000 && codepoint <= 0x10ffff)
                            {
                                sb.Append(ch);
                                sb.Append(nextch);
                                i++;
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Determines whether specified xml string is valid utf-8 string contains only whitechars.
        /// </summary>
        /// <param name="s">A string to check.</param>
        /// <returns>true if a string is empty in xml, false otherwise.</returns>
        /// <remarks>This creates more weak requreiments to a string than IsValidXmlString.</remarks>
        public static bool IsWhiteSpaceXmlString(string s)
        {
            // Null and empty strings count as not whitespace.
            if (s == null || s.Length == 0)
                return false;

            // find first character which is not whitespace
            int i = 0;
            for (; i < s.Length; i++)
            {
                char ch = s[i];
                // char.IsWhiteSpace accepts Unicode whitespace, not only the XML space, tab, CR
                // and LF.
                if (!char.IsWhiteSpace(ch))
                    break;
            }

            // if we find somewhere within string something else but whitespace the whole check fails.
            if (i == s.Length)
                return true;

            return false;
        }
    }
}
