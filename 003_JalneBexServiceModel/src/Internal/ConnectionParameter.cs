/*
 * A ConnectionParameter is a named setting that holds either a plain string or encrypted bytes,
 * along with a flag asking that its value be encrypted. Setting Value drops any encrypted bytes,
 * and setting EncryptedValue masks Value, so only one form holds the real content at a time.
 * WriteXml writes a "parameter" element whose flags are attributes and whose text is base64 of
 * whichever form is held. ReadXml sends that text back through the matching setter.
 */
using System;
using System.Xml;
using QC = JalneBex.UnifiedConnectorModel;
using Q3 = JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class ConnectionParameter : ConfigurationObject<ConnectionParameter>, QC.IConnectionParameter
    {
        const String parameterTag = "parameter";
        const String nameAttributeName = "name";
        const String encryptedAttributeName = "encrypted";
        const String encryptValueAttributeName = "encryptValue";
        const String rawValueAttributeName = "rawValue";

        /// <summary>
        /// isEncrypted says which form is held. mustBeEncrypted only records the request, and
        /// nothing shown here encrypts a value.
        /// </summary>
        bool isEncrypted, mustBeEncrypted;
        String name = String.Empty;
        String value = String.Empty;
        byte[] encryptedValue;

        #region Constructors
        public ConnectionParameter()
        {
        }

        public ConnectionParameter(String name, String value, Boolean encryptValue)
        {
            this.name = name;
            this.value = value;
            this.mustBeEncrypted = encryptValue;
        }
        #endregion

        public String Name
        {
            get { return name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Null is rejected. Any assignment switches the parameter back to plain form and discards
        /// the encrypted bytes.
        /// </summary>
        public String Value
        {
            get { return value; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                this.value = value;
                this.isEncrypted = false;
                this.encryptedValue = null;
            }
        }

        public bool IsEncrypted
        {
            get { return isEncrypted; }
        }

        /// <summary>
        /// The getter throws unless IsEncrypted is true, so callers check IsEncrypted before
        /// reading it.
        /// </summary>
        public byte[] EncryptedValue
        {
            get
            {
                if (!IsEncrypted)
                    throw new InvalidOperationException("value is not encrypted");
                return encryptedValue;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                encryptedValue = value;
                isEncrypted = true;
                // After encrypted bytes are set, Value holds a fixed mask of asterisks instead of
                // readable content.
                this.value = "**********";
            }
        }

        public Boolean MustBeEncrypted
        {
            get { return mustBeEncrypted; }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case parameterTag:
                            if (reader.MoveToAttribute(nameAttributeName))
                                name = reader.ReadContentAsString();
                            if (reader.MoveToAttribute(encryptedAttributeName))
                                isEncrypted = reader.ReadContentAsBoolean();
                            if (reader.MoveToAttribute(encryptValueAttributeName))
                                mustBeEncrypted = reader.ReadContentAsBoolean();
                            // The encrypted attribute must be read before the element text,
                            // because it chooses the decoding. Base64 bytes go through the
                            // EncryptedValue setter, which sets isEncrypted. Decoded text goes
                            // through the Value setter, which clears isEncrypted, so the flag
                            // always matches the stored form.
                            String val = reader.ReadString();
                            if (isEncrypted)
                                EncryptedValue = Convert.FromBase64String(val);
                            else
                                Value = Q3.StringUtility.Base64DecodeString(val);
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(parameterTag);
            writer.WriteAttributeString(nameAttributeName, name);
            writer.WriteAttributeString(encryptedAttributeName, XmlConvert.ToString(isEncrypted));
            writer.WriteAttributeString(encryptValueAttributeName, XmlConvert.ToString(mustBeEncrypted));
            // rawValue is written only when the value is a valid XML string. ReadXml never reads
            // rawValue and uses the base64 text instead. For an encrypted parameter, rawValue
            // carries the asterisk mask.
            if (QC.Internal.XmlTools.IsValidXmlString(value))
                writer.WriteAttributeString(rawValueAttributeName, value);
            // Encrypted bytes are base64-encoded directly, while a plain value is encoded with
            // StringUtility. This pairs with the decoding branches in ReadXml.
            if (isEncrypted)
                writer.WriteString(Convert.ToBase64String(encryptedValue));
            else
                writer.WriteString(Q3.StringUtility.Base64EncodeString(value));
            writer.WriteEndElement();
        }
    }
}
