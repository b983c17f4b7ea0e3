/*
 * Dialog for changing the master password. The old password must pass Globals.ComparePasswords,
 * and the new password must equal its confirmation, before the dialog closes with a true result.
 * Any failure shows an error and leaves the dialog open for another try.
 */
using System.Windows;
using PluginBase;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for wSetMaster.xaml
    /// </summary>
    public partial class wSetMaster : Window
    {
        public wSetMaster()
        {
            this.InitializeComponent();

            
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The old password is checked first, so a confirmation mismatch is reported only after
            // the old password passes.
            if(Globals.ComparePasswords(this.pbOldPassword.Password))
            {
                if (this.pbNewPassword.Password == this.pbConfirmation.Password)
                {
                    this.DialogResult = true;
                    this.Close();
                }
                else
                    CustomMessageBox.Show("Password and confirmation do not match.", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
                CustomMessageBox.Show("Old password does not match.", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the old password box once the window has loaded, since it is the first
            // field checked.
            pbOldPassword.Focus();
        }
    }
}
