/*
 * Scans the Plugins folder next to the running assembly and keeps one instance of each concrete
 * IProvider type that has a public parameterless constructor. These instances are templates. An
 * account names its template by the type's full name, and Instantiate calls LogOn on that template
 * to get a logged-in provider. An assembly that fails to load stops the scan with a
 * UserFriendlyException, and the providers found so far stay in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using PluginBase;

namespace UniversalBlogManager
{
    /// <summary>
    /// Loads the plug-ins from the Plugins folder beside the program and logs accounts in through
    /// them.
    /// </summary>
    public static class PluginLoader
    {
        /// <summary>
        /// Shared by every caller; LoadPlugins refills it.
        /// </summary>
        private static readonly List<IProvider> Providers = new List<IProvider>();

        /// <summary>
        /// One not-logged-in template of each installed provider.
        /// </summary>
        public static List<IProvider> AvailableProviders
        {
            // Returns the live list, not a copy.
            get { return Providers; }
        }

        public static void LoadPlugins()
        {
            // Cleared first, so calling LoadPlugins again does not duplicate templates.
            Providers.Clear();
            var folder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Plugins");
            // Without the folder the list stays empty.
            if (!Directory.Exists(folder))
                return;

            foreach (var file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // The types that did load still count; a provider among the others is lost.
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (Exception e)
                {
                    // The remaining files are not scanned.
                    throw new UserFriendlyException("The plugin " + Path.GetFileName(file) + " could not be loaded: " + e.Message);
                }

                // Interfaces, abstract classes and types without a parameterless constructor are
                // skipped.
                foreach (var type in types.Where(t => typeof(IProvider).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    try
                    {
                        Providers.Add((IProvider)Activator.CreateInstance(type));
                    }
                    catch (TargetInvocationException e)
                    {
                        // A constructor that throws is reported with its inner message.
                        throw new InternalException(e.InnerException.Message);
                    }
                }
            }
        }

        public static string ProviderToIdentifier(IProvider provider)
        {
            // For example, a class Blog in namespace Acme yields "Acme.Blog".
            return provider.GetType().FullName;
        }

        /// <summary>
        /// Logs the account on through the template of its plug-in.
        /// </summary>
        public static IProvider Instantiate(LoginInfo info)
        {
            // PluginName is used only in the error message when no template matches.
            return FindTemplate(info.PluginIdentifier, info.PluginName).LogOn(info.Data);
        }

        public static Collection<FormComponent> GetAccountCreationFormForPlugin(LoginInfo info, string identifier)
        {
            // The identifier also serves as the name in the error message.
            return FindTemplate(identifier, identifier).GetAccountCreationForm(info);
        }

        private static IProvider FindTemplate(string identifier, string name)
        {
            // When two assemblies define the same full name, the first one loaded wins.
            var template = Providers.FirstOrDefault(p => ProviderToIdentifier(p) == identifier);
            if (template == null)
                throw new UserFriendlyException("The plugin " + name + " is not installed.");
            return template;
        }
    }
}
