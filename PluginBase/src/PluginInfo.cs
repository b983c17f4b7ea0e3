/*
 * Holds a fixed snapshot of the descriptive data for one plugin: name, provider, author, version
 * and address. The explicit constructor rejects a null or empty name, provider or author, and a
 * null version or address. The IProvider constructor copies the provider's properties once with no
 * such checks. The properties are read-only afterwards.
 */
using System;

namespace PluginBase
{
    /// <summary>
    /// Exists for convenience - a small class that contains some infos about an <see cref="IProvider"/>
    /// </summary>
    public class PluginInfo
    {
        #region private fields

        /// <summary>
        /// Describes the name of the plugin
        /// </summary>
        private readonly string _pluginName;

        private readonly Uri _pluginAddress;
        private readonly Version _pluginVersion;
        private readonly string _pluginAuthor;
        private readonly string _pluginProvider;
        #endregion
        #region properties
        public string PluginProvider
        {
            get { return _pluginProvider; }
        }

        public string PluginName
        {
            get { return _pluginName; }
        }

        public string PluginAuthor
        {
            get { return _pluginAuthor; }
        }

        public Version PluginVersion
        {
            get { return _pluginVersion; }
        }

        public Uri PluginAddress
        {
            get { return _pluginAddress; }
        }
        #endregion

        public PluginInfo(string name, string provider, string author, Version version, Uri address)
        {
            // Empty strings are rejected like null, and both throw ArgumentNullException naming
            // the parameter.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (string.IsNullOrEmpty(provider))
                throw new ArgumentNullException("provider");
            if (string.IsNullOrEmpty(author))
                throw new ArgumentNullException("author");
            if (version == null)
                throw new ArgumentNullException("version");
            if (address == null)
                throw new ArgumentNullException("address");

            _pluginName = name;
            _pluginAuthor = author;
            _pluginAddress = address;
            _pluginVersion = version;
            _pluginProvider = provider;
        }

        /// <summary>
        /// Each property is read once here, so later changes on the provider do not show in this
        /// instance.
        /// </summary>
        public PluginInfo(IProvider plugin)
        {
            if (plugin == null)
                throw new ArgumentNullException("plugin");

            _pluginName = plugin.PluginName;
            _pluginAuthor = plugin.PluginAuthor;
            // IProvider documents that MoreInfo may be null, so PluginAddress can be null when
            // built through this constructor. It cannot be null when built through the explicit
            // one.
            _pluginAddress = plugin.MoreInfo;
            _pluginVersion = plugin.Version;
            _pluginProvider = plugin.ProviderName;
        }
    }
}
