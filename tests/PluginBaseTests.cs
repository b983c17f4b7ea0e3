/*
 * Checks PluginBase types with xUnit: HTML stripping and decoding, constructor argument checks,
 * indexer lookups of extra values, and that Article and LoginInfo keep their data after a binary
 * serialisation round trip. RoundTrip is the only shared helper; every other test builds its
 * objects directly and asserts on them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using PluginBase;
using Xunit;

namespace Tests
{
    public class PluginBaseTests
    {
        /// <summary>
        /// Copies a value by serialising it with BinaryFormatter into memory and reading it back,
        /// so a test sees only what serialisation keeps.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // Rewinds the stream; without this, Deserialize would start at the end of the
                // written data and fail.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// In the last case the leading spaces and line break are dropped while the trailing tab
        /// and space stay; in the third, the unclosed "&lt;" and what follows it are kept.
        /// </summary>
        [Theory]
        [InlineData("x<b>y</b>", "xy")]
        [InlineData("a>b<c>", "a>b<c>")]
        [InlineData("a<b>c<d", "ac<d")]
        [InlineData(" \r\n <p>text</p>\t ", "text\t ")]
        public void StripTagsRemovesTagsUntilNoneIsClosed(string input, string expected)
        {
            Assert.Equal(expected, Support.StripTags(input));
        }

        [Fact]
        public void ArticleDecodesTitleChecksLinkAndSurvivesSerialisation()
        {
            var article = new Article("Tom &amp; Jerry", "<p>body</p>", null, new Dictionary<string, object> { { "postid", "7" } });
            Assert.Equal("Tom & Jerry", article.Title);
            // A null link comes back as an empty string.
            Assert.Equal(string.Empty, article.Link);
            article["postid"] = "8";
            article["new"] = 1;
            // A malformed address is rejected with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Article("t", "b", "http://[bad", new Dictionary<string, object>()));

            // The copy must carry the changed postid, the added key and the decoded title.
            var copy = RoundTrip(article);
            Assert.Equal("Tom & Jerry", copy.Title);
            Assert.Equal("<p>body</p>", copy.Body);
            Assert.Equal("8", copy["postid"]);
            Assert.Equal(1, copy["new"]);
            Assert.Equal(string.Empty, copy.Link);
        }

        [Fact]
        public void CommentRejectsBlankContentAndDecodesIt()
        {
            // Empty content counts as missing and throws ArgumentNullException, as does a null
            // extra-values dictionary.
            Assert.Throws<ArgumentNullException>(() => new Comment("", "s", CommentStatus.Hold, 1, "p", new Dictionary<string, object>()));
            Assert.Throws<ArgumentNullException>(() => new Comment("c", "s", CommentStatus.Hold, 1, "p", null));
            var comment = new Comment("a &lt;b&gt;", "s", CommentStatus.Approved, 1, "p", new Dictionary<string, object>());
            Assert.Equal("a <b>", comment.DecodedContent);
            // An absent key yields null rather than throwing.
            Assert.Null(comment["unknown"]);
            Assert.Empty(Comment.GetEmptyComment().Replies);
        }

        [Fact]
        public void CategoryChecksNameAndSubcategories()
        {
            // An empty name gives ArgumentException, while null subcategories give
            // ArgumentNullException.
            Assert.Throws<ArgumentException>(() => new Category("", new Collection<Category>(), null));
            Assert.Throws<ArgumentNullException>(() => new Category("n", null, null));
            Assert.Null(new Category("n", new Collection<Category>(), null)["categoryId"]);
        }

        [Fact]
        public void BlogOptionDecodesOnlyStrings()
        {
            Assert.Equal("a & b", new BlogOption("n", "t", "a &amp; b").Value);
            // Only strings are HTML-decoded; an int passes through unchanged and null stays null.
            Assert.Equal(5, new BlogOption("n", "t", 5).Value);
            Assert.Null(new BlogOption("n", "t", null).Value);
        }

        [Fact]
        public void PluginInfoRequiresEveryValue()
        {
            var version = new Version(1, 0);
            var address = new Uri("http://127.0.0.1/");
            // Each of the five values is left out in turn; an empty string counts as missing, just
            // as null does.
            Assert.Throws<ArgumentNullException>(() => new PluginInfo("", "p", "a", version, address));
            Assert.Throws<ArgumentNullException>(() => new PluginInfo("n", "", "a", version, address));
            Assert.Throws<ArgumentNullException>(() => new PluginInfo("n", "p", null, version, address));
            Assert.Throws<ArgumentNullException>(() => new PluginInfo("n", "p", "a", null, address));
            Assert.Throws<ArgumentNullException>(() => new PluginInfo("n", "p", "a", version, null));
            Assert.Throws<ArgumentNullException>(() => new PluginInfo((IProvider)null));
        }

        [Fact]
        public void LoginInfoSurvivesSerialisation()
        {
            var info = new LoginInfo(new Dictionary<string, object> { { "address", "http://127.0.0.1/" }, { "remember", true } }, "plugin", "name", true, "id1");
            var copy = RoundTrip(info);
            Assert.Equal("plugin", copy.PluginIdentifier);
            Assert.Equal("name", copy.PluginName);
            Assert.True(copy.Remember);
            Assert.Equal("id1", copy.Id);
            Assert.Equal("http://127.0.0.1/", copy["address"]);
            Assert.Null(copy["missing"]);
        }
    }
}
