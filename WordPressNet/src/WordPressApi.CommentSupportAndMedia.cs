/*
 * Talks to a WordPress blog over XML-RPC for comments, media, authors and blog options, and turns
 * the replies into the plugin's own objects. Each remote call follows the same path: it builds a
 * methodCall document whose leading params are the blog id and the decrypted username and
 * password, writes it as UTF-8 without a byte order mark, and loads the reply with DTDs
 * prohibited. That reply is handed to ParseResponse under the method's name, and the result is
 * cast to the expected type. Connection failures become UserFriendlyException, and anything else
 * becomes InternalException. Comment menu commands are routed either to events for the host or to
 * a server-side status change followed by a refresh event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using PluginBase;

namespace WordPressNet
{
    //http://codex.wordpress.org/XML-RPC_WordPress_API
    public sealed partial class WordPressApi : IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
    {
        #region Comments
        /// <summary>
        /// The second argument of each entry is the command word that comes back to
        /// CommentContextMenuListener, so these strings must match its cases exactly, including
        /// "unaprove". "Moderate" carries an empty word and only opens a submenu of three
        /// moderation commands.
        /// </summary>
        public Collection<MenuDescriptor> GetCommentContextMenu()
        {
            return new Collection<MenuDescriptor>
            {
                new MenuDescriptor("Edit", "edit"),
                new MenuDescriptor("Reply", "reply"),
                new MenuDescriptor("Delete", "delete"),
                new MenuDescriptor("Moderate", string.Empty, new List<MenuDescriptor>
                {
                    new MenuDescriptor("Approve", "approve"),
                    new MenuDescriptor("Unaprove", "unaprove"),
                    new MenuDescriptor("Spam", "spam")
                })
            };
        }

        /// <summary>
        /// Words that match no case, such as the empty word of the "Moderate" parent, do nothing.
        /// Edit, reply and delete only raise events for subscribers to act on. The three moderation
        /// words change the status on the server through ModerateComment.
        /// </summary>
        public void CommentContextMenuListener(string word, Comment c)
        {
            switch (word)
            {
                // "create" is not offered by GetCommentContextMenu, and since there is no existing
                // comment the event arguments carry none.
                case "create":
                    OnCreateComment(new CommentEventArgs());
                    break;
                case "delete":
                    OnDeleteComment(new CommentEventArgs(c));
                    break;
                case "reply":
                    OnReplyComment(new CommentEventArgs(c));
                    break;
                case "edit":
                    OnEditComment(new CommentEventArgs(c));
                    break;
                case "approve":
                    ModerateComment(c, CommentStatus.Approved);
                    break;
                case "spam":
                    ModerateComment(c, CommentStatus.Spam);
                    break;
                case "unaprove":
                    ModerateComment(c, CommentStatus.Hold);
                    break;
            }
        }

        /// <summary>
        /// Reads the three counts from the top-level struct by member name, for example
        /// approved=12, awaiting_moderation=3 and spam=40, giving CommentCount(12, 3, 40). Any
        /// other members are ignored. A missing name makes First throw InvalidOperationException,
        /// and a non-integer value makes int.Parse throw FormatException. Value returns the text of
        /// the value element's descendants, so a value wrapped as int still yields "12".
        /// </summary>
        private static CommentCount ParseGetCommentCount(XDocument xmlResponse)
        {
            IEnumerable<XElement> members = xmlResponse.Root.Element("params").
                                                Element("param").
                                                Element("value").
                                                Element("struct").Elements("member");

            int approved = int.Parse(members.Where(node => node.Element("name").Value == "approved").
                                             Select(node => node.Element("value").Value).First());
            int pending = int.Parse(members.Where(node => node.Element("name").Value == "awaiting_moderation")
                                            .Select(node => node.Element("value").Value).First());
            int spam = int.Parse(members.Where(node => node.Element("name").Value == "spam")
                                         .Select(node => node.Element("value").Value).First());

            return new CommentCount(approved, pending, spam);
        }

        /// <summary>
        /// Expects the comment struct itself to be the document root, which is how ParseGetComments
        /// hands each comment over. Any failure, such as a duplicate member name in Add, a missing
        /// key, or an unparsable number or date, is rethrown as InternalException carrying only the
        /// original message.
        /// </summary>
        private Comment ParseComment(XDocument xmlResponse)
        {
            Dictionary<string, object> parameters;

            try
            {
                parameters = new Dictionary<string, object>();

                IEnumerable<XElement> members = xmlResponse.Root.Elements("member");

                foreach (XElement node in members)
                {
                    string paramName = node.Element("name").Value;
                    string paramValue = node.Element("value").Value;

                    parameters.Add(paramName, paramValue);
                }

                // The parsed timestamp is converted with ToLocalTime. The dictionary entry is then
                // overwritten with that local DateTime, and ParseGetComments relies on this when
                // it casts the value to DateTime for sorting.
                DateTime dateCreatedUtc = Support.DateTimeFromIso8601((string)parameters["date_created_gmt"]);
                DateTime date = dateCreatedUtc.ToLocalTime();

                // The ids replace their string values in the same dictionary so later code can
                // cast them with (int), as the constructor call below does for post_id. An empty
                // or non-numeric id throws FormatException, which is caught below.
                parameters["user_id"] = int.Parse((string)parameters["user_id"]);
                parameters["comment_id"] = int.Parse((string)parameters["comment_id"]);
                parameters["post_id"] = int.Parse((string)parameters["post_id"]);
                parameters["parent"] = int.Parse((string)parameters["parent"]);
                parameters["date_created_gmt"] = date;

                // With author "admin", this gives "admin on " followed by the local date formatted
                // in the current culture.
                string header = string.Format("{0} on {1}", (string)parameters["author"], date);
                string message = (string)parameters["content"];
                // The body goes to the Comment as its message, so it is taken out of the
                // extra-data dictionary that is passed alongside it.
                parameters.Remove("content");

                // default, mark it as approved
                CommentStatus status = CommentStatus.Approved;
                // Any status string other than approve, spam or hold leaves the Approved default
                // in place.
                switch ((string)parameters["status"])
                {
                    case "approve":
                        status = CommentStatus.Approved;
                        break;
                    case "spam":
                        status = CommentStatus.Spam;
                        break;
                    case "hold":
                        status = CommentStatus.Hold;
                        break;
                }

                // Only the post title passed as its own argument is HTML-decoded, so "A &amp; B"
                // becomes "A & B". The dictionary still holds the raw post_title and status
                // strings.
                return new Comment(message, header, status, (int)parameters["post_id"], HttpUtility.HtmlDecode((string)parameters["post_title"]), parameters);
            }
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
        }

        /// <summary>
        /// Each struct in the response array is re-serialized and parsed as its own document, so
        /// ParseComment sees the struct as Root. The list is sorted oldest first by the local
        /// creation date before being given to ConstructCommentNode. List.Sort is not stable, so
        /// comments with equal timestamps may change their relative order. The result is the empty
        /// comment from Comment.GetEmptyComment, returned as a container root. An empty array still
        /// returns that root.
        /// </summary>
        private Comment ParseGetComments(XDocument xmlResponse)
        {
            IEnumerable<XElement> members = xmlResponse.Root.
                                                    Element("params").
                                                    Element("param").
                                                    Element("value").
                                                    Element("array").
                                                    Element("data").
                                                    Elements("value");

            List<Comment> commentsDownload = (from iCommentValue in members
                                              select ParseComment(XDocument.Parse(iCommentValue.Element("struct").
                                                          ToString(SaveOptions.DisableFormatting)))).ToList();
            commentsDownload.Sort((p1, p2) => ((DateTime)p1["date_created_gmt"]).CompareTo((DateTime)p2["date_created_gmt"]));
            Comment noRoot = Comment.GetEmptyComment();
            ConstructCommentNode(commentsDownload, noRoot);

            return noRoot;
        }

        /// <summary>
        /// Gets the total amount of comments in the blog.
        /// </summary>
        private CommentCount GetCommentCount(int postId)
        {
            // XML-RPC params are positional, so the blog id, username, password and postId must
            // stay in this order. The using block closes the request stream before GetResponse is
            // called. SentBytes adds whatever request.ContentLength holds at that point.
            CommentCount cc;

            try
            {
                HttpWebRequest request = GetPrototype(BlogAddress);

                XDocument xmlPostRequest = new XDocument(
                    new XElement("methodCall", new XElement("methodName", "wp.getCommentCount"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
                            new XElement("param", new XElement("value", new XElement("int", postId.ToString()))))));
                using (XmlTextWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlPostRequest.Save(writer);
                }

                SentBytes += request.ContentLength;

                using (WebResponse response = request.GetResponse())
                {
                    // ContentLength is -1 when the server sends no length; that counts as 0 rather
                    // than lowering the running total.
                    ReceivedBytes += Math.Max(response.ContentLength, 0);

                    // Prohibiting DTDs makes the reader throw XmlException on a DOCTYPE in the
                    // reply. That exception is not network-related, so it falls through to the
                    // generic catch and becomes an InternalException.
                    cc = (CommentCount)ParseResponse("wp.getCommentCount", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Prohibit }));
                }
            }
            catch (WebException)
            {
                // The three network-related exception types share one user-facing message. They
                // must stay ahead of catch (Exception), which turns everything else, including an
                // InvalidCastException from the cast above, into an InternalException.
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            return cc;
        }

        /// <summary>
        /// Checks for subscribers before raising, because invoking an event that has no handlers
        /// would throw NullReferenceException. The three methods below follow the same pattern for
        /// their own events.
        /// </summary>
        private void OnCreateComment(CommentEventArgs e)
        {
            if (CreateCommentEvent != null)
            {
                CreateCommentEvent(this, e);
            }
        }

        private void OnDeleteComment(CommentEventArgs e)
        {
            if (DeleteCommentEvent != null)
            {
                DeleteCommentEvent(this, e);
            }
        }

        private void OnReplyComment(CommentEventArgs e)
        {
            if (ReplyCommentEvent != null)
            {
                ReplyCommentEvent(this, e);
            }
        }

        private void OnEditComment(CommentEventArgs e)
        {
            if (EditCommentEvent != null)
            {
                EditCommentEvent(this, e);
            }
        }

        /// <summary>
        /// The same comment is passed as both arguments to EditComment, together with the new
        /// status. The refresh event is raised only after EditComment returns, so if the edit
        /// throws, subscribers are not asked to reload.
        /// </summary>
        private void ModerateComment(Comment c, CommentStatus status)
        {
            EditComment(c, c, status);
            if (RefreshCommentsEvent != null)
            {
                RefreshCommentsEvent(this, new EventArgs());
            }
        }
        #endregion
        #region Media

        /// <summary>
        /// The current cursor is saved before the wait cursor is shown, and the finally block
        /// restores it on both success and failure. The return inside the using disposes the
        /// response before the method exits.
        /// </summary>
        public Collection<MediaItem> GetMediaLibrary()
        {
            Cursor wait = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                HttpWebRequest request = GetPrototype(BlogAddress);
                XDocument xmlPostRequest = new XDocument(
                    new XElement("methodCall", new XElement("methodName", "wp.getMediaLibrary"), new XElement("params", 
                        new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))), 
                        new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))), 
                        new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))))));

                using (XmlTextWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlPostRequest.Save(writer);
                }

                using (WebResponse response = request.GetResponse())
                {
                    return (Collection<MediaItem>)ParseResponse("wp.getMediaLibrary", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Prohibit }));
                }
            }
            catch (WebException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = wait;
            }
        }

        /// <summary>
        /// The metadata member is skipped, because it holds a nested struct whose Value would
        /// flatten into a run of text. ToDictionary throws on duplicate member names.
        /// </summary>
        private Collection<MediaItem> ParseMedia(XDocument xmlResponse)
        {
            IEnumerable<XElement> members = xmlResponse.Root.
                                                                Element("params").
                                                                Element("param").
                                                                Element("value").
                                                                Element("array").
                                                                Element("data").Elements("value");
            Collection<MediaItem> mediaItems = new Collection<MediaItem>();
            foreach (XElement iMember in members)
            {
                IEnumerable<XElement> properties = iMember.
                                                Element("struct").
                                                Elements("member");

                // Dictionary containing media item information
                Dictionary<string, object> rawData = properties.Where(m => m.Element("name").Value != "metadata").
                                                                ToDictionary(member => member.Element("name").Value,
                                                                            member => (object)member.Element("value").Value);

                // Title, link and thumbnail become constructor arguments and are removed from the
                // extra data. The indexer throws KeyNotFoundException if any of them is absent.
                string title = rawData["title"] as string;
                rawData.Remove("title");
                string url = rawData["link"] as string;
                rawData.Remove("link");
                string thumb = rawData["thumbnail"] as string;
                rawData.Remove("thumbnail");

                // An empty link gives a null Uri. An empty thumbnail falls back to the link's Uri,
                // which may itself be null. A relative or malformed address makes new Uri throw
                // UriFormatException, which reaches the caller unwrapped.
                Uri urlUri = string.IsNullOrEmpty(url) ? null : new Uri(url);
                mediaItems.Add(new MediaItem(title, urlUri, string.IsNullOrEmpty(thumb) ? urlUri : new Uri(thumb), rawData));
            }
            return mediaItems;
        }

        /// <summary>
        /// The whole file is base64-encoded in memory inside the request, which grows it by about a
        /// third: 3,000,000 bytes become 4,000,000 characters. A null fileData makes
        /// Convert.ToBase64String throw ArgumentNullException, which surfaces as an
        /// InternalException. The returned string is the ToString of whatever ParseResponse yields
        /// for wp.uploadFile.
        /// </summary>
        internal string UploadFile(string fileName, string mimeType, byte[] fileData, bool overwriteOnConflict)
        {
            Cursor wait = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The overwrite flag is sent as 1 or 0 inside a boolean element, which is how
                // XML-RPC encodes true and false.
                int overwrite = 0;
                if(overwriteOnConflict) {
                  overwrite = 1;
                }
                HttpWebRequest request = GetPrototype(BlogAddress);
                XDocument xmlPostRequest = new XDocument(
                    new XElement("methodCall", new XElement("methodName", "wp.uploadFile"), new XElement("params", 
                        new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))), 
                        new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))), 
                        new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))), 
                        new XElement("param", new XElement("value", 
                            new XElement("struct",
                                new XElement("member", new XElement("name", "name"), new XElement("value", new XElement("string", fileName))), 
                                new XElement("member", new XElement("name", "type"), new XElement("value", new XElement("string", mimeType))), 
                                new XElement("member", new XElement("name", "bits"), new XElement("value", new XElement("base64", Convert.ToBase64String(fileData)))), 
                                new XElement("member", new XElement("name", "overwrite"), new XElement("value", new XElement("boolean", overwrite)))))))));
                using (XmlTextWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlPostRequest.Save(writer);
                }

                using (WebResponse response = request.GetResponse())
                {
                    return ParseResponse("wp.uploadFile", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Prohibit })).ToString();
                }
            }
            catch (WebException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = wait;
            }
        }
        #endregion

        /// <summary>
        /// Sends only the three common params. The declared return type is IEnumerable, but the
        /// reply is cast to Collection&lt;Author&gt;, so any other result type throws
        /// InvalidCastException and becomes an InternalException.
        /// </summary>
        private IEnumerable<Author> GetAuthors()
        {
            Cursor wait = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                HttpWebRequest request = GetPrototype(BlogAddress);

                XDocument xmlPostRequest = new XDocument(
                    new XElement("methodCall", new XElement("methodName", "wp.getAuthors"), new XElement("params", new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))), new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))), new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))))));

                using (XmlTextWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlPostRequest.Save(writer);
                }

                using (WebResponse response = request.GetResponse())
                {
                    return (Collection<Author>)ParseResponse("wp.getAuthors", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Prohibit }));
                }
            }
            catch (WebException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = wait;
            }
        } 

        #region Options

        /// <summary>
        /// Fetches every blog option but keeps only three as form fields. If any exception occurs,
        /// the method rethrows, so result is always assigned when the mapping loop runs. The
        /// finally block restores the cursor before that loop starts.
        /// </summary>
        public Collection<FormComponent> GetOptions()
        {
            Cursor wait = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Collection<BlogOption> result;
            try
            {
                HttpWebRequest request = GetPrototype(BlogAddress);

                XDocument xmlPostRequest = new XDocument(
                    new XElement("methodCall", new XElement("methodName", "wp.getOptions"), new XElement("params", new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))), new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))), new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))))));

                using (XmlTextWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlPostRequest.Save(writer);
                }

                using (WebResponse response = request.GetResponse())
                {
                    result = (Collection<BlogOption>)ParseResponse("wp.getOptions", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Prohibit }));
                }
            }
            catch (WebException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = wait;
            }

            Collection<FormComponent> components = new Collection<FormComponent>();

            // blog_title is inserted at index 0 so it always comes first, while the tagline and
            // URL are appended in arrival order. For example, a reply ordered blog_url,
            // blog_tagline, blog_title yields title, URL, tagline. Other option names are dropped,
            // and a repeated name adds a second component.
            foreach (BlogOption binding in result)
            {
                switch (binding.Name)
                {
                    case "blog_title":
                        components.Insert(0, new FormComponent(ControlType.TextBox, "blog_title", binding.Value, "Blog title"));
                        break;
                    case "blog_tagline":
                        components.Add(new FormComponent(ControlType.TextBox, "blog_tagline", binding.Value, "Blog subtitle"));
                        break;
                    case "blog_url":
                        // The blog URL is shown as a LinkLabel rather than a TextBox.
                        components.Add(new FormComponent(ControlType.LinkLabel, "blog_url", binding.Value, "Link"));
                        break;
                }
            }

            return components;
        }

        #endregion
    }
}
