/*
 * Starts the WPF application from its own Main: it reads command-line switches, loads plugins,
 * runs the main window, and disposes both window and application in a finally block. A named mutex
 * taken in the Startup handler makes a second running instance shut itself down, and Dispose
 * releases it. Exceptions that reach the dispatcher either open a debug window, when the plugin
 * debug switch was given, or offer to send the error to a remote service. The App object must
 * exist before anything else in Main, because the switch handling and the plugin-failure path call
 * Application.Current.
 */
using System;
using System.Windows;
using PluginBase;
using System.Windows.Threading;
using System.Threading;
using ModularUIControls;
using UniversalBlogManager.ServiceReference1;
using System.Runtime.Serialization.Json;
using System.Reflection;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, IDisposable
    {
        /// <summary>
        /// Mutex pre jediný bežiaci proces 
        /// </summary>
        private Mutex _mtx;

        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WPF windows require a single-threaded apartment, so this attribute must stay on the
        /// entry point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            App app = null;
            MainWindow window = null;
            try
            {
                // Creating the App first sets Application.Current, which the purge and
                // plugin-failure paths call Shutdown on.
                app = new App();

                foreach (string arg in Environment.GetCommandLineArgs())
                {
                    switch (arg)
                    {
                        case "/purge":
                            // Any answer other than Yes, including closing the box, moves on to
                            // the next argument, and the program starts normally.
                            if (CustomMessageBox.ShowDialog("WordPress Publisher was started with /purge switch. Do you wish to clear all saved user accounts?\nThis action cannot be undone.", MessageBoxButton.YesNo, MessageBoxImage.Question) != true)
                                continue;

                            // An empty provider list later makes the main window open the account
                            // manager instead of building tabs.
                            global::UniversalBlogManager.Properties.Settings.Default.BlogProviders = string.Empty;
                            global::UniversalBlogManager.Properties.Settings.Default.Save();

                            // Shutdown does not leave Main by itself, so Main returns here, before
                            // plugin loading and the window.
                            Application.Current.Shutdown();
                            return;
                        case "/plugindebugmode":
                            // Debug mode also changes how plugin and dispatcher exceptions are
                            // shown, and it adds a note to the window title.
                            Globals.DebugMode = true;
                            break;
                    }
                }

                try
                {
                    PluginLoader.LoadPlugins();
                }
                catch (UserFriendlyException exc)
                {
                    // A user-facing plugin error is shown, and startup goes on to the main window.
                    CustomMessageBox.Show(exc.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (InternalException exc)
                {
                    if (!Globals.DebugMode)
                        MessageBox.Show("An unhandled exception occurred in the plugin. If the problem persists, contact the author of the plugin.", "Unhandled exception", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                    {
                        var debugInfo = new wDebugInfo(exc);
                        debugInfo.ShowDialog();
                    }

                    // Requests shutdown and leaves Main without creating the main window.
                    Application.Current.Shutdown();
                    return;
                }

                window = new MainWindow();

                app.Run(window);
            }
            finally
            {
                // Both null checks cover an early return or an exception before the objects were
                // built.
                if(window != null)
                    window.Dispose();
                if(app != null)
                    app.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal static void ReportError(Exception e)
        {
            if (CustomMessageBox.Show(
                "The application encountered an unexpected exception. It is recommended to restart the application.\n\n\n" +
                "Do you want to report this error to the author of the application?\n\nNO PERSONAL INFORMATION WILL BE SENT",
                 MessageBoxButton.YesNo, MessageBoxImage.Question) != true)
                return;

            // Only the innermost exception's message is sent, together with the application
            // identifier and version.
            var ex = e.GetBaseException();
            var assembly = Assembly.GetExecutingAssembly();

            var wcf = new TELRITRASupportServiceSoapClient();

            // A reporting failure is swallowed so that error reporting never raises a second
            // error; the channel is closed, or aborted after a failure.
            try
            {
                wcf.ReportError(global::UniversalBlogManager.Properties.Settings.Default.AppIdentifier, assembly.GetName().Version.ToString(), ex.Message, string.Empty);
                wcf.Close();
            }
            catch (Exception)
            {
                wcf.Abort();
            }
        }

        /// <summary>
        /// The mutex exists only once Application_Startup has run.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_mtx != null)
                _mtx.Close();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool notRunning;
            // initiallyOwned is true, so notRunning is false when another process already holds
            // the name; that instance keeps running and this one shuts down.
            _mtx = new Mutex(true, "Renbezo.UBM.Running", out notRunning);

            if (!notRunning)
            {
                Application.Current.Shutdown();
            }
        }

        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (Globals.DebugMode)
            {
                var debugInfo = new wDebugInfo(e.Exception.GetBaseException());
                debugInfo.ShowDialog();
            }
            else
                App.ReportError(e.Exception);

            // Marking the exception handled keeps the application running after the dialog or
            // report.
            e.Handled = true;
        }
    }
}
