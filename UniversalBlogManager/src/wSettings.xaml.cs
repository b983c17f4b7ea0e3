/*
 * Edits application settings: master password protection and minimizing to the tray. Loading
 * copies the stored values into the checkboxes, and the master password dialogs only record a
 * pending password in fields. Save is where changes take effect: when protection was switched or
 * the password changed, the stored accounts are read, the new password (or none) is set, and the
 * accounts are saved again. Then all settings are written. Cancel closes without applying anything
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using UniversalBlogManager.Properties;

using PluginBase;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for wSettings.xaml
    /// </summary>
    public partial class wSettings : Window
    {
        /// <summary>
        /// True until Window_Loaded finishes, so setting chkMasterPass from the stored value does
        /// not open the password dialog in chkMasterPass_Checked.
        /// </summary>
        private bool _loading = true;
        /// <summary>
        /// Password chosen in this visit, applied only on Save.
        /// </summary>
        private string _newPassword = String.Empty;

        /// <summary>
        /// Set only by the change button, so a new password forces re-saving even when protection
        /// stays on.
        /// </summary>
        private bool _passChanged = false;

        public wSettings()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            chkMasterPass.IsChecked = Settings.Default.UseMasterPassword;
            btnChangeMP.IsEnabled = (bool)chkMasterPass.IsChecked;

            chkMinimizeToTray.IsChecked = Settings.Default.MinimizeToTray;

            _loading = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Accounts are read before the password changes and saved after it, so their stored
            // form follows the new setting; turning protection off uses an empty password.
            if ((Settings.Default.UseMasterPassword != ((bool)chkMasterPass.IsChecked)) || _passChanged)
            {
                if ((bool)chkMasterPass.IsChecked)
                {
                    List<LoginInfo> infos = Globals.DecryptAccounts();
                    
                    Globals.SetMasterPassword(_newPassword);

                    Settings.Default.UseMasterPassword = true;

                    Globals.SaveAccounts(infos);
                }
                else
                {
                    List<LoginInfo> infos = Globals.DecryptAccounts();

                    Globals.SetMasterPassword(String.Empty);

                    Settings.Default.UseMasterPassword = false;

                    Globals.SaveAccounts(infos);
                }
            }

            Settings.Default.MinimizeToTray = (bool)this.chkMinimizeToTray.IsChecked;

            // One Save writes both the protection flag and the tray choice.
            Settings.Default.Save();

            this.Close();
        }

        private void btnChangeMP_Click(object sender, RoutedEventArgs e)
        {
            wSetMaster diag = new wSetMaster();
            diag.Owner = this;
            if ((bool)diag.ShowDialog())
            {
                this._passChanged = true;
                this._newPassword = diag.pbNewPassword.Password;
                this.btnChangeMP.IsEnabled = true;
                // OK with an empty password unchecks protection, which fires
                // chkMasterPass_Unchecked and disables this button; Save then removes protection.
                if (String.IsNullOrEmpty(this._newPassword))
                {
                    this.chkMasterPass.IsChecked = false;
                    return;
                }
            }
            // Cancelling the dialog changes nothing: protection and its password stay as they were.
        }

        private void chkMasterPass_Checked(object sender, RoutedEventArgs e)
        {
            if (this._loading)
            {
                return;
            }

            wSetMaster diag = new wSetMaster();
            diag.Owner = this;
            if ((bool)diag.ShowDialog())
            {
                this._newPassword = diag.pbNewPassword.Password;
                this.btnChangeMP.IsEnabled = true;
                if (String.IsNullOrEmpty(this._newPassword))
                {
                    this.chkMasterPass.IsChecked = false;
                    return;
                }
            }
            else
            {
                // Cancelling undoes the tick, so ticking the box without choosing a password has
                // no effect.
                this.chkMasterPass.IsChecked = false;
                this.btnChangeMP.IsEnabled = false;
            }
        }

        private void chkMasterPass_Unchecked(object sender, RoutedEventArgs e)
        {
            this.btnChangeMP.IsEnabled = false;
        }
    }
}
