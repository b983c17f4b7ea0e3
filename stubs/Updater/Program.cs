// Stand-in for the maker's separate updater program, which cannot be had here. The program starts it
// (Help > Check for updates) as: updater.exe APPID VERSION "PROGRAM PATH" "PRODUCT NAME".
// It looks for no update: it reports the version and path it was started with.
using System;
using System.Windows.Forms;

namespace Updater
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var version = args.Length > 1 ? args[1] : "unknown";
            var path = args.Length > 2 ? args[2] : "unknown";
            MessageBox.Show(string.Format("Updater stand-in: {0} version {1} at {2}.\nNo update service is reachable from here.",
                args.Length > 3 ? args[3] : "program", version, path), "Updater");
        }
    }
}
