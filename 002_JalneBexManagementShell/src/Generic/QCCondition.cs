/*
 * Wraps service-model Condition objects for the shell and builds them from a workflow step's
 * filters. GetList picks the provision, update or deprovision branch from the step's runtime type
 * and casts the step's source to that concrete type. It then turns each SubFilter in the step's
 * condition collection into an inner list, so the result is a list of lists that mirrors the
 * filter structure. Every wrapper gets the step's parent, not the step itself. Read-only
 * properties expose the wrapped condition's source rule view, operator and value as strings.
 */
using System.Collections.Generic;

using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Generic
{
    public class QCCondition : QCChildBase
    {
        private Condition sourceCondition;
        /// <summary>
        /// Private, so instances come only from the list builders below, each wrapping one existing
        /// Condition.
        /// </summary>
        private QCCondition(Condition source, QCChildBase parent)
            : base(source)
        {
            sourceCondition = source;
            this.parent = parent;
        }
        internal string Source
        {
            get
            {
                return sourceCondition.SourceRule.DisplayView;
            }
        }
        internal string Operator
        {
            get
            {
                return sourceCondition.Operator.ToString();
            }
        }
        internal string Value
        {
            get
            {
                return sourceCondition.Value.ToString();
            }
        }
        internal Condition SourceCondition
        {
            get
            {
                return sourceCondition;
            }
        }
        /// <summary>
        /// Returns null for an Unknown step type. The branch helpers also return null when the cast
        /// to the concrete step type fails. Example: a provision step with two SubFilters holding
        /// three and one conditions gives two inner lists of sizes 3 and 1.
        /// </summary>
        internal static List<List<QCCondition>> GetList(QCSyncStep step)
        {
            switch (step.GetSynsStepType())
            {
                case SyncStepType.Provision:
                    return GetListForProvisionStep(QCSyncStep.ConverStepToProvisonStep(step.Source), step.Parent);
                case SyncStepType.Update:
                    return GetListForUpdateStep(QCSyncStep.ConverStepToUpdateStep(step.Source), step.Parent);
                case SyncStepType.Deprovision:
                    return GetListForDeprovisionStep(QCSyncStep.ConverStepToDeprovisionStep(step.Source), step.Parent);
                default:
                    return null;
            }
        }
        /// <summary>
        /// A null step comes from a failed cast and gives null rather than an empty list. The
        /// deprovision and update helpers below follow the same pattern over their own condition
        /// collections.
        /// </summary>
        private static List<List<QCCondition>> GetListForProvisionStep(QcProvisionWorkflowStep step, QCChildBase parent)
        {
            if (step != null)
            {
                var conditions = new List<List<QCCondition>>();
                foreach (var condition in step.ProvisionCondition)
                {
                    conditions.Add(ConverSubFilterToConditionList(condition, parent));
                }
                return conditions;
            }
            return null;
        }
        private static List<List<QCCondition>> GetListForDeprovisionStep(QcDeprovisionWorkflowStep step, QCChildBase parent)
        {
            if (step != null)
            {
                var conditions = new List<List<QCCondition>>();
                foreach (var condition in step.DeprovisionCondition)
                {
                    conditions.Add(ConverSubFilterToConditionList(condition, parent));
                }
                return conditions;
            }
            return null;
        }
        private static List<List<QCCondition>> GetListForUpdateStep(QcUpdateWorkflowStep step, QCChildBase parent)
        {
            if (step != null)
            {
                var conditions = new List<List<QCCondition>>();
                foreach (var condition in step.UpdateCondition)
                {
                    conditions.Add(ConverSubFilterToConditionList(condition, parent));
                }
                return conditions;
            }
            return null;
        }
        /// <summary>
        /// Keeps the SubFilter's enumeration order, so positions in the inner list match the
        /// conditions in the filter.
        /// </summary>
        private static List<QCCondition> ConverSubFilterToConditionList(SubFilter subFilter, QCChildBase parent)
        {
            var conditionList = new List<QCCondition>();
            foreach (var subCondition in subFilter)
            {
                conditionList.Add(new QCCondition(subCondition, parent));
            }
            return conditionList;
        }
    }
}
