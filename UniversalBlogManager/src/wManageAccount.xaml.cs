/*
 * Lets the user list, add, edit and delete blog accounts, each shown as a list item whose Tag
 * holds its LoginInfo. Loading fills the list from Globals.DecryptAccounts, and closing writes
 * every item's LoginInfo back through Globals.SaveAccounts. Choosing a plugin builds an input form
 * from that plugin's field description. Save gathers the form's Key/Value pairs, lets PluginLoader
 * instantiate the provider to check them, and adds the result. While a new or edited account is
 * open the list is disabled, and that disabled state tells Save to replace the selected entry
 * instead of adding beside it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using UniversalBlogManager.Properties;

using PluginBase;

using ModularUIControls;

namespace UniversalBlogManager
{
	/// <summary>
	/// Interaction logic for wManageAccount.xaml
	/// </summary>
	public partial class wManageAccount : Window
	{
		/// <summary>
		/// Accounts created in this visit, edited versions included; an entry created and then
		/// deleted in the same visit is taken back out here rather than being listed in
		/// RemovedAccounts.
		/// </summary>
		internal Collection<LoginInfo> AddedAccounts { get; private set; }
		/// <summary>
		/// Accounts that existed before this visit and were deleted or replaced by an edit; editing
		/// loaded account A into A' puts A here and A' in AddedAccounts.
		/// </summary>
		internal Collection<LoginInfo> RemovedAccounts { get; private set; }

		public wManageAccount()
		{
			this.InitializeComponent();

			this.AddedAccounts = new Collection<LoginInfo>();
			this.RemovedAccounts = new Collection<LoginInfo>();
		}

		private void btnNew_Click(object sender, RoutedEventArgs e)
		{
			this.lsvAccounts.IsEnabled = false;
			// Nothing is selected, so Save adds the new account without replacing another.
			this.lsvAccounts.SelectedIndex = -1;

			this.expSettings.IsExpanded = true;
			this.expSettings.IsEnabled = true;

			// Clearing DataContext first makes the combo rebind even when the same provider list
			// is set again; selecting index 0 then fires cmbPlugins_SelectionChanged, which builds
			// that plugin's blank form.
			this.cmbPlugins.DataContext = null;
			this.cmbPlugins.DataContext = PluginLoader.AvailableProviders;

			if (PluginLoader.AvailableProviders.Count > 0)
			{
				this.cmbPlugins.SelectedIndex = 0;
			}
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			IProvider selectedPlugin = (IProvider)this.cmbPlugins.SelectedValue;
			string pluginIdentifier = PluginLoader.ProviderToIdentifier(selectedPlugin);

			// Each child of spForm is read as IModularUIControl, labels included, so their pairs
			// go in too; keys must be distinct or ToDictionary throws.
			var routedValues = (from IModularUIControl control in this.spForm.Children
								select new { control.Key, control.Value }).ToDictionary(t => t.Key, t => t.Value);

			IProvider kernel = null;

			try
			{
				// This first LoginInfo, with Remember false and no account id, only serves to
				// instantiate the provider and check the input; a failure leaves kernel null, so
				// nothing is added and the form stays open for correction.
				kernel = PluginLoader.Instantiate(new LoginInfo(routedValues, pluginIdentifier, selectedPlugin.PluginName, false, String.Empty));
			}
			catch (UserFriendlyException ex)
			{
				CustomMessageBox.Show(ex.Message, buttons: MessageBoxButton.OK, image: MessageBoxImage.Hand, owner: this);
			}
			catch (InternalException ex)
			{
				if (!Globals.DebugMode)
				{
					MessageBox.Show("An unhandled exception occured in the plugin. If the problem persists, contact the author of the plugin.", "Unhandled exception", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				else
				{
					wDebugInfo diag = new wDebugInfo(ex);
					diag.Owner = this;
					diag.ShowDialog();
				}
			}

			if (kernel != null)
			{
				ListViewItem lvi = new ListViewItem();
				// The stored LoginInfo takes the provider's own name and account identifier, and
				// that identifier is also the list text.
				LoginInfo info = new LoginInfo(routedValues, pluginIdentifier, kernel.PluginName, ((bool)this.chkRemember.IsChecked), kernel.AccountIdentifier);
				lvi.Content = kernel.AccountIdentifier;
				lvi.Tag = info;

				// A disabled list with a selection means an edit is in progress, so the old entry
				// is removed before the new one is added; after New the selection is -1 and
				// nothing is removed.
				if (!this.lsvAccounts.IsEnabled && (this.lsvAccounts.SelectedItems.Count > 0))
				{
					this.RemoveSelectedAccount();
				}

				AddedAccounts.Add(info);
				this.lsvAccounts.Items.Add(lvi);

				this.lsvAccounts.IsEnabled = true;
				this.expSettings.IsExpanded = false;
				this.expSettings.IsEnabled = false;
			}

			// Re-enables the plugin combo that Edit locks, whether or not the save succeeded.
			this.cmbPlugins.IsEnabled = true;
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void SaveAccounts()
		{
			// Persists exactly what the list now shows, in list order; AddedAccounts and
			// RemovedAccounts play no part here.
			var sourceAccounts = (from ListViewItem lvi in this.lsvAccounts.Items
								  select (LoginInfo)lvi.Tag).ToList();

			Globals.SaveAccounts(sourceAccounts);

			this.lsvAccounts.IsEnabled = true;

			// The reminder appears only when provider data is stored and master password
			// protection is off.
			if (!String.IsNullOrEmpty(Settings.Default.BlogProviders) && !(Settings.Default.UseMasterPassword))
			{
				CustomMessageBox.Show("You have not configured a master password yet. WordPress Publisher will use default encryption for your account information.\n\nSetting a master password furter protects your data and it is recommended to use it.\n\nYou can turn on master password protection in application settings.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e) //BTN_CANCEL
		{
			// Leaves edit mode without touching the list; the form keeps its values until the next
			// plugin selection or edit rebuilds it.
			this.lsvAccounts.IsEnabled = true;
			this.expSettings.IsExpanded = false;
			this.expSettings.IsEnabled = false;

			this.cmbPlugins.IsEnabled = true;
		}

		private void myWindow_Loaded(object sender, RoutedEventArgs e)
		{
			var accounts = Globals.DecryptAccounts();

			foreach (var lvi in accounts.Select(info => new ListViewItem() { Content = info.Id, Tag = info }))
			{
                this.lsvAccounts.Items.Add(lvi);
                this.expSettings.IsExpanded = false;
                this.expSettings.IsEnabled = false;
			}

			// With no plugins the window closes at once, and the Closing handler still saves the
			// accounts just loaded.
			if (PluginLoader.AvailableProviders.Count == 0)
			{
				CustomMessageBox.Show("There are no plugins installed. Use Tools/Manage plugins to install at least one plugin.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				this.Close();
			}
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e) //BTN_DELETE
		{
			// Deleting is ignored while the list is disabled for a new or edited account.
			if (this.lsvAccounts.IsEnabled && (this.lsvAccounts.SelectedItems.Count > 0))
			{
				this.RemoveSelectedAccount();
			}

			this.lsvAccounts.IsEnabled = true;
			this.expSettings.IsExpanded = false;
			this.expSettings.IsEnabled = false;
		}

		/// <summary>
		/// Takes the selected account out of the list; one added in this visit is only dropped
		/// from AddedAccounts, any other goes into RemovedAccounts.
		/// </summary>
		private void RemoveSelectedAccount()
		{
			// Only the first selected item is handled.
			var entry = (ListViewItem)this.lsvAccounts.SelectedItems[0];
			if (!this.AddedAccounts.Remove((LoginInfo)entry.Tag))
				this.RemovedAccounts.Add((LoginInfo)entry.Tag);
			this.lsvAccounts.Items.Remove(entry);
		}

		private void btnEdit_Click(object sender, RoutedEventArgs e) //BTN_EDIT
		{
			if (this.lsvAccounts.SelectedIndex <= -1)
			{
				return;
			}

			this.lsvAccounts.IsEnabled = false;
			this.expSettings.IsExpanded = true;
			this.expSettings.IsEnabled = true;

			var entry = (ListViewItem)this.lsvAccounts.SelectedItems[0];
			var login = (LoginInfo)entry.Tag;

			this.cmbPlugins.DataContext = PluginLoader.AvailableProviders;

			if (PluginLoader.AvailableProviders.Count > 0)
			{
				this.cmbPlugins.SelectedIndex = 0;
			}

			bool found = false;

			// Picks the installed provider whose identifier matches the one stored with the
			// account; the first match wins.
			foreach (var provider in PluginLoader.AvailableProviders.Where(provider => login.PluginIdentifier == PluginLoader.ProviderToIdentifier(provider)))
			{
				// Changing the combo can fire cmbPlugins_SelectionChanged, which builds a blank
				// form and resets chkRemember, so the login's own form and Remember flag are
				// applied only after this.
				this.cmbPlugins.SelectedValue = provider;
				found = true;
				break;
			}

			if (!found)
			{
				CustomMessageBox.Show("Necessary plugin is not installed on this system.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}

			// Locked because the stored values belong to this plugin's form.
			this.cmbPlugins.IsEnabled = false;

			this.ConstructForm(PluginLoader.GetAccountCreationFormForPlugin(login, login.PluginIdentifier));

			this.chkRemember.IsChecked = login.Remember;
		}

		private void myWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Every way of closing the window saves the list, then reports success to the caller.
			this.SaveAccounts();
			this.DialogResult = true;
		}

		private void cmbPlugins_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.cmbPlugins.SelectedIndex < 0)
			{
				return;
			}

			this.spForm.Children.Clear();

			IProvider provider = (IProvider)this.cmbPlugins.SelectedValue;
			var form = PluginLoader.GetAccountCreationFormForPlugin(null, PluginLoader.ProviderToIdentifier(provider));

			ConstructForm(form);

			// Providers that can verify credentials let the user choose whether to remember them,
			// off by default; for others the box is hidden and forced on.
			if (provider is ICredentialsVerification)
			{
				this.chkRemember.Visibility = Visibility.Visible;
				this.chkRemember.IsChecked = false;
			}
			else
			{
				this.chkRemember.Visibility = Visibility.Hidden;
				this.chkRemember.IsChecked = true;
			}
		}

		private void ConstructForm(System.Collections.Generic.IEnumerable<PluginBase.FormComponent> form)
		{
			this.spForm.Children.Clear();

			foreach (var component in form)
			{
				IModularUIControl newControl;

				switch (component.Type)
				{
					case ControlType.TextBox:
						newControl = new ModularUIControls.TextBox();
						break;

					case ControlType.PasswordBox:
						newControl = new ModularUIControls.PasswordBox();
						break;

					case ControlType.CheckBox:
						newControl = new ModularUIControls.CheckBox();
						break;

					case ControlType.Label:
						newControl = new ModularUIControls.TextBlock();
						break;

                    // An unknown control type stops the build here: controls already added stay
                    // and the rest of the form is left out.
                    default:
                        return;
				}

				// Key names the value when Save collects it; the width is then set to NaN, WPF's
				// automatic size, so the control fits the panel.
				newControl.Label = component.Label; 
				newControl.Value = component.Value;
				newControl.Key = component.Key;

                ((UserControl)newControl).Width = Double.NaN;

				this.spForm.Children.Add((UserControl)newControl);
			}
		}
    }
}
