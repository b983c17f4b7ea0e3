/*
 * Modal prompt for the master password. OK stores the typed text in Response and closes with
 * DialogResult true. Cancel, or closing the window any other way, shuts down the whole
 * application.
 */
using System;
using System.Windows;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for wMasterPassword.xaml
    /// </summary>
    public partial class wMasterPassword
    {
        public wMasterPassword()
        {
            InitializeComponent();
        }

        internal string Response { get; private set; }
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Response = pbPassword.Password;
            // DialogResult must be set before Close, or Window_Closed ends the application.
            DialogResult = true;
            Close();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            pbPassword.Focus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // This catches closing from the title bar as well as from Cancel.
            if (DialogResult == false || DialogResult == null)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
