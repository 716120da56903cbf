using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// The name generation rules of steps for the name generation rule cmdlets; the rules
    /// themselves are read and written by QCNameGenerationRule.
    /// </summary>
    internal class NameGenerationRuleManager : BaseManager
    {
        public NameGenerationRuleManager(object connection, IParameterCollection parameteCollection) : base(connection, parameteCollection)
        {
        }

        public void AddNameGenerationRule()
        {
            QCNameGenerationRule.AddInList(Parametes.Get<QCSyncStep>(ParameterId.StepReference),
                Parametes.Get<QCNameGenerationRule[]>(ParameterId.NameGenerationRules), Parametes.GetBool(ParameterId.IsClear));
        }

        /// <summary>
        /// The rules of the given steps, or of all steps of the given workflows (of all workflows
        /// when neither is given).
        /// </summary>
        public List<QCNameGenerationRule> GetNameGenerationRule()
        {
            ParameterValue steps = Parametes.Get(ParameterId.Steps);
            IEnumerable<QCSyncStep> selected = SyncStepManager.IsSyncStepList(steps.Value)
                ? ConnectionManager.AsItems(steps.Value).Cast<QCSyncStep>()
                : new SyncStepManager(new ConnectionEntry(Service), Parametes).GetSynsSteps();
            return selected.SelectMany(s => s.NameGenerationRulesList ?? new List<QCNameGenerationRule>()).ToList();
        }

        /// <summary>
        /// A detached rule from what the cmdlet was given: an attribute name, a script block or
        /// rule entries.
        /// </summary>
        public QCNameGenerationRule NewNameGenerationRule()
        {
            var items = ConnectionManager.AsItems(Parametes.Get(ParameterId.SourceGenerationRule).Value).ToList();
            object rule;
            if (items.All(x => x is QCRuleEntry))
                rule = items.Cast<QCRuleEntry>().ToList();
            else if (items.All(x => x is ScriptBlock))
                rule = items.Cast<ScriptBlock>().ToList();
            else
                rule = items.Select(x => x.ToString()).ToList();
            return QCNameGenerationRule.Create(rule);
        }

        public void RemoveNameGenerationRule()
        {
            QCNameGenerationRule.RemoveListItem(Parametes.Get<QCNameGenerationRule>(ParameterId.NameGenerationRule), Parametes.GetBool(ParameterId.IsClear));
        }
    }
}
