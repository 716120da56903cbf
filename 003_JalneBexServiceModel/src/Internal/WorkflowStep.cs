/*
 * Holds the settings of one workflow step and converts them to and from XML. The settings cover
 * the source and target connections and object types, the schedule and script flags, extension
 * handlers, delta import, threshold and sync options. WriteXml emits a workflowStep element whose
 * attributes carry the scalar fields, followed by child elements for the option groups; ReadXml
 * walks the XML and fills fields by element name. WorkflowId and OrderInWorkflow have internal
 * setters because WorkflowStepCollection assigns them whenever a step is inserted, replaced or
 * reordered. Workflow.WriteXml writes each of its steps by calling WriteXml here.
 */
using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    #region IXmlSerializable implementation support members
    /// <summary>
    /// The step's Id comes from the base class: the constructor passes it in, and ReadXml replaces
    /// it when the id attribute is present.
    /// </summary>
    public class WorkflowStep : IdentifiedConfigurationObject<WorkflowStep>
    {
        // tag and attribute names
        const string workflowStepTag = "workflowStep";
        /// <summary>
        /// ReadXml and WriteXml share these names, so renaming one changes the stored format, and
        /// XML written under the old name would no longer be matched when read back.
        /// </summary>
        const string extensionHandlersTag = "extensionHandlers";
        const string sourceDeltaImportOptionsTag = "sourceDeltaImportOptions";
        const string targetDeltaImportOptionsTag = "targetDeltaImportOptions";
        const string thresholdOptionsTag = "thresholdOptions";
        const string syncSettingsTag = "syncSettings";
        const string idAttributeName = "id";
        const string nameAttributeName = "name";
        const string workflowIdAttributeName = "workflowId";
        const string orderInWorkflowAttributeName = "orderInWorkflow";
        const string sourceConnectionIdAttributeName = "sourceConnectionId";
        const string targetConnectionIdAttributeName = "targetConnectionId";
        const string sourceObjectTypeAttributeName = "sourceObjectType";
        const string targetObjectTypeAttributeName = "targetObjectType";
        const string linkedConnectionsPairIdAttributeName = "linkedConnectionsPairId";
        const string linkedTypesPairIdAttributeName = "linkedTypesPairId";
        const string runByScheduleAttributeName = "runBySchedule";
        const string runPreSyncScriptAttributeName = "runPreSyncScript";
        const string preSyncScriptAttributeName = "preSyncScript";
        const string runPostSyncScriptAttributeName = "runPostSyncScript";
        const string postSyncScriptAttributeName = "postSyncScript";
        const string useDeltaImportAttributeName = "useDeltaImport";
        const string explicitCookieAttributeName = "explicitCookie";
        const string mergeAttributeName = "merge";
        const string stopOnThresholdAttributeName = "stopOnThreshold";
        const string stopOnErrorAttributeName = "stopOnError";
        const string thresholdCountAttributeName = "thresholdCount";
        const string thresholdTypeAttributeName = "thresholdType";
        const string errorCountAttributeName = "errorCount";

        #endregion

        /// <summary>
        /// Initializes a new <see cref="WorkflowStep"/> object with an automatically generated <see cref="Guid"/> as the instance's unique identifier.
        /// </summary>
        public WorkflowStep() : this(Guid.NewGuid())
        {
        } 
        #region Properties

        /// <summary>
        /// The name starts empty, so a new step writes an empty name attribute rather than leaving
        /// it out.
        /// </summary>
        private string name = String.Empty;
        /// <summary>
        /// The order is zero-based; DisplayName adds one for display, and WorkflowStepCollection
        /// keeps it equal to the step's index.
        /// </summary>
        private int orderInWorkflow;
        /// <summary>
        /// Stays empty until the step is placed in a WorkflowStepCollection, whose InsertItem and
        /// SetItem copy the parent workflow's Id into it.
        /// </summary>
        private Guid workflowId = Guid.Empty;
        private Guid sourceConnectionId = Guid.Empty;
        private Guid targetConnectionId = Guid.Empty;
        private string sourceObjectType = String.Empty;
        private string targetObjectType = String.Empty;
        private Guid linkedConnectionsPairId = Guid.Empty;
        private Guid linkedTypesPairId = Guid.Empty;
        /// <summary>
        /// Defaults to true, so a step read from XML without the runBySchedule attribute is still
        /// run by the scheduler, while the two script flags default to false.
        /// </summary>
        private bool runBySchedule = true;
        /// <summary>
        /// The scripts run before and after the step's synchronization; XML without them leaves
        /// both off and empty.
        /// </summary>
        private bool runPreSyncScript;
        /// <summary>
        /// The script texts start empty, and their setters turn null into empty, so the getters and
        /// WriteXml always see a string.
        /// </summary>
        private string preSyncScript = String.Empty;
        private bool runPostSyncScript;
        private string postSyncScript = String.Empty;
        /// <summary>
        /// Not readonly, because the ExtensionHandlers setter can swap in another collection;
        /// ReadXml appends to whichever collection is current at that moment.
        /// </summary>
        private WorkflowStepExtensionHandlers extensionHandlers = new WorkflowStepExtensionHandlers();
        /// <summary>
        /// The option objects are created once and never replaced; ReadXml overwrites only the
        /// attributes it finds, and any others keep their current values.
        /// </summary>
        private readonly DeltaImportOptions sourceDeltaImportOptions = new DeltaImportOptions();
        private readonly DeltaImportOptions targetDeltaImportOptions = new DeltaImportOptions();
        private readonly ThresholdOptions thresholdOptions = new ThresholdOptions();
        /// <summary>
        /// Starts null, and WriteXml leaves out the syncSettings element while it stays null.
        /// </summary>
        private SyncSettings syncSettings;

        /// <summary>
        /// Gets or sets the step's name, e.g. target omain name. Name is optional, may be empty or <c>null</c>.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets a proposed dispay name for this step, taking into account its order in the containing <see cref="Workflow">workflow</see>.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // For example, an orderInWorkflow of 2 and a name of "Export" give "Step 3:
                // Export"; a null name gives "Step 3: ", because string.Format writes null
                // arguments as empty.
                return string.Format("Step {0}: {1}", orderInWorkflow + 1, name);
            }
        }

        /// <summary>
        /// Gets the step's order in the containing <see cref="Workflow">workflow</see>.
        /// </summary>
        public int OrderInWorkflow
        {
            get { return orderInWorkflow; }
            // WorkflowStepCollection sets this to the step's index after each insert, remove,
            // replace or move, so outside code only reads it.
            internal set { orderInWorkflow = value; }
        }

        /// <summary>
        /// Gets the identifier of the containing <see cref="Workflow">workflow</see>.
        /// </summary>
        public Guid WorkflowId
        {
            get { return workflowId; }
            // Set to the parent workflow's Id when the step is inserted or set in a
            // WorkflowStepCollection; the value ReadXml takes from XML is overwritten by that
            // later insert.
            internal set { workflowId = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="ConnectionInfo.Id">identifier</see> of the step's source <see cref="ConnectionInfo">connection info</see>.
        /// </summary>
        public Guid SourceConnectionId
        {
            get { return sourceConnectionId; }
            set { sourceConnectionId = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="ConnectionInfo.Id">identifier</see> of the step's target <see cref="ConnectionInfo">connection info</see>.
        /// </summary>
        public Guid TargetConnectionId
        {
            get { return targetConnectionId; }
            set { targetConnectionId = value; }
        }

        /// <summary>
        /// Gets or sets the name of source object type synchronized by this step.
        /// </summary>
        public string SourceObjectType
        {
            get { return sourceObjectType; }
            set { sourceObjectType = value; }
        }

        /// <summary>
        /// Gets or sets the name of target object type synchronized by this step.
        /// </summary>
        public string TargetObjectType
        {
            get { return targetObjectType; }
            set { targetObjectType = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="ObjectPair.Id">linked connections pair identifier</see> of this step, used to distinguish with which linked connections it is associated.
        /// </summary>
        public Guid LinkedConnectionsPairId
        {
            get { return linkedConnectionsPairId; }
            set { linkedConnectionsPairId = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="ObjectPair.Id">linked object types pair identifier</see> of this step, used to distinguish with which linked types it is associated.
        /// </summary>
        public Guid LinkedObjectTypesPairId
        {
            get { return linkedTypesPairId; }
            set { linkedTypesPairId = value; }
        }

        /// <summary>
        /// Gets or sets whether this step should be processed by the Scheduler during scheduled runs.
        /// </summary>
        public bool RunByScheduler
        {
            get { return runBySchedule; }
            set { runBySchedule = value; }
        }

        public bool RunPreSyncScript
        {
            get { return runPreSyncScript; }
            set { runPreSyncScript = value; }
        }

        public string PreSyncScript
        {
            get { return preSyncScript; }
            // Null is stored as an empty string, so the preSyncScript attribute is always written
            // with a value.
            set { preSyncScript = value ?? String.Empty; }
        }

        public bool RunPostSyncScript
        {
            get { return runPostSyncScript; }
            set { runPostSyncScript = value; }
        }

        public string PostSyncScript
        {
            get { return postSyncScript; }
            // The same null-to-empty rule as PreSyncScript applies to the post-sync script.
            set { postSyncScript = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the extension handlers attached to this step.
        /// </summary>
        public WorkflowStepExtensionHandlers ExtensionHandlers
        {
            get { return extensionHandlers; }
            // Replacing the collection changes the object that ReadXml adds to and WriteXml
            // enumerates.
            set { extensionHandlers = value; }
        }

        /// <summary>
        /// Gets the delta import options for the source <see cref="Connector"/>.
        /// </summary>
        public DeltaImportOptions SourceDeltaImportOptions
        {
            // Has no setter; callers change the returned object in place, and WriteXml then
            // serializes its current values.
            get { return sourceDeltaImportOptions; } 
        }

        /// <summary>
        /// Gets the delta import options for the target <see cref="Connector"/>.
        /// </summary>
        public DeltaImportOptions TargetDeltaImportOptions
        {
            get { return targetDeltaImportOptions; } 
        }

        /// <summary>
        /// Gets the threshold options, applicable only for a given step.
        /// </summary>
        public ThresholdOptions StepThresholdOptions
        {
            get { return thresholdOptions; } 
        }

        /// <summary>
        /// Gets or sets the <see cref="SyncSettings">sync settings</see> for this step. May be <c>null</c> or empty.
        /// </summary>
        public SyncSettings StepSyncSettings
        {
            get { return syncSettings; } 
            set
              {
              // Null is rejected, so once a value is assigned through this property it cannot be
              // cleared through it.
              if (value == null)
              {
              throw new ArgumentNullException("value");
              }
              // A SyncSettings whose InnerSettings is null is rejected. ReadXml assigns the field
              // directly, so these checks do not run on values read from XML.
              if (value.InnerSettings == null)
              {
              throw new ArgumentException("invalid value", "value.InnerSettings");
          }

              syncSettings = value;
          }
        }
        #endregion

        /// <summary>
        /// Initializes a new <see cref="WorkflowStep"/> object with the specified value as the step's unique identifier.
        /// </summary>
        public WorkflowStep(Guid id) : base(id)
        {
        }
        #region IXmlSerializable implementation
        /// <summary>
        /// The loop runs until reader.Read returns false and matches elements by name at any depth,
        /// so a single call handles the step element and all of its children. Elements with other
        /// names are skipped. Each attribute is optional, and a missing one leaves the current
        /// value, so reading into a freshly constructed step keeps the constructor defaults.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                // Only element nodes are matched; text, whitespace and end tags fall through to
                // the next Read.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case extensionHandlersTag:
                            // to avoid endless loop when extensionHandlersTag is empty
                            if (reader.IsEmptyElement || !reader.Read())
                            {
                                // An empty extensionHandlers element has no children, so nothing
                                // is added and the outer loop continues.
                                break;
                            }

                            // Read has moved past the extensionHandlers start tag. IsStartElement
                            // skips whitespace through MoveToContent, and the loop keeps going
                            // only while the reader stands on a start element. Each
                            // CreateFromReader call therefore has to leave the reader past the
                            // child it read, or the loop would never end.
                            while (reader.IsStartElement())
                            {
                                // Handlers are appended rather than replacing existing ones, so
                                // reading twice into the same step adds each handler twice.
                                extensionHandlers.Add(XmlTools.CreateFromReader<WorkflowStepExtensionHandler>(reader));
                            }
                            // The reader now stands on the node after the last handler, and the
                            // outer Read continues from there.
                            break;
                        case sourceDeltaImportOptionsTag:
                            // After MoveToAttribute, ReadContentAsString and ReadContentAsBoolean
                            // read the attribute's value. ReadContentAsBoolean accepts the XML
                            // forms true, false, 1 and 0 and throws on any other text.
                            if (reader.MoveToAttribute(useDeltaImportAttributeName))
                            {
                                sourceDeltaImportOptions.UseDeltaImport = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(explicitCookieAttributeName))
                            {
                                sourceDeltaImportOptions.ExplicitImportCookie = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(mergeAttributeName))
                            {
                                sourceDeltaImportOptions.MergeImportedAttributes = reader.ReadContentAsBoolean();
                            }
                            break;
                        // Handled exactly like the source options, but the values go into
                        // targetDeltaImportOptions.
                        case targetDeltaImportOptionsTag:
                            if (reader.MoveToAttribute(useDeltaImportAttributeName))
                            {
                                targetDeltaImportOptions.UseDeltaImport = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(explicitCookieAttributeName))
                            {
                                targetDeltaImportOptions.ExplicitImportCookie = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(mergeAttributeName))
                            {
                                targetDeltaImportOptions.MergeImportedAttributes = reader.ReadContentAsBoolean();
                            }
                            break;
                        case thresholdOptionsTag:
                            // All five threshold attributes are optional, and each one is applied
                            // only when it is present.
                            if (reader.MoveToAttribute(stopOnThresholdAttributeName))
                            {
                                thresholdOptions.StopOnThreshold = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(stopOnErrorAttributeName))
                            {
                                thresholdOptions.StopOnError = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(thresholdCountAttributeName))
                            {
                                // ReadContentAsInt throws when the text is not a valid integer,
                                // for example "ten".
                                thresholdOptions.ThresholdCount = reader.ReadContentAsInt();
                            }
                            if (reader.MoveToAttribute(thresholdTypeAttributeName))
                            {
                                string value = reader.ReadContentAsString();
                                // Enum.Parse without ignoreCase matches member names
                                // case-sensitively and also accepts numeric text. An unknown name
                                // throws ArgumentException. WriteXml writes Type.ToString(), which
                                // this parses back.
                                thresholdOptions.Type = (ThresholdType)Enum.Parse(typeof(ThresholdType), value);
                            }
                            if (reader.MoveToAttribute(errorCountAttributeName))
                            {
                                thresholdOptions.ErrorCount = reader.ReadContentAsInt();
                            }
                            break;
                        case syncSettingsTag:
                            // An empty syncSettings element, or one with no following node, leaves
                            // syncSettings unchanged.
                            if (!reader.IsEmptyElement && reader.Read())
                            {
                                if (reader.IsStartElement())
                                {
                                    // Only the first child element is read, and it replaces any
                                    // earlier value.
                                    syncSettings = XmlTools.CreateFromReader<SyncSettings>(reader);
                                }
                            }
                            break;
                        // The step's own element carries the scalar fields as attributes.
                        case workflowStepTag:
                            if (reader.MoveToAttribute(idAttributeName))
                            {
                                // new Guid accepts the braced "B" form that WriteXml produces and
                                // throws FormatException on malformed text.
                                Id = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(nameAttributeName))
                            {
                                name = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(workflowIdAttributeName))
                            {
                                // Read back here, but WorkflowStepCollection overwrites workflowId
                                // and orderInWorkflow when the step goes through InsertItem or
                                // SetItem.
                                workflowId = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(orderInWorkflowAttributeName))
                            {
                                orderInWorkflow = reader.ReadContentAsInt();
                            }
                            if (reader.MoveToAttribute(sourceConnectionIdAttributeName))
                            {
                                sourceConnectionId = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(targetConnectionIdAttributeName))
                            {
                                targetConnectionId = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(sourceObjectTypeAttributeName))
                            {
                                sourceObjectType = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(targetObjectTypeAttributeName))
                            {
                                targetObjectType = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(linkedConnectionsPairIdAttributeName))
                            {
                                linkedConnectionsPairId = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(linkedTypesPairIdAttributeName))
                            {
                                linkedTypesPairId = new Guid(reader.ReadContentAsString());
                            }
                            if (reader.MoveToAttribute(runByScheduleAttributeName))
                            {
                                // An absent attribute keeps runBySchedule at its default of true.
                                runBySchedule = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(runPreSyncScriptAttributeName))
                            {
                                runPreSyncScript = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(preSyncScriptAttributeName))
                            {
                                // ReadContentAsString never returns null, so the script fields
                                // stay non-null after reading.
                                preSyncScript = reader.ReadContentAsString();
                            }
                            if (reader.MoveToAttribute(runPostSyncScriptAttributeName))
                            {
                                runPostSyncScript = reader.ReadContentAsBoolean();
                            }
                            if (reader.MoveToAttribute(postSyncScriptAttributeName))
                            {
                                postSyncScript = reader.ReadContentAsString();
                            }

                            break;
                    }
                }
            }
        } 

        /// <summary>
        /// Converts the object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object graph is serialized.</param>
        public override void WriteXml(XmlWriter writer)
        {
            // All attributes are written before any child element, because XmlWriter accepts
            // attributes only before element content; moving a WriteAttributeString below a child
            // element would throw InvalidOperationException.
            writer.WriteStartElement(workflowStepTag);

            // The "B" format wraps the Guid in braces, and ReadXml's new Guid parses that form
            // back.
            writer.WriteAttributeString(idAttributeName, Id.ToString("B"));
            writer.WriteAttributeString(nameAttributeName, name);
            writer.WriteAttributeString(workflowIdAttributeName, workflowId.ToString("B"));
            // XmlConvert produces culture-invariant text that ReadContentAsInt and
            // ReadContentAsBoolean can parse; for example, order 4 becomes "4" and true becomes
            // "true".
            writer.WriteAttributeString(orderInWorkflowAttributeName, XmlConvert.ToString(orderInWorkflow));
            writer.WriteAttributeString(sourceConnectionIdAttributeName, sourceConnectionId.ToString("B"));
            writer.WriteAttributeString(targetConnectionIdAttributeName, targetConnectionId.ToString("B"));
            writer.WriteAttributeString(sourceObjectTypeAttributeName, sourceObjectType);
            writer.WriteAttributeString(targetObjectTypeAttributeName, targetObjectType);
            writer.WriteAttributeString(linkedConnectionsPairIdAttributeName, linkedConnectionsPairId.ToString("B"));
            writer.WriteAttributeString(linkedTypesPairIdAttributeName, linkedTypesPairId.ToString("B"));
            writer.WriteAttributeString(runByScheduleAttributeName, XmlConvert.ToString(runBySchedule));
            writer.WriteAttributeString(runPreSyncScriptAttributeName, XmlConvert.ToString(runPreSyncScript));
            writer.WriteAttributeString(preSyncScriptAttributeName, preSyncScript);
            writer.WriteAttributeString(runPostSyncScriptAttributeName, XmlConvert.ToString(runPostSyncScript));
            writer.WriteAttributeString(postSyncScriptAttributeName, postSyncScript);

            // The extensionHandlers element is written only when there is at least one handler.
            // ReadXml leaves the collection alone when the element is missing, so an empty
            // collection reads back as empty.
            if (extensionHandlers.Count > 0)
            {
                writer.WriteStartElement(extensionHandlersTag);
                foreach (WorkflowStepExtensionHandler extensionHandler in extensionHandlers)
                {
                    extensionHandler.WriteXml(writer);
                }
                writer.WriteEndElement();
            }

            // Both delta import elements are always written, even when every value is still at its
            // default.
            writer.WriteStartElement(sourceDeltaImportOptionsTag);
            writer.WriteAttributeString(useDeltaImportAttributeName, XmlConvert.ToString(sourceDeltaImportOptions.UseDeltaImport));
            writer.WriteAttributeString(explicitCookieAttributeName, sourceDeltaImportOptions.ExplicitImportCookie);
            writer.WriteAttributeString(mergeAttributeName, XmlConvert.ToString(sourceDeltaImportOptions.MergeImportedAttributes));
            writer.WriteEndElement();

            writer.WriteStartElement(targetDeltaImportOptionsTag);
            writer.WriteAttributeString(useDeltaImportAttributeName, XmlConvert.ToString(targetDeltaImportOptions.UseDeltaImport));
            writer.WriteAttributeString(explicitCookieAttributeName, targetDeltaImportOptions.ExplicitImportCookie);
            writer.WriteAttributeString(mergeAttributeName, XmlConvert.ToString(targetDeltaImportOptions.MergeImportedAttributes));
            writer.WriteEndElement();

            // Save Threshold Options
            writer.WriteStartElement(thresholdOptionsTag);
            writer.WriteAttributeString(stopOnThresholdAttributeName, XmlConvert.ToString(thresholdOptions.StopOnThreshold));
            writer.WriteAttributeString(stopOnErrorAttributeName, XmlConvert.ToString(thresholdOptions.StopOnError));
            writer.WriteAttributeString(thresholdCountAttributeName, XmlConvert.ToString(thresholdOptions.ThresholdCount));
            // The enum is written by name, which ReadXml turns back into the value with
            // Enum.Parse.
            writer.WriteAttributeString(thresholdTypeAttributeName, thresholdOptions.Type.ToString());
            writer.WriteAttributeString(errorCountAttributeName, XmlConvert.ToString(thresholdOptions.ErrorCount));
            writer.WriteEndElement();

            // The wrapper element is written only when settings exist, and the settings go inside
            // it as its first child, which is the only child ReadXml reads.
            if (syncSettings != null)
{
                writer.WriteStartElement(syncSettingsTag);
                syncSettings.WriteXml(writer);
                writer.WriteEndElement();
            }
            // Closes the workflowStep element; Workflow.WriteXml places these elements inside its
            // steps element.
            writer.WriteEndElement();
        }
        #endregion
    }
}
