/*
 * Runs each WordPress plug-in job against the test blog through the PluginBase interfaces. The
 * tests cast these from one WordPressApi that each test instance logs on in a field initializer.
 * Titles get a random suffix, so items left by earlier runs do not clash with new ones. The
 * helpers build new posts and pages from the values their empty edit forms give back through
 * TestBlog.Read, then override status and tags or parent. The tests that create posts, pages,
 * categories or comments delete them again, some in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using PluginBase;
using WordPressNet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every job of the WordPress plug-in against the test blog, through PluginBase's interfaces on
    /// the provider that the template's LogOn gives, as the program calls them.
    /// </summary>
    [Collection("blog")]
    public class WordPressTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own logged-on
        /// provider.
        /// </summary>
        readonly WordPressApi _api = TestBlog.LogOn();

        static string Unique(string prefix)
        {
            // Adds the first eight of the Guid's 32 hex digits, giving a title like "Post
            // 1a2b3c4d". This keeps Single lookups by title unambiguous.
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        Article NewPost(string title, string tags)
        {
            // A null post gives the form for a new post. Its read-back values carry every field
            // the plug-in expects, and only status and tags are changed.
            var values = TestBlog.Read(((IPosts)_api).GetPostEditForm(null));
            values["post_status"] = "Publish";
            values["mt_keywords"] = tags;
            return new Article(title, "<p>body</p>", string.Empty, values);
        }

        Article NewPage(string title, string parentTitle)
        {
            // The parent is named by its title; the tests pass "None" for a top-level page.
            var values = TestBlog.Read(((IPages)_api).GetPageEditForm(null));
            values["page_status"] = "Publish";
            values["wp_page_parent_title"] = parentTitle;
            return new Article(title, "<p>page</p>", string.Empty, values);
        }

        static IEnumerable<Category> Flatten(IEnumerable<Category> tree)
        {
            // Flattens depth-first with each category before its subcategories, so A holding B
            // gives A, B.
            return tree.SelectMany(c => new[] { c }.Concat(Flatten(c.SubCategories)));
        }

        [Fact]
        public void LogOnGivesTheAccountAndRefusesBadInput()
        {
            Assert.Equal(TestBlog.User + " @ " + TestBlog.Address, _api.AccountIdentifier);
            // Two separate logons to the same account must compare equal.
            Assert.Equal(TestBlog.LogOn(), _api);

            // A wrong password gives a UserFriendlyException that mentions the password. An empty
            // address gives an InternalException with this exact message.
            var wrong = Assert.Throws<UserFriendlyException>(() => new WordPressApi().LogOn(TestBlog.LogOnData("wrong")));
            Assert.Contains("password", wrong.Message);
            var data = TestBlog.LogOnData(TestBlog.Password);
            data["address"] = "";
            Exception empty = Assert.Throws<InternalException>(() => new WordPressApi().LogOn(data));
            Assert.Equal("Blog address is not specified", empty.Message);
        }

        [Fact]
        public void PostsAreCreatedListedEditedSavedAndDeleted()
        {
            IPosts posts = _api;
            var post = NewPost(Unique("Post"), "alpha");
            posts.CreatePost(post);
            Assert.True(posts.PostExistsAtProvider(post));
            // Only the 20 latest posts are fetched, and the new post must be among them.
            var listed = posts.GetPosts(20).Single(p => p.Title == post.Title);

            // The edit starts from the values of the listed post's edit form, with only the title
            // and body replaced.
            var edited = new Article(post.Title + " edited", "<p>new body</p>", string.Empty, TestBlog.Read(posts.GetPostEditForm(listed)));
            Assert.True(posts.EditPost(listed, edited));
            // The post is found again by its id, because its title has just changed.
            listed = posts.GetPosts(20).Single(p => p["postid"].Equals(listed["postid"]));
            Assert.Equal(post.Title + " edited", listed.Title);

            // Saving to a temporary file and loading back must keep the title, the post id and the
            // link.
            var path = Path.GetTempFileName();
            posts.SavePost(listed, path);
            var loaded = posts.LoadPost(path);
            Assert.Equal(listed.Title, loaded.Title);
            Assert.Equal(listed["postid"], loaded["postid"]);
            Assert.Equal(listed.Link, loaded.Link);
            // A file's data may hold only what a post is made of.
            posts.SavePost(new Article("t", "b", string.Empty, new Dictionary<string, object> { { "address", new Uri(TestBlog.Address) } }), path);
            Assert.Throws<InternalException>(() => posts.LoadPost(path));

            // After deletion, the title must be gone from the 20 latest posts.
            Assert.True(posts.DeletePost(listed));
            Assert.DoesNotContain(posts.GetPosts(20), p => p.Title == listed.Title);
        }

        [Fact]
        public void PagesAreCreatedUnderTheirParentEditedSavedAndDeleted()
        {
            IPages pages = _api;
            var parent = NewPage(Unique("Parent"), "None");
            pages.CreatePage(parent);
            var child = NewPage(Unique("Child"), parent.Title);
            pages.CreatePage(child);

            // CreatePage must have stored the new page's page_id on the Article, which the custom
            // field call needs.
            TestBlog.AddCustomField(child["page_id"], "mood", "calm");
            var listed = pages.GetPages().Single(p => p.Title == child.Title);
            // The status is lower-cased and "published" is mapped to "publish", so either wording
            // passes.
            Assert.Equal("publish", listed["page_status"].ToString().ToLower().Replace("published", "publish"));
            // Both ids are compared as text, so the check does not depend on the types they are
            // stored as.
            Assert.Equal(parent["page_id"].ToString(), listed["wp_page_parent_id"].ToString());
            Assert.True(pages.PageExistsAtProvider(listed));
            // The page must have exactly one custom field, holding the key and value added above
            // and a positive integer id given as text.
            var field = Assert.Single((Collection<CustomField>)listed["customfields"]);
            Assert.Equal("mood calm", field.Key + " " + field.Value);
            Assert.True(int.Parse(field.Id) > 0);

            var values = TestBlog.Read(pages.GetPageEditForm(listed));
            values["excerpt"] = "short";
            // The order is given as the int 3 and read back as a value whose text is "3". The
            // parent's title is expected back from the stored parent.
            values["wp_page_order"] = 3;
            Assert.True(pages.EditPage(listed, new Article(child.Title, "<p>edited</p>", string.Empty, values)));
            var edited = pages.GetPages().Single(p => p.Title == child.Title);
            Assert.Equal("short", edited["excerpt"]);
            Assert.Equal("3", edited["wp_page_order"].ToString());
            Assert.Equal(parent.Title, edited["wp_page_parent_title"]);

            var path = Path.GetTempFileName();
            pages.SavePage(edited, path);
            // The page id must survive a save and load through the file.
            Assert.Equal(edited["page_id"], pages.LoadPage(path)["page_id"]);
            pages.SavePage(new Article("t", "b", string.Empty, new Dictionary<string, object> { { "address", new Uri(TestBlog.Address) } }), path);
            Assert.Throws<InternalException>(() => pages.LoadPage(path));

            // The child is deleted before its parent, which is found again through GetPages.
            Assert.True(pages.DeletePage(edited));
            Assert.True(pages.DeletePage(pages.GetPages().Single(p => p.Title == parent.Title)));
            Assert.DoesNotContain(pages.GetPages(), p => p.Title == child.Title);

            // Every page is listed, not only the ten that the server sends by default.
            var many = Enumerable.Range(0, 11).Select(i => NewPage(Unique("Page"), "None")).ToList();
            // Titles are gathered before the eleven pages are deleted, and the check runs after
            // that. The pages are therefore removed whether or not the check passes.
            many.ForEach(pages.CreatePage);
            var titles = pages.GetPages().Select(p => p.Title).ToList();
            many.ForEach(p => pages.DeletePage(p));
            // Every one of the eleven created titles must be in the listing.
            Assert.Subset(new HashSet<string>(titles), new HashSet<string>(many.Select(p => p.Title)));
        }

        [Fact]
        public void CategoriesFormATreeAndAreCreatedAndDeleted()
        {
            ICategories categories = _api;
            var parentName = Unique("Parent");
            var form = TestBlog.Read(categories.GetNewCategoryForm());
            form["name"] = parentName;
            categories.CreateCategory(form);
            // A fault in the server's reply, here for a blank name, is reported.
            form["name"] = "";
            // The same form with a blank name must fail, with a message saying the category could
            // not be created.
            Assert.Contains("could not be created", Assert.Throws<InternalException>(() => categories.CreateCategory(form)).Message);
            var childForm = TestBlog.Read(categories.GetNewCategoryForm());
            // A fresh form's parent selection must already list the new category among its
            // choices, which are held in the pair's Key.
            Assert.Contains(parentName, ((KeyValuePair<Collection<string>, string>)categories.GetNewCategoryForm().Single(c => c.Key == "parent").Value).Key);
            childForm["name"] = Unique("Child");
            // The parent is named by its name, not by an id.
            childForm["parent"] = parentName;
            categories.CreateCategory(childForm);

            var parent = categories.GetCategories().Single(c => c.Name == parentName);
            // GetCategories returns a tree, so the child must be the parent's one subcategory.
            var child = Assert.Single(parent.SubCategories);
            Assert.Equal(childForm["name"], child.Name);

            Assert.True(categories.DeleteCategory(child));
            Assert.True(categories.DeleteCategory(parent));
            // Flatten searches every level, so a leftover child would also be found.
            Assert.DoesNotContain(Flatten(categories.GetCategories()), c => c.Name == parentName);
        }

        [Fact]
        public void TagsComeFromPosts()
        {
            // Spaces are removed, so the tag is a single word such as "tag1a2b3c4d".
            var tag = Unique("tag").Replace(" ", "");
            var post = NewPost(Unique("Tagged"), tag);
            ((IPosts)_api).CreatePost(post);
            try
            {
                // A tag used by a post must appear in GetTags.
                Assert.Contains(((ITags)_api).GetTags(), t => t.Name == tag);
            }
            finally
            {
                ((IPosts)_api).DeletePost(post);
            }
        }

        [Fact]
        public void CommentsAreCreatedRepliedModeratedEditedAndDeleted()
        {
            ITotalComments comments = _api;
            var post = NewPost(Unique("Commented"), "");
            ((IPosts)_api).CreatePost(post);
            // Records each event in the order it is raised, so the final check covers both which
            // events fire and their sequence.
            var raised = new List<string>();
            comments.EditCommentEvent += (s, e) => raised.Add("edit " + e.Comment.Content);
            comments.ReplyCommentEvent += (s, e) => raised.Add("reply " + e.Comment.Content);
            comments.DeleteCommentEvent += (s, e) => raised.Add("delete " + e.Comment.Content);
            comments.RefreshCommentsEvent += (s, e) => raised.Add("refresh");
            try
            {
                // A null parent creates a top-level comment. The reply below names the first
                // comment as its parent.
                comments.CreateComment(post, null, new Comment("first", null, CommentStatus.Approved, 0, post.Title, new Dictionary<string, object>()));
                var first = Assert.Single(comments.GetComments(post));
                comments.CreateComment(post, first, new Comment("answer", null, CommentStatus.Approved, 0, post.Title, new Dictionary<string, object>()));
                // GetComments returns top-level comments only, with replies nested under Replies.
                first = Assert.Single(comments.GetComments(post));
                Assert.Equal("answer", Assert.Single(first.Replies).Content);

                // The creation date is kept, to check that changing the status leaves it as it
                // was.
                var created = (DateTime)first["date_created_gmt"];
                // The menu command name is used as it stands; it puts the comment on Hold and
                // raises a refresh event.
                comments.CommentContextMenuListener("unaprove", first);
                first = Assert.Single(comments.GetComments(post));
                Assert.Equal(CommentStatus.Hold, first.Status);
                Assert.Equal(created, first["date_created_gmt"]);
                comments.CommentContextMenuListener("approve", first);
                comments.CommentContextMenuListener("edit", first);
                comments.CommentContextMenuListener("reply", first);
                comments.CommentContextMenuListener("delete", first);
                // The approve and unaprove commands each raise one refresh. The edit, reply and
                // delete commands only raise their events with the comment's content. The comment
                // therefore still exists for EditComment below.
                Assert.Equal(new[] { "refresh", "refresh", "edit first", "reply first", "delete first" }, raised);

                Assert.True(comments.EditComment(first, new Comment("changed", null, CommentStatus.Approved, 0, post.Title, new Dictionary<string, object>()), CommentStatus.Approved));
                // The changed content must show among the latest comments across the blog.
                Assert.Contains(comments.GetLatestComments(), c => c.Content == "changed");
                Assert.True(comments.DeleteComment(first));
                Assert.DoesNotContain(comments.GetComments(post), c => c.Content == "changed");
            }
            finally
            {
                ((IPosts)_api).DeletePost(post);
            }
        }

        [Fact]
        public void OptionsSetTheBlogTitle()
        {
            IOptions options = _api;
            var title = Unique("Blog");
            // All option values are read back and only blog_title is changed, so SetOptions
            // receives the full set.
            var values = TestBlog.Read(options.GetOptions());
            values["blog_title"] = title;
            options.SetOptions(values);
            Assert.Equal(title, options.GetOptions().Single(c => c.Key == "blog_title").Value);

            // The author that tests/blog.sh adds may not change options, and is told so.
            var data = TestBlog.LogOnData("author-pass");
            data["username"] = "author";
            Assert.Throws<InternalException>(() => ((IOptions)new WordPressApi().LogOn(data)).SetOptions(values));
        }

        [Fact]
        public void UploadedFileLandsOnTheBlog()
        {
            var name = Unique("image").Replace(" ", "") + ".png";
            var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
            // The returned URL must start with the blog address and end with the unique file name.
            var url = _api.UploadFile(name, "image/png", png, false);
            Assert.StartsWith(TestBlog.Address, url);
            Assert.EndsWith(name, url);
            // GetMediaLibrary builds MediaItems, which hold WPF ImageSources: it runs on Windows only.
        }

        [Fact]
        public void FormsUseOnlyValuesTheirControlsTake()
        {
            var post = NewPost(Unique("Form"), "form");
            ((IPosts)_api).CreatePost(post);
            var page = NewPage(Unique("Form"), "None");
            ((IPages)_api).CreatePage(page);
            try
            {
                var listedPost = ((IPosts)_api).GetPosts(20).Single(p => p.Title == post.Title);
                var listedPage = ((IPages)_api).GetPages().Single(p => p.Title == page.Title);
                // This account uses the identifier "WordPressNet" with Remember off, for the login
                // check and the account creation forms.
                var account = new LoginInfo(TestBlog.LogOnData(TestBlog.Password), "WordPressNet", "WordPress", false, "1");
                var forms = new[]
                {
                    ((IPosts)_api).GetPostDisplayForm(listedPost), ((IPosts)_api).GetPostEditForm(listedPost), ((IPosts)_api).GetPostEditForm(null),
                    ((IPages)_api).GetPageDisplayForm(listedPage), ((IPages)_api).GetPageEditForm(listedPage), ((IPages)_api).GetPageEditForm(null),
                    _api.GetCategoriesDisplayForm(_api.GetCategories().First()), _api.GetTagsDisplayForm(_api.GetTags().First()),
                    _api.GetVerifyLoginForm(account), new WordPressApi().GetAccountCreationForm(account), new WordPressApi().GetAccountCreationForm(null),
                };
                // Every component of every form must pass ControlTakes. The message names the
                // type, key and value of the first one that fails.
                foreach (var component in forms.SelectMany(f => f))
                    Assert.True(TestBlog.ControlTakes(component), component.Type + " " + component.Key + " " + component.Value);
            }
            finally
            {
                ((IPosts)_api).DeletePost(post);
                ((IPages)_api).DeletePage(page);
            }
        }
        [Fact]
        public void Iso8601DatesRoundTripAndUnknownTextIsNow()
        {
            var date = new DateTime(2026, 3, 9, 14, 7, 5);
            // The expected text has no separators in the date part and keeps the colons in the
            // time.
            Assert.Equal("20260309T14:07:05", WordPressNet.Support.DateTimeToIso8601(date));
            Assert.Equal(date, WordPressNet.Support.DateTimeFromIso8601("20260309T14:07:05"));
            // Text in another layout, here with hyphens, gives the current time, which is checked
            // within a minute on either side.
            Assert.InRange(WordPressNet.Support.DateTimeFromIso8601("2026-03-09"), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }
    }
}
