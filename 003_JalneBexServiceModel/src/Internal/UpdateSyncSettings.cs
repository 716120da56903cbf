/*
 * Holds an update sync's settings: the containers and filter that select objects, the attribute
 * and name rules to apply, and an optional target container. The collections and filter are
 * created once and exposed without setters, so callers and SyncSettingsSerializer fill them in
 * place; only TargetContainer can be replaced.
 */
namespace JalneBex.ServiceModel.Internal
{
	using System;
	using JalneBex.ServiceModel.Internal;

	public class UpdateSyncSettings : SyncSettingsBase
    {
		private ContainerRule targetContainer;
		private readonly ContainerNodeCollection updateFromContainers = new ContainerNodeCollection();
		private readonly Filter updateCondition = new Filter();
		private readonly AttributeGenerationRuleCollection updateRules = new AttributeGenerationRuleCollection();
		private readonly ValueGenerationRuleCollection nameGenerationRules = new ValueGenerationRuleCollection();

       /// <summary>
       /// Internal, so code outside the assembly cannot construct one directly.
       /// </summary>
       internal UpdateSyncSettings()
        {
        }
     

        public ContainerNodeCollection UpdateFromContainers
        {
            get
            {
                return updateFromContainers;
            }
        }
     

        public Filter UpdateCondition
        {
            get
            {
                return updateCondition;
            }
        }
     

        public AttributeGenerationRuleCollection UpdateRules
        {
            get
            {
                return updateRules;
            }
        }
     

        public ContainerRule TargetContainer
        {
            get
            {
                return targetContainer;
            }
            set
            {
                // Null is accepted and means no target container. A non-null rule must report
                // IsConfigured, otherwise ArgumentException is thrown and the previous value is
                // kept.
                if (value != null && value.IsConfigured == false)
                {
                    throw new ArgumentException("invalid container rule", "value.IsConfigured");
                }
                targetContainer = value;
            }
        }
     

        public ValueGenerationRuleCollection NameGenerationRules
        {
            get
            {
                return nameGenerationRules;
            }
        }
     

        public override SyncSettingsType Type
        {
            get { return SyncSettingsType.Update; }
        }
    }
}
