/*
 * Provision step settings: source containers and condition, target container, name rules, initial
 * attributes, password rule and account options. Only TargetContainer and InitialPasswordRule can
 * be replaced.
 */
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
	public interface IQcProvisionWorkflowStep
	{
		ContainerNodeCollection ProvisionFromContainers { get; }

		Filter ProvisionCondition { get; }

		ContainerRule TargetContainer { get; set; }

		ValueGenerationRuleCollection NameGenerationRules { get; }

		AttributeGenerationRuleCollection InitialAttributePopulationRules { get; }

		ValueGenerationRule InitialPasswordRule { get; set; }

		AccountControlOptions UserAccountOptions { get; }
	}
}
