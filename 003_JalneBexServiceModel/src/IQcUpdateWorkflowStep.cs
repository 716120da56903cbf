namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents workflow update step.
    /// </summary>
    public interface IQcUpdateWorkflowStep
    {
        /// <summary>
        /// Gets update containers node.
        /// </summary>
        ContainerNodeCollection UpdateFromContainers { get; }

        /// <summary>
        /// Gets target update filter.
        /// </summary>
        Filter UpdateCondition { get; }

        /// <summary>
        /// Gets set of rules to generate attribute values.
        /// </summary>
        AttributeGenerationRuleCollection UpdateAttributeRules { get; }

        /// <summary>
        /// Gets or sets target update container rule.
        /// </summary>
        ContainerRule TargetContainer { get; set; }

        /// <summary>
        /// Gets set of rules to generate RDN attribute value. 
        /// </summary>
        ValueGenerationRuleCollection NameGenerationRules { get; }
    }
}
