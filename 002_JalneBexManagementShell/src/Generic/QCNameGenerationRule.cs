/*
 * Wraps a ValueGenerationRule so shell commands can read, build, attach and detach name-generation
 * rules on a workflow step. Create builds a detached rule from a cmdlet argument. AddInList
 * attaches rules: it parents them to the step, writes their Source into the concrete step's
 * NameGenerationRules and saves the workflow. RemoveListItem does the reverse. GetList reads the
 * step's current rules back as fresh wrappers parented to that step. Each add, remove and get
 * routine switches on the step's runtime type and repeats the same logic for the provision,
 * deprovision and update variants.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Linq;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;

using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Generic
{
    public class QCNameGenerationRule : SyncStepItem
    {
        private ValueGenerationRule source;
        private QCNameGenerationRule(ValueGenerationRule source, QCChildBase parent)
            : base(source)
        {
            this.source = source;
            this.parent = parent;
        }
        /// <summary>
        /// The rule's 1-based position among its parent step's rules. It matches by comparing the
        /// wrapped Source with ==, because NameGenerationRules builds new wrapper objects on each
        /// call. Example: a rule whose Source is third in the step's list gives 3. A rule without a
        /// step parent, or one not found, gives 0.
        /// </summary>
        public int Priority
        {
            get
            {
                if (Parent is QCSyncStep)
                {
                    List<QCNameGenerationRule> rulesList = (Parent as QCSyncStep).NameGenerationRules.ToList();
                    for (int i = 0; i < rulesList.Count; i++)
                        if (rulesList[i].Source == Source)
                            return i + 1;
                }
                return 0;
            }
        }
        /// <summary>
        /// The return type depends on the rule kind: a string holding the source attribute name, a
        /// List of QCRuleEntry wrappers parented to this rule, or the script text. An unrecognised
        /// kind gives null.
        /// </summary>
        public object Rule
        {
            get
            {
                if (source.RuleType == ValueGenerationRuleType.AttributeValue)
                    return source.AsAttributeValueRule.SourceAttributeName;
                if (source.RuleType == ValueGenerationRuleType.Rule)
                {
                    return QCRuleEntry.GetQCRuleEntryList(source.AsByRuleValueRule.RuleEntries, this);
                }
                if (source.RuleType == ValueGenerationRuleType.Script)
                    return source.AsScriptRule.ScriptBody;
                return null;
            }
        }
        /// <summary>
        /// Maps the service-model rule kind to the shell's QCValueGenerationRuleType name, so
        /// AttributeValue is reported as Attribute. Other kinds give null.
        /// </summary>
        public string Type
        {
            get
            {
                if (source.RuleType == ValueGenerationRuleType.AttributeValue)
                    return QCValueGenerationRuleType.Attribute.ToString();
                if (source.RuleType == ValueGenerationRuleType.Script)
                    return QCValueGenerationRuleType.Script.ToString();
                if (source.RuleType == ValueGenerationRuleType.Rule)
                    return QCValueGenerationRuleType.Rule.ToString();
                return null;
            }
        }
        public QCSyncStep Step
        {
            get
            {
                if (parent is QCSyncStep)
                    return parent as QCSyncStep;
                return null;
            }
        }
        public QCWorkflow Workflow
        {
            get
            {
                // The explicit cast assumes the step's parent is a QCWorkflow and throws if the
                // step has some other parent.
                if (Step != null)
                    return (QCWorkflow)Step.Parent;
                return null;
            }
        }
        internal ValueGenerationRule Source
        {
            get
            {
                return source;
            }
        }
        /// <summary>
        /// Builds a detached rule (parent null) from a cmdlet argument and picks the kind by the
        /// argument's list type. A one-item List&lt;string&gt; makes an attribute-value rule, a
        /// one-item List&lt;ScriptBlock&gt; makes a script rule, and a List&lt;QCRuleEntry&gt;
        /// makes a by-rule rule. Any other type returns null.
        /// </summary>
        internal static QCNameGenerationRule Create(object objectRule)
        {
            if (objectRule is List<string>)
            {
                List<string> rule = objectRule as List<string>;
                // Exactly one attribute name is allowed; an empty list or several names throw.
                if (rule.Count != 1)
                    throw new Exception("Invalid parameter type.");
                var source = ValueGenerationRuleFactory.CreateAttributeValueRule();
                source.AsAttributeValueRule.SourceAttributeName = rule[0];
                return new QCNameGenerationRule(source, null);
            }
            if (objectRule is List<ScriptBlock>)
            {
                List<ScriptBlock> scriptBlocks = objectRule as List<ScriptBlock>;
                if (scriptBlocks.Count != 1)
                    throw new Exception("Invalid parameter type.");
                var source = ValueGenerationRuleFactory.CreateScriptRule();
                // The rule stores the ScriptBlock's text, not the block object.
                source.AsScriptRule.ScriptBody = scriptBlocks[0].ToString();
                return new QCNameGenerationRule(source, null);
            }
            if (objectRule is List<QCRuleEntry>)
            {
                var qcruleEntries = objectRule as List<QCRuleEntry>;
                if (qcruleEntries != null)
                {
                    var source = ValueGenerationRuleFactory.CreateByRuleValueRule();
                    // The wrapper is created first so each entry can be re-parented to it while
                    // its Source is appended in list order. An empty list gives a by-rule rule
                    // with no entries.
                    var rule = new QCNameGenerationRule(source, null);
                    foreach (var qcruleEntry in qcruleEntries)
                    {
                        source.AsByRuleValueRule.RuleEntries.Add(qcruleEntry.Source);
                        qcruleEntry.SetParent(rule);
                    }
                    return rule;
                }
            }
            return null;
        }
        /// <summary>
        /// Parents every rule to the step before writing. It then appends their sources to the
        /// concrete step's list, clearing that list first when isclear is true, so isclear with a
        /// null ruleList just empties it. An Unknown step type writes nothing but still reaches the
        /// save.
        /// </summary>
        internal static void AddInList(QCSyncStep step, IList<QCNameGenerationRule> ruleList, bool isclear)
        {
            var cStep = step;
            if (ruleList != null)
                foreach (var rule in ruleList)
                    rule.SetParent(cStep);
            switch (cStep.GetSynsStepType())
            {
                case SyncStepType.Provision:
                    AddInProvisionStep(cStep, ruleList, isclear);
                    break;
                case SyncStepType.Deprovision:
                    AddInDeprovisionStep(cStep, ruleList, isclear);
                    break;
                case SyncStepType.Update:
                    AddInUpdateStep(cStep, ruleList, isclear);
                    break;
            }
            // Persists through the owning workflow. If the step has no QCWorkflow parent, the
            // in-memory changes above stay in place and an exception is thrown.
            if (cStep.Parent is QCWorkflow)
            {
                (cStep.Parent as QCWorkflow).SaveConfiguration();
                return;
            }
            throw new Exception("Workflow does not exists");
        }
        /// <summary>
        /// Builds new wrappers on every call, parented to the step itself. Returns null for an
        /// Unknown step type or a failed cast.
        /// </summary>
        internal static List<QCNameGenerationRule> GetList(QCSyncStep step)
        {
            switch (step.GetSynsStepType())
            {
                case SyncStepType.Provision:
                    return GetListForProvisionStep(QCSyncStep.ConverStepToProvisonStep(step.Source), step);
                case SyncStepType.Update:
                    return GetListForUpdateStep(QCSyncStep.ConverStepToUpdateStep(step.Source), step);
                case SyncStepType.Deprovision:
                    return GetListForDeprovisionStep(QCSyncStep.ConverStepToDeprovisionStep(step.Source), step);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Only a rule whose parent is a QCSyncStep can be removed. A detached rule, or a step not
        /// owned by a QCWorkflow, throws. With isclear true every rule of the step is removed, and
        /// the passed rule's parent is left as it was.
        /// </summary>
        internal static void RemoveListItem(QCNameGenerationRule irule, bool isclear)
        {
            var rule = irule;
            if (rule.Parent is QCSyncStep)
            {
                var step = rule.Parent as QCSyncStep;
                switch (step.GetSynsStepType())
                {
                    case SyncStepType.Provision:
                        RemoveFromProvisionStep(step, rule, isclear);
                        break;
                    case SyncStepType.Deprovision:
                        RemoveFromDeprovisionStep(step, rule, isclear);
                        break;
                    case SyncStepType.Update:
                        RemoveFromUpdateStep(step, rule, isclear);
                        break;
                }
                if (step.Parent is QCWorkflow)
                {
                    (step.Parent as QCWorkflow).SaveConfiguration();
                    return;
                }
            }
            throw new Exception("Workflow does not exists");
        }
        /// <summary>
        /// Replaces the wrapped rule on this wrapper only. The step's list keeps the previous
        /// source until the rule is added again.
        /// </summary>
        internal void SetSource(ValueGenerationRule source)
        {
            this.source = source;
        }

        /// <summary>
        /// Does nothing when the step's source is not a provision step, because the cast yields
        /// null. The deprovision and update variants below follow the same pattern.
        /// </summary>
        private static void AddInProvisionStep(QCSyncStep sourceStep, IList<QCNameGenerationRule> ruleList, bool isclear)
        {
            var provStep = QCSyncStep.ConverStepToProvisonStep(sourceStep.Source);
            if (provStep != null)
            {
                if (isclear)
                {
                    provStep.NameGenerationRules.Clear();
                }
                if (ruleList != null)
                {
                    foreach (var rule in ruleList)
                    {
                        provStep.NameGenerationRules.Add(rule.Source);
                    }
                }
            }
        }
        private static void AddInDeprovisionStep(QCSyncStep sourceStep, IList<QCNameGenerationRule> ruleList, bool isclear)
        {
            var deprovstep = QCSyncStep.ConverStepToDeprovisionStep(sourceStep.Source);
            if (deprovstep != null)
            {
                if (isclear)
                {
                    deprovstep.NameGenerationRules.Clear();
                }
                if (ruleList != null)
                {
                    foreach (var rule in ruleList)
                    {
                        deprovstep.NameGenerationRules.Add(rule.Source);
                    }
                }
            }
        }
        private static void AddInUpdateStep(QCSyncStep sourceStep, IList<QCNameGenerationRule> ruleList, bool isclear)
        {
            var updstep = QCSyncStep.ConverStepToUpdateStep(sourceStep.Source);
            if (updstep != null)
            {
                if (isclear)
                {
                    updstep.NameGenerationRules.Clear();
                }
                if (ruleList != null)
                {
                    foreach (var rule in ruleList)
                    {
                        updstep.NameGenerationRules.Add(rule.Source);
                    }
                }
            }
        }
        /// <summary>
        /// Removes by the wrapped Source object, so only a rule whose Source is in this step's list
        /// matches. The clear path detaches no wrappers.
        /// </summary>
        private static void RemoveFromProvisionStep(QCSyncStep sourceStep, QCNameGenerationRule rule, bool isclear)
        {
            var provStep = QCSyncStep.ConverStepToProvisonStep(sourceStep.Source);
            if (provStep != null)
            {
                if (!isclear)
                {
                    if (rule != null)
                    {
                        rule.SetParent(null);
                        provStep.NameGenerationRules.Remove(rule.Source);
                    }
                }
                else
                    provStep.NameGenerationRules.Clear();
            }
        }
        private static void RemoveFromDeprovisionStep(QCSyncStep sourceStep, QCNameGenerationRule rule, bool isclear)
        {
            var deprovstep = QCSyncStep.ConverStepToDeprovisionStep(sourceStep.Source);
            if (deprovstep != null)
            {
                if (!isclear)
                {
                    if (rule != null)
                    {
                        rule.SetParent(null);
                        deprovstep.NameGenerationRules.Remove(rule.Source);
                    }
                }
                else
                    deprovstep.NameGenerationRules.Clear();
            }
        }
        private static void RemoveFromUpdateStep(QCSyncStep sourceStep, QCNameGenerationRule rule, bool isclear)
        {
            var updstep = QCSyncStep.ConverStepToUpdateStep(sourceStep.Source);
            if (updstep != null)
            {
                if (!isclear)
                {
                    if (rule != null)
                    {
                        rule.SetParent(null);
                        updstep.NameGenerationRules.Remove(rule.Source);
                    }
                }
                else
                    updstep.NameGenerationRules.Clear();
            }
        }
        /// <summary>
        /// Wraps each stored rule in order with the given parent. A null step, from a failed cast,
        /// gives null rather than an empty list.
        /// </summary>
        private static List<QCNameGenerationRule> GetListForProvisionStep(QcProvisionWorkflowStep step, QCChildBase parent)
        {
            if (step != null)
            {
                var rules = new List<QCNameGenerationRule>();
                foreach (var rule in step.NameGenerationRules)
                {
                    rules.Add(new QCNameGenerationRule(rule, parent));
                }
                return rules;
            }
            return null;
        }
        private static List<QCNameGenerationRule> GetListForDeprovisionStep(QcDeprovisionWorkflowStep step, QCChildBase parent)
        {
            if (step != null)
            {
                var rules = new List<QCNameGenerationRule>();
                foreach (var rule in step.NameGenerationRules)
                {
                    rules.Add(new QCNameGenerationRule(rule, parent));
                }
                return rules;
            }
            return null;
        }
        private static List<QCNameGenerationRule> GetListForUpdateStep(QcUpdateWorkflowStep step, QCChildBase parent)
        {
            if (step != null)
            {
                var rules = new List<QCNameGenerationRule>();
                foreach (var rule in step.NameGenerationRules)
                {
                    rules.Add(new QCNameGenerationRule(rule, parent));
                }
                return rules;
            }
            return null;
        }
    }
}
