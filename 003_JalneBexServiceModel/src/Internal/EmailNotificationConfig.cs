/*
 * Configures e-mail notifications: each EmailNotificationEventConfig says which event triggers a
 * mail, to whom, with what subject and for which steps, and EmailWorkflowNotificationConfig groups
 * such entries under one e-mail configuration id. The event settings round-trip as attributes of
 * one mailEventConfig element, and LoadDataFrom copies through that XML form rather than field by
 * field. GetNotificationStepsIndexes turns the stored step text into zero-based indexes for a
 * given number of steps.
 */
using System.Collections.Generic;
using System.Xml;
using NLog;
using NLog.Targets;
using JalneBex.UnifiedConnectorModel;
using System;
using System.Text.RegularExpressions;
using JalneBex.UnifiedConnectorModel.Internal;
using System.Diagnostics.CodeAnalysis;


namespace JalneBex.ServiceModel.Internal
{
    public class EmailNotificationEventConfig : IdentifiedConfigurationObject<EmailNotificationEventConfig>
    {
        private const string mailEventConfigTag = "mailEventConfig";
        private const string emailConfigIdTag = "emailConfigId";
        private const string typeTag = "type";
        private const string recipientsTag = "recipients";
        private const string subjectTag = "subject";
        private const string stepsTag = "steps";
        private const string allStepsTag = "allSteps";
        private const string ignoreNonFatalTag = "ignoreNonFatal";
        private const string ignoreMappingTag = "ignoreMapping";

        /// <summary>
        /// Notifying all steps is on by default, while both error-ignore flags start false.
        /// </summary>
        private bool _notifyAllSteps = true;
        private EMailNotificationEvents _eMailNotificationEvent;
        private string _eMailRecipients;
        private string _eMailSubject;
        private string _notificationStepsIndexes;
        private bool _ignoreNonFatalErrors;
        private bool _ignoreMappingErrors;

        public EmailNotificationEventConfig()
        {
        }

        public EMailNotificationEvents EMailNotificationEvent
        {
            get { return _eMailNotificationEvent; }
            set { _eMailNotificationEvent = value; }
        }

        public String EMailRecipients
        {
            get { return _eMailRecipients; }
            set { _eMailRecipients = value; }
        }

        public String EMailSubject
        {
            get { return _eMailSubject; }
            set { _eMailSubject = value; }
        }

        public String NotificationStepsIndexes
        {
            get { return _notificationStepsIndexes; }
            set { _notificationStepsIndexes = value; }
        }

        public Boolean NotifyAllSteps
        {
            get { return _notifyAllSteps; }
            set { _notifyAllSteps = value; }
        }

        public Boolean IgnoreNonFatalErrors
        {
            get { return _ignoreNonFatalErrors; }
            set { _ignoreNonFatalErrors = value; }
        }

        public bool IgnoreMappingErrors
        {
            get { return _ignoreMappingErrors; }
            set { _ignoreMappingErrors = value; }
        }

        public EmailNotificationEventConfig Clone()
        {
            return XmlTools.Clone( this );
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "reviewed")]
        public void LoadDataFrom( EmailNotificationEventConfig config )
        {
            // Only attributes present in the other config's XML overwrite values here, and the
            // reader is disposed once reading ends.
            using ( var xmlReader = XmlReader.Create( config.XmlRepresentation ) )
                ReadXml( xmlReader );
        }

