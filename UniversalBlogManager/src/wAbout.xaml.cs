using System;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using PluginBase;

namespace UniversalBlogManager
{
	/// <summary>
	/// Interaction logic for wAbout.xaml
	/// </summary>
	public partial class wAbout : Window
	{
        public wAbout()
        {
            this.InitializeComponent();
            this.lblVersion.Content = Assembly.GetExecutingAssembly().GetName().Version;
            this.lblBuildTime.Content = GetBuildTime();
        }

        private void lblLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://author-blog.example");
        }

        private void lblPrivacy_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens the file beside the program, whatever the current directory.
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "privacystatement.pdf"));
            }
            catch (Win32Exception)
            {
                CustomMessageBox.Show("The application cannot find the privacy statement.\nIt is recommended to re-download the application from the author's webpage.",
                    MessageBoxButton.OK, MessageBoxImage.Error, this);
            }
        }

        /// <summary>
        /// Reads the link time stamp from the PE header of the calling assembly.
        /// </summary>
        /// <returns>Build time in local time</returns>
        private static DateTime GetBuildTime()
        {
            // Called from this class, so the calling assembly is the one holding wAbout.
            string fileLoc = Assembly.GetCallingAssembly().Location;
            
            byte[] bytes2k = new byte[2048];
            Stream fileStream = null;

            try
            {
                fileStream = new FileStream(fileLoc, FileMode.Open, FileAccess.Read);
                // Only the first 2048 bytes are read; the PE header must begin within that range.
                fileStream.Read(bytes2k, 0, 2048);
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }

            // Offset 60 (0x3C) of a PE file holds the position of the PE signature.
            int headerOffset = BitConverter.ToInt32(bytes2k, 60);
            // The link timestamp sits 8 bytes after the signature: 4 for the signature and 4 for
            // machine and section count.
            int secondsSince1970 = BitConverter.ToInt32(bytes2k, headerOffset + 8);

            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
            epoch = epoch.AddSeconds(secondsSince1970);
            // The whole UTC offset is added, minutes too, as for +5:30.
            epoch = epoch.Add(TimeZone.CurrentTimeZone.GetUtcOffset(epoch));

            return epoch;
        }
	}
}
