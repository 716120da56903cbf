/*
 * Defines further XML transfer shapes for sync step data: a step's settings, mapping pairs between
 * source and target object types, and single source-to-target value rules. The classes have no
 * logic beyond their constructors. XmlSerializer reads and writes them through their public
 * properties and parameterless constructors.
 */
using System.Collections.Generic;
using System.Security;
using System.Xml.Serialization;

namespace JalneBex.ManagementShell.Commandlets.Export
{

    [System.Serializable()]
    [XmlRootAttribute("MappingPair")]
    public class MappingPairTransfer
    {        
        [XmlElement]
        public string ObjectTypeSource { get; set; }

        [XmlElement]
        public string ObjectTypeTarget { get; set; }

        /// <summary>
        /// Each inner list becomes one Condition element under MappingRule, holding
        /// ValueGenerationRuleTransfer items, so the property is a list of rule groups.
        /// </summary>
        [XmlArray("MappingRule")]
        [XmlArrayItem("Condition", typeof(List<ValueGenerationRuleTransfer>))] 
        public List<List<ValueGenerationRuleTransfer>> Pairs { get; set; }

        public MappingPairTransfer()
        {
        }
    }

    /// <summary>
    /// There is no XmlRoot attribute, so serializing a StepTransfer directly uses the class name as
    /// the root element.
    /// </summary>
    [System.Serializable()]
    public class StepTransfer
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The step's position within its workflow, stored as an int.
        /// </summary>
        [XmlElement]
        public int IndexInWorkflow { get; set; }
        [XmlElement]
        public string SourceConnectionID { get; set; }
        [XmlElement]
        public string TargetConnectionID { get; set; }
        [XmlElement]
        public string SourceObjectType { get; set; }
        [XmlElement]
        public string TargetObjectType { get; set; }
        [XmlElement]
        public bool RunBySchedule { get; set; }
        [XmlElement]
        public bool RunPreSyncScript  { get; set; }
        [XmlElement]
        public string PreSyncScript { get; set; }
        [XmlElement]
        public bool RunPostSyncScript { get; set; }
        [XmlElement]
        public string PostSyncScript { get; set; }
        [XmlElement]
        public bool SourceDeltaProcessing { get; set; }
        [XmlElement]
        public bool TargetDeltaProcessing { get; set; }
        /// <summary>
        /// No range check is applied here, so any int, negatives included, round-trips unchanged.
        /// </summary>
        [XmlElement]
        public int ErrorsLimit { get; set; }
        [XmlElement]
        public int SynchronizedObjectsLimit { get; set; }
        [XmlElement]
        public int SynchronizedObjectsPercentLimit { get; set; }
        /// <summary>
        /// Type, Action and Criteria are stored as raw ints rather than names, so the numbers in
        /// the XML must match what the reader expects.
        /// </summary>
        [XmlElement]
        public int Type { get; set; }
        [XmlArray("AttributeRules")]
        [XmlArrayItem("AttributeRulesItem", typeof(string))]
        public List<string> AttributeRules { get; set; }
        [XmlElement]
        public string InitialPasswordRule { get; set; }

        [XmlArray("NameGenerationRules")]
        [XmlArrayItem("NameGenerationRuleItem", typeof(string))]
        public List<string> NameGenerationRules { get; set; }
        [XmlArray("Conditions")]
        [XmlArrayItem("ConditionItem", typeof(string))]
        public List<string> Condition { get; set; }
        [XmlElement]
        public string TargetContainer { get; set; }
        [XmlElement]
        public string TargetContainerFixed { get; set; }
        [XmlArray("Containers")]
        [XmlArrayItem("ContainerItem", typeof(string))]
        public List<string> Containers { get; set; }
        /// <summary>
        /// Serialized as a nested UserAccountOptions element whose flags are attributes.
        /// </summary>
        [XmlElement]
        public AccountControlOptionsTransfer UserAccountOptions { get; set; }
        [XmlElement]
        public int Action { get; set; }
        [XmlElement]
        public int Criteria { get; set; }

        public StepTransfer()
        {
        }
    }

    [System.Serializable()]
    [XmlRootAttribute("ValueGenerationRule")]
    public class ValueGenerationRuleTransfer
    {
        [XmlElement]
        public string RuleSource { get; set; }
        [XmlElement]
        public string RuleTarget { get; set; }

        public ValueGenerationRuleTransfer()
        {
            
        }

        /// <summary>
        /// Pairs a source rule with its target in one step.
        /// </summary>
        public ValueGenerationRuleTransfer(string ruleSource, string ruleTarget)
        {
            RuleSource = ruleSource;
            RuleTarget = ruleTarget;
        }
    }
}
