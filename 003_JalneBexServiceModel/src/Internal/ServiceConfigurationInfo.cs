using System.Runtime.Serialization;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class ServiceConfigurationInfo
    {
        /// <summary>
        /// Defaults apply only when the object is built by its constructor. Data contract
        /// deserialization does not run field initializers, so a field missing from the payload
        /// stays null or 0.
        /// </summary>
        [DataMember]
        private string _fileLogLevel = "Off";

        /// <summary>
        /// Gets or sets the file log level.
        /// </summary>
        /// <value>The file log level.</value>
        public string FileLogLevel
        {
            get { return this._fileLogLevel; }
            set { this._fileLogLevel = value; }
        }

        [DataMember]
        private int _eventLogLevel = 7;

        /// <summary>
        /// Gets or sets the event log level.
        /// </summary>
        /// <value>The event log level.</value>
        public int EventLogLevel
        {
            get { return this._eventLogLevel; }
            set { this._eventLogLevel = value; }
        }

        [DataMember]
        private int _servicePort;

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int ServicePort
        {
            get { return this._servicePort; }
            set { this._servicePort = value; }
        }
    }
}
