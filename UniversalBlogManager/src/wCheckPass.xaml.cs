/*
 * Turns the provider's login-verification form into input controls and accepts the dialog only
 * when every control's value equals the stored login info under the same key. On success the
 * dialog result is true. On a mismatch an error is shown and the form is rebuilt from the
 * provider, which discards what was typed. Cancel sets the result to false.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using ModularUIControls;
using PluginBase;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for wCheckPass.xaml
    /// </summary>
    public partial class wCheckPass : Window
    {
        private readonly LoginInfo _info;
        private readonly IProvider _providerKernel;

        public wCheckPass(LoginInfo info, IProvider kernel)
        {
            this.InitializeComponent();
            this._info = info;
            this._providerKernel = kernel;
            this.CreateForm(info);
        }

        private void CreateForm(LoginInfo info)
        {
            this.spForm.Children.Clear();
            // The provider must also implement ICredentialsVerification, or this cast throws.
            Collection<FormComponent> form = ((ICredentialsVerification)_providerKernel).GetVerifyLoginForm(info);
            IModularUIControl control;
            foreach (FormComponent component in form)
            {
                switch (component.Type)
                {
                    case ControlType.TextBox:
                        control = new ModularUIControls.TextBox();
                        break;
                    case ControlType.PasswordBox:
                        control = new ModularUIControls.PasswordBox();
                        break;
                    case ControlType.CheckBox:
                        control = new ModularUIControls.CheckBox();
                        break;
                    case ControlType.Label:
                        control = new ModularUIControls.TextBlock();
                        break;
                    default:
                        // An unknown control type is skipped; later components, such as the
                        // password, are still added and checked.
                        continue;
                }
                control.Label = component.Label;
                control.Value = component.Value;
                control.Key = component.Key;
                ((UserControl)control).Width = double.NaN;
                this.spForm.Children.Add((UserControl)control);
            }
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Every child of the panel is compared, labels included, using the string form of both
            // values; a single differing value is enough to reject the login.
            bool changed = this.spForm.Children.Cast<IModularUIControl>().Any<IModularUIControl>(
                component => _info[component.Key].ToString() != component.Value.ToString());

            if (!changed)
            {
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                CustomMessageBox.Show("The password you provided is incorrect.", MessageBoxButton.OK, MessageBoxImage.Error, this);
                // Rebuilding replaces every control in the panel, so the user starts again from
                // the values the provider returns.
                this.CreateForm(this._info);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
