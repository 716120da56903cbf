/*
 * Dialog page subclass that adds an EditPageTitle dependency property, so the title can be bound
 * in WPF and shows the registered default until it is set.
 */
using System.Windows;
using JalneBex.UnifiedConnectorModel.UI;

namespace JalneBex.ServiceModel
{
    public class QcExtensionPage: SimpleDialogPage
    {
        public static DependencyProperty EditPageTitleProperty =
            DependencyProperty.Register("EditPageTitle", typeof(string), typeof(QcExtensionPage),
                new PropertyMetadata("Quick Connect 5"));

        public string EditPageTitle
        {
            get { return (string)GetValue(EditPageTitleProperty); }
            set { SetValue(EditPageTitleProperty, value); }
        }

    }
}
