/*
 * Provides a WPF window used in place of the standard message box. The constructor colors the
 * border by image kind and relabels or hides three buttons, btnAbort, btnRetry and btnIgnore,
 * according to the MessageBoxButton value. Each click handler then turns the same value into a
 * DialogResult. Show runs the window modally through ShowDialog and reports a YesNoCancel Cancel
 * as null.
 */
using System.Windows;
using System.Windows.Media;

namespace PluginBase
{
    /// <summary>
    /// Interaction logic for CustomMessageBoxWindow.xaml
    /// </summary>
    internal partial class CustomMessageBoxWindow :Window
    {
        private readonly MessageBoxButton _buttons; 

        /// <summary>
        /// Set by Cancel in YesNoCancel, whose result is null; a closed window itself only gives
        /// true or false.
        /// </summary>
        private bool _cancelled;

        public CustomMessageBoxWindow(string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            InitializeComponent();
            _buttons = buttons;
            txbMessage.Text = message;
          
            // Image kinds not listed here leave the border brush unchanged.
            switch (image)
            {
                case MessageBoxImage.Warning:
                    border1.BorderBrush = new SolidColorBrush(Colors.Yellow);
                    break;
                case MessageBoxImage.Error:
                    border1.BorderBrush = new SolidColorBrush(Colors.Red);
                    break;
                case MessageBoxImage.Question:
                    border1.BorderBrush = new SolidColorBrush(Colors.Green);
                    break;
                case MessageBoxImage.Information:
                    border1.BorderBrush = new SolidColorBrush(Colors.LightBlue);
                    break;
            }

            // Button roles are as follows. OK shows only btnIgnore as "OK". OKCancel uses btnRetry
            // for "OK" and btnIgnore for "Cancel". YesNoCancel uses btnAbort for "Yes", btnRetry
            // for "No" and btnIgnore for "Cancel". YesNo uses btnRetry for "Yes" and btnIgnore for
            // "No". In each listed case btnIgnore is the default button, activated by Enter.
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    btnIgnore.Content = "OK";
                    btnAbort.Visibility = Visibility.Hidden;
                    btnRetry.Visibility = Visibility.Hidden;
                    btnIgnore.IsDefault = true;
                    break;
                case MessageBoxButton.OKCancel:
                    btnIgnore.Content = "Cancel";
                    btnRetry.Content = "OK";
                    btnAbort.Visibility = Visibility.Hidden;
                    btnIgnore.IsDefault = true;
                    break;
                case MessageBoxButton.YesNoCancel:
                    btnAbort.Content = "Yes";
                    btnRetry.Content = "No";
                    btnIgnore.Content = "Cancel";
                    btnIgnore.IsDefault = true;
                    break;
                case MessageBoxButton.YesNo:
                    btnIgnore.Content = "No";
                    btnRetry.Content = "Yes";
                    btnAbort.Visibility = Visibility.Hidden;
                    btnIgnore.IsDefault = true;
                    break;
            }
        }

        public bool? Show()
        {
            var result = ShowDialog();
            // For YesNoCancel this yields true for Yes, false for No and null for Cancel. For the
            // other kinds, ShowDialog's true or false is passed through unchanged.
            return _cancelled ? null : result;
        }

        /// <summary>
        /// btnAbort stays visible only for YesNoCancel, where it means "Yes", so it always reports
        /// true.
        /// </summary>
        private void btnAbort_Click(object sender, RoutedEventArgs e)
        {
            DialogResult=true;
            Close();
        }

        /// <summary>
        /// In the OK layout btnRetry is hidden, so only OKCancel, YesNoCancel and YesNo reach a
        /// branch that sets a result.
        /// </summary>
        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            switch (_buttons)
            {
                case MessageBoxButton.OK:
                    break;
                case MessageBoxButton.OKCancel:
                    DialogResult = true;
                    break;
                case MessageBoxButton.YesNoCancel:
                    DialogResult = false;
                    break;
                case MessageBoxButton.YesNo:
                    DialogResult = true;
                    break;
            }
            // Close ends the dialog in branches that set no DialogResult.
            Close();
        }

        private void btnIgnore_Click(object sender, RoutedEventArgs e)
        {
            switch (_buttons)
            {
                case MessageBoxButton.OK:
                    DialogResult = true;
                    break;
                case MessageBoxButton.OKCancel:
                    DialogResult = false;
                    break;
                case MessageBoxButton.YesNoCancel:
                    // Setting DialogResult to null does not close the window, hence the explicit
                    // Close; Show then yields null for Cancel, the same value the static wrapper
                    // returns when suppressed.
                    DialogResult = null;
                    _cancelled = true;
                    break;
                case MessageBoxButton.YesNo:
                    DialogResult = false;
                    break;
            }
            Close();
        }
    }
}
