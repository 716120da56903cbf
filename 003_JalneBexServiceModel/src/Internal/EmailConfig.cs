/*
 * Describes an e-mail sending configuration and its XML form. EmailConfig writes id, name, type
 * and default flag as attributes of an emailConfig element, followed by a content element whose
 * layout depends on ConfigType. ReadXml reverses this and must meet those attributes first,
 * because the content element is parsed according to the ConfigType already read. For SMTP the
 * content is an EmailSmtpConfig, whose password is a SecureParameter stored as a nested element
 * with Base64 text. SecureParameter keeps either a plain value or encrypted bytes, with a flag
 * telling which one is current.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using NLog;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;


namespace JalneBex.ServiceModel.Internal
{
    public partial class EmailConfig : IdentifiedConfigurationObject<EmailConfig>
    {
        private string _configName = string.Empty;
        private EmailConfigType _configType;
        /// <summary>
        /// Null means the flag was never set, so IsDefault falls back to the id test below.
        /// </summary>
        private bool? _isDefault;
        /// <summary>
        /// Holds the type-specific settings; WriteXml casts it according to ConfigType, so the two
        /// must be kept in agreement.
        /// </summary>
        private IEmailConfigBase _config;

        private const string emailConfigTag = "emailConfig";
        private const string emailConfigContentTag = "emailConfigContent";

        private const string idAttributeName = "id";
        private const string configNameAttributeName = "configName";
        private const string configTypeAttributeName = "configType";
        private const string isDefaultName = "isDefault";

        private const string smtpServerName = "smtpServer";
        private const string smtpPortName = "smtpPort";
        private const string smtpUseCredentialsName = "smtpUseCredentials";
        private const string smtpUseSSL = "smtpUseSSL";
        private const string smtpUserNameName = "smtpUserName";
        private const string smtpUserPassTag = "smtpUserPass";
        private const string smtpSenderName = "smtpSender";
        private const string smtpSenderEmailName = "smtpSenderEmail";

        public EmailConfig() 
        {
        }

        public EmailConfig(Guid id) : base(id)
        {
            
        }

        public String ConfigName
        {
            get { return _configName; }
            set { _configName = value; }
        }



        public EmailConfigType ConfigType
        {
            get { return _configType; }
            set { _configType = value; }
        }

        public bool IsDefault
        {
            get
            {
                // Without an explicit value, the config counts as default only when its Id equals
                // Guid.Empty.
                if (!_isDefault.HasValue)
                    return Id.Equals(Guid.Empty);

                return _isDefault.Value;
            }
            set { _isDefault = value; }
        }

        public IEmailConfigBase Config
        {
            get { return _config; }
            set { _config = value; }
        }


        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = "ReadXml is not used as an externally exposed API and can be called only locally.")]
        public override void ReadXml( XmlReader reader )
        {
            // Reads to the end of the input. Attributes missing from emailConfig leave the current
            // values, while an id that the Guid constructor cannot parse, an unknown type name or
            // a flag that is not true or false throws.
            while ( reader.Read() )
            {
                if ( reader.NodeType == XmlNodeType.Element )
                    switch ( reader.Name )
                    {
                        case emailConfigTag:
                            if ( reader.MoveToAttribute( idAttributeName ) )
                                Id = new Guid( reader.ReadContentAsString() );
                            if ( reader.MoveToAttribute( configNameAttributeName ) )
                                ConfigName = reader.ReadContentAsString();
                            if ( reader.MoveToAttribute( configTypeAttributeName ) )
                                ConfigType =
                                    (EmailConfigType)Enum.Parse( typeof (EmailConfigType), reader.ReadContentAsString() );
                            if ( reader.MoveToAttribute( isDefaultName ) )
                                IsDefault = Boolean.Parse( reader.ReadContentAsString() );
                            break;
                        case emailConfigContentTag:
                            // The content layout is chosen from the ConfigType already read from
                            // emailConfig; for any other type the content is skipped and _config
                            // keeps its previous value.
                            switch ( ConfigType )
                            {
                                case EmailConfigType.Smtp:
                                    _config = ReadConfigAsSmtp( reader );
                                    break;
                                case EmailConfigType.Exchange:
                                    _config = ReadConfigAsExchange();
                                    break;
                            }
                            break;
                    }
            }
        }

        public override void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( emailConfigTag );

            // The "B" format writes the id in braces, a form the Guid string constructor in
            // ReadXml accepts.
            writer.WriteAttributeString( idAttributeName, Id.ToString( "B" ) );
            writer.WriteAttributeString( configNameAttributeName, _configName );
            writer.WriteAttributeString( configTypeAttributeName, _configType.ToString() );
            // Writes the evaluated IsDefault, so an unset flag is stored as an explicit value and
            // no longer depends on the id once read back.
            writer.WriteAttributeString( isDefaultName, IsDefault.ToString() );

            // Only Smtp and Exchange produce a content element; any other type writes emailConfig
            // with its attributes only.
            switch ( _configType )
            {
                case EmailConfigType.Smtp:
                    WriteConfigAsSmtp( writer, _config as EmailSmtpConfig );
                    break;
                case EmailConfigType.Exchange:
                    WriteConfigAsExchange( writer, _config as EmailExchangeConfig );
                    break;
            }

            writer.WriteEndElement();
        }

        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",  Justification = "reviewed" )]
        IEmailConfigBase ReadConfigAsSmtp( XmlReader reader )
        {
            // Expects the reader on the emailConfigContent element. Each attribute present is
            // applied, and the rest keep the EmailSmtpConfig defaults, such as port 25 and
            // credentials on; Int32.Parse and Boolean.Parse throw on malformed numbers or flags.
            var smtpConfig = new EmailSmtpConfig();

            if ( reader.MoveToAttribute( smtpServerName ) )
                smtpConfig.SmtpServer = reader.ReadContentAsString();
            if ( reader.MoveToAttribute( smtpPortName ) )
                smtpConfig.SmtpPort = Int32.Parse( reader.ReadContentAsString() );
            if ( reader.MoveToAttribute( smtpUseCredentialsName ) )
                smtpConfig.UseCredentials = Boolean.Parse( reader.ReadContentAsString() );
            if ( reader.MoveToAttribute( smtpUseSSL ) )
                smtpConfig.UseSSL = Boolean.Parse( reader.ReadContentAsString() );
            if ( reader.MoveToAttribute( smtpUserNameName ) )
                smtpConfig.UserName = reader.ReadContentAsString();
            if ( reader.MoveToAttribute( smtpSenderName ) )
                smtpConfig.SenderName = reader.ReadContentAsString();
            if ( reader.MoveToAttribute( smtpSenderEmailName ) )
                smtpConfig.SenderEmail = reader.ReadContentAsString();

            // MoveToElement returns from the last attribute to the element itself, which
            // IsEmptyElement needs. The password is read only when the very next node is the
            // smtpUserPass element; otherwise the default empty SecureParameter stays.
            reader.MoveToElement();
            if ( !reader.IsEmptyElement && reader.Read() &&
                 reader.NodeType == XmlNodeType.Element && reader.Name == smtpUserPassTag )
                smtpConfig.UserPassword = XmlTools.CreateFromReader<SecureParameter>( reader );

            return smtpConfig;
        }

        /// <summary>
        /// Writes all SMTP settings as attributes before the optional password child, because
        /// XmlWriter accepts attributes only before an element's content; this is the layout
        /// ReadConfigAsSmtp expects.
        /// </summary>
        public void WriteConfigAsSmtp( XmlWriter writer, EmailSmtpConfig config )
        {
            writer.WriteStartElement( emailConfigContentTag );

            writer.WriteAttributeString( smtpServerName, config.SmtpServer );
            writer.WriteAttributeString( smtpPortName, config.SmtpPort.ToString() );
            writer.WriteAttributeString( smtpUseCredentialsName, config.UseCredentials.ToString() );
            writer.WriteAttributeString( smtpUseSSL, config.UseSSL.ToString() );
            writer.WriteAttributeString( smtpUserNameName, config.UserName );
            writer.WriteAttributeString( smtpSenderName, config.SenderName );
            writer.WriteAttributeString( smtpSenderEmailName, config.SenderEmail );

            // An empty password is left out entirely, and reading back then keeps the empty
            // default.
            if ( !config.UserPassword.IsEmpty )
            {
                writer.WriteStartElement( smtpUserPassTag );
                config.UserPassword.WriteXml( writer );
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
    }

    public class EmailSmtpConfig : IEmailConfigBase
    {
        /// <summary>
        /// Used whenever the content element carries no smtpPort attribute.
        /// </summary>
        private const int DEF_PORT = 25;

        private string _smtpServer;
        private int _smtpPort = DEF_PORT;
        private bool _useCredentials = true;
        private string _userName;
        /// <summary>
        /// Starts as an empty SecureParameter rather than null, so WriteConfigAsSmtp can test
        /// IsEmpty even when no password was ever set.
        /// </summary>
        private SecureParameter _userPassword = new SecureParameter();
        private bool _useSSL;
        private string _senderEmail;
        private string _senderName;

        public string SmtpServer
        {
            get { return _smtpServer; }
            set { _smtpServer = value; }
        }

        public int SmtpPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }

        public bool UseCredentials
        {
            get { return _useCredentials; }
            set { _useCredentials = value; }
        }

        public String UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public SecureParameter UserPassword
        {
            get { return _userPassword; }
            set { _userPassword = value; }
        }

        public bool UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }

        public String SenderEmail
        {
            get { return _senderEmail; }
            set { _senderEmail = value; }
        }

        public String SenderName
        {
            get { return _senderName; }
            set { _senderName = value; }
        }

        #region IEmailConfigBase

        public IEnumerable<SecureParameter> GetSecureParameters()
        {
            // Returns the password as the only secure parameter, so callers reach it through
            // IEmailConfigBase without knowing the concrete type.
            return new[] {UserPassword};
        }

        #endregion
    }

    public partial class EmailExchangeConfig : IEmailConfigBase
    {
    }

    /// <summary>
    /// Carries a secret either as plain text or as encrypted bytes; IsEncrypted tells which is
    /// current, and each setter switches that state.
    /// </summary>
    [SuppressMessage( "Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses" )]
    public class SecureParameter : IXmlSerializable
    {
        private string _value;
        private byte[] _encryptedValue;
        private bool _isEncrypted;

        public const string parameterTag = "secureParameter";
        const string isEncryptedAttributeName = "isEncrypted";

        public SecureParameter()
        {
        }

        public String Value
        {
            get { return _value; }
            // Setting plain text discards any encrypted bytes and clears the flag, so IsEmpty and
            // WriteXml then look at the text.
            set { _value = value; _encryptedValue = null; _isEncrypted = false; }
        }

        public bool IsEncrypted
        {
            get { return _isEncrypted; }
        }

        public byte[] EncryptedValue
        {
            get
            {
                // Asking for bytes while the value is plain text throws, so check IsEncrypted
                // first.
                if(!_isEncrypted)
                    throw new InvalidOperationException("value is not encrypted");

                return _encryptedValue;
            }
            set
            {
                // Null and zero-length arrays are both stored as null and also null the Value.
                // Real bytes turn Value into a fixed mask of asterisks, so Value no longer holds
                // plain text. In both cases the parameter is then marked encrypted.
                if(value == null || value.Length == 0)
                {
                    _encryptedValue = null;
                    _value = null;
                }
                else
                {
                    _encryptedValue = value;
                    _value = "**********";
                }
                _isEncrypted = true;
            }
        }

        public bool IsEmpty
        {
            // The order of the && checks keeps EncryptedValue, which throws for plain values, from
            // being read unless encrypted. An encrypted parameter with no bytes and a plain one
            // with null or empty text both count as empty.
            get { return (_isEncrypted && (EncryptedValue == null || EncryptedValue.Length==0) || (!_isEncrypted && string.IsNullOrEmpty( Value ))); }
        }

        #region IXmlSerializable

        [SuppressMessage( "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "reviewed" )]
        [SuppressMessage( "Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "reviewed" )]
        public void ReadXml( XmlReader reader )
        {
            while(reader.Read())
            {
                if(reader.NodeType == XmlNodeType.Element)
                    switch (reader.Name)
                    {
                        case parameterTag:
                            // The flag changes only when isEncrypted is present; otherwise the
                            // current flag decides how the text is decoded: standard Base64 into
                            // bytes when encrypted, StringUtility.Base64DecodeString for plain
                            // text, mirroring WriteXml.
                            if(reader.MoveToAttribute(isEncryptedAttributeName))
                                _isEncrypted = reader.ReadContentAsBoolean();

                            var content = reader.ReadString();
                            if(_isEncrypted)
                                EncryptedValue = Convert.FromBase64String( content );
                            else
                                Value = StringUtility.Base64DecodeString( content );

                            break;
                    }

            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "reviewed")]
        public void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( parameterTag );
            // XmlConvert writes the lowercase true or false that ReadContentAsBoolean reads back.
            writer.WriteAttributeString( isEncryptedAttributeName, XmlConvert.ToString( _isEncrypted ) );

            // Plain text is Base64-encoded too, so the element never holds the value exactly as
            // entered.
            if(_isEncrypted)
                writer.WriteString( Convert.ToBase64String( _encryptedValue ) );
            else
                writer.WriteString( StringUtility.Base64EncodeString( _value ) );

            writer.WriteEndElement();
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
