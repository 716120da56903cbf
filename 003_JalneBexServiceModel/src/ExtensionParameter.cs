using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// The class represents a serializable value.
    /// </summary>
    public class ExtensionParameter : SecureValue, IXmlSerializable
    {
        private const string parameterTag = "parameter";
        private const string nameAttributeName = "name";
        private const string encryptedAttributeName = "encrypted";
        private const string encryptValueAttributeName = "encryptValue";
        /// <summary>
        /// rawValue is written for readability only. ReadXml ignores it and restores the value from
        /// the base64 element text.
        /// </summary>
        private const string rawValueAttributeName = "rawValue";

        private string _parameterName = string.Empty;
        private string _parameterValue;
        private byte[] _encryptedValue;

        /// <summary>
        /// Gets and sets the parameter name.
        /// </summary>
        /// <value>A <see cref="System.String"/> containing the name of parameter.</value>
        /// <remarks>See <seealso cref="SecureValue"/> for a perpose of the class.</remarks>
        public string Name
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        /// <summary>
        /// Gets and sets the value of parameter. The value is not encrypted.
        /// </summary>
        /// <value>A <see cref="System.String"/> containing the parameter value.</value>
        /// <remarks>See <seealso cref="SecureValue"/> for a perpose of the class.</remarks>
        public override string Value
        {
            get
            {
                return _parameterValue;
            }
            set
            {
                // Assigning plain text drops any encrypted bytes and clears IsEncrypted.
                _parameterValue = value;
                this.IsEncrypted = false;
                _encryptedValue = null;
            }
        }

        /// <summary>
        /// Gets the encrypted value.
        /// </summary>
        /// <value>A <see cref="System.Byte[]"/> containing encrypted value.</value>
        /// <remarks>See <seealso cref="SecureValue"/> for a perpose of the class.</remarks>
        public byte[] EncryptedValue
        {
            get
            {
                // Throws unless the parameter currently holds encrypted bytes.
                if (!IsEncrypted)
                    throw new InvalidOperationException("value is not encrypted");

                return _encryptedValue;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _encryptedValue = value;
                this.IsEncrypted = true;
                // After this setter, Value and the rawValue attribute hold only this fixed mask,
                // not the plain text.
                _parameterValue = "**********";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionParameter"/> class.
        /// </summary>
        /// <remarks>
        /// Default Constructor.
        /// See <seealso cref="SecureValue"/> for a perpose of the class.</remarks>
        public ExtensionParameter() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionParameter"/> class.
        /// </summary>
        /// <param name="name">A <see cref="System.String"/> containing name of the parameter.</param>
        /// <param name="value">A <see cref="System.String"/> containing the parameter value.</param>
        /// <param name="mustBeEncrypted">if set to <c>true</c> [must be encrypted].</param>
        /// <remarks>See <seealso cref="SecureValue"/> for a perpose of the class.</remarks>
        public ExtensionParameter(string name, string value, bool mustBeEncrypted)
            : this()
        {
            // Fields are set directly rather than through Value, so IsEncrypted is left as it was.
            _parameterName = name;
            _parameterValue = value;
            MustBeEncrypted = mustBeEncrypted;
        }

        /// <summary>
        /// Gets schema associated with inherited class.
        /// </summary>
        /// <returns>Always returns null.</returns>
        /// <seealso cref="System.Xml.Serialization.IXmlSerializable"/>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Fill data from XmlReader into the current instance.
        /// </summary>
        /// <param name="reader">A <see cref="System.Xml.XmlReader"/> containing xml value to read from.</param>
        /// <seealso cref="System.Xml.Serialization.IXmlSerializable"/>
        public void ReadXml(XmlReader reader)
        {
            // Reads until the reader's input ends. If several parameter elements appear, each
            // overwrites the previous one.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case parameterTag:
                            if (reader.MoveToAttribute(nameAttributeName))
                                _parameterName = reader.ReadContentAsString();

                            // The encrypted flag must be read before the element text, because it
                            // decides how that text is decoded.
                            if (reader.MoveToAttribute(encryptedAttributeName))
                                this.IsEncrypted = reader.ReadContentAsBoolean();

                            if (reader.MoveToAttribute(encryptValueAttributeName))
                                this.MustBeEncrypted = reader.ReadContentAsBoolean();

                            // Encrypted content is base64 of the ciphertext, and plain content is
                            // base64 of the string, so characters not allowed in XML survive the
                            // round trip.
                            string strBase64Value = reader.ReadString();
                            if (this.IsEncrypted)
                                this.EncryptedValue = Convert.FromBase64String(strBase64Value);
                            else
                                this.Value = StringUtility.Base64DecodeString(strBase64Value);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the instance to XmlWriter.
        /// </summary>
        /// <param name="writer">A <see cref="System.Xml.XmlWriter"/> containing xml value to write into.</param>
        /// <seealso cref="System.Xml.Serialization.IXmlSerializable"/>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(parameterTag);
            writer.WriteAttributeString(nameAttributeName, _parameterName);
            writer.WriteAttributeString(encryptedAttributeName, XmlConvert.ToString(this.IsEncrypted));
            writer.WriteAttributeString(encryptValueAttributeName, XmlConvert.ToString(this.MustBeEncrypted));

            // A null value writes neither content nor rawValue.
            if (_parameterValue != null)
            {
                // Text not allowed in XML is left out of rawValue only; the base64 content still
                // carries it.
                if (XmlTools.IsValidXmlString(_parameterValue))
                    writer.WriteAttributeString(rawValueAttributeName, _parameterValue);

                if (IsEncrypted)
                    writer.WriteString(Convert.ToBase64String(_encryptedValue));
                else
                    writer.WriteString(StringUtility.Base64EncodeString(_parameterValue));
            }
            writer.WriteEndElement();
        }
    }
}
