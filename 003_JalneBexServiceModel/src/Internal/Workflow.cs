using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    #region IXmlSerializable implementation support members

    /// <summary>
    /// Persisted as a workflow element carrying id and name attributes, then a steps element, then
    /// an optional notificationCfg element. ReadXml matches these by element name, so tag constants
    /// must stay in step with existing stored files.
    /// </summary>
    public class Workflow : IdentifiedConfigurationObject<Workflow>
    {
        // tag and attribute names
        const string workflowTag = "workflow";
        const string stepsTag = "steps";
        const string idAttributeName = "id";
        const string nameAttributeName = "name";
        const string notificationCfgTag = "notificationCfg";
        const string mailConfigIdAttributeName = "mailConfigId";
        
        #endregion

        /// <summary>
        /// Initializes a new <see cref="Workflow"/> object with an automatically generated <see cref="Guid"/> as the instance's unique identifier.
        /// </summary>
        public Workflow() : this(Guid.NewGuid())
        {
        }
        #region Properties

        /// <summary>
        /// Only a new instance starts with "Default". ReadXml overwrites it only when the name
        /// attribute is present.
        /// </summary>
        private string name = "Default";
        private readonly WorkflowStepCollection steps;
        private readonly EmailWorkflowNotificationConfig emailWorkflowNotificationConfig = new EmailWorkflowNotificationConfig();

        /// <summary>
        /// Gets or sets the name of the Workflow, may be <c>null</c> or empty.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets all of the steps for this instance.
        /// </summary>
        public WorkflowStepCollection Steps
        {
            get { return steps; }
        }

        public Workflow(Guid id) : base(id)
        {
            // The collection keeps the parent so every added step gets this workflow's Id and its
            // index as OrderInWorkflow.
            steps = new WorkflowStepCollection(this);
        }

        public EmailWorkflowNotificationConfig EmailWorkflowNotificationConfig
        {
            get { return emailWorkflowNotificationConfig; }
        }
        #endregion

        #region IXmlSerializable implementation
        /// <summary> Initializes the instance state by reading XML from an provided stream. </summary>
        /// <exception cref="T:System.Xml.XmlException">
        /// Namespace, LocalName, or Value are not string.Empty 
        /// 	-or-
        /// Value is null and NodeType is not EndElement, Notation, DocumentType, or XmlDeclaration. 
        /// 	-or-
        /// An error occurred parsing the XML. 
        /// </exception>
        /// <exception cref="T:System.IO.IOException">
        /// There is a load or parse error in the XML.
        /// </exception>
        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case stepsTag:
                            // to avoid endless loop when stepsTag is empty
                            if (reader.IsEmptyElement || !reader.Read())
                            {
                                break;
                            }

                            // Each CreateFromReader call must leave the reader past the step it
                            // read. If it did not, IsStartElement would stay true and this loop
                            // would never end.
                            while (reader.IsStartElement())
                            {
                                // Steps are added in document order, so their OrderInWorkflow
                                // values are reassigned from their position, not from the stored
                                // attribute.
                                steps.Add(XmlTools.CreateFromReader<WorkflowStep>(reader));
                            }
                            break;
                        case workflowTag:
                            if (reader.MoveToAttribute(idAttributeName))
                            {
                                // The stored form is "B" (braced). The Guid constructor also
                                // accepts other standard formats, but throws FormatException on
                                // malformed text.
                                Id = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(nameAttributeName))
                            {
                                name = reader.ReadContentAsString();
                            }
                            break;
                        case notificationCfgTag:
                            if (reader.MoveToAttribute(mailConfigIdAttributeName))
                            {
                                emailWorkflowNotificationConfig.EMailConfigId = new Guid(reader.ReadContentAsString());
                            }
                            // Return from the attribute to the element so IsEmptyElement and Read
                            // act on notificationCfg itself.
                            reader.MoveToElement();
                            if (!reader.IsEmptyElement && reader.Read())
                            {
                                while (reader.IsStartElement())
                                {
                                    emailWorkflowNotificationConfig.EmailNotifConfigs.Add(XmlTools.CreateFromReader<EmailNotificationEventConfig>(reader));
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary> Serializes the instance state to an XML stream.</summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(workflowTag);

            // Format "B" writes the Id in braces, e.g. {00000000-0000-0000-0000-000000000000}.
            writer.WriteAttributeString(idAttributeName, Id.ToString("B"));
            writer.WriteAttributeString(nameAttributeName, name);

            // The steps element is always written, even when it is empty, and ReadXml handles the
            // empty form.
            writer.WriteStartElement(stepsTag);
            foreach (WorkflowStep step in steps)
            {
                step.WriteXml(writer);
            }
            writer.WriteEndElement();

            // The notification element is omitted only when there are no event configs and no mail
            // config id, so a default config round-trips as absent.
            if (emailWorkflowNotificationConfig.EmailNotifConfigs.Count > 0 || emailWorkflowNotificationConfig.EMailConfigId != Guid.Empty)
            {
                writer.WriteStartElement(notificationCfgTag);
                writer.WriteAttributeString(mailConfigIdAttributeName, emailWorkflowNotificationConfig.EMailConfigId.ToString("B"));
                foreach (EmailNotificationEventConfig emailNotificationEventConfig in emailWorkflowNotificationConfig.EmailNotifConfigs)
                {
                    emailNotificationEventConfig.WriteXml(writer);
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion

    }
}
