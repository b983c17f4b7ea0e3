/*
 * Handles logging on to a WordPress blog over XML-RPC, fetching its tags, and building the display
 * forms for this provider. LogOn normalizes the address and posts wp.getUsersBlogs with the plain
 * credentials. It picks the listed blog whose url equals that address and returns a new instance
 * from the private constructor, which keeps the credentials as SecureStrings and looks up the
 * matching author. Later calls such as GetTags decrypt those credentials for each request, send it
 * through a request from GetPrototype, and hand the parsed reply to ParseResponse. Both network
 * methods show a wait cursor until they finish and turn WebException, SocketException and
 * IOException into UserFriendlyException, and other exceptions into InternalException. The
 * Get...Form methods only build FormComponent collections: placeholders for a null argument, and
 * filled ones otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using PluginBase;

namespace WordPressNet
{
    public sealed partial class WordPressApi : IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
    {
        #region Tags

        /// <summary>
        /// Retrieves all tags of the blog.
        /// </summary>
        /// <returns>Collection of all tags on the blog.</returns>
        public Collection<Tag> GetTags() {
            // Keeps the cursor that was showing so the finally block can put it back on every
            // path, success or throw.
            var current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try {
                HttpWebRequest request = GetPrototype(BlogAddress);

                // write the POST data to the output stream to finish the query.

                var xmlRequestDocument = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.getTags"),
                        new XElement("params",
                            new XElement("param",
                                new XElement("value",
                                    new XElement("int", _blogId.ToString()))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_username)))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_password)))))));

                // The request document carries the blog id, the decrypted username and the
                // password in that positional order. It is written as UTF-8 without a byte order
                // mark. Disposing the writer closes the request stream, which finishes the POST
                // body before GetResponse is called.
                using (var writer = new XmlTextWriter(request.GetRequestStream(), new System.Text.UTF8Encoding(false)))
                    xmlRequestDocument.Save(writer);

                // gets the response
                using (WebResponse webResponse = request.GetResponse())
                {
                    // Declared outside the inner using so the response stream can be closed before
                    // the document is handed on for parsing.
                    XDocument xmlResponse;

                    // XmlResolver is set to null so the reader resolves no external DTDs or
                    // entities named in the server's reply; the whole reply is loaded into memory.
                    using (Stream xmlReader = webResponse.GetResponseStream())
                        xmlResponse = XDocument.Load(new XmlTextReader(xmlReader) { XmlResolver = null });

                    // ParseResponse is chosen by method name. The cast expects a Collection<Tag>
                    // for wp.getTags, and an InvalidCastException would reach the general catch
                    // below as an InternalException.
                    return (Collection<Tag>)ParseResponse("wp.getTags", xmlResponse);
                }
            }
            catch (WebException) {
                // This exception will be raised if the server didn't return 200 - OK
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException) {
                // Socket and I/O failures get the same message as a failed HTTP response, so the
                // caller cannot tell them apart by the message.
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException) {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception ex) {
                // Any other failure, such as a malformed reply, becomes an InternalException that
                // carries only the original message, not the original exception.
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Walks Root/params/param/value/array/data and turns the struct in each value into a Tag.
        /// A missing element on that path throws NullReferenceException, and an empty data element
        /// yields an empty collection.
        /// </summary>
        private static Collection<Tag> ParseGetTags(XDocument xmlResponse) {
            IEnumerable<XElement> values = xmlResponse.Root.Element("params").
                Element("param").
                Element("value").
                Element("array").
                Element("data").
                Elements("value");

            var result = new Collection<Tag>();

            foreach (XElement tag in values) {
                IEnumerable<XElement> members = tag.Element("struct").
                    Elements("member");

                // Each struct member becomes one entry mapping its name to its text, so every
                // field arrives as a string, numeric ones included. Two members with the same name
                // make ToDictionary throw ArgumentException.
                Dictionary<string, Object> tagValues = members.ToDictionary(
                    member => member.Element("name").Value,
                    member => (Object)member.Element("value").Value);

                // A struct without a name member throws KeyNotFoundException. The name is removed
                // so it reaches Tag only once, as its name, and not again among the fields.
                // Example: members name=news, slug=news, count=3 give Tag("news", {slug: "news",
                // count: "3"}).
                string name = (string)tagValues["name"];
                tagValues.Remove("name");
                result.Add(new Tag(name, tagValues));
            }

            return result;
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Performs no setup. Signs that no user is logged in.
        /// </summary>
        public WordPressApi()
        {
        }

        /// <summary>
        /// Performs basic setup that allows the logged on user to make authenticated requests against the WordPress XML-RPC server.
        /// </summary>
        /// <param name="blogAddress">The address of the WordPress blog.</param>
        /// <param name="username">The username that is passed in the XML-RPC file.</param>
        /// <param name="password">The password that is passed in the XML-RPC file.</param>
        /// <param name="blogId">The id of the blog the user is logging into.</param>
        /// <param name="apiKey">Api key.</param>
        private WordPressApi(string blogAddress, string username, IEnumerable<char> password, int blogId, IEnumerable<char> apiKey)
        {
            // The address is kept exactly as LogOn normalized it.
            BlogAddress = blogAddress;

            // Store the username for future use.
            _username = new SecureString();
            // Each credential is copied one character at a time into its own SecureString.
            _password = new SecureString();
            _apiKey = new SecureString();

            // A null username, password or API key makes its loop throw NullReferenceException;
            // when called from LogOn, that surfaces as an InternalException.
            foreach (var ch in username)
                _username.AppendChar(ch);

            foreach (var ch in password)
                _password.AppendChar(ch);

            foreach (var ch in apiKey)
                _apiKey.AppendChar(ch);

            // LogOn only calls this with the nonzero blogid of the entry whose url matched.
            _blogId = blogId;
            // The author lookup runs last, once the address, credentials and blog id are stored on
            // the new instance. The LoginName comparison is exact and case-sensitive. With no
            // match User is null, and with several matches the first one is kept.
            _user = GetAuthors().Where(a => a.LoginName == username).FirstOrDefault();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the count of bytes that were downloaded as a result of this instance
        /// of the API performing operations or being instantiated.
        /// </summary>
        public long ReceivedBytes { get; private set; }

        /// <summary>
        /// Gets the web address of the WordPress blog.
        /// </summary>
        public string BlogAddress { get; private set; }

        /// <summary>
        /// Gets the count of bytes that were uploaded to the server as a result of this instance
        /// of the API performing operations or being instantiated.
        /// </summary>
        public long SentBytes { get; private set; }
        #endregion

        #region IProvider Members


        /// <summary>
        /// The name of the provider.
        /// </summary>
        public string ProviderName
        {
            get
            {
                return "WordPress";
            }
        }

        /// <summary>
        /// Gets the author name.
        /// </summary>
        public string PluginAuthor
        {
            get
            {
                return "Belrodor Daltetia";
            }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public string PluginName
        {
            get
            {
                return "WordPress .NET";
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public Version Version
        {
            get
            {
                // Reads the version of the assembly that holds this class, on every call.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Information about the account.
        /// </summary>
        public string AccountIdentifier
        {
            get
            {
                try
                {
                    // Gives the text username @ address for an instance created through LogOn.
                    return Decrypt(_username) + " @ " + BlogAddress;
                }
                catch (Exception)
                {
                    // If decrypting the username throws, the plugin name is used instead, so this
                    // getter itself does not throw.
                    return PluginName;
                }
            }
        }

        /// <summary>
        /// URI to the information about the provider.
        /// </summary>
        public Uri MoreInfo
        {
            get
            {
                return new UriBuilder("http://renbezo.wordpress.com").Uri;
            }
        }

        /// <summary>
        /// Gets the logged on user.
        /// </summary>
        public Author User
        {
            get
            {
                // Set only by the private constructor here. It is null on an instance from the
                // parameterless constructor, or when no author's login name matched.
                return _user;
            }
        }

        /// <summary>
        /// Gets the id of the blog.
        /// </summary>
        private int BlogId
        {
            get
            {
                return _blogId;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Connects to the web-service and if the login is valid retrieves the blog list.
        /// </summary>
        /// <param name="data">Dictionary containing keys indicated by the GetAccountCreationForm() method.</param>
        /// <returns>Class instance if user successfully authorized.</returns>
        public IProvider LogOn(Dictionary<string, Object> data)
        {
            // The indexer throws KeyNotFoundException for a missing key, and this happens before
            // the try block, so it is not wrapped. A value that is not a string becomes null.
            string address = data["address"] as string;
            string username = data["username"] as string;
            string password = data["password"] as string;
            IProvider provider = null;

            // Thrown before the wait cursor is set, so this path leaves the cursor untouched. This
            // InternalException is built without a PluginInfo.
            if (string.IsNullOrEmpty(address))
                throw new InternalException("Blog address is not specified");

            // Use a secure connection for blogs hosted on wordpress.com
            if (address.EndsWith("wordpress.com")) {
                address = address.Replace("http://", "https://");
            }

            // Make sure the address ends with a slash
            if (!address.EndsWith("wordpress.com") && !address.EndsWith("/"))
                address += "/";

            // Display the wait cursor.
            var current = Cursor.Current;
            // The wait cursor shows from here, and the finally block restores the one saved on the
            // line above.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The request goes to the normalized address. wp.getUsersBlogs takes only the
                // username and password, sent as plain text parameters, and no blog id.
                HttpWebRequest request = GetPrototype(address);

                // write the POST data to the output stream to finish the query.

                var xmlRequestDocument = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.getUsersBlogs"),
                        new XElement("params",
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", username))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", password))))));

                // Closing the writer closes the request stream and completes the POST body before
                // the response is requested.
                using (var writer = new XmlTextWriter(request.GetRequestStream(), new System.Text.UTF8Encoding(false)))
                    xmlRequestDocument.Save(writer);

                // gets the response
                using (var xmlResponse = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    // The whole body is read into a string and parsed in one step.
                    XDocument doc = XDocument.Parse(xmlResponse.ReadToEnd());

                    // An XML-RPC fault arrives as a normal reply with a fault element in place of
                    // params, so it is checked before the params path is walked.
                    if (doc.Root.Element("fault") != null)
                    {
                        var fault = doc.Root.Element("fault").
                                             Element("value").
                                             Element("struct").
                                             Elements("member");

                        // The server's faultString text becomes the user-facing message. If the
                        // fault has no faultString member, First throws, and the general catch
                        // turns that into an InternalException.
                        string message = fault.Where(node => node.Element("name").Value == "faultString").
                                               Select(node => node.Element("value").Value).First();

                        // The UserFriendlyException handler below rethrows this as is, so it is
                        // not rewrapped.
                        throw new UserFriendlyException(new PluginInfo(this), message);
                    }

                    // Each value under data is a struct describing one blog this account can
                    // reach.
                    IEnumerable<XElement> values = doc.Root.Element("params").
                                                        Element("param").
                                                        Element("value").
                                                        Element("array").
                                                        Element("data").
                                                        Elements("value");

                    // For each blog struct, the query reads the url and the blogid members, then
                    // keeps the first blog whose url equals the normalized address exactly; case
                    // and a trailing slash count. Evaluation is lazy and stops at the match, so a
                    // missing url or blogid, or a non-numeric blogid, in an earlier entry throws.
                    // Example: entries ending /a/ with blogid 5 and /b/ with blogid 7, and an
                    // address ending /b/, give id 7.
                    int id = (from iBlogId in values
                              select iBlogId.Element("struct").
                                       Elements("member")).
                             Select(iMembers => new
                             {iMembers, url = (from node in iMembers
                                               where node.Element("name").Value == "url"
                                               select node.Element("value").Value).First()}).
                             Select(a => new
                             {
                                 a.iMembers,
                                 a.url,
                                 localId = int.Parse(
                                             (from node in a.iMembers
                                              where node.Element("name").Value == "blogid"
                                              select node.Element("value").Value).
                                             First())
                             }).Where(a => address == a.url).Select(a => a.localId).FirstOrDefault();

                    // FirstOrDefault returns 0 when nothing matched, so a listed blogid of 0 is
                    // treated the same as no match. GetAPIKey is called with the same plain
                    // credentials, and its result becomes the new instance's API key.
                    if (id != 0)
                        provider = new WordPressApi(address, username, password, id, GetAPIKey(username, password));
                    else
                        throw new UserFriendlyException(new PluginInfo(this), "Unable to log into the specified account.");
                }

                // The result is a new instance; the instance LogOn was called on is left
                // unchanged.
                return provider;
            }
            catch (WebException)
            {
                // This exception will be raised if the server didn't return 200 - OK
                if (provider != null)
                    provider.Dispose();

                // Same message as in GetTags for any failed HTTP response.
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException)
            {
                // provider only becomes non-null once the constructor has returned. So these
                // Dispose calls only act on a failure that comes after the new instance exists.
                if (provider != null)
                    provider.Dispose();

                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                if (provider != null)
                    provider.Dispose();

                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (UserFriendlyException)
            {
                // Catch the UserFriendlyException and rethrow it
                throw;
            }
            catch (Exception ex)
            {
                if (provider != null)
                    provider.Dispose();

                // Wrapped with only the message, as in GetTags.
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                // Runs on every path, including the rethrow of a UserFriendlyException.
                Cursor.Current = current;
            }
        }

        #region Provider Forms

        /// <summary>
        /// Creates the provider account creation form.
        /// </summary>
        /// <param name="info">Indicates whether the form to create is for account creation or editing.</param>
        /// <returns>Collection of form components.</returns>
        public Collection<FormComponent> GetAccountCreationForm(LoginInfo info)
        {
            if (info == null)
            {
                return new Collection<FormComponent>
                        {
                            new FormComponent(ControlType.TextBox, "address", "http://", "Address"),
                            new FormComponent(ControlType.TextBox, "username", string.Empty, "Username"),
                            new FormComponent(ControlType.PasswordBox, "password", string.Empty, "Password"),
                            new FormComponent(ControlType.LinkLabel, "registerlink", "https://en.wordpress.com/signup/",
                                               "New user? Register!")
                        };
            }
            else
            {
                // When editing, the address and username are filled from the saved info, but the
                // password box always starts empty. The keys address, username and password are
                // the ones LogOn reads.
                return new Collection<FormComponent>
                        {
                            new FormComponent(ControlType.TextBox, "address", info["address"], "Address"),
                            new FormComponent(ControlType.TextBox, "username", info["username"], "Username"),
                            new FormComponent(ControlType.PasswordBox, "password", string.Empty, "Password"),
                            new FormComponent(ControlType.LinkLabel, "registerlink", "https://en.wordpress.com/signup/",
                                               "New user? Register!")
                        };
            }
        }

        /// <summary>
        /// Returns the form that will be used to verify login infomation.
        /// </summary>
        /// <param name="info">Saved logon data.</param>
        /// <returns>Form to be constructed.</returns>
        public Collection<FormComponent> GetVerifyLoginForm(LoginInfo info)
        {
            // Without saved info an empty collection is returned, not null.
            if (info == null)
                return new Collection<FormComponent>();
            else
            {
                // The address and username are shown as labels, so only the password can be
                // entered.
                return new Collection<FormComponent>
                  {
                    new FormComponent(ControlType.Label, "address", info["address"], "Address"),
                    new FormComponent(ControlType.Label, "username", info["username"], "Username"),
                    new FormComponent(ControlType.PasswordBox, "password", string.Empty, "Password"),
                  };
            }
        }

        /// <summary>
        /// Returns the form for blog display.
        /// </summary>
        /// <param name="postToDisplay">Post to display</param>
        /// <returns>Form that will represent the post.</returns>
        public Collection<FormComponent> GetPostDisplayForm(Article postToDisplay)
        {
            // Fourteen components with empty text, unticked check boxes and an empty category
            // list.
            if (postToDisplay == null)
            {
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.MultilineLabel, "description", string.Empty, "Description"),
                new FormComponent(ControlType.MultilineLabel, "excerpt", string.Empty, "Excerpt"),
                new FormComponent(ControlType.Label, "title", string.Empty, "Title"),
                new FormComponent(ControlType.Label, "author_display_name", string.Empty, "Author"),
                new FormComponent(ControlType.Label, "slug", string.Empty, "Slug"),
                new FormComponent(ControlType.Label, "date", string.Empty, "Date"),
                new FormComponent(ControlType.Label, "time", string.Empty, "Time"),
                new FormComponent(ControlType.CheckBox, "password", false, "Password protected"),
                new FormComponent(ControlType.Label, "keywords", string.Empty, "Tags"),
                new FormComponent(ControlType.Label, "status", string.Empty, "Status"),
                new FormComponent(ControlType.CheckBox, "allow_pings", false, "Allow pings"),
                new FormComponent(ControlType.CheckBox, "allow_comments", false, "Allow comments"),
                new FormComponent(ControlType.CheckBox, "sticky", false, "Sticky"),
                new FormComponent(ControlType.CategoryDisplayTree, "categories", new Collection<string>(), "Categories")
              };
            }
            else
            {
                // Values are read from the post by field name. Date and time both come from
                // dateCreated, which must hold a DateTime or the unboxing cast throws; they use
                // the current culture's short formats. The password box is ticked when wp_password
                // is a non-empty string. The ping and comment boxes get null for any non-bool
                // value. Sticky is ticked only for the string 1. post_status must be non-null,
                // because ToString is called on it.
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.MultilineLabel, "description", postToDisplay["description"], "Description"),
                new FormComponent(ControlType.MultilineLabel, "excerpt", postToDisplay["mt_excerpt"], "Excerpt"),
                new FormComponent(ControlType.Label, "title", postToDisplay.Title, "Title"),
                new FormComponent(ControlType.Label, "author_display_name", postToDisplay["wp_author_display_name"],
                                   "Author"),
                new FormComponent(ControlType.Label, "slug", postToDisplay["wp_slug"], "Slug"),
                new FormComponent(ControlType.Label, "date", ((DateTime) postToDisplay["dateCreated"]).Date.ToShortDateString(),
                                   "Date"),
                new FormComponent(ControlType.Label, "time", ((DateTime) postToDisplay["dateCreated"]).ToShortTimeString(),
                                   "Time"),
                new FormComponent(ControlType.CheckBox, "password", !string.IsNullOrEmpty(postToDisplay["wp_password"] as string),
                                   "Password protected"),
                new FormComponent(ControlType.Label, "keywords", postToDisplay["mt_keywords"], "Tags"),
                new FormComponent(ControlType.Label, "post_status", postToDisplay["post_status"].ToString(), "Status"),
                new FormComponent(ControlType.CheckBox, "allow_pings", postToDisplay["mt_allow_pings"] as bool?,
                                   "Allow pings"),
                new FormComponent(ControlType.CheckBox, "allow_comments", postToDisplay["mt_allow_comments"] as bool?,
                                   "Allow comments"),
                new FormComponent(ControlType.CheckBox, "sticky", postToDisplay["sticky"] as string == "1", "Sticky"),
                new FormComponent(ControlType.CategoryDisplayTree, "categories", postToDisplay["categories"] as Collection<string>,
                                   "Categories")
              };
            }
        }

        /// <summary>
        /// Returns the form for blog display.
        /// </summary>
        /// <param name="pageToDisplay">Page to display</param>
        /// <returns>Form that will represent the page.</returns>
        public Collection<FormComponent> GetPageDisplayForm(Article pageToDisplay)
        {
            // Thirteen components with empty values; here the check boxes get an empty string, not
            // false.
            if (pageToDisplay == null)
            {
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.MultilineLabel, "excerpt", string.Empty, "Excerpt"),
                new FormComponent(ControlType.Label, "title", string.Empty, "Title"),
                new FormComponent(ControlType.Label, "slug", string.Empty, "Slug"),
                new FormComponent(ControlType.Label, "date", string.Empty, "Date"),
                new FormComponent(ControlType.Label, "time", string.Empty, "Time"),
                new FormComponent(ControlType.CheckBox, "password", false, "Password protected"),
                new FormComponent(ControlType.Label, "status", string.Empty, "Status"),
                new FormComponent(ControlType.CheckBox, "allow_pings", string.Empty, "Allow pings"),
                new FormComponent(ControlType.CheckBox, "allow_comments", string.Empty, "Allow comments"),
                new FormComponent(ControlType.CheckBox, "wp_page_template", string.Empty, "Template"),
                new FormComponent(ControlType.CheckBox, "sticky", string.Empty, "Sticky"),
                new FormComponent(ControlType.Label, "wp_page_order", string.Empty, "Order"),
                new FormComponent(ControlType.Label, "wp_page_parent_title ", string.Empty, "Parent")
              };
            }
            else
            {
                // allow_pings, sticky, status and wp_page_order are passed as stored, while
                // allow_comments and wp_page_template go through as bool?, which gives null for
                // any non-bool value. The excerpt comes from the excerpt field. Date and time come
                // from dateCreated, as in the post form.
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.MultilineLabel, "excerpt", pageToDisplay["excerpt"], "Excerpt"),
                new FormComponent(ControlType.Label, "title", pageToDisplay.Title, "Title"),
                new FormComponent(ControlType.Label, "slug", pageToDisplay["wp_slug"], "Slug"),
                new FormComponent(ControlType.Label, "date",
                                   ((DateTime) pageToDisplay["dateCreated"]).Date.ToShortDateString(), "Date"),
                new FormComponent(ControlType.Label, "time", ((DateTime) pageToDisplay["dateCreated"]).ToShortTimeString(),
                                   "Time"),
                new FormComponent(ControlType.CheckBox, "password", !string.IsNullOrEmpty(pageToDisplay["wp_password"] as string),
                                   "Password protected"),
                new FormComponent(ControlType.Label, "status", pageToDisplay["post_status"], "Status"),
                new FormComponent(ControlType.CheckBox, "allow_pings", pageToDisplay["mt_allow_pings"], "Allow pings"),
                new FormComponent(ControlType.CheckBox, "allow_comments", pageToDisplay["mt_allow_comments"] as bool?,
                                   "Allow comments"),
                new FormComponent(ControlType.CheckBox, "wp_page_template", pageToDisplay["wp_page_template"] as bool?,
                                   "Template"),
                new FormComponent(ControlType.CheckBox, "sticky", pageToDisplay["sticky"], "Sticky"),
                new FormComponent(ControlType.Label, "wp_page_order", pageToDisplay["wp_page_order"], "Order"),
                new FormComponent(ControlType.Label, "wp_page_parent_title ", pageToDisplay["wp_page_parent_title"], "Parent")
              };
            }
        }

        /// <summary>
        /// Returns the form for category display.
        /// </summary>
        /// <param name="category">Category to display</param>
        /// <returns>Form that will represent the category.</returns>
        public Collection<FormComponent> GetCategoriesDisplayForm(Category category)
        {
            // Four components; both link labels start empty.
            if (category == null)
            {
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.Label, "categoryName", string.Empty, "Name"),
                new FormComponent(ControlType.Label, "categoryDescription", string.Empty, "Description"),
                new FormComponent(ControlType.LinkLabel, "htmlUrl", string.Empty, "Link"),
                new FormComponent(ControlType.LinkLabel, "rssUrl", string.Empty, "RSS link")
              };
            }
            else
            {
                // The name comes from the category's Name property, and the other three values
                // come from its fields by key.
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.Label, "categoryName", category.Name, "Name"),
                new FormComponent(ControlType.Label, "categoryDescription", category["categoryDescription"],
                                   "Description"),
                new FormComponent(ControlType.LinkLabel, "htmlUrl", category["htmlUrl"], "Link"),
                new FormComponent(ControlType.LinkLabel, "rssUrl", category["rssUrl"], "RSS link")
              };
            }
        }

        /// <summary>
        /// Returns the form for tag display.
        /// </summary>
        /// <param name="tag">Tag to display</param>
        /// <returns>Form that will represent the tag.</returns>
        public Collection<FormComponent> GetTagsDisplayForm(Tag tag)
        {
            // Five components with empty values.
            if (tag == null)
            {
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.Label, "name", string.Empty, "Name"),
                new FormComponent(ControlType.Label, "count", string.Empty, "Count"),
                new FormComponent(ControlType.Label, "slug", string.Empty, "Slug"),
                new FormComponent(ControlType.LinkLabel, "html_url", string.Empty, "Link"),
                new FormComponent(ControlType.LinkLabel, "rss_url", string.Empty, "RSS link")
              };
            }
            else
            {
                // The name comes from the Tag's Name. count, html_url and rss_url go through as
                // string, so a non-string value shows as null, while slug is passed as stored.
                return new Collection<FormComponent>
              {
                new FormComponent(ControlType.Label, "name", tag.Name, "Name"),
                new FormComponent(ControlType.Label, "count", tag["count"] as string, "Count"),
                new FormComponent(ControlType.Label, "slug", tag["slug"], "Slug"),
                new FormComponent(ControlType.LinkLabel, "html_url", tag["html_url"] as string, "Link"),
                new FormComponent(ControlType.LinkLabel, "rss_url", tag["rss_url"] as string, "RSS link")
              };
            }
        }


        #endregion
        #endregion
    }
}
