/*
 * Models the settings of a synchronization step as one of several variants sharing
 * SyncSettingsBase, each reporting its own SyncSettingsType. SyncSettings wraps one variant, which
 * is supplied by the factory or the internal constructor, or replaced by ReadXml with whatever
 * SyncSettingsSerializer reads. WriteXml hands the variant back to that serializer. Type reports
 * the variant, and each As* property returns it only when it is of that class. The variant classes
 * have internal constructors, so outside code obtains them through SyncSettingsFactory, already
 * wrapped in SyncSettings.
 */
using System;
using System.Xml;

using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public abstract class SyncSettingsBase
    {
        public abstract SyncSettingsType Type { get; }
    }

    public class DeprovisionSyncSettings : SyncSettingsBase
    {
        internal DeprovisionSyncSettings() { }

        /// <summary>
        /// Criteria and Action are plain settable values; the collection, filter and rule members
        /// below are fixed instances edited in place.
        /// </summary>
        DeprovisionCriteria criteria;

        public DeprovisionCriteria Criteria
        {
            get { return criteria; }
            set { criteria = value; }
        }

        readonly ContainerNodeCollection deprovisionFromContainers = new ContainerNodeCollection();

        public ContainerNodeCollection DeprovisionFromContainers
        {
            get { return deprovisionFromContainers; }
        }

        readonly Filter deprovisionCondition = new Filter();

        public Filter DeprovisionCondition
        {
            get { return deprovisionCondition; }
        }

        DeprovisionAction action;

        public DeprovisionAction Action
        {
            get { return action; }
            set { action = value; }
        }

        readonly AttributeGenerationRuleCollection deprovisionRules = new AttributeGenerationRuleCollection();

        public AttributeGenerationRuleCollection DeprovisionRules
        {
            get { return deprovisionRules; }
        }

        ContainerRule targetContainer;

        public ContainerRule TargetContainer
        {
            get { return targetContainer; }
            set
            {
                // Null clears the target container. A non-null rule must report IsConfigured,
                // otherwise ArgumentException is thrown and the previous value stays.
                if (value != null && !value.IsConfigured)
                    throw new ArgumentException("invalid container rule", "value.IsConfigured");
                targetContainer = value;
            }
        }

        readonly ValueGenerationRuleCollection nameGenerationRules = new ValueGenerationRuleCollection();

        public ValueGenerationRuleCollection NameGenerationRules
        {
            get { return nameGenerationRules; }
        }

        public override SyncSettingsType Type
        {
            get { return SyncSettingsType.Deprovision; }
        }
    }

    public class ProvisionSyncSettings : SyncSettingsBase
    {
        internal ProvisionSyncSettings() { }

        readonly ContainerNodeCollection provisionFromContainers = new ContainerNodeCollection();

        public ContainerNodeCollection ProvisionFromContainers
        {
            get { return provisionFromContainers; }
        }

        readonly Filter provisionCondition = new Filter();

        public Filter ProvisionCondition
        {
            get { return provisionCondition; }
        }

        ContainerRule targetContainer;

        public ContainerRule TargetContainer
        {
            get { return targetContainer; }
            set
            {
                // Same rule as in DeprovisionSyncSettings: null is accepted, and an unconfigured
                // rule is rejected.
                if (value != null && !value.IsConfigured)
                    throw new ArgumentException("invalid container rule", "value.IsConfigured");
                targetContainer = value;
            }
        }

        readonly ValueGenerationRuleCollection nameGenerationRules = new ValueGenerationRuleCollection();

        public ValueGenerationRuleCollection NameGenerationRules
        {
            get { return nameGenerationRules; }
        }

        readonly AttributeGenerationRuleCollection initialPopulationRules = new AttributeGenerationRuleCollection();

        public AttributeGenerationRuleCollection InitialPopulationRules
        {
            get { return initialPopulationRules; }
        }

        ValueGenerationRule initialPasswordRule;

        public ValueGenerationRule InitialPasswordRule
        {
            get { return initialPasswordRule; }
            set
            {
                // Null removes the initial password rule. A rule whose InnerRule is null is
                // rejected with ArgumentException before the field changes.
                if (value != null && value.InnerRule == null)
                    throw new ArgumentException("invalid rule", "value.InnerRule");
                initialPasswordRule = value;
            }
        }

        /// <summary>
        /// Created with the settings and exposed read-only, so account control options are changed
        /// through this instance, never replaced.
        /// </summary>
        readonly AccountControlOptions accountControl = new AccountControlOptions();

        public AccountControlOptions AccountControl
        {
            get { return accountControl; }
        }

        public override SyncSettingsType Type
        {
            get { return SyncSettingsType.Provision; }
        }
    }

    public class SyncSettings : ConfigurationObject<SyncSettings>
    {
        /// <summary>
        /// Null after the parameterless constructor until ReadXml runs. Type dereferences it, so
        /// reading Type before then throws NullReferenceException.
        /// </summary>
        SyncSettingsBase innerSettings;

        public SyncSettings() { }

        internal SyncSettings(SyncSettingsBase settings)
        {
            // Rejects null so that Type works on settings wrapped this way from the start.
            if (settings == null)
                throw new ArgumentNullException();

            innerSettings = settings;
        }

        public SyncSettingsType Type
        {
            get { return innerSettings.Type; }
        }

        /// <summary>
        /// Each returns the inner variant when it is of that class and null otherwise. For example,
        /// on factory-made provision settings AsProvisionSyncSettings is the instance and
        /// AsDeprovisionSyncSettings is null.
        /// </summary>
        public ProvisionSyncSettings AsProvisionSyncSettings { get { return innerSettings as ProvisionSyncSettings; } }
        public DeprovisionSyncSettings AsDeprovisionSyncSettings { get { return innerSettings as DeprovisionSyncSettings; } }
        public UpdateSyncSettings AsUpdateSyncSettings { get { return innerSettings as UpdateSyncSettings; } }

        public override void ReadXml(XmlReader reader)
        {
            // Replaces the wrapped variant outright, with its class decided by the XML, so a
            // previously held variant is discarded.
            innerSettings = SyncSettingsSerializer.ReadXml(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            SyncSettingsSerializer.WriteXml(writer, innerSettings);
        }

        internal SyncSettingsBase InnerSettings
        {
            get { return innerSettings; }
        }
    }

    public static class SyncSettingsFactory
    {
        /// <summary>
        /// Each method wraps a freshly constructed, unconfigured variant in SyncSettings.
        /// </summary>
        public static SyncSettings CreateProvisionSyncSettings()
        {
            return new SyncSettings(new ProvisionSyncSettings());
        }
        public static SyncSettings CreateDeprovisionSyncSettings()
        {
            return new SyncSettings(new DeprovisionSyncSettings());
        }
        public static SyncSettings CreateUpdateSyncSettings()
        {
            return new SyncSettings(new UpdateSyncSettings());
        }
    }
}
