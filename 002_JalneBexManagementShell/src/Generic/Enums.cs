namespace JalneBex.ManagementShell.Generic
{
    internal enum QCValueGenerationRuleType
    {
        Attribute,
        Rule,
        Script
    }

    internal enum QCRuleEntryType
    {
        Attribute,
        Text
    }

    internal enum QCCase
    {
        Uppercase,
        Lowercase
    }

    /// <summary>
    /// Indicates the type of step in a synchronization workflow
    /// </summary>
    internal enum SyncStepType
    {
        Provision,
        Update,
        Deprovision,
        /// <summary>
        /// Unknown is last, so its value is not zero and a default SyncStepType is Provision.
        /// </summary>
        Unknown
    }
}
