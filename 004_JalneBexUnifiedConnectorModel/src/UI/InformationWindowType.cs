/*
 * Enum naming the four kinds of information window.
 */
namespace JalneBex.UnifiedConnectorModel.UI
{
    public enum InformationWindowType
    {
        Error,
        Question,
        Information,
        Warning
    }
}
