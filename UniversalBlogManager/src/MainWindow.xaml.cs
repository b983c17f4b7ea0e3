/*
 * Main application window that shows one tab per saved account, each tab holding a Grid whose
 * first child is an AccountControl; both the timed refresh and the account sync depend on that
 * layout. Accounts come from the decrypted settings at load, and tabs are then added or removed as
 * the account manager dialog reports changes. A System.Timers.Timer reloads every tab from a
 * worker thread through the dispatcher, and its interval is reread after the settings dialog
 * closes. When the minimize-to-tray setting is on, minimizing hides the window behind a shared
 * tray icon whose click restores the last non-minimized state. The remaining handlers open dialogs
 * or start the updater, the manual and the plugin manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using PluginBase;
using ModularUIControls;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Windows.Resources;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow: System.Windows.Window, IDisposable
    {
        /// <summary>
        /// Reloads every account tab each Settings.UpdateInterval; it is disposed with the window.
        /// </summary>
        private readonly System.Timers.Timer _refreshTimer = new System.Timers.Timer();
        /// <summary>
        /// Static, so the process has a single tray icon however many windows are built.
        /// </summary>
        private static readonly System.Windows.Forms.NotifyIcon TrayIcon = new System.Windows.Forms.NotifyIcon();

        public MainWindow()
        {
            this.InitializeComponent();

            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            this.Title = "Universal Blog Manager " + ver.Major + "." + ver.Minor;

            // Timer intervals are in milliseconds, so the setting is taken as a millisecond count.
            _refreshTimer.Interval = Properties.Settings.Default.UpdateInterval;
            // Elapsed runs on a thread-pool thread while the tabs are UI objects, so the refresh
            // is marshalled onto the window's dispatcher; Invoke blocks the timer thread until the
            // refresh finishes.
            _refreshTimer.Elapsed += (sender, e) => Dispatcher.Invoke(new Action(RefreshTabs));
            _refreshTimer.Start();
        }

        private void RefreshTabs()
        {
            // The casts assume the layout built by RefreshAccounts; a tab whose content is not a
            // Grid with an AccountControl as its first child would throw.
            foreach (TabItem tab in this.tabAccounts.Items)
                ((AccountControl)((Grid)tab.Content).Children[0]).Refresh();
        }

        public void Dispose()
        {
            _refreshTimer.Dispose();
        }

        private void mainwindow_Loaded(object sender, RoutedEventArgs e)
        {
            TrayIcon.Icon = Properties.Resources.UBp2;
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            TrayIcon.Text = string.Format("{0} {1}.{2}", "Universal Blog Publisher ", ver.Major, ver.Minor );

            TrayIcon.Click += TrayIconClick;

            // With no plugins loaded, the saved accounts are not opened at all.
            if (PluginLoader.AvailableProviders.Count == 0)
            {
                CustomMessageBox.Show("There are no plugins installed. Use Tools/Manage plugins to install at least one plugin.", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
                RefreshAccounts();

            if (Globals.DebugMode)
                Title += " (Plugin Debugging Mode)";
        }

        private void mainwindow_Closing(object sender, CancelEventArgs e) 
        { 
            // Closing the window ends the whole application, so app.Run in Main returns and the
            // finally block disposes the window and the app.
            System.Windows.Application.Current.Shutdown();
        }

        private StringBuilder _easterEggBuffer = new StringBuilder();
        private void mainwindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Letter keys turn into one-letter names, so typing a word leaves it at the end of the
            // buffer; other keys add longer names such as Space.
            _easterEggBuffer.Append(e.Key.ToString());
            // Each of the three words shows a quotation and starts a new empty buffer, so one
            // keystroke can match at most once.
            if (_easterEggBuffer.ToString().EndsWith("PAOLINI"))
            {
                CustomMessageBox.Show(
@"You can't argue with all the fools in the world. It's easier to let them have their way, then trick them when they're not paying attention.
Brom, Eragon (Inheritance, Book 1), Ch. Paolini",
                    MessageBoxButton.OK, MessageBoxImage.Information, this); 
                _easterEggBuffer = new StringBuilder();
            }
            if (_easterEggBuffer.ToString().EndsWith("TOLKIEN"))
            {
                CustomMessageBox.Show(
@"All that is gold does not glitter,
Not all those who wander are lost;
The old that is strong does not wither,Deep roots are not reached by the frost.
From the ashes a fire shall be woken,
A light from the shadows shall spring;
Renewed shall be blade that was broken,
The crownless again shall be king.

Lord of the Rings - The Fellowship of the Ring, J.R.R. Tolkien",
                    MessageBoxButton.OK, MessageBoxImage.Information, this);
                _easterEggBuffer = new StringBuilder();
            }
            if (_easterEggBuffer.ToString().EndsWith("PRATCHETT"))
            {
                CustomMessageBox.Show(
@"Everywhere's been where it is ever since it was first put there. It's called geography.
Nanny Ogg, Wyrd Sisters, T. Pratchett",
                    MessageBoxButton.OK, MessageBoxImage.Information, this); 
                _easterEggBuffer = new StringBuilder();
            }

            // Trimming keeps the last 20 characters, which is enough for the longest word of nine
            // letters; a 23-character buffer is cut by Substring(3).
            if (_easterEggBuffer.Length > 20)
            {
                _easterEggBuffer = new StringBuilder(_easterEggBuffer.ToString().Substring(_easterEggBuffer.ToString().Length - 20));
            }
        }

        /// <summary>
        /// State to return to from the tray; it starts as Maximized and is only updated while
        /// minimize-to-tray is enabled.
        /// </summary>
        private WindowState _previousState = WindowState.Maximized;
        private void mainwindow_StateChanged(object sender, EventArgs e)
        {
            if (!Properties.Settings.Default.MinimizeToTray)
                return;

            if (WindowState == System.Windows.WindowState.Minimized)
            {
                // Hiding removes the window from the taskbar, leaving the tray icon as the way
                // back.
                this.Hide();
                TrayIcon.Visible = true;
            }
            else
            {
                _previousState = WindowState;
                // Any non-minimized state is remembered, so restoring from the tray returns to
                // normal or maximized as before.
                TrayIcon.Visible = false;
            }
        }

        private void ManageAccount_Execute(object target, ExecutedRoutedEventArgs e)
        {
            wManageAccount accManager = new wManageAccount() { Owner = this };
            accManager.ShowDialog();

            // The tabs are synced with the dialog's added and removed lists whatever ShowDialog
            // returned, unlike the menu handler, which requires true.
            RefreshAccounts(accManager.AddedAccounts, accManager.RemovedAccounts);
        }

        private void ManageAccounts_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ShowAbout_Execute(object target, ExecutedRoutedEventArgs e)
        {
            this.ShowAboutDialog();
        }

        private void ShowAbout_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Update_Execute(object target, ExecutedRoutedEventArgs e)
        {
            this.CheckForUpdates();
        }

        private void Update_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Refresh_Execute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void Refresh_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        private void Help_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.ShowHelp();
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CheckForUpdates()
        {
            try
            {
                // The updater beside the program is run from a temp copy so it can replace files in
                // the application folder while it runs.
                string temp = Path.GetTempPath();
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"updater.exe"), temp + @"updater.exe", true);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"updater.exe.config"), temp + @"updater.exe.config", true);
                temp += @"updater.exe";

                ProcessStartInfo si = new ProcessStartInfo(temp);
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Arguments are the application identifier, the version, the quoted program path
                // and the quoted product name; the quotes keep paths with spaces as single
                // arguments.
                si.Arguments = Properties.Settings.Default.AppIdentifier + " " +
                    assembly.GetName().Version + " \"" +
                    assembly.Location + "\" \"Universal Blog Manager 3\"";
                si.WindowStyle = ProcessWindowStyle.Normal;

                // A Win32Exception from starting the process is dropped silently, while other
                // failures, such as a missing updater.exe during the copy, show the error box.
                Process.Start(si);
            }
            catch (Win32Exception) { /* ignore */ }
            catch (Exception) { CustomMessageBox.Show("There was a problem running the updater. Please try again later.\nIf the problem persists, try downloading the latest version directly from author's web page.", MessageBoxButton.OK, MessageBoxImage.Error, this); }
        }

        private void ShowAboutDialog()
        {
            var dialog = new wAbout(){ Owner = this };
            dialog.ShowDialog();
        }

        private void mnuHelp_Click(object sender, RoutedEventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            try
            {
                // Opens the PDF beside the program with the shell's associated viewer.
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "manual.pdf"));
            }
            catch (Win32Exception)
            {
                CustomMessageBox.Show("The application cannot find the manual.\nYou can download the manual from the author's webpage.", MessageBoxButton.OK, MessageBoxImage.Error, this);
            }
        }

        /// <summary>
        /// Removes every tab whose account Id appears in removed, logging each one out first, then
        /// appends a tab per added account with its Id as the header, and selects the first tab.
        /// </summary>
        private void RefreshAccounts(IEnumerable<LoginInfo> added, IEnumerable<LoginInfo> removed)
        {
            List<TabItem> removedTabs = new List<TabItem>();
            foreach (TabItem tab in this.tabAccounts.Items)
            {
                AccountControl ac = (AccountControl)((Grid)tab.Content).Children[0];
                if (removed.Any(li => ac.AccountInfo.Id == li.Id))
                {
                    ac.Logout(true);
                    removedTabs.Add(tab);
                }
            }
            // Tabs are removed after the loop because changing Items while enumerating it would
            // throw.
            foreach (TabItem tab in removedTabs)
                this.tabAccounts.Items.Remove(tab);

            foreach (LoginInfo li in added)
            {
                TabItem tab = new TabItem() { Header = li.Id };
                Grid grid = new Grid();

                grid.Children.Add(new AccountControl(li));

                tab.Content = grid;

                this.tabAccounts.Items.Add(tab);
            }

            if (this.tabAccounts.Items.Count > 0)
                this.tabAccounts.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds every tab from the decrypted accounts when the provider setting is non-empty.
        /// When the setting is empty, as after the purge switch, it opens the account manager
        /// instead and applies its changes only if the dialog returns true.
        /// </summary>
        private void RefreshAccounts()
        {
            List<LoginInfo> accounts = Globals.DecryptAccounts();

            if (!string.IsNullOrEmpty(Properties.Settings.Default.BlogProviders))
            {
                // Clearing first makes this a full rebuild; existing AccountControls are dropped
                // without the Logout call that the incremental overload makes.
                this.tabAccounts.Items.Clear();
                foreach (LoginInfo info in accounts)
                {
                    TabItem tab = new TabItem() { Header = info.Id };
                    Grid grid = new Grid();

                    grid.Children.Add(new AccountControl(info));

                    tab.Content = grid;

                    this.tabAccounts.Items.Add(tab);
                }
                if(this.tabAccounts.Items.Count>0)
                    this.tabAccounts.SelectedIndex = 0;
            }
            else
            {
                var accManager = new wManageAccount() { Owner = this };
                if (accManager.ShowDialog() == true)
                {
                    RefreshAccounts(accManager.AddedAccounts, accManager.RemovedAccounts);
                }
            }
        }

        private void ManageAccounts_Click(object sender, RoutedEventArgs e)
        {
            wManageAccount accManager = new wManageAccount() { Owner = this };
            if (accManager.ShowDialog() == true)
            {
                RefreshAccounts(accManager.AddedAccounts, accManager.RemovedAccounts);
            }
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            this.ShowAboutDialog();
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            this.CheckForUpdates();
        }

        private void mnuRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTabs();
        }

        private void mnuSettings_Click(object sender, RoutedEventArgs e)
        {
            wSettings wdlg = new wSettings() { Owner = this };
            wdlg.ShowDialog();
            // The new interval takes effect at once; setting Interval on a started
            // System.Timers.Timer restarts its count.
            _refreshTimer.Interval = Properties.Settings.Default.UpdateInterval;
        }

        private void TrayIconClick(object sender, EventArgs e)
        {
            this.Show();
            // Show comes first so the window is visible again; the state change then makes
            // StateChanged hide the tray icon.
            this.WindowState = _previousState;

            this.Focus();
        }

        private void mnuAboutPlugins_Click(object sender, RoutedEventArgs e)
        {
            wAboutPlugins wAbtPlugins = new wAboutPlugins() { Owner = this };
            wAbtPlugins.ShowDialog();
        }

        private void mnuManagePlugins_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string path = Assembly.GetExecutingAssembly().Location;
                // The working directory is set to the program's folder so the relative
                // PluginManager.exe resolves there; the program path is passed in quotes.
                Environment.CurrentDirectory = Path.GetDirectoryName(path);

                Process.Start("PluginManager.exe", string.Format("\"{0}\"", path));
            }
            catch 
            {
                // Any failure to start it, of any exception type, shows this box.
                MessageBox.Show("There was a problem starting the plugin manager. If the problem persists reinstall the application.", "Unable to run manager", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
