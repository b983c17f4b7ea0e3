using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using PluginBase;
using UniversalBlogManager.Properties;

namespace UniversalBlogManager
{
    /// <summary>
    /// State shared by the whole program: the debug switch and the saved accounts, which are kept
    /// encrypted in Settings.BlogProviders.
    /// </summary>
    public static class Globals
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("UniversalBlogManager accounts");

        /// <summary>
        /// The master password in force while protection is on; null until it is asked for or set.
        /// </summary>
        private static string _masterPassword;

        /// <summary>
        /// Set by /plugindebugmode: plug-in failures are shown in full to the plug-in developer.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// The saved accounts, empty when none are saved. With a master password in use it is
        /// asked for once and kept; a wrong one is asked again. When the prompt is not confirmed
        /// the application is shutting down and no accounts are given.
        /// </summary>
        public static List<LoginInfo> DecryptAccounts()
        {
            if (string.IsNullOrEmpty(Settings.Default.BlogProviders))
                return new List<LoginInfo>();

            var data = Convert.FromBase64String(Settings.Default.BlogProviders);
            if (!Settings.Default.UseMasterPassword)
                return Deserialize(ProtectedData.Unprotect(data, Salt, DataProtectionScope.CurrentUser));

            while (true)
            {
                var password = MasterPassword();
                if (password == null)
                    return new List<LoginInfo>();
                try
                {
                    return Deserialize(Crypt(data, password, false));
                }
                catch (CryptographicException)
                {
                    _masterPassword = null;
                }
                catch (SerializationException)
                {
                    _masterPassword = null;
                }
            }
        }

        /// <summary>
        /// Encrypts the accounts with the key that Settings.UseMasterPassword picks and saves them;
        /// an empty list saves an empty string. When the master password prompt is not confirmed
        /// the saved accounts stay as they are.
        /// </summary>
        public static void SaveAccounts(List<LoginInfo> accounts)
        {
            if (accounts.Count == 0)
            {
                Settings.Default.BlogProviders = string.Empty;
            }
            else
            {
                byte[] data;
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, accounts);
                    data = stream.ToArray();
                }
                var password = MasterPassword();
                if (password == null)
                    return;
                data = Settings.Default.UseMasterPassword
                           ? Crypt(data, password, true)
                           : ProtectedData.Protect(data, Salt, DataProtectionScope.CurrentUser);
                Settings.Default.BlogProviders = Convert.ToBase64String(data);
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// The master password for later saves and comparisons while protection is on.
        /// </summary>
        public static void SetMasterPassword(string password)
        {
            _masterPassword = password;
        }

        /// <summary>
        /// Whether the string is the master password in force ("" when protection is off).
        /// </summary>
        public static bool ComparePasswords(string password)
        {
            return password == MasterPassword();
        }

        public static void HandleInternalException(InternalException exc)
        {
            if (!DebugMode)
                MessageBox.Show("An unhandled exception occurred in the plugin. If the problem persists, contact the author of the plugin.", "Unhandled exception", MessageBoxButton.OK, MessageBoxImage.Error);
            else
            {
                var debugInfo = new wDebugInfo(exc);
                debugInfo.ShowDialog();
            }
        }

        /// <summary>
        /// With protection on, the master password, asked for once when it is not known yet; null
        /// when the prompt was not confirmed. Empty with protection off.
        /// </summary>
        private static string MasterPassword()
        {
            if (!Settings.Default.UseMasterPassword)
                return string.Empty;
            if (_masterPassword == null)
                _masterPassword = AskMasterPassword();
            return _masterPassword;
        }

        /// <summary>
        /// The password typed at the prompt; null when it was not confirmed (Exit or the close
        /// box, which shut the application down).
        /// </summary>
        private static string AskMasterPassword()
        {
            var dialog = new wMasterPassword();
            return dialog.ShowDialog() == true ? dialog.Response : null;
        }

        private static List<LoginInfo> Deserialize(byte[] data)
        {
            using (var stream = new MemoryStream(data))
                return (List<LoginInfo>)new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>
        /// AES with a key derived from the master password.
        /// </summary>
        private static byte[] Crypt(byte[] data, string password, bool encrypt)
        {
            using (var derived = new Rfc2898DeriveBytes(password, Salt, 10000))
            using (var aes = Aes.Create())
            {
                aes.Key = derived.GetBytes(32);
                aes.IV = derived.GetBytes(16);
                using (var transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                    return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
