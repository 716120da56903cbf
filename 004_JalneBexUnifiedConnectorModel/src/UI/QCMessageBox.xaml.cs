/*
 * Shows a modal WPF dialog with an icon, a caption and detail text chosen by a message kind, and
 * returns the user's choice as a nullable bool. Every Show overload funnels into the four-argument
 * one. That overload builds the window, sets the button labels and icon through InitializeDialog,
 * attaches the dialog to the active application window and blocks on ShowDialog. The static
 * constructor fills the icon table once from application resources, so a running Application is
 * needed when the class is first touched.
 */
namespace JalneBex.UnifiedConnectorModel.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;

    public partial class QCMessageBox
    {
        /// <summary>
        /// Maps each of the four message kinds to its icon. A resource that is not found or is not
        /// an ImageSource is stored as a null entry.
        /// </summary>
        private static Dictionary<InformationWindowType, ImageSource> _icons;

        public QCMessageBox()
        {
            this.InitializeComponent();
        }

        static QCMessageBox()
        {
            _icons = new Dictionary<InformationWindowType, ImageSource>();
            _icons.Add(InformationWindowType.Error, System.Windows.Application.Current.TryFindResource("iconError32") as ImageSource);
            _icons.Add(InformationWindowType.Information, System.Windows.Application.Current.TryFindResource("iconInfo32") as ImageSource);
            _icons.Add(InformationWindowType.Question, System.Windows.Application.Current.TryFindResource("iconHelp32") as ImageSource);
            _icons.Add(InformationWindowType.Warning, System.Windows.Application.Current.TryFindResource("iconWarning32") as ImageSource);
        }

        public static bool? Show(string textDetails, string messageBoxText, InformationWindowType windowType)
        {
            return Show(textDetails, messageBoxText, windowType, null);
        }

        public static bool? Show(string textDetails, string messageBoxText, InformationWindowType windowType, Exception possibleException)
        {
            var dlg = new QCMessageBox();
            dlg.InitializeDialog(textDetails, messageBoxText, windowType, possibleException);
            // Picks the first active window, or null when none is active, leaving the dialog
            // unowned.
            dlg.Owner = System.Windows.Application.Current
                .Windows.Cast<System.Windows.Window>().Where(w => w.IsActive).FirstOrDefault();
            // Blocks until the dialog closes; clicking the OK button yields true and clicking
            // Cancel yields false.
            return dlg.ShowDialog();
        }

        public static bool? Show(string textDetails, string messageBoxText)
        {
            return Show(textDetails, messageBoxText, InformationWindowType.Error, null);
        }

        public static bool? Show(Exception exc, string messageBoxText)
        {
            // Reads exc.Message, so a null exception throws here.
            return Show(string.Format("Details:\r\n{0}", exc.Message), messageBoxText, InformationWindowType.Error, exc);
        }

        protected void InitializeDialog(string textDetails, string messageboxText, InformationWindowType windowType, Exception possibleException)
        {
            // Only Question keeps both buttons, labels them Yes and No, and centres them. The
            // other kinds hide Cancel.
            switch (windowType)
            {
                case InformationWindowType.Error:
                    this.btnOk.Content = "Close";
                    this.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case InformationWindowType.Question:
                    this.btnOk.Content = "Yes";
                    this.btnCancel.Content = "No";
                    this.pnlButtons.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case InformationWindowType.Information:
                    this.btnOk.Content = "OK";
                    this.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case InformationWindowType.Warning:
                    this.btnOk.Content = "Close";
                    this.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }

            // Throws KeyNotFoundException for a kind outside the four keys filled by the static
            // constructor.
            this.imgIcon.Source = _icons[windowType];
            this.lblCaption.Text = messageboxText;
            this.txtDescription.Text = textDetails;
        }


        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it and becomes ShowDialog's return
            // value.
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