        /// <summary>
        /// Parses one-based step numbers and ranges such as "1, 3-5" into zero-based indexes below
        /// totalStepsCount. With a total of 4, "1" gives 0 and "3-5" gives 2 and 3, because 4 is
        /// cut off, so the result is [0, 2, 3]. Null, empty or non-matching text yields an empty
        /// list.
        /// </summary>
        public List<int> GetNotificationStepsIndexes( int totalStepsCount )
        {
            var res = new List<int>();

            if ( !string.IsNullOrEmpty( _notificationStepsIndexes ) )
            {
                // Anchored at both ends, so the whole text either matches once or not at all;
                // range and num sit inside the repeated group, so each item leaves its own
                // capture.
                const string pattern = "^(?:\\s*(?:(?<range>0*\\d+\\s*-\\s*0*\\d+)|(?<num>0*\\d+))\\s*,?)+$";
                var reg = new Regex( pattern );

                var matches = reg.Matches( _notificationStepsIndexes );
                foreach ( Match match in matches )
                {
                    if ( !match.Success )
                        continue;

                    var ranges = match.Groups[ "range" ];
                    var nums = match.Groups[ "num" ];

                    // All single numbers are added before all ranges, so "3-5,1" also gives [0, 2,
                    // 3]. Repeats are not merged: "2,2" gives [1, 1].
                    foreach ( Capture item in nums.Captures )
                    {
                        int number1, number2;
                        // A single number is handled as a range from itself to itself; a number
                        // too large for Int32 makes Parse throw OverflowException.
                        number1 = number2 = Int32.Parse( item.Value );
                        AddRange( number1, number2, totalStepsCount, res );
                    }

                    foreach ( Capture item in ranges.Captures )
                    {
                        // Spaces around the dash survive the split, but Int32.Parse accepts
                        // leading and trailing white space.
                        var nums2 = item.Value.Split( '-' );
                        int number1 = Int32.Parse( nums2[ 0 ] );
                        int number2 = Int32.Parse( nums2[ 1 ] );
                        AddRange( number1, number2, totalStepsCount, res );
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Converts one-based bounds to zero-based indexes and stops at the end bound or at
        /// totalStepsCount, whichever comes first; a reversed range such as 5-3 adds nothing.
        /// </summary>
        void AddRange( int number1, int number2, int totalStepsCount, List<int> res )
        {
            var i = number1 - 1;
            while ( i <= ( number2 - 1 ) && i < totalStepsCount )
            {
                res.Add( i++ );
            }
        }

        #region ConfigurationObject Members

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "reviewed")]
        public override void ReadXml( XmlReader reader )
        {
            // Only attributes present on mailEventConfig are applied; an unknown event name makes
            // Enum.Parse throw, and the flags accept the True and False text that WriteXml
            // produces.
            while ( reader.Read() )
            {
                if ( reader.NodeType != XmlNodeType.Element )
                    continue;

                switch ( reader.Name )
                {
                    case mailEventConfigTag:
                        if ( reader.MoveToAttribute( typeTag ) )
                            _eMailNotificationEvent =
                                (EMailNotificationEvents)Enum.Parse(
                                    typeof( EMailNotificationEvents ),
                                    reader.ReadContentAsString() );
                        if ( reader.MoveToAttribute( recipientsTag ) )
                            _eMailRecipients = reader.ReadContentAsString();
                        if ( reader.MoveToAttribute( subjectTag ) )
                            _eMailSubject = reader.ReadContentAsString();
                        if ( reader.MoveToAttribute( stepsTag ) )
                            _notificationStepsIndexes = reader.ReadContentAsString();
                        if ( reader.MoveToAttribute( allStepsTag ) )
                            _notifyAllSteps = Boolean.Parse( reader.ReadContentAsString() );
                        if ( reader.MoveToAttribute( ignoreNonFatalTag ) )
                            _ignoreNonFatalErrors = Boolean.Parse( reader.ReadContentAsString() );
                        if ( reader.MoveToAttribute( ignoreMappingTag ) )
                            _ignoreMappingErrors = Boolean.Parse( reader.ReadContentAsString() );

                        break;
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "reviewed")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "reviewed")]
        public override void WriteXml( XmlWriter writer )
        {
            // Every field is written as an attribute of one element, matching the attributes that
            // ReadXml looks for.
            writer.WriteStartElement( mailEventConfigTag );

            writer.WriteAttributeString( typeTag, _eMailNotificationEvent.ToString() );
            writer.WriteAttributeString( recipientsTag, _eMailRecipients );
            writer.WriteAttributeString( subjectTag, _eMailSubject );
            writer.WriteAttributeString( stepsTag, _notificationStepsIndexes );
            writer.WriteAttributeString( allStepsTag, _notifyAllSteps.ToString() );
            writer.WriteAttributeString( ignoreNonFatalTag, _ignoreNonFatalErrors.ToString() );
            writer.WriteAttributeString( ignoreMappingTag, _ignoreMappingErrors.ToString() );

            writer.WriteEndElement();
        }

        #endregion
    }


    /// <summary>
    /// Pairs one e-mail configuration id, Guid.Empty until set, with its event entries; the list
    /// itself cannot be replaced, only its contents changed.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "initialized by reflection")]
    public class EmailWorkflowNotificationConfig
    {
        private Guid _emailConfigId = Guid.Empty;
        private readonly List<EmailNotificationEventConfig> _emailNotifConfigs = new List<EmailNotificationEventConfig>();

        public Guid EMailConfigId
        {
            get { return _emailConfigId; }
            set { _emailConfigId = value; }
        }

        public List<EmailNotificationEventConfig> EmailNotifConfigs
        {
            get { return _emailNotifConfigs; }
        }
    }
}
