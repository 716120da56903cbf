/*
 * Settings for a deprovision step: Criteria flags and one Action. Collection properties have no
 * setter, so callers edit them in place.
 */
using System;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel
{
	public interface IQcDeprovisionWorkflowStep
	{
		DeprovisionCriteria Criteria { get; set; }

		ContainerNodeCollection DeprovisionFromContainers { get; }

		Filter DeprovisionCondition { get; }

		DeprovisionAction Action { get; set; }

		AttributeGenerationRuleCollection DeprovisionRules { get; }

		ContainerRule TargetContainer { get; set; }

		ValueGenerationRuleCollection NameGenerationRules { get; }
	}
}
