/*
 * Moves a synchronization workflow between a QcService and an XML file. Export walks a QcWorkflow
 * and fills this object's Steps, Connections and MappingPairs, Serialize writes it with
 * XmlSerializer, Deserialize reads it back, and Import rebuilds the workflow on a service. Rule
 * objects that implement IXmlSerializable are stored as strings of their own XML. Export collects
 * connections while it visits steps and only then reads mapping pairs for each pair of those
 * connections. Import creates or matches connections first, because that step rewrites the
 * connection IDs that steps and mapping pairs rely on; progress goes to an optional log file and
 * to Log.log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Commandlets.Export
{
    /// <summary>
    /// Contains workflow information
    /// </summary>
    [XmlRoot("Workflow")]
    [Serializable]
    public class WorkflowTransfer
    {
        /// <summary>
        /// Path of the optional per-import log. It stays null until Import calls CreateLog, and
        /// WriteLog skips this file while it is null.
        /// </summary>
        private string logPath;

        /// <summary>
        /// Gets or sets workflow name
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets workflow steps
        /// </summary>
        [XmlArrayItem("Step", typeof(StepTransfer))]
        [XmlArray("Steps")]
        public List<StepTransfer> Steps { get; set; }

        /// <summary>
        /// Gets or sets workflow connections
        /// </summary>
        [XmlArray("Connections")]
        [XmlArrayItem("Connection", typeof(ConnectionTransfer))]
        public List<ConnectionTransfer> Connections { get; set; }

        /// <summary>
        /// Gets or sets workflow mappings
        /// </summary>
        [XmlArrayItem("MappingPair", typeof(MappingPairTransfer))]
        [XmlArray("MappingPairs")]
        public List<MappingPairTransfer> MappingPairs { get; set; }

        /// <summary>
        /// Initializes a new instance of the WorkflowTransfer class
        /// </summary>
        public WorkflowTransfer()
        {
            // Starts with empty lists so Export, ExportConnection and ExportMappingPairs can add
            // to them and Import can loop over them without null checks.
            Steps = new List<StepTransfer>();
            Connections = new List<ConnectionTransfer>();
            MappingPairs = new List<MappingPairTransfer>();
        }

        /// <summary>
        /// Serializes object
        /// </summary>
        /// <param name="filename">File name</param>
        internal void Serialize(string filename)
        {
            // FileMode.Create replaces any file already at filename; the whole object, including
            // the XML-string payloads, is written under the Workflow root element.
            XmlSerializer serializer = new XmlSerializer(typeof(WorkflowTransfer));
            Stream stream = new FileStream(filename, FileMode.Create);
            serializer.Serialize(stream, this);
            stream.Close();
        }

        /// <summary>
        /// Deserializes object from file
        /// </summary>
        /// <param name="filename">File name</param>
        /// <returns>workflow</returns>
        internal static WorkflowTransfer Deserialize(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(WorkflowTransfer));
            // FileMode.Open requires the file to exist; the object read back still carries the
            // exported connection IDs, which Import later replaces with IDs from the target
            // service.
            Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            WorkflowTransfer result = (WorkflowTransfer)serializer.Deserialize(stream);
            stream.Close();
            return result;
        }

        /// <summary>
        /// Exports worklfow
        /// </summary>
        /// <param name="sourceWorkflow">Source workflow</param>
        /// <param name="service">QC service</param>
        internal void Export(QcWorkflow sourceWorkflow, QcService service)
        {
            // Export appends to the existing lists, so it expects a fresh instance; each source
            // step becomes one StepTransfer, added in source order.
            Name = sourceWorkflow.Name;
            foreach (QcWorkflowStep workflowStep in sourceWorkflow.Steps)
            {
                if (Steps == null)
                {
                    Steps = new List<StepTransfer>();
                }

                // The settings shared by every step kind are copied first; the type-specific rules
                // are filled in by the switch below.
                StepTransfer step = ExportStep(workflowStep, service);
                // Type is stored as an int, and Import compares it with the same enum values cast
                // to int.
                SyncStepType type = GetSynsStepType(workflowStep);
                step.Type = (int)type;
                // Registers the step's source and target connections in Connections, at most once
                // each, before mapping pairs are read at the end.
                ExportConnection(workflowStep);

                // Each case casts to the concrete step class chosen by GetSynsStepType. For
                // Unknown no case matches, so the step is still added with only its common fields
                // and type.
                switch (type)
                {
                    case SyncStepType.Provision:
                        QcProvisionWorkflowStep provisionWorkflowStep = workflowStep as QcProvisionWorkflowStep;
                        // Each collection becomes a list of XML strings, one per item; a null
                        // collection stays null in the transfer.
                        step.AttributeRules = ExportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(provisionWorkflowStep.InitialAttributePopulationRules);
                        step.InitialPasswordRule = ExportXmlItem(provisionWorkflowStep.InitialPasswordRule);
                        step.NameGenerationRules = ExportCollection<ValueGenerationRuleCollection, ValueGenerationRule>(provisionWorkflowStep.NameGenerationRules);
                        step.Condition = ExportCollection<Filter, SubFilter>(provisionWorkflowStep.ProvisionCondition);
                        // Writes either TargetContainer (a rule) or TargetContainerFixed (a
                        // looked-up container), depending on whether the rule is fixed.
                        ExportTargetContainer(step, provisionWorkflowStep.TargetContainer, provisionWorkflowStep.TargetConnection);
                        step.Containers = ExportContainers(provisionWorkflowStep.SourceConnection, provisionWorkflowStep.ProvisionFromContainers);
                        // Only these four account flags are kept, so they are copied field by
                        // field into a plain transfer object.
                        AccountControlOptionsTransfer accountControlOptionsTransfer = new AccountControlOptionsTransfer();
                        accountControlOptionsTransfer.AccountIsDisabled = provisionWorkflowStep.UserAccountOptions.AccountIsDisabled;
                        accountControlOptionsTransfer.CannotChangePassword = provisionWorkflowStep.UserAccountOptions.CannotChangePassword;
                        accountControlOptionsTransfer.ChangePasswordAtNextLogon = provisionWorkflowStep.UserAccountOptions.ChangePasswordAtNextLogon;
                        accountControlOptionsTransfer.PasswordNeverExpires = provisionWorkflowStep.UserAccountOptions.PasswordNeverExpires;
                        step.UserAccountOptions = accountControlOptionsTransfer;
                        break;
                    case SyncStepType.Update:
                        QcUpdateWorkflowStep updateWorkflowStep = workflowStep as QcUpdateWorkflowStep;
                        step.NameGenerationRules = ExportCollection<ValueGenerationRuleCollection, ValueGenerationRule>(updateWorkflowStep.NameGenerationRules);
                        ExportTargetContainer(step, updateWorkflowStep.TargetContainer, updateWorkflowStep.TargetConnection);
                        step.Containers = ExportContainers(updateWorkflowStep.SourceConnection, updateWorkflowStep.UpdateFromContainers);
                        step.AttributeRules = ExportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(updateWorkflowStep.UpdateAttributeRules);
                        step.Condition = ExportCollection<Filter, SubFilter>(updateWorkflowStep.UpdateCondition);
                        break;
                    case SyncStepType.Deprovision:
                        QcDeprovisionWorkflowStep deprovisionWorkflowStep = workflowStep as QcDeprovisionWorkflowStep;
                        // The deprovision action and criteria enums are stored as ints and cast
                        // back to DeprovisionAction and DeprovisionCriteria on import.
                        step.Action = (int)deprovisionWorkflowStep.Action;
                        step.Criteria = (int)deprovisionWorkflowStep.Criteria;
                        step.Condition = ExportCollection<Filter, SubFilter>(deprovisionWorkflowStep.DeprovisionCondition);
                        step.AttributeRules = ExportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(deprovisionWorkflowStep.DeprovisionRules);
                        step.NameGenerationRules = ExportCollection<ValueGenerationRuleCollection, ValueGenerationRule>(deprovisionWorkflowStep.NameGenerationRules);
                        step.Containers = ExportContainers(deprovisionWorkflowStep.SourceConnection, deprovisionWorkflowStep.DeprovisionFromContainers);
                        ExportTargetContainer(step, deprovisionWorkflowStep.TargetContainer, deprovisionWorkflowStep.TargetConnection);
                        break;
                }

                Steps.Add(step);
            }

            // Runs after the loop so that Connections already holds every connection the
            // workflow's steps touch.
            ExportMappingPairs(service);
        }

        /// <summary>
        /// Exports collection
        /// </summary>
        /// <typeparam name="T">Collection type</typeparam>
        /// <typeparam name="S">Collection items type</typeparam>
        /// <param name="collection">Collection</param>
        /// <returns>List of strings with serialized values</returns>
        public static List<string> ExportCollection<T, S>(T collection) where S : IXmlSerializable, new() where T : ICollection<S>
        {
            // A null collection returns null rather than an empty list, so absent and empty stay
            // distinct; an empty collection returns an empty list.
            if (collection != null)
            {
                List<string> list = new List<string>();
                foreach (S item in collection)
                {
                    // Each item gets its own writer, so every list entry is a separate XML
                    // fragment that ImportCollection can read back into a new S.
                    StringWriter strWriter = new StringWriter();
                    XmlTextWriter writer = new XmlTextWriter(strWriter);
                    // The item decides its own XML layout through IXmlSerializable.WriteXml, and
                    // ReadXml reads it back on import.
                    item.WriteXml(writer);
                    list.Add(strWriter.ToString());
                }

                return list;
            }

            return null;
        }

        /// <summary>
        /// Exports containters
        /// </summary>
        /// <param name="qcConnection">Parent object</param>
        /// <param name="containers">Container collection</param>
        /// <returns>List with objectGUIDS</returns>
        public static List<string> ExportContainers(QcConnection qcConnection, ContainerNodeCollection containers)
        {
            // Returns null when either the connection or the container collection is null.
            // Otherwise it returns one string per container, in collection order, produced by
            // ConnectionTransfer.LookupContainer for that connection.
            if (containers != null && qcConnection != null)
            {
                List<string> containerIds = new List<string>();
                foreach (ContainerNode container in containers)
                {
                    containerIds.Add(ConnectionTransfer.LookupContainer(qcConnection, container.ContainerId));
                }
                return containerIds;
            }

            return null;
        }

        /// <summary>
        /// Export target container
        /// </summary>
        /// <param name="step">Step object</param>
        /// <param name="targetContainer">Target container</param>
        /// <param name="qcConnection">Parent connection</param>
        public static void ExportTargetContainer(StepTransfer step, ContainerRule targetContainer, QcConnection qcConnection)
        {
            // There are three outcomes. A non-fixed rule is stored as XML in TargetContainer, a
            // fixed rule stores only the looked-up container in TargetContainerFixed, and a null
            // rule sets neither. Import restores only TargetContainer and just logs
            // TargetContainerFixed.
            if (targetContainer != null && !targetContainer.IsFixedContainer)
            {
                step.TargetContainer = ExportXmlItem(targetContainer);
                return;
            }

            if (targetContainer != null)
            {
                step.TargetContainerFixed = ConnectionTransfer.LookupContainer(qcConnection, targetContainer.FixedContainer.ContainerId);
            }
        }

        /// <summary>
        /// Exports XMLObject to string
        /// </summary>
        /// <typeparam name="S">Object type</typeparam>
        /// <param name="item">Item</param>
        /// <returns>String with serializes object</returns>
        public static string ExportXmlItem<S>(S item) where S : IXmlSerializable
        {
            // A null item returns null, so optional rules such as InitialPasswordRule round-trip
            // as absent.
            if (item != null)
            {
                StringWriter strWriter = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(strWriter);
                item.WriteXml(writer);
                return strWriter.ToString();
            }

            return null;
        }

        private StepTransfer ExportStep(QcWorkflowStep sourceStep, QcService service)
        {
            // Copies the settings shared by all step kinds. Connection IDs are kept as Guid
            // strings so that Import can remap them with UpdateSteps.
            StepTransfer step = new StepTransfer()
            {
                Name = sourceStep.Name,
                IndexInWorkflow = sourceStep.IndexInWorkflow,
                SourceConnectionID = sourceStep.SourceConnectionId.ToString(),
                TargetConnectionID = sourceStep.TargetConnectionId.ToString(),
                SourceObjectType = sourceStep.SourceObjectType,
                TargetObjectType = sourceStep.TargetObjectType,
                RunBySchedule = sourceStep.RunBySchedule,
                RunPreSyncScript = sourceStep.RunPreSyncScript,
                PreSyncScript = sourceStep.PreSyncScript,
                RunPostSyncScript = sourceStep.RunPostSyncScript,
                PostSyncScript = sourceStep.PostSyncScript,
                SourceDeltaProcessing = sourceStep.SourceDeltaProcessing,
                TargetDeltaProcessing = sourceStep.TargetDeltaProcessing,
                ErrorsLimit = sourceStep.ErrorsLimit,
                SynchronizedObjectsLimit = sourceStep.SynchronizedObjectsLimit,
                SynchronizedObjectsPercentLimit = sourceStep.SynchronizedObjectsPercentLimit
            };

            return step;
        }

        private void ExportConnection(QcWorkflowStep sourceStep)
        {
            // Both sides are lowercased, so IDs that differ only in letter case count as the same
            // connection. A step whose source and target are the same connection adds one entry,
            // and later steps that reuse known connections add nothing.
            if (!Connections.Any(x => x.ConnectionID.ToLower() == sourceStep.SourceConnectionId.ToString().ToLower()))
            {
                Connections.Add(new ConnectionTransfer(sourceStep.SourceConnection));
            }

            if (!Connections.Any(x => x.ConnectionID.ToLower() == sourceStep.TargetConnectionId.ToString().ToLower()))
            {
                Connections.Add(new ConnectionTransfer(sourceStep.TargetConnection));
            }
        }

        private SyncStepType GetSynsStepType(QcWorkflowStep sourceStep)
        {
            // The checks run in the order Provision, Update, Deprovision; any other step class
            // maps to Unknown.
            if (sourceStep is QcProvisionWorkflowStep)
            {
                return SyncStepType.Provision;
            }

            if (sourceStep is QcUpdateWorkflowStep)
            {
                return SyncStepType.Update;
            }

            if (sourceStep is QcDeprovisionWorkflowStep)
            {
                return SyncStepType.Deprovision;
            }

            return SyncStepType.Unknown;
        }

        private void ClearSteps(QcWorkflow targetWorkflow)
        {
            // Step IDs are collected first so that no deletion happens while targetWorkflow.Steps
            // is being enumerated.
            List<Guid> steps = new List<Guid>();
            foreach (QcWorkflowStep step in targetWorkflow.Steps)
            {
                steps.Add(step.Id);
            }

            foreach (Guid guid in steps)
            {
                targetWorkflow.DeleteWorkflowStep(guid);
            }
        }

        private List<MappingPairTransfer> ExportMappingPairs(QcWorkflowStep sourceStep, QcService service)
        {
            List<MappingPairTransfer> result = new List<MappingPairTransfer>();

            IEnumerable<QcMappingPair> mappingPairs = service.GetMappingPairs(sourceStep.SourceConnection.Id, sourceStep.TargetConnection.Id);

            foreach (QcMappingPair mappingPair in mappingPairs)
            {
                MappingPairTransfer mapping = new MappingPairTransfer();
                mapping.ObjectTypeSource = mappingPair.GetObjectType(sourceStep.SourceConnection.Id);
                mapping.ObjectTypeTarget = mappingPair.GetObjectType(sourceStep.TargetConnection.Id);
                mapping.Pairs = new List<List<ValueGenerationRuleTransfer>>();
                foreach (MappingRule mappingRule in mappingPair.MappingRules)
                {
                    List<ValueGenerationRuleTransfer> pairs = new List<ValueGenerationRuleTransfer>();
                    mapping.Pairs.Add(pairs);
                    foreach (MappingCondition mappingCondition in mappingRule)
                    {
                        pairs.Add(new ValueGenerationRuleTransfer(ExportXmlItem(mappingCondition.ValueRule[sourceStep.SourceConnection.Id]), ExportXmlItem(mappingCondition.ValueRule[sourceStep.TargetConnection.Id])));
                    }
                }

                result.Add(mapping);
            }

            return result;
        }

        private void ExportMappingPairs(QcService service)
        {
            // Visits each unordered pair of exported connections once, with i < j. For three
            // connections that is (0,1), (0,2) and (1,2), so three service calls.
            for (int i = 0; i < Connections.Count; i++)
            {
                for (int j = i + 1; j < Connections.Count; j++)
                {
                    // ConnectionID holds a Guid string here; new Guid throws if the string is not
                    // in a Guid format.
                    Guid sourceConnectionID = new Guid(Connections[i].ConnectionID);
                    Guid targetConnectionID = new Guid(Connections[j].ConnectionID);
                    IEnumerable<QcMappingPair> mappingPairs = service.GetMappingPairs(sourceConnectionID, targetConnectionID);

                    foreach (QcMappingPair mappingPair in mappingPairs)
                    {
                        MappingPairTransfer mapping = new MappingPairTransfer();
                        // The object types are read per connection, so the transfer records which
                        // type belongs to the lower-index (source) connection and which to the
                        // higher-index (target) connection.
                        mapping.ObjectTypeSource = mappingPair.GetObjectType(sourceConnectionID);
                        mapping.ObjectTypeTarget = mappingPair.GetObjectType(targetConnectionID);
                        // Pairs mirrors the rule structure: one inner list per MappingRule, and
                        // one ValueGenerationRuleTransfer per condition holding the source-side
                        // and target-side value rules as XML.
                        mapping.Pairs = new List<List<ValueGenerationRuleTransfer>>();
                        foreach (MappingRule mappingRule in mappingPair.MappingRules)
                        {
                            List<ValueGenerationRuleTransfer> pairs = new List<ValueGenerationRuleTransfer>();
                            mapping.Pairs.Add(pairs);
                            foreach (MappingCondition mappingCondition in mappingRule)
                            {
                                // Each condition's ValueRule is indexed by connection ID, so the
                                // same pair of IDs picks the two sides of the condition.
                                pairs.Add(new ValueGenerationRuleTransfer(ExportXmlItem(mappingCondition.ValueRule[sourceConnectionID]), ExportXmlItem(mappingCondition.ValueRule[targetConnectionID])));
                            }
                        }

                        MappingPairs.Add(mapping);
                    }
                }
            }
        }

        #region Import

        /// <summary>
        /// Returns the Id of the created or updated workflow, or null when the workflow exists and
        /// the user declines to overwrite it. The order matters: connections are imported before
        /// steps so that step connection IDs are remapped, and the workflow is saved before mapping
        /// pairs are written.
        /// </summary>
        internal Guid? Import(QcService service, ShouldContinueDelegate shouldcontinue, IParameterCollection parameteCollection)
        {
            // The Log parameter is optional; when it is set, messages go to that file as well as
            // to Log.log.
            if (!parameteCollection.Get(ParameterId.Log).IsEmpty)
            {
                CreateLog(parameteCollection.Get<string>(ParameterId.Log));
            }

            // GetWorkflow returns null when the name is null or when the service throws
            // ArgumentException, which is treated as not found.
            QcWorkflow workflow = GetWorkflow(Name, service);
            if (workflow != null)
            {
                // ForceUpdateWorkflow skips the prompt. yesToAll and noToAll are local here, so
                // this answer does not carry over to the connection or mapping pair prompts.
                if (!parameteCollection.GetBool(ParameterId.ForceUpdateWorkflow))
                {
                    bool yesToAll = false;
                    bool noToAll = false;
                    if (!shouldcontinue(string.Format("The following workflow already exists: {0}. Overwrite this workflow?", workflow.Name), "Confirm", ref yesToAll, ref noToAll))
                    {
                        return null;
                    }
                }

                // An existing workflow keeps its identity but loses every step; the steps in the
                // file are then added fresh.
                ClearSteps(workflow);

                // Both branches write the timestamp header, so each run starts with a date line in
                // the log.
                WriteLog(DateTime.Now.ToString() + "\r\n");
                WriteLog(string.Format("Removed all steps from workflow: {0}\r\n", Name));
            }
            else
            {
                // CreateWorkflow returns a new workflow, which takes the name from the file.
                workflow = service.CreateWorkflow();
                workflow.Name = Name;

                WriteLog(DateTime.Now.ToString() + "\r\n");
                WriteLog(string.Format("Created workflow: {0}\r\n", Name));
            }

            // ForceUpdateConnection overwrites existing connections without asking; see
            // ImportConnection.
            bool forceConnection = parameteCollection.GetBool(ParameterId.ForceUpdateConnection);
            // This must run before the step loop, because it replaces the exported connection IDs
            // in Steps and Connections with the IDs on this service.
            ImportConnection(service, shouldcontinue, forceConnection);

            foreach (StepTransfer stepTrasfer in Steps)
            {
                QcWorkflowStep step = null;
                // Type holds the int written by Export, and matching uses the same enum values
                // cast to int.
                switch (stepTrasfer.Type)
                {
                    case (int)SyncStepType.Provision:
                        step = workflow.CreateProvisionWorkflowStep();
                        QcProvisionWorkflowStep provisionWorkflowStep = step as QcProvisionWorkflowStep;
                        // ImportCollection adds to the new step's own collections rather than
                        // assigning new ones.
                        ImportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(stepTrasfer.AttributeRules, provisionWorkflowStep.InitialAttributePopulationRules);
                        provisionWorkflowStep.InitialPasswordRule = ImportItem<ValueGenerationRule>(stepTrasfer.InitialPasswordRule);
                        ImportCollection<ValueGenerationRuleCollection, ValueGenerationRule>(stepTrasfer.NameGenerationRules, provisionWorkflowStep.NameGenerationRules);
                        ImportCollection<Filter, SubFilter>(stepTrasfer.Condition, provisionWorkflowStep.ProvisionCondition);
                        // This is null when the exported rule was fixed or absent, because only
                        // non-fixed rules are exported as XML.
                        provisionWorkflowStep.TargetContainer = ImportItem<ContainerRule>(stepTrasfer.TargetContainer);
                        // The account options are copied only when the file carries them;
                        // otherwise the new step keeps its defaults.
                        if (stepTrasfer.UserAccountOptions != null)
                        {
                            provisionWorkflowStep.UserAccountOptions.AccountIsDisabled = stepTrasfer.UserAccountOptions.AccountIsDisabled;
                            provisionWorkflowStep.UserAccountOptions.CannotChangePassword = stepTrasfer.UserAccountOptions.CannotChangePassword;
                            provisionWorkflowStep.UserAccountOptions.ChangePasswordAtNextLogon = stepTrasfer.UserAccountOptions.ChangePasswordAtNextLogon;
                            provisionWorkflowStep.UserAccountOptions.PasswordNeverExpires = stepTrasfer.UserAccountOptions.PasswordNeverExpires;
                        }

                        break;
                    case (int)SyncStepType.Update:
                        step = workflow.CreateUpdateWorkflowStep();
                        QcUpdateWorkflowStep updateWorkflowStep = step as QcUpdateWorkflowStep;
                        ImportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(stepTrasfer.AttributeRules, updateWorkflowStep.UpdateAttributeRules);
                        ImportCollection<ValueGenerationRuleCollection, ValueGenerationRule>(stepTrasfer.NameGenerationRules, updateWorkflowStep.NameGenerationRules);
                        ImportCollection<Filter, SubFilter>(stepTrasfer.Condition, updateWorkflowStep.UpdateCondition);
                        updateWorkflowStep.TargetContainer = ImportItem<ContainerRule>(stepTrasfer.TargetContainer);
                        break;
                    case (int)SyncStepType.Deprovision:
                        step = workflow.CreateDeprovisionWorkflowStep();
                        QcDeprovisionWorkflowStep deprovisionWorkflowStep = step as QcDeprovisionWorkflowStep;
                        ImportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(stepTrasfer.AttributeRules, deprovisionWorkflowStep.DeprovisionRules);
                        deprovisionWorkflowStep.Action = (DeprovisionAction)stepTrasfer.Action;
                        deprovisionWorkflowStep.Criteria = (DeprovisionCriteria)stepTrasfer.Criteria;
                        ImportCollection<ValueGenerationRuleCollection, ValueGenerationRule>(stepTrasfer.NameGenerationRules, deprovisionWorkflowStep.NameGenerationRules);
                        ImportCollection<Filter, SubFilter>(stepTrasfer.Condition, deprovisionWorkflowStep.DeprovisionCondition);
                        deprovisionWorkflowStep.TargetContainer = ImportItem<ContainerRule>(stepTrasfer.TargetContainer);
                        break;
                }

                // Sets the shared settings on the new step, including the connection IDs already
                // remapped by ImportConnection.
                ImportStep(workflow, stepTrasfer, step, service);
                WriteLog(string.Format("Created workflow step: {0}\r\n", stepTrasfer.Name));

                // Source containers and fixed target containers are not applied to the new step
                // here; they are only listed in the log.
                if (stepTrasfer.Containers != null && stepTrasfer.Containers.Count > 0)
                {
                    WriteLog(string.Format("Source containers not imported for workflow step '{0}':\r\n", stepTrasfer.Name));
                    foreach (string containerGuid in stepTrasfer.Containers)
                    {
                        WriteLog(string.Format("\t{0}\r\n", containerGuid));
                    }
                }

                if (stepTrasfer.TargetContainerFixed != null)
                {
                    WriteLog(string.Format("Target containers not imported for workflow step '{0}' : ", stepTrasfer.Name));
                    WriteLog(string.Format("{0}\r\n", stepTrasfer.TargetContainerFixed));
                }
            }

            // Saved before ImportMappingPairs, so the workflow and its steps are stored even if
            // mapping pair import later throws.
            workflow.SaveConfiguration();

            // ForceUpdateMappinPair overwrites mapping rules without prompting; see
            // ImportMappingPairs.
            bool forceMappingPair = parameteCollection.GetBool(ParameterId.ForceUpdateMappinPair);
            ImportMappingPairs(service, shouldcontinue, forceMappingPair);

            // Blank lines separate this run from the next one in the appended log files.
            WriteLog(string.Format("\r\n\r\n\r\n"));

            return workflow.Id;
        }

        /// <summary>
        /// Imports collection
        /// </summary>
        /// <typeparam name="T">Collection type</typeparam>
        /// <typeparam name="S">Collection items type</typeparam>
        /// <param name="source">Serialized items</param>
        /// <param name="target">Target collection</param>
        public static void ImportCollection<T, S>(List<string> source, T target) where S : IXmlSerializable, new() where T : ICollection<S>
        {
            // A null source leaves target unchanged and an empty list adds nothing. Items already
            // in target are kept, and the new ones are appended after them.
            if (source != null)
            {
                foreach (string item in source)
                {
                    // S needs a parameterless constructor (the new() constraint) because each
                    // string is read into a fresh instance.
                    S importedItem = new S();

                    StringReader reader = new StringReader(item);
                    XmlTextReader textReader = new XmlTextReader(reader);
                    // With no resolver set, the reader does not fetch external resources
                    // referenced by the XML string.
                    textReader.XmlResolver = null;
                    importedItem.ReadXml(textReader);

                    target.Add(importedItem);
                }
            }
        }

        /// <summary>
        /// A null string returns null, matching ExportXmlItem; the class constraint is what allows
        /// returning null.
        /// </summary>
        private S ImportItem<S>(string str) where S : class, IXmlSerializable, new()
        {
            if (str != null)
            {
                S item = new S();

                StringReader reader = new StringReader(str);
                XmlTextReader textReader = new XmlTextReader(reader);
                textReader.XmlResolver = null;
                item.ReadXml(textReader);

                return item;
            }

            return null;
        }

        private StepTransfer ImportStep(QcWorkflow targetWorkflow, StepTransfer step, QcWorkflowStep targetStep, QcService service)
        {
            // Copies the shared settings onto the step created in Import. The connection IDs parse
            // the already remapped Guid strings, so new Guid throws if one is malformed.
            targetStep.Name = step.Name;
            targetStep.SourceConnectionId = new Guid(step.SourceConnectionID);
            targetStep.TargetConnectionId = new Guid(step.TargetConnectionID);
            targetStep.SourceObjectType = step.SourceObjectType;
            targetStep.TargetObjectType = step.TargetObjectType;
            targetStep.RunBySchedule = step.RunBySchedule;
            targetStep.RunPreSyncScript = step.RunPreSyncScript;
            targetStep.PreSyncScript = step.PreSyncScript;
            targetStep.RunPostSyncScript = step.RunPostSyncScript;
            targetStep.PostSyncScript = step.PostSyncScript;
            targetStep.SourceDeltaProcessing = step.SourceDeltaProcessing;
            targetStep.TargetDeltaProcessing = step.TargetDeltaProcessing;
            targetStep.ErrorsLimit = step.ErrorsLimit;
            targetStep.SynchronizedObjectsLimit = step.SynchronizedObjectsLimit;
            targetStep.SynchronizedObjectsPercentLimit = step.SynchronizedObjectsPercentLimit;

            return step;
        }

        /// <summary>
        /// Matches each exported connection by name, and a name match with a different ConnectorId
        /// throws and stops the import. Otherwise the connection is updated after confirmation, or
        /// created, and its ID replaces the exported one everywhere.
        /// </summary>
        private void ImportConnection(QcService service, ShouldContinueDelegate shouldcontinue, bool force)
        {
            // yesToAll starts at force, so with force set every existing connection is updated
            // without a prompt. forceAll stops further prompting once the user answers yes to all
            // or no to all.
            bool yesToAll = force;
            bool noToAll = false;
            bool forceAll = force;

            foreach (ConnectionTransfer connectionTransfer in Connections)
            {
                QcConnection connection = GetConnection(connectionTransfer.Name, service);
                if (connection != null)
                {
                    if (connection.ConnectorId != connectionTransfer.ConnectorID)
                    {
                        throw new Exception(string.Format("Cannot import this connection: {0}. A connection with this name already exists, but it has a different type. Rename the existing connection, and then retry the import operation.", connection.Name));
                    }

                    bool result = false;
                    if (!forceAll)
                    {
                        result = shouldcontinue(
                           string.Format(
                               "The following connection already exists: {0}. Overwrite this connection?",
                               connection.Name),
                           "Confirm",
                           ref yesToAll,
                           ref noToAll);

                        // After a to-all answer, later connections skip the prompt and result
                        // stays false, so yesToAll alone decides. For example, after no to all
                        // none of the remaining connections are updated.
                        if (yesToAll || noToAll)
                        {
                            forceAll = true;
                        }
                    }

                    // Updating an existing connection applies only the filters and leaves its
                    // connection parameters as they are, so all of them are logged under the
                    // not-imported heading.
                    if (result || yesToAll)
                    {
                        connectionTransfer.SetFiltersDictionary(connection.Filters);
                        connection.SaveConfiguration();

                        WriteLog(string.Format("Updated connection: {0}\r\n", connectionTransfer.Name));
                        WriteLogForScope(connectionTransfer);
                        WriteLogForConnectionParameters(connectionTransfer, true);
                    }

                    // Runs whether or not the user agreed to overwrite, so steps always point to
                    // the connection of that name on this service.
                    UpdateSteps(connectionTransfer.ConnectionID, connection.Id.ToString());
                    // Connections now holds target-side IDs, which ImportMappingPairs uses to
                    // query the service.
                    connectionTransfer.ConnectionID = connection.Id.ToString();
                }
                else
                {
                    // A new connection gets its connector from the exported ConnectorID, then
                    // takes its filters and connection parameters from the file before it is
                    // saved. Saving gives it the Id used for the remapping below.
                    QcConnection importedConnecion = service.CreateConnection(service.GetConnector(connectionTransfer.ConnectorID));
                    importedConnecion.Name = connectionTransfer.Name;
                    connectionTransfer.SetFiltersDictionary(importedConnecion.Filters);
                    connectionTransfer.SetConnectionParameters(importedConnecion.ConnectionParameters);
                    importedConnecion.SaveConfiguration();

                    UpdateSteps(connectionTransfer.ConnectionID, importedConnecion.Id.ToString());
                    connectionTransfer.ConnectionID = importedConnecion.Id.ToString();

                    WriteLog(string.Format("Created connection: {0}\r\n", connectionTransfer.Name));
                    WriteLogForScope(connectionTransfer);
                    // Passing false lists only the encrypted parameters under the not-imported
                    // heading.
                    WriteLogForConnectionParameters(connectionTransfer, false);
                }
            }
        }

        /// <summary>
        /// Rewrites every step whose source or target ID equals oldConnecion, compared
        /// case-insensitively. A step from A to B with A remapped to C becomes C to B, and a step
        /// from A to A has both sides rewritten.
        /// </summary>
        private void UpdateSteps(string oldConnecion, string newConnection)
        {
            foreach (StepTransfer step in Steps)
            {
                if (step.SourceConnectionID.ToLower() == oldConnecion.ToLower())
                {
                    step.SourceConnectionID = newConnection;
                }

                if (step.TargetConnectionID.ToLower() == oldConnecion.ToLower())
                {
                    step.TargetConnectionID = newConnection;
                }
            }
        }

        /// <summary>
        /// For each unordered pair of imported connections, reads the mapping pairs now on the
        /// service and rewrites their rules from the file. Prompting follows the same yes-to-all
        /// and no-to-all scheme as ImportConnection.
        /// </summary>
        private void ImportMappingPairs(QcService service, ShouldContinueDelegate shouldcontinue, bool force)
        {
            bool yesToAll = force;
            bool noToAll = false;
            bool forceAll = force;

            for (int i = 0; i < Connections.Count; i++)
            {
                for (int j = i + 1; j < Connections.Count; j++)
                {
                    Guid sourceConnectionID = new Guid(Connections[i].ConnectionID);
                    Guid targetConnectionID = new Guid(Connections[j].ConnectionID);
                    IEnumerable<QcMappingPair> mappingPairs = service.GetMappingPairs(sourceConnectionID, targetConnectionID);

                    foreach (QcMappingPair mappingPair in mappingPairs)
                    {
                        // A file entry matches when its object types equal the service pair's in
                        // either direction; with zero matches, or with several, the pair is left
                        // untouched.
                        List<MappingPairTransfer> pairs = MappingPairs.Where(x => x.ObjectTypeSource == mappingPair.GetObjectType(sourceConnectionID) && x.ObjectTypeTarget == mappingPair.GetObjectType(targetConnectionID) || x.ObjectTypeSource == mappingPair.GetObjectType(targetConnectionID) && x.ObjectTypeTarget == mappingPair.GetObjectType(sourceConnectionID)).ToList();

                        if (pairs.Count == 1)
                        {
                            bool result = false;

                            // A pair with no rules is overwritten without asking; only pairs that
                            // already have rules need confirmation.
                            if (mappingPair.MappingRules.Count > 0)
                            {
                                if (!forceAll)
                                {
                                    result = shouldcontinue(
                                      string.Format("The following mapping pair has some mapping rules: {0} - {1}. Overwrite these mapping rules?", mappingPair.GetObjectType(sourceConnectionID), mappingPair.GetObjectType(targetConnectionID)),
                                      "Confirm",
                                      ref yesToAll,
                                      ref noToAll);

                                    if (yesToAll || noToAll)
                                    {
                                        forceAll = true;
                                    }
                                    // Declining skips only this pair, and the loop continues with
                                    // the next mapping pair.
                                    if (!result)
                                    {
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                result = true;
                            }

                            // Reached with result true after a yes, or with yesToAll true after an
                            // earlier yes to all. After no to all both are false, so the pair is
                            // kept.
                            if (result || yesToAll)
                            {
                                // Existing rules are removed first, so the pair ends up with
                                // exactly the rules from the file.
                                mappingPair.MappingRules.Clear();
                                // Each inner list becomes one MappingRule, and each entry in it
                                // becomes one MappingCondition whose value rules are keyed by the
                                // two connection IDs.
                                foreach (List<ValueGenerationRuleTransfer> pair in pairs[0].Pairs)
                                {
                                    MappingRule currentRule = mappingPair.CreateNewMappingRule();
                                    foreach (ValueGenerationRuleTransfer value in pair)
                                    {
                                        MappingCondition mappingCondition = mappingPair.CreateNewMappingCondition();
                                        mappingCondition.ValueRule[sourceConnectionID] = ImportItem<ValueGenerationRule>(value.RuleSource);
                                        mappingCondition.ValueRule[targetConnectionID] = ImportItem<ValueGenerationRule>(value.RuleTarget);
                                        currentRule.Add(mappingCondition);
                                    }

                                    mappingPair.MappingRules.Add(currentRule);
                                }

                                // Each updated pair is saved on its own, so pairs handled before a
                                // failure stay saved.
                                mappingPair.SaveConfiguration();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null name returns null without calling the service. An ArgumentException from the
        /// lookup means no such connection and also returns null, while any other exception is
        /// rethrown with its stack.
        /// </summary>
        private QcConnection GetConnection(string name, QcService service)
        {
            if (name == null)
                return null;

            try
            {
                return service.GetConnection(name);
            }
            catch (Exception e)
            {
                if (!(e is ArgumentException))
                    throw;
            }
            return null;
        }

        /// <summary>
        /// Uses the same lookup rule as GetConnection: a null name or an ArgumentException gives
        /// null, and other exceptions propagate.
        /// </summary>
        private QcWorkflow GetWorkflow(string name, QcService service)
        {
            if (name == null)
                return null;

            try
            {
                return service.GetWorkflow(name);
            }
            catch (Exception e)
            {
                if (!(e is ArgumentException))
                    throw;
            }
            return null;
        }

        /// <summary>
        /// Only stores the path; the file is created by the first File.AppendAllText in WriteLog.
        /// </summary>
        private void CreateLog(string path)
        {
            logPath = path;
        }

        private void WriteLog(string message)
        {
            if (logPath != null)
            {
                File.AppendAllText(logPath, message);
            }

            // Every message also goes to Log.log in the parent of the current directory. For a
            // root directory GetDirectoryName returns null, so the current directory is used
            // instead.
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(Directory.GetCurrentDirectory()) ?? Directory.GetCurrentDirectory(), "Log.log"), message);
        }

        private void WriteLogForScope(ConnectionTransfer connection)
        {
            // Lists scope conditions under the not-imported heading, one line per scope as its
            // type and path; nothing is written when there are none.
            if (connection.Scope != null && connection.Scope.Count > 0)
            {
                WriteLog(string.Format("Scope conditions not imported for connection '{0}':\r\n", connection.Name));
                foreach (ScopeNodeTrancfer scope in connection.Scope)
                {
                    WriteLog(string.Format("\t{0} : {1}\r\n", scope.Type, scope.Path));
                }
            }
        }

        private void WriteLogForConnectionParameters(ConnectionTransfer connection, bool all)
        {
            // all is true for updated connections, whose parameters were not set, and false for
            // created ones, where only encrypted parameters are listed. With all false and
            // parameters A (plain) and B (encrypted), the log gets the heading and one line for B.
            if (all || connection.ConnectionParameters.Any(x => x.IsEncrypt))
            {
                WriteLog(string.Format("Connection parameters not imported for connection '{0}':\r\n", connection.Name));
            }

            foreach (ConnectionParameterTransfer connectionParameter in connection.ConnectionParameters)
            {
                if (all || connectionParameter.IsEncrypt)
                {
                    // Encrypted values are masked as six asterisks, and other values are written
                    // as stored in the file.
                    WriteLog(string.Format("\t{0} = {1}\r\n", connectionParameter.Name, connectionParameter.IsEncrypt ? "******" : (object)connectionParameter.Value));
                }
            }
        }

        #endregion
    }
}
