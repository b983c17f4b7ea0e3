/*
 * Shows the root cause of the exception passed in: its message, its stack trace and the name of
 * the method that threw it.
 */
using System;
using System.Windows;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for wDebugInfo.xaml
    /// </summary>
    public partial class wDebugInfo
    {
        private readonly Exception _ex;
        public wDebugInfo(Exception e)
        {
            InitializeComponent();
            // GetBaseException follows InnerException down to the innermost exception.
            _ex = e.GetBaseException();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtMessage.Text = _ex.Message;
            txtStackTrace.Text = _ex.StackTrace;
            txtSite.Text = _ex.TargetSite.Name;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
