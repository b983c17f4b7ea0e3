/*
 * Tests the program's saved accounts and plug-in loader through Globals, Settings.Default and
 * PluginLoader, with no window. Accounts() builds two LoginInfo entries: one for the test blog,
 * and one for a loopback address on port 1. AssertSameAccounts compares two lists entry by entry,
 * in order. The account test saves and reads back with the master-password setting off, on, and
 * off again. At the end it turns the setting off and clears the master password, because
 * Settings.Default is shared with the other tests. The loader tests load the Plugins folder beside
 * the program's assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PluginBase;
using UniversalBlogManager;
using UniversalBlogManager.Properties;
using WordPressNet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's core, without a window: saved accounts and plug-in loading.
    /// </summary>
    [Collection("blog")]
    public class ProgramTests
    {
        /// <summary>
        /// Builds a new list on each call, so one copy can be saved while another serves as the
        /// expected value. The second account's address gives the test a plain string to search for
        /// in the stored text.
        /// </summary>
        static List<LoginInfo> Accounts()
        {
            return new List<LoginInfo>
                {
                    new LoginInfo(TestBlog.LogOnData(TestBlog.Password), "WordPressNet.WordPressApi", "WordPress", true, "first"),
                    new LoginInfo(new Dictionary<string, object> { { "address", "http://127.0.0.1:1/" } }, "Other", "Other", false, "second")
                };
        }

        static void AssertSameAccounts(List<LoginInfo> expected, List<LoginInfo> actual)
        {
            // Each account becomes one string of id, plug-in identifier, Remember (as "True" or
            // "False") and address. Lists of different order or length therefore differ.
            Assert.Equal(expected.Select(a => a.Id + a.PluginIdentifier + a.Remember + a["address"]), actual.Select(a => a.Id + a.PluginIdentifier + a.Remember + a["address"]));
        }

        [Fact]
        public void AccountsAreSavedEncryptedAndReadBack()
        {
            Settings.Default.UseMasterPassword = false;
            Globals.SetMasterPassword(string.Empty);
            // With no master password set, the saved text must still not show the second account's
            // address, so the accounts are not stored as readable text.
            Globals.SaveAccounts(Accounts());
            Assert.DoesNotContain("127.0.0.1", Settings.Default.BlogProviders);
            AssertSameAccounts(Accounts(), Globals.DecryptAccounts());
            Assert.True(Globals.ComparePasswords(string.Empty));

            // The decrypted list is saved again in each later round, so each round encrypts what
            // the previous round read back.
            var plain = Globals.DecryptAccounts();
            // The master password is set before the setting is turned on, so the next save already
            // has a password to use.
            Globals.SetMasterPassword("secret");
            Settings.Default.UseMasterPassword = true;
            Globals.SaveAccounts(plain);
            AssertSameAccounts(Accounts(), Globals.DecryptAccounts());
            Assert.True(Globals.ComparePasswords("secret"));
            // Once a master password is set, the empty string must no longer match.
            Assert.False(Globals.ComparePasswords(string.Empty));

            // The setting, not the remembered password, picks the key.
            Settings.Default.UseMasterPassword = false;
            Globals.SaveAccounts(plain);
            AssertSameAccounts(Accounts(), Globals.DecryptAccounts());
            Assert.True(Globals.ComparePasswords(string.Empty));

            // An empty list is stored as an empty string, and reading that back gives no accounts
            // rather than an error.
            Globals.SaveAccounts(new List<LoginInfo>());
            Assert.Equal(string.Empty, Settings.Default.BlogProviders);
            Assert.Empty(Globals.DecryptAccounts());
            // Leaves the setting off and the master password empty for the other tests that share
            // Settings.Default.
            Settings.Default.UseMasterPassword = false;
            Globals.SetMasterPassword(string.Empty);
        }

        [Fact]
        public void PluginsAreLoadedAndLogAccountsIn()
        {
            // Providers are matched by full type name, so the match holds even if the loaded type
            // is not the same Type object the test refers to. The second lookup must return the
            // very same template instance.
            PluginLoader.LoadPlugins();
            var template = Assert.Single(PluginLoader.AvailableProviders, p => p.GetType().FullName == typeof(WordPressApi).FullName);
            Assert.Same(template, PluginLoader.AvailableProviders.Single(p => p.GetType().FullName == typeof(WordPressApi).FullName));

            // The plug-in identifier comes from ProviderToIdentifier, so the account names the
            // plug-in as the loader knows it. Instantiate must then give a provider that has
            // logged on, as the "user @ address" identifier and a GetPosts(5) call show.
            var account = new LoginInfo(TestBlog.LogOnData(TestBlog.Password), PluginLoader.ProviderToIdentifier(template), template.PluginName, true, "id");
            var provider = PluginLoader.Instantiate(account);
            Assert.Equal(TestBlog.User + " @ " + TestBlog.Address, provider.AccountIdentifier);
            Assert.NotNull(((IPosts)provider).GetPosts(5));
            Assert.Contains(PluginLoader.GetAccountCreationFormForPlugin(account, account.PluginIdentifier), c => c.Key == "address");

            // An identifier that no loaded plug-in has must make Instantiate throw
            // UserFriendlyException.
            var unknown = new LoginInfo(TestBlog.LogOnData(TestBlog.Password), "No.Such.Plugin", "None", true, "id");
            Assert.Throws<UserFriendlyException>(() => PluginLoader.Instantiate(unknown));
        }
        [Fact]
        public void APluginThatCannotBeLoadedIsReportedToTheUser()
        {
            // Writes a text file named broken.dll into the Plugins folder, so loading must fail
            // with a message that names the file. The finally block removes the file, so later
            // loads are not affected.
            var bad = Path.Combine(Path.GetDirectoryName(typeof(PluginLoader).Assembly.Location), "Plugins", "broken.dll");
            File.WriteAllText(bad, "not an assembly");
            try
            {
                Assert.Contains("broken.dll", Assert.Throws<UserFriendlyException>(() => PluginLoader.LoadPlugins()).Message);
            }
            finally
            {
                File.Delete(bad);
            }
        }

        [Fact]
        public void TheIconResourcesLoad()
        {
            // Each of the three icon resources must load as an image 16 pixels wide.
            Assert.Equal(16, Resources.UBp2.Width);
            Assert.Equal(16, Resources.UBp3.Width);
            Assert.Equal(16, Resources.ViewIcon.Width);
        }
    }
}
