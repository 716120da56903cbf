namespace JalneBex.UnifiedConnectorModel.UI
{
    using System.Windows.Controls;

    /// <summary>
    /// The WPF page that dialog pages, such as a connector's extension pages, derive from.
    /// </summary>
    public class SimpleDialogPage : Page
    {
    }
}
