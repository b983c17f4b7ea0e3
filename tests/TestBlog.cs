/*
 * Holds helpers shared by the tests. It reads the blog's address, user, password and other values
 * from the test project's appSettings. On first use it copies the WordPressNet plug-in's
 * application settings from that same config into the plug-in's Settings.Default. LogOnData builds
 * the dictionary that the plug-in's LogOn takes, and LogOn uses it on a new template.
 * AddCustomField edits a post by sending its own XML-RPC call. Read turns a form into the values
 * its controls would give back, and ControlTakes says whether a control accepts a component's
 * value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Net;
using PluginBase;
using WordPressNet;

namespace Tests
{
    /// <summary>
    /// The test blog's account, read from the test project's config, and the values a form's
    /// controls give back, as the program reads them.
    /// </summary>
    public static class TestBlog
    {
        /// <summary>
        /// Each property reads the config again on every call.
        /// </summary>
        public static string Address { get { return Setting("BlogAddress"); } }
        public static string User { get { return Setting("BlogUser"); } }
        public static string Password { get { return Setting("BlogPassword"); } }

        public static string Setting(string key)
        {
            // For a key that is absent from the config, the indexer returns null, so this line
            // throws instead of giving an empty value.
            return Config.AppSettings.Settings[key].Value;
        }

        /// <summary>
        /// Mono's configuration system does not reliably find the test domain's config file: it is
        /// opened by name, and the plug-in's settings from it are handed on here.
        /// </summary>
        static readonly Configuration Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        /// <summary>
        /// Config's initializer runs before this body, so the loop can read the section.
        /// </summary>
        static TestBlog()
        {
            // Each setting's XML inner text is written into the plug-in's settings under the same
            // name, so the service addresses and other values the plug-in reads come from the test
            // config.
            var section = (ClientSettingsSection)Config.GetSection("applicationSettings/WordPressNet.Properties.Settings");
            foreach (SettingElement setting in section.Settings)
                WordPressNet.Properties.Settings.Default[setting.Name] = setting.Value.ValueXml.InnerText;
        }

        public static Dictionary<string, object> LogOnData(string password)
        {
            // The password is a parameter so that tests can also log on with a wrong one.
            return new Dictionary<string, object> { { "address", Address }, { "username", User }, { "password", password } };
        }

        /// <summary>Gives a post or page a custom field, which the plug-in only reads.</summary>
        public static void AddCustomField(object postId, string key, string value)
        {
            // Sends wp.editPost with blog id 1, the test user and password, the post id, and a
            // custom_fields array holding one key/value pair. "xmlrpc.php" is appended to Address
            // with no separator, so the configured address must end in a slash.
            using (var client = new WebClient())
                client.UploadString(Address + "xmlrpc.php", "<methodCall><methodName>wp.editPost</methodName><params>" +
                    "<param><value><int>1</int></value></param><param><value><string>" + User + "</string></value></param>" +
                    "<param><value><string>" + Password + "</string></value></param><param><value><int>" + postId + "</int></value></param>" +
                    "<param><value><struct><member><name>custom_fields</name><value><array><data><value><struct>" +
                    "<member><name>key</name><value><string>" + key + "</string></value></member>" +
                    "<member><name>value</name><value><string>" + value + "</string></value></member>" +
                    "</struct></value></data></array></value></member></struct></value></param></params></methodCall>");
        }

        /// <summary>The plug-in's template logs on, as the program does it.</summary>
        public static WordPressApi LogOn()
        {
            // The cast lets tests call WordPressApi's own members directly.
            return (WordPressApi)new WordPressApi().LogOn(LogOnData(Password));
        }

        /// <summary>What each ModularUIControls control gives back for the value it was given.</summary>
        public static Dictionary<string, object> Read(IEnumerable<FormComponent> form)
        {
            // Component keys must be unique within a form, because ToDictionary throws on a
            // duplicate key.
            return form.ToDictionary(c => c.Key, c => ReadValue(c));
        }

        static object ReadValue(FormComponent c)
        {
            // A CheckBox gives a nullable bool, which is null unless Value is a bool. A date or
            // time gives the current time when empty and otherwise parses the text. An IntegerBox
            // gives 0 when empty or not a number, so "12" gives 12 and "x" gives 0. A category
            // display tree gives null. Any type not listed gives its string, or an empty string.
            switch (c.Type)
            {
                case ControlType.CheckBox:
                    return c.Value as bool?;
                case ControlType.DateSelector:
                case ControlType.TimeSelector:
                    return c.Value == null ? DateTime.Now : DateTime.Parse(c.Value.ToString());
                case ControlType.IntegerBox:
                    int number;
                    return c.Value != null && int.TryParse(c.Value.ToString(), out number) ? number : 0;
                case ControlType.SelectionBox:
                    // Unboxes the pair and keeps only its chosen string; the list of choices in
                    // Key is dropped. ControlTakes accepts a SelectionBox only when it holds this
                    // pair type.
                    return ((KeyValuePair<Collection<string>, string>)c.Value).Value;
                case ControlType.CategorySelectTree:
                    // Anything other than a collection of strings, including null, becomes an
                    // empty collection.
                    return c.Value as Collection<string> ?? new Collection<string>();
                case ControlType.CategoryDisplayTree:
                    return null;
                default:
                    return c.Value as string ?? string.Empty;
            }
        }
        /// <summary>Whether the ModularUIControls control of the component's type takes its value.</summary>
        public static bool ControlTakes(FormComponent c)
        {
            var value = c.Value;
            // Labels and text boxes accept null or a string. Password and multiline boxes need a
            // string. A LinkLabel needs an empty string or one that parses as a relative or
            // absolute URI. An IntegerBox accepts null or a value whose text parses as an int, so
            // 3 or "42" pass and "4.2" fails.
            switch (c.Type)
            {
                case ControlType.TextBox:
                case ControlType.MultilineLabel:
                case ControlType.Label:
                    return value == null || value is string;
                case ControlType.PasswordBox:
                case ControlType.MultilineTextBox:
                    return value is string;
                case ControlType.LinkLabel:
                    Uri uri;
                    return value is string && (value as string == string.Empty || Uri.TryCreate((string)value, UriKind.RelativeOrAbsolute, out uri));
                case ControlType.CheckBox:
                    return value == null || value is bool;
                case ControlType.DateSelector:
                case ControlType.TimeSelector:
                    return value == null || value is DateTime;
                case ControlType.IntegerBox:
                    int number;
                    return value == null || int.TryParse(value.ToString(), out number);
                case ControlType.SelectionBox:
                    return value is KeyValuePair<Collection<string>, string>;
                case ControlType.CategorySelectTree:
                    return value == null || value is Collection<string>;
                default:
                    // Any other type passes whenever it is a defined ControlType, so its value is
                    // not checked.
                    return Enum.IsDefined(typeof(ControlType), c.Type);
            }
        }
    }
}
