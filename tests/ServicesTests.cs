/*
 * Checks the plug-in's statistics and the program's error reports against the local services that
 * the test run starts. The stats test writes the StatsData file and logs on. It then expects one
 * table per kind, listing the test blog's rows in file order followed by a "Total visits" row that
 * sums their counts. The theory points one service address elsewhere, expects every table to hold
 * only the unavailable entry, and then puts the address back. The report test takes the support
 * endpoint from the program's own config and finds its message in the SupportReports file.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using PluginBase;
using UniversalBlogManager;
using UniversalBlogManager.ServiceReference1;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that reach outside services, here the stand-in of stubs/Services that run-tests.sh starts.
    /// </summary>
    [Collection("blog")]
    public class ServicesTests
    {
        [Fact]
        public void StatsComeFromTheStatsServiceWithTheKeyFromTheKeyService()
        {
            // Each line holds a host, a kind of table, a day, a name and a count, separated by
            // tabs. The last line belongs to another host, so its count of 99 must not reach any
            // table.
            File.WriteAllText(TestBlog.Setting("StatsData"),
                "127.0.0.1\tpostviews\t2026-12-10\tHello world!\t5\n" +
                "127.0.0.1\tpostviews\t2026-12-10\tAbout\t2\n" +
                "127.0.0.1\tsearchterms\t2026-12-11\twordpress\t3\n" +
                "127.0.0.1\tclicks\t2026-12-11\thttp://example.org/\t4\n" +
                "127.0.0.1\treferrers\t2026-12-12\thttp://search.example/\t7\n" +
                "other.example\tpostviews\t2026-12-10\tElsewhere\t99\n");
            var stats = ((IStats)TestBlog.LogOn()).GetStats();

            // The post view counts 5 and 2 give a total row of 7. Each other table has a single
            // row, so its total equals that row's count.
            Assert.Equal(new[] { "Hello world!:5", "About:2", "Total visits:7" }, Entries(stats["Posts & Pages"]));
            Assert.Equal(new[] { "wordpress:3", "Total visits:3" }, Entries(stats["Search terms"]));
            Assert.Equal(new[] { "http://example.org/:4", "Total visits:4" }, Entries(stats["Clicks"]));
            Assert.Equal(new[] { "http://search.example/:7", "Total visits:7" }, Entries(stats["Referrers"]));
        }

        /// <summary>
        /// Turns a table into "name:count" strings in order, so both the order and the values of
        /// the rows are compared.
        /// </summary>
        static string[] Entries(Collection<StatItem> table)
        {
            return table.Select(i => i.Name + ":" + i.Count).ToArray();
        }

        [Theory]
        [InlineData("ApiKeyServiceUrl")]
        [InlineData("StatsServiceUrl")]
        public void StatsWithoutAServiceAreTheUnavailableEntry(string setting)
        {
            // This is the plug-in's shared Settings.Default, which TestBlog's static constructor
            // fills from the test config.
            var settings = WordPressNet.Properties.Settings.Default;
            var address = settings[setting];
            // Whether the key service or the stats service is pointed elsewhere, every table must
            // come back as the single "Unable to retrieve stats." entry.
            settings[setting] = "http://127.0.0.1:9/";
            try
            {
                var stats = ((IStats)TestBlog.LogOn()).GetStats();
                Assert.All(stats.Values, table => Assert.Equal("Unable to retrieve stats.", Assert.Single(table).Name));
            }
            finally
            {
                // Puts the original address back even when an assertion fails, since the settings
                // object is shared with the other tests.
                settings[setting] = address;
            }
        }
        [Fact]
        public void ErrorReportReachesTheSupportServiceThatTheProgramsConfigNames()
        {
            // Opens the config belonging to the program's assembly and takes the single client
            // endpoint whose contract is the support service. That endpoint must use
            // basicHttpBinding.
            var config = ConfigurationManager.OpenExeConfiguration(typeof(PluginLoader).Assembly.Location);
            var endpoint = ServiceModelSectionGroup.GetSectionGroup(config).Client.Endpoints.Cast<ChannelEndpointElement>()
                .Single(e => e.Contract == "ServiceReference1.TELRITRASupportServiceSoap");
            Assert.Equal("basicHttpBinding", endpoint.Binding);
            // A new Guid makes the message unique, so the final check finds this run's report and
            // not an earlier one.
            var message = "report " + Guid.NewGuid();

            // The client is built from a new BasicHttpBinding and the endpoint's address, not from
            // the config entry by name.
            var client = new TELRITRASupportServiceSoapClient(new BasicHttpBinding(), new EndpointAddress(endpoint.Address));
            Assert.True(client.ReportError("UBM3", "3.0", message, string.Empty));
            client.Close();
            // The report must appear in the file as product, version and message joined by tabs.
            Assert.Contains("UBM3\t3.0\t" + message, File.ReadAllText(TestBlog.Setting("SupportReports")));
        }
    }
}
