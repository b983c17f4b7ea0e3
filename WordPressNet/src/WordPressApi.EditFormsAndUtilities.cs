/*
 * Builds the editing forms for posts, pages, comments and new categories as ordered lists of
 * FormComponent descriptors. Each descriptor pairs a control type, a field key, an initial value
 * and a label; edit forms take their values from the article's fields, and a null argument yields
 * a blank form with defaults. GetEmbedCode turns an embed descriptor into markup, either as a
 * fixed shortcode, through a modal insert window, or by checking clipboard text. The rest are
 * identity, disposal and credential helpers, plus static parsers that walk XML-RPC response
 * documents into authors and a blog map, and that rebuild comment reply trees and category trees
 * from flat lists by matching parent ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml.Linq;
using PluginBase;

namespace WordPressNet
{
    public sealed partial class WordPressApi:IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
    {
        #region Posts Forms
        /// <summary>
        /// Each component's key is the same string used to read the article's field, such as
        /// "wp_slug". A null post gives a blank form with Draft status and both checkboxes ticked.
        /// </summary>
        public Collection<FormComponent> GetPostEditForm(Article postToEdit)
        {
            if (postToEdit != null)
            {
                string articleStatus;
                // post_status may hold either a raw string or an ArticleStatus value; a string is
                // used unchanged.
                if (postToEdit["post_status"] is string) articleStatus = (string)postToEdit["post_status"];
                else
                {
                    // Any other type here makes the enum cast throw InvalidCastException.
                    var status = (ArticleStatus)postToEdit["post_status"];
                    // Published is mapped to "Publish" so it matches an entry in the status list
                    // below. Other values use their enum name, so Pending becomes "Pending".
                    articleStatus = status == ArticleStatus.Published ? "Publish" : postToEdit["post_status"].ToString();
                }
                // The DateTime casts throw if those fields are missing or hold another type. The
                // "as" casts give null instead of throwing, and wp_password is passed as the raw
                // object.
                return new Collection<FormComponent>
                    {
                        new FormComponent(ControlType.DateSelector, "dateCreated", (DateTime)postToEdit["dateCreated"], "Date"),
                        new FormComponent(ControlType.TimeSelector, "timeCreated", (DateTime)postToEdit["timeCreated"], "Time"),
                        new FormComponent(ControlType.TextBox, "mt_keywords", postToEdit["mt_keywords"] as string, "Tags"),
                        new FormComponent(ControlType.TextBox, "wp_slug", postToEdit["wp_slug"] as string, "Slug"),
                        new FormComponent(ControlType.CategorySelectTree, "categories", postToEdit["categories"] as Collection<string>, "Categories"),
                        new FormComponent(ControlType.MultilineTextBox, "mt_excerpt", postToEdit["mt_excerpt"] as string, "Excerpt"),
                        new FormComponent(ControlType.TextBox, "wp_password", postToEdit["wp_password"], "Password"),
                        new FormComponent(ControlType.SelectionBox, "post_status", new KeyValuePair<Collection<string>, string>(new Collection<string> { "Draft", "Publish", "Private", "Pending" }, articleStatus), "Status"),
                        new FormComponent(ControlType.CheckBox, "mt_allow_pings", postToEdit["mt_allow_pings"] as bool?, "Allow pings"),
                        new FormComponent(ControlType.CheckBox, "mt_allow_comments", postToEdit["mt_allow_comments"] as bool?, "Allow comments"),
                    };
            }
            // A new post starts with null date and time, unlike a new page, which gets
            // DateTime.Now.
            return new Collection<FormComponent>
                    {
                        new FormComponent(ControlType.DateSelector, "dateCreated", null, "Date"),
                        new FormComponent(ControlType.TimeSelector, "timeCreated", null, "Time"),
                        new FormComponent(ControlType.TextBox, "mt_keywords", String.Empty, "Tags"),
                        new FormComponent(ControlType.TextBox, "wp_slug", String.Empty, "Slug"),
                        new FormComponent(ControlType.CategorySelectTree, "categories", new Collection<string>(), "Categories"),
                        new FormComponent(ControlType.MultilineTextBox, "mt_excerpt", String.Empty, "Excerpt"),
                        new FormComponent(ControlType.TextBox, "wp_password", String.Empty, "Password"),
                        new FormComponent(ControlType.SelectionBox, "post_status", new KeyValuePair<Collection<string>, string>(new Collection<string> { "Draft", "Publish", "Private", "Pending" }, "Draft"), "Status"),
                        new FormComponent(ControlType.CheckBox, "mt_allow_pings", true, "Allow pings"),
                        new FormComponent(ControlType.CheckBox, "mt_allow_comments", true, "Allow comments"),
                    };
        }
        #endregion

        #region Comments Forms
        /// <summary>
        /// Returns an empty component list whether or not a comment is given.
        /// </summary>
        public Collection<FormComponent> GetCommentEditForm(Comment comment)
        {
            if (comment != null)
            {
                return new Collection<FormComponent>();
            }
            return new Collection<FormComponent>();
        }
        #endregion

        #region Pages Forms
        public Collection<FormComponent> GetPageEditForm(Article pageToEdit)
        {
            // GetPages runs on every call, including for a new page, because its titles fill the
            // Parent choices.
            var pages = GetPages();
            // A "None" entry is appended so there is a choice for having no parent. Because it is
            // added last, it appears at the end of the list.
            pages.Add(new Article("None", string.Empty, string.Empty, new Dictionary<string, object>()));
            // Parents are offered by title only, so two pages with the same title show as two
            // identical choices.
            var titles = from item in pages select item.Title;
            var parentTitles = new Collection<string>(titles.ToList());
            if (pageToEdit != null)
            {
                string pageStatus;
                if (pageToEdit["page_status"] is string) pageStatus = (string)pageToEdit["page_status"];
                else
                {
                    var status = (ArticleStatus)pageToEdit["page_status"];
                    // Same mapping as for posts: Published becomes "Publish", and other statuses
                    // use their enum name.
                    pageStatus = status == ArticleStatus.Published ? "Publish" : pageToEdit["page_status"].ToString();
                }
                // A missing or empty parent title selects the "None" entry added above.
                string pageTitle = pageToEdit["wp_page_parent_title"] as string;
                if (string.IsNullOrEmpty(pageTitle)) pageTitle = "None";
                // The excerpt is read with ToString rather than an "as" cast, so a null excerpt
                // throws NullReferenceException. Template choices come from GetPageTemplates, with
                // the page's current template selected.
                return new Collection<FormComponent>
                    {
                        new FormComponent(ControlType.DateSelector, "dateCreated", (DateTime)pageToEdit["dateCreated"], "Date"),
                        new FormComponent(ControlType.TimeSelector, "timeCreated", (DateTime)pageToEdit["timeCreated"], "Time"),
                        new FormComponent(ControlType.MultilineTextBox, "excerpt",((pageToEdit["excerpt"].ToString())), "Excerpt"), 
                        new FormComponent(ControlType.TextBox, "wp_slug", pageToEdit["wp_slug"] as string, "Slug"),
                        new FormComponent(ControlType.SelectionBox, "wp_page_template", new KeyValuePair<Collection<string>,string>(GetPageTemplates(),pageToEdit["wp_page_template"] as string),"Template"),
                        new FormComponent(ControlType.SelectionBox, "wp_page_parent_title", new KeyValuePair<Collection<string>, string>(parentTitles, pageTitle), "Parent"),
                        new FormComponent(ControlType.IntegerBox, "wp_page_order", pageToEdit["wp_page_order"], "Order"),
                        new FormComponent(ControlType.TextBox, "wp_password", pageToEdit["wp_password"], "Password"),
                        new FormComponent(ControlType.SelectionBox, "page_status", new KeyValuePair<Collection<string>, string>(new Collection<string> { "Draft", "Publish", "Private", "Pending" }, pageStatus), "Status"),
                        new FormComponent(ControlType.CheckBox, "mt_allow_pings", pageToEdit["mt_allow_pings"] as bool?, "Allow pings"),
                        new FormComponent(ControlType.CheckBox, "mt_allow_comments", pageToEdit["mt_allow_comments"] as bool?, "Allow comments"),
                    };
            }
            // New page defaults: both date and time are DateTime.Now, the template is "default",
            // the parent is "None", the order is 0 and the status is Draft.
            return new Collection<FormComponent>
                {
                    new FormComponent(ControlType.DateSelector, "dateCreated", DateTime.Now, "Date"),
                    new FormComponent(ControlType.TimeSelector, "timeCreated",DateTime.Now, "Time"),
                    new FormComponent(ControlType.MultilineTextBox, "excerpt",String.Empty, "Excerpt"), 
                    new FormComponent(ControlType.TextBox, "wp_slug", String.Empty, "Slug"),
                    new FormComponent(ControlType.SelectionBox, "wp_page_template", new KeyValuePair<Collection<string>,string>(GetPageTemplates(),"default"),"Template"),
                    new FormComponent(ControlType.SelectionBox, "wp_page_parent_title", new KeyValuePair<Collection<string>,string>(parentTitles,"None"),"Parent"),
                    new FormComponent(ControlType.IntegerBox, "wp_page_order", 0, "Order"),
                    new FormComponent(ControlType.TextBox, "wp_password", String.Empty, "Password"),
                    new FormComponent(ControlType.SelectionBox, "page_status", new KeyValuePair<Collection<string>, string>(new Collection<string> {"Draft", "Publish", "Private", "Pending"}, "Draft"), "Status"),
                    new FormComponent(ControlType.CheckBox, "mt_allow_pings", true, "Allow pings"),
                    new FormComponent(ControlType.CheckBox, "mt_allow_comments", true, "Allow comments"),
                };
        }
        #endregion

        #region Categories Forms
        /// <summary>
        /// Flattens the category tree breadth-first, so all top-level names come before their
        /// children. For example, roots A (with child A1) and B give A, B, A1.
        /// </summary>
        public Collection<FormComponent> GetNewCategoryForm()
        {
            var categoriesNameList = new Collection<string>();
            // The queue is seeded with the top-level categories and grows as each one's
            // subcategories are enqueued.
            var categoriesQueue = new Queue<Category>(GetCategories());
            while (categoriesQueue.Count > 0)
            {
                var current = categoriesQueue.Dequeue();
                categoriesNameList.Add(current.Name);
                foreach (var cat in current.SubCategories) categoriesQueue.Enqueue(cat);
            }
            // "None" is inserted at index 0 and is the preselected parent. Duplicate category
            // names are kept as separate entries.
            categoriesNameList.Insert(0,"None");
            return new Collection<FormComponent>
                                      {
                                          new FormComponent(ControlType.TextBox, "name",String.Empty, "Name"),
                                          new FormComponent(ControlType.TextBox, "description", String.Empty, "Description"),
                                          new FormComponent(ControlType.SelectionBox, "parent", new KeyValuePair<Collection<string>,string>(categoriesNameList, "None"), "Parent"),
                                      };
        }
        #endregion

        /// <summary>
        /// The keys are the descriptors accepted by GetEmbedCode and the values are display labels.
        /// "separator" has no case there, so choosing it returns String.Empty.
        /// </summary>
        public Dictionary<string, string> GetEmbedDescriptors()
        {
            return new Dictionary<string, string>
                {
                    {"more", "\"More\" tag"},
                    {"image", "Image"},
                    {"audio", "Audio"},
                    {"video", "Video"},
                    {"source", "Source code"},
                    {"separator", String.Empty},
                    {"archives", "Archives"},
                    {"contactform", "Contact form"},
                    {"gallery", "Gallery"},
                    {"googlemaps", "Google maps"},
                    {"rockyou", "RockYou"},
                    {"scribd", "Scribd"},
                    {"slideshare", "SlideShare"},
                };
        }

        /// <summary>
        /// Returns String.Empty when the descriptor is unknown, a dialog is cancelled, or clipboard
        /// text fails its prefix check.
        /// </summary>
        public string GetEmbedCode(string embedDescriptor, string selectedText)
        {
            string result = String.Empty;
            switch (embedDescriptor)
            {
                case "more":
                    // The more tag is returned already HTML-escaped.
                    result = "&lt;!--more--&gt;";
                    break;
                case "image":
                    var insertImageWindow = new wInsertImage(this);
                    // ShowDialog returns a nullable bool, and a null result counts as cancelled.
                    if (insertImageWindow.ShowDialog() ?? false) result = insertImageWindow.Response;
                    break;
                case "audio":
                    var insertAudioWindow = new wInsertAudio();
                    insertAudioWindow.ShowDialog();
                    // The outcome is read from DialogResult after the modal window returns.
                    if (insertAudioWindow.DialogResult ?? false) result = insertAudioWindow.Response;
                    break;
                case "video":
                    var insertVideoWindow = new wInsertVideo();
                    insertVideoWindow.ShowDialog();
                    if (insertVideoWindow.DialogResult ?? false) result = insertVideoWindow.Response;
                    // The video window is closed explicitly once its Response has been read.
                    insertVideoWindow.Close();
                    break;
                case "source":
                    var insertSourceWindow = new wInsertSourceCode();
                    insertSourceWindow.ShowDialog();
                    // The dialog's Response goes in front of selectedText and [/sourcecode] is
                    // appended after it, so a selection "x=1" becomes Response +
                    // "x=1[/sourcecode]".
                    if (insertSourceWindow.DialogResult ?? false)
                        result = insertSourceWindow.Response + selectedText + "[/sourcecode]";
                    break;
                case "archives":
                    result = "[archives]";
                    break;
                case "contactform":
                    result = "[contact-form]";
                    break;
                case "gallery":
                    result = "[gallery]";
                    break;
                case "googlemaps":
                    // Clipboard.GetText returns an empty string when there is no text, which fails
                    // the check below and shows the warning. It throws ThreadStateException off an
                    // STA thread.
                    var googleValue = Clipboard.GetText();
                    // Only iframe markup that mentions maps.google. is accepted, and it is
                    // inserted verbatim.
                    if (googleValue.StartsWith("<iframe ") && googleValue.Contains("maps.google."))
                        result = googleValue;
                    else
                        MessageBox.Show("You must copy the embed code of HTML of the item you want to insert.",
                                        "Invalid embed code", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case "rockyou":
                    var rockyouValue = Clipboard.GetText();
                    // The prefix includes a trailing space, so "[rockyou id=1]" passes but
                    // "[rockyou]" does not.
                    if (rockyouValue.StartsWith("[rockyou "))
                        result = rockyouValue;
                    else
                        MessageBox.Show("You must copy the embed code of HTML of the item you want to insert.",
                                        "Invalid embed code", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case "scribd":
                    var scribdValue = Clipboard.GetText();
                    // Same check as for RockYou: the clipboard text must start with the scribd
                    // shortcode and a space.
                    if (scribdValue.StartsWith("[scribd "))
                        result = scribdValue;
                    else
                        MessageBox.Show("You must copy the embed code of HTML of the item you want to insert.",
                                        "Invalid embed code", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case "slideshare":
                    var slideShareValue = Clipboard.GetText();
                    // Same check for slideshare shortcodes. The warning text is identical for
                    // every clipboard-based embed.
                    if (slideShareValue.StartsWith("[slideshare "))
                        result = slideShareValue;
                    else
                        MessageBox.Show("You must copy the embed code of HTML of the item you want to insert.",
                                        "Invalid embed code", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Two instances are equal when both User and BlogId match.
        /// </summary>
        public override bool Equals(Object obj)
        {
            try
            {
                // A different type fails this cast, and a null obj fails on api.User. Both
                // exceptions are caught and return false.
                var api = (WordPressApi)obj;
                return api.User == User && api.BlogId == BlogId;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The hash uses only the blog id field, so instances for different users on the same blog
        /// share a hash.
        /// </summary>
        public override int GetHashCode() { return _blogId; }

        public override string ToString()
        {
            try
            {
                // Produces "username @ address". If decryption fails, for example after Dispose
                // has disposed the SecureString, it falls back to PluginName.
                return Decrypt(_username) + " @ " + BlogAddress;
            }
            catch
            {
                return PluginName;
            }
        }


        /// <summary>
        /// Disposes both credential SecureStrings. Afterwards ToString falls back to PluginName,
        /// and any Decrypt of them throws ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _username.Dispose();
            _password.Dispose();
        }

        /// <summary>
        /// Empty credentials return an empty sequence without making a request. Otherwise the
        /// credentials go to the configured key service, and the text of the response root's apikey
        /// element is returned as the string's characters.
        /// </summary>
        private static IEnumerable<char> GetAPIKey(string username, string password)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) return string.Empty;
            var loginRequest = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.ApiKeyServiceUrl);
            loginRequest.Credentials = new NetworkCredential(username, password);
            // Only WebException is caught. Malformed XML or a missing apikey element still throws
            // (XmlException or NullReferenceException).
            try
            {
                using (var response = loginRequest.GetResponse())
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var xmlResponse = XDocument.Parse(streamReader.ReadToEnd());
                    return xmlResponse.Root.Element("apikey").Value;
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Walks the XML-RPC methodResponse path params/param/value/array/data. Each value there is
        /// a struct whose member elements are name/value pairs.
        /// </summary>
        private static Collection<Author> ParseGetAuthors(XDocument xmlResponse)
        {
            var members = xmlResponse.Root.Element("params").Element("param").Element("value").Element("array").Element("data").Elements("value");
            var result = new Collection<Author>();
            foreach (var member in members)
            {
                var structMembers = member.Element("struct").Elements("member");
                // First throws InvalidOperationException if user_id is absent, and int.Parse
                // throws FormatException if it is not numeric.
                int userId = int.Parse((from node in structMembers
                                        where node.Element("name").Value == "user_id"
                                        select node.Element("value").Value).First());
                string userLogin = (from node in structMembers
                                    where node.Element("name").Value == "user_login"
                                    select node.Element("value").Value).First();
                string displayName = (from node in structMembers
                                      where node.Element("name").Value == "display_name"
                                      select node.Element("value").Value).First();
                // One Author is created per struct, keeping the response's order.
                result.Add(new Author(userId, userLogin, displayName));
            }
            return result;
        }

        /// <summary>
        /// Maps each blog's url to its numeric blog_id. The result is returned as object, so
        /// callers must cast it back to Dictionary&lt;string, int&gt;.
        /// </summary>
        private static object ParseGetUsersBlogs(XDocument xmlResponse)
        {
            var members = xmlResponse.Root.Element("params").Element("param").Element("value").Element("array").Element("data").Elements("value");
            var result = new Dictionary<string, int>();
            foreach (var member in members)
            {
                var structMembers = member.Element("struct").Elements("member");
                // Dictionary.Add throws ArgumentException if two blogs report the same url, and
                // First throws if either member is missing.
                result.Add((from node in structMembers
                            where node.Element("name").Value == "url"
                            select node.Element("value").Value).First(),
                           int.Parse((from node in structMembers
                                      where node.Element("name").Value == "blog_id"
                                      select node.Element("value").Value).First()));
            }
            return result;
        }



        /// <summary>
        /// Every XML-RPC call posts text/xml to the blog address followed by /xmlrpc.php. An
        /// address that already ends in a slash therefore gets a double slash.
        /// </summary>
        private static HttpWebRequest GetPrototype(string address)
        {
            var request = (HttpWebRequest)WebRequest.Create(address + "/xmlrpc.php");
            request.Method = "POST";
            request.ContentType = "text/xml";
            // The timeout is in milliseconds and applies to getting the request stream and the
            // response.
            request.Timeout = 30000; //30 sec timeout 
            return request;
        }

        /// <summary>
        /// Scans the whole list for each node and attaches every comment whose "parent" equals this
        /// node's comment_id. It then recurses on each attached reply, so the list is searched once
        /// per node.
        /// </summary>
        private static void ConstructCommentNode(IEnumerable<Comment> commentList, Comment parentComment)
        {
            foreach (var current in commentList)
            {
                var id = 0;
                try
                {
                    // If parentComment has no integer comment_id, as with a placeholder root, the
                    // cast fails and id stays 0. Top-level comments, whose parent is 0, then
                    // attach to it.
                    id = (int)parentComment["comment_id"];
                }
                catch
                {
                    // ignored
                }
                finally
                {
                    // This runs in finally, so the match happens even when reading the id failed.
                    // A non-int "parent" throws InvalidCastException here.
                    if ((int)current["parent"] == id)
                    {
                        parentComment.Replies.Add(current);
                        ConstructCommentNode(commentList, current);
                    }
                }
                    
            }
        }

        #region Utilities

        /// <summary>
        /// Copies the SecureString into an unmanaged BSTR, reads it back as a managed string, and
        /// zeroes and frees the BSTR in finally even if reading throws. The returned string is an
        /// ordinary managed string.
        /// </summary>
        private static string Decrypt(SecureString toDecode)
        {
            var st = Marshal.SecureStringToBSTR(toDecode);
            try
            {
                return Marshal.PtrToStringUni(st);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(st);
            }
        }
        /// <summary>
        /// Attaches every category whose parentId equals this node's categoryId, building each
        /// child's subtree first. It returns the same parentCategory instance it was given.
        /// </summary>
        private static Category ConstructCategoryNode(ref Collection<Category> plainCategoryList, Category parentCategory)
        {
            foreach (var current in plainCategoryList.Where(c => (int)c["parentId"] == (int)parentCategory["categoryId"]))
                parentCategory.SubCategories.Add(ConstructCategoryNode(ref plainCategoryList, current));
            return parentCategory;
        }

        /// <summary>
        /// Categories with parentId 0 become roots, collected under a temporary "root" node whose
        /// SubCategories are returned. For example, {1:A parent 0, 2:B parent 1, 3:C parent 0}
        /// gives [A with child B, C]. A category whose parent id matches no categoryId is left out
        /// of the tree.
        /// </summary>
        private static Collection<Category> ConstructCategoryTree(Collection<Category> plainCategoryList)
        {
            var tree = new Category("root", new Collection<Category>(), null);
            foreach (var current in plainCategoryList.Where(c => (int)c["parentId"] == 0))
                tree.SubCategories.Add(ConstructCategoryNode(ref plainCategoryList, current));
            return tree.SubCategories;
        }

        /// <summary>
        /// Matching is case-sensitive and only lowercase values are recognised, so "Publish" falls
        /// through to Draft. Null, empty and unknown values all give Draft.
        /// </summary>
        private static ArticleStatus ParseStatusString(string val)
        {
            if (string.IsNullOrEmpty(val)) return ArticleStatus.Draft;
            switch (val)
            {
                case "publish": //Published
                    return ArticleStatus.Published;
                case "pending": //Review
                    return ArticleStatus.Pending;
                case "private": //Private
                    return ArticleStatus.Private;
            }
            return ArticleStatus.Draft;//Unpublished draft
        }

        #endregion
    }
}
