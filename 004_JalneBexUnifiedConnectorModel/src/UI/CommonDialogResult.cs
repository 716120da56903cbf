/*
 * Enums for a common dialog's three answers and two layouts.
 */
namespace JalneBex.UnifiedConnectorModel.UI
{
    public enum CommonDialogResult
    {
        Yes,
        No,
        Cancel
    }

    public enum CommonDialogTypes
    {
        Standart,
        BottomStriped

    }
}
