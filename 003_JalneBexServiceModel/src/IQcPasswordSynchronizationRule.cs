/*
 * Password sync rule joining a source and target connection and object type, with a retry count,
 * attribute rules, a transformation extension and SaveConfiguration.
 */
using System;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
	public interface IQcPasswordSynchronizationRule
	{
		Guid Id { get; }

		Guid SourceConnectionId { get; set; }

		Guid TargetConnectionId { get; set; }

		String SourceObjectType { get; set; }

		String TargetObjectType { get; set; }

		int RetryCount { get; set; }

		AttributeGenerationRuleCollection AttributeRules { get; }

		ExtensionCommand PasswordTransformationExtension { get; set; }

		void SaveConfiguration();
	}
}
