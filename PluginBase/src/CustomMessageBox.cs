using System.Windows;

namespace PluginBase
{
    /// <summary>
    /// Static wrapper that shows at most one CustomMessageBoxWindow at a time across all three
    /// overloads, sharing one _shown flag.
    /// </summary>
    public static class CustomMessageBox
    {
        #region messageboxreplacement

        private static bool _shown;

        /// <summary>
        /// Shows a WinForm-Like MessageBox.
        /// </summary>
        /// <param name="message">String to show inside the Box</param>
        /// <param name="buttons">The buttons activated</param>
        /// <param name="image">The airbrush iamage</param>
        /// <returns>The DialogResult</returns>
        public static bool? Show(string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            // A second call while a box is open returns null at once instead of stacking another
            // window; callers cannot tell this from a Cancel in YesNoCancel.
            if (!_shown)
            {
                _shown = true;
                var custom = new CustomMessageBoxWindow(message, buttons, image)
                                 {WindowStartupLocation = WindowStartupLocation.CenterScreen};
                var tempRes = custom.Show();
                // Reset only after the modal call returns; an exception thrown from the window
                // would leave _shown true and suppress every later box.
                _shown = false;
                return tempRes;
                }
            return null;
        }

        public static bool? Show(string message, MessageBoxButton buttons, MessageBoxImage image, Window owner)
        {
            if (!_shown)
            {
                _shown = true;
                // No start location is set here, so placement follows the owner window's defaults
                // rather than screen centre.
                var custom = new CustomMessageBoxWindow(message, buttons, image){Owner = owner};
                var tempRes = custom.Show();
                _shown = false;
                return tempRes;
            }
            return null;
        }

        /// <summary>
        /// Shows a WinForm-Like MessageBox.
        /// </summary>
        /// <param name="message">String to show inside the Box</param>
        /// <param name="buttons">The buttons activated</param>
        /// <param name="image">The airbrush iamage</param>
        /// <returns>The DialogResult</returns>
        public static bool? ShowDialog(string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            if (!_shown)
            {
                _shown = true;
                var custom =
                    new CustomMessageBoxWindow(message, buttons, image)
                        {WindowStartupLocation = WindowStartupLocation.CenterScreen};
                // Same as Show, since the window's own Show also runs modally.
                var tempRes= custom.Show();
                _shown = false;
                return tempRes;
            }
            return null;
        }
        #endregion
    }
}
