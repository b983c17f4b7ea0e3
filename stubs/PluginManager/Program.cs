// Stand-in for the maker's separate plug-in manager program, which cannot be had here. The program
// starts it (Tools > Manage plugins) as: PluginManager.exe "PROGRAM PATH".
// It installs nothing: it lists the plug-ins in the Plugins folder beside that program.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PluginManager
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var folder = Path.Combine(Path.GetDirectoryName(args.Length > 0 ? args[0] : Application.ExecutablePath), "Plugins");
            var plugins = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.dll").Select(Path.GetFileName).ToArray() : new string[0];
            MessageBox.Show(plugins.Length == 0 ? "No plugins are installed in " + folder + "."
                                : "Plugins installed in " + folder + ":\n" + string.Join("\n", plugins), "Plugin manager");
        }
    }
}
