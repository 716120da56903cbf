using System.Collections.Generic;
using System.Xml;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Mail through Exchange: the service's own Exchange settings are used, so the configuration
    /// carries no parameters of its own, and none of them secure.
    /// </summary>
    public partial class EmailExchangeConfig
    {
        public IEnumerable<SecureParameter> GetSecureParameters()
        {
            return new SecureParameter[0];
        }
    }

    public partial class EmailConfig
    {
        IEmailConfigBase ReadConfigAsExchange()
        {
            return new EmailExchangeConfig();
        }

        /// <summary>
        /// Writes the empty content element, so that ReadXml finds the Exchange content again.
        /// </summary>
        public void WriteConfigAsExchange( XmlWriter writer, EmailExchangeConfig config )
        {
            writer.WriteStartElement( emailConfigContentTag );
            writer.WriteEndElement();
        }
    }
}
