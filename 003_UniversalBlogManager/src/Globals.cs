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
        /// The master password in force; null until it is asked for, empty for the default
        /// encryption.
        /// </summary>
        private static string _masterPassword;

        /// <summary>
        /// Set by /plugindebugmode: plug-in failures are shown in full to the plug-in developer.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// The saved accounts, empty when none are saved. With a master password in use it is
        /// asked for once and kept; a wrong one is asked again.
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
                if (_masterPassword == null)
                    _masterPassword = AskMasterPassword();
                try
                {
                    return Deserialize(Crypt(data, _masterPassword, false));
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
        /// Encrypts the accounts with the key in force and saves them; an empty list saves an
        /// empty string.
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
                data = string.IsNullOrEmpty(_masterPassword)
                           ? ProtectedData.Protect(data, Salt, DataProtectionScope.CurrentUser)
                           : Crypt(data, _masterPassword, true);
                Settings.Default.BlogProviders = Convert.ToBase64String(data);
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// The key for later saves; an empty string means the default encryption.
        /// </summary>
        public static void SetMasterPassword(string password)
        {
            _masterPassword = password;
        }

        /// <summary>
        /// Whether the string is the master password in force ("" when none is set).
        /// </summary>
        public static bool ComparePasswords(string password)
        {
            return password == (_masterPassword ?? string.Empty);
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

        private static string AskMasterPassword()
        {
            var dialog = new wMasterPassword();
            dialog.ShowDialog();
            return dialog.Response ?? string.Empty;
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
