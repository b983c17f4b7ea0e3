/*
 * Lists the loaded plugin providers and fills the author, name, provider, version and link labels
 * from whichever one is selected. Clicking the link opens its text through Process.Start, and OK
 * closes the window.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using PluginBase;

namespace UniversalBlogManager
{
    public partial class wAboutPlugins
    {
        public wAboutPlugins()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lsbPlugins.DataContext = PluginLoader.AvailableProviders;
            // Selecting the first entry raises SelectionChanged, so the labels are filled as soon
            // as the window opens.
            if (PluginLoader.AvailableProviders.Count > 0)
            {
                lsbPlugins.SelectedIndex = 0;
            }
        }

        private void lsbPlugins_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With nothing selected, the labels stay as they were and the cast is skipped.
            if (lsbPlugins.SelectedItems.Count <= 0) return;
            IProvider prv = (IProvider)lsbPlugins.SelectedValue;
            lblAuthor.Content = prv.PluginAuthor;
            lblPluginName.Content = prv.PluginName;
            lblProviderName.Content = prv.ProviderName;
            lblVersion.Content = prv.Version;
            lblLink.Content = prv.MoreInfo;
        }

        private void lblLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // If the launch fails, the error is swallowed and the window stays open.
                System.Diagnostics.Process.Start(lblLink.Content.ToString());
            }
            catch
            {
                return;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
