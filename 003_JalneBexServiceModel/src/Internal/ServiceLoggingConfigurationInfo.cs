/*
 * Data contract carrying the file log level, event log level and log path, stored in private
 * data-member fields behind plain properties.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class ServiceLoggingConfigurationInfo
    {
        /// <summary>
        /// The data contract serializer does not run field initializers, so these defaults apply
        /// only to instances built with the constructor. A payload missing a member leaves it null
        /// or zero.
        /// </summary>
        [DataMember]
        private string _fileLogLevel = "Info";

        [DataMember]
        private int _eventLogLevel = 3;

        [DataMember]
        private String _logPath;

        public ServiceLoggingConfigurationInfo()
        {
        }

        public String FileLogLevel
        {
            get { return _fileLogLevel; }
            set { _fileLogLevel = value; }
        }

        public Int32 EventLogLevel
        {
            get { return _eventLogLevel; }
            set { _eventLogLevel = value; }
        }

        public String LogPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }
    }
}
