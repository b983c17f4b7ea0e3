/*
 * Sends page and post edits to a WordPress server as XML-RPC calls, saves a page to a local file
 * and loads it back, and turns XML-RPC page responses into Article objects. ParseGetPages splits a
 * page list into single structs and hands each to ParsePage, which fills the metadata keys that
 * EditPage later reads back, such as dateCreated, timeCreated, page_status and the comment and
 * ping flags. EditPage and EditPost build a request document, write it to the request stream, add
 * to the byte counters, and reduce the parsed response to a success flag. SavePage and LoadPage
 * share one file layout: an XML root carrying plugin, version and blog address attributes around a
 * base64 binary-serialized Article.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using PluginBase;

namespace WordPressNet
{
    public sealed partial class WordPressApi : IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
    {
        /// <summary>
        /// Edits an already existing page
        /// </summary>
        /// <param name="original">The <see cref="Article"/> containing the original page content</param>
        /// <param name="newPageContent">The new <see cref="Article"/> that will replace the original</param>
        /// <returns>True if the editing was successful, false otherwise</returns>
        public bool EditPage(Article original, Article newPageContent)
        {
            // Both arguments are checked before the wait cursor is set, so these throws leave the
            // cursor untouched and are not caught by the handlers below.
            if (original == null)
            {
                throw new InternalException(new PluginInfo(this), "original is not specified");
            }

            if (newPageContent == null)
            {
                throw new InternalException(new PluginInfo(this), "newPageContent is not specified");
            }

            // The previous cursor is saved here and restored in the finally block, so any exit
            // from the try puts it back.
            var currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            bool result;
            try
            {
                var webRequest = GetPrototype(this.BlogAddress);
                var dateCreated = (DateTime)newPageContent["dateCreated"];
                var timeCreated = (DateTime)newPageContent["timeCreated"];
                // The date parts come from dateCreated and the hour and minute from timeCreated,
                // with seconds forced to zero; ParsePage stores the same value under both keys, so
                // an unedited page round-trips.
                var localTime = new DateTime(dateCreated.Year, dateCreated.Month, dateCreated.Day, timeCreated.Hour, timeCreated.Minute, 0);
                var utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(localTime);
                // Local time is shifted to UTC by subtracting the machine's offset for that
                // moment: local 14:35 with an offset of +02:00 gives 12:35, and with -05:00 gives
                // 19:35.
                var utcTime = localTime.Subtract(utcOffset);
                var isoTimestamp = Support.DateTimeToIso8601(utcTime);
                string status;
                // Maps the status names held in the Article to the lowercase values the server
                // takes; null or any other text, including "Published", falls through to
                // "publish".
                switch (newPageContent["page_status"] as string)
                {
                    case "Draft":
                        status = "draft";
                        break;
                    case "Pending":
                        status = "pending";
                        break;
                    case "Private":
                        status = "private";
                        break;
                    default:
                        {
                            status = "publish";
                            break;
                        }
                }

                var comments = 0;
                // The flags must be stored as bool (ParsePage does this); a missing or non-bool
                // value makes the cast fail, and the general catch reports it as
                // InternalException.
                if ((bool)newPageContent["mt_allow_comments"])
                {
                    comments = 1;
                }

                var pings = 0;
                if ((bool)newPageContent["mt_allow_pings"])
                {
                    pings = 1;
                }

                // Fetches every page from the server to resolve the parent by title, so this edit
                // costs an extra round trip before the edit call itself.
                var pages = this.GetPages();
                // The first page whose title equals the stored parent title gives its page_id;
                // with no match parentId is null, and the wp_page_parent_id int element below is
                // written with no content.
                var parentId = pages.Where(item => newPageContent["wp_page_parent_title"].ToString() == item.Title).Select(item => item["page_id"] as string).FirstOrDefault();

                // Turns the HTML-escaped form of the more marker back into a literal HTML comment
                // so the server sees it as the split point between excerpt and remaining text.
                var morePattern = new Regex("&lt;!--more--&gt;");
                var descriptionChecked = morePattern.Replace(newPageContent.Body, "<!--more-->");

                // XML-RPC struct of the new page fields; the timestamp goes under dateCreated,
                // while EditPost sends the same kind of value as date_created_gmt.
                var xmlRequest = new XElement("struct", new XElement("member", new XElement("name", "description"), new XElement("value", new XElement("string", descriptionChecked))), new XElement("member", new XElement("name", "title"), new XElement("value", new XElement("string", newPageContent.Title))), new XElement("member", new XElement("name", "dateCreated"), new XElement("value", new XElement("dateTime.iso8601", isoTimestamp))), new XElement("member", new XElement("name", "mt_allow_comments"), new XElement("value", new XElement("int", comments))), new XElement("member", new XElement("name", "mt_allow_pings"), new XElement("value", new XElement("int", pings))), new XElement("member", new XElement("name", "mt_excerpt"), new XElement("value", new XElement("string", newPageContent["excerpt"]))), new XElement("member", new XElement("name", "wp_page_parent_id"), new XElement("value", new XElement("int", parentId))), new XElement("member", new XElement("name", "wp_page_order"), new XElement("value", new XElement("int", newPageContent["wp_page_order"]))), new XElement("member", new XElement("name", "wp_password"), new XElement("value", new XElement("string", newPageContent["wp_password"]))), new XElement("member", new XElement("name", "wp_slug"), new XElement("value", new XElement("string", newPageContent["wp_slug"]))), new XElement("member", new XElement("name", "page_status"), new XElement("value", new XElement("string", status))));

                // wp.editPage takes its parameters in this order: blog id, id of the page being
                // replaced, user name, password, then the field struct; the page id comes from the
                // original Article, not the new one.
                var xmlDoc = new XDocument(new XElement("methodCall", new XElement("methodName", "wp.editPage"), new XElement("params", new XElement("param", new XElement("value", new XElement("int", this._blogId))), new XElement("param", new XElement("value", new XElement("string", original["page_id"]))), new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))), new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))), new XElement("param", new XElement("value", xmlRequest)))));
                // UTF8Encoding(false) writes no byte order mark ahead of the XML; disposing the
                // writer closes the request stream, which must happen before GetResponse is
                // called.
                using (var xmlWriter = new XmlTextWriter(webRequest.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlDoc.Save(xmlWriter);
                }

                this.SentBytes += webRequest.ContentLength;
                using (var webResponse = webRequest.GetResponse())
                {
                    // WebResponse.ContentLength is -1 when the server reports no length, so it is
                    // clamped to zero to keep the received counter from going down.
                    this.ReceivedBytes += Math.Max(webResponse.ContentLength, 0);
                    // The parsed response value must unbox to int; 1 means success, and any other
                    // number yields false rather than an exception.
                    result = (int)this.ParseResponse("wp.editPage", XDocument.Load(new XmlTextReader(webResponse.GetResponseStream()))) == 1;
                }
            }
            catch (WebException)
            {
                // Network failures from the request stream, the response or the socket layer are
                // all reported with the same connection message.
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception ex)
            {
                // Anything else, including failed casts of metadata values and exceptions from
                // GetPages, is wrapped with only its message kept.
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }

            return result;
        }

        /// <summary>
        /// A page counts as known to the server only when its metadata holds a page_id; LoadPage
        /// removes that key for files from another blog, so such pages count as new here.
        /// </summary>
        public bool PageExistsAtProvider(Article page)
        {
            return page.Metadata.ContainsKey("page_id");
        }

        /// <summary>
        /// Serializes an <see cref="Article"/> to XML and saves it to a local file
        /// </summary>
        /// <param name="page">The <see cref="Article"/> that will be serialized</param>
        /// <param name="path">The path to where the file will be saved</param>
        public void SavePage(Article page, string path)
        {
            try
            {
                var xmlDocument = new XDocument();
                // The blogAddress attribute is later compared by LoadPage; a null address is
                // written as an empty string.
                var xmlRoot = new XElement("wordpressPage", new XAttribute("version", "1.0.0.0"), new XAttribute("plugin", "WordPressPlugin"), new XAttribute("blogAddress", this.BlogAddress ?? string.Empty));

                // The whole Article, metadata included, is binary-serialized and stored as base64
                // text inside the data element.
                var formatter = new BinaryFormatter();
                using (var stream = new MemoryStream())
                {
                    formatter.Serialize(stream, page);
                    xmlRoot.Add(new XElement("data", Convert.ToBase64String(stream.ToArray())));
                }

                xmlDocument.Add(xmlRoot);
                // XDocument.Save replaces any existing file at the path.
                xmlDocument.Save(path);
            }
            catch (SerializationException serializationException)
            {
                throw new InternalException(new PluginInfo(this), serializationException.Message);
            }
            catch (IOException)
            {
                // File-system errors get a readable message; serialization and other errors become
                // InternalException with the original message.
                throw new UserFriendlyException(new PluginInfo(this), "Unable to write to the specified file. Post was not saved.");
            }
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
        }

        /// <summary>
        /// Deserializes an XML file into an <see cref="Article"/>
        /// </summary>
        /// <param name="path">The path to where the file is stored</param>
        /// <returns>A strongly typed <see cref="Article"/></returns>
        public Article LoadPage(string path)
        {
            try
            {
                var xmlDocument = XDocument.Load(path);
                if (xmlDocument.Root.Name == "wordpressPage" && xmlDocument.Root.Attribute("plugin").Value == "WordPressPlugin" && new Version(xmlDocument.Root.Attribute("version").Value) <= new Version("1.0.0.0"))
                {
                    // ArticleBinder is installed as the binder that resolves type names while the
                    // stream is deserialized.
                    var formatter = new BinaryFormatter { Binder = new ArticleBinder() };
                    using (var stream = new MemoryStream(Convert.FromBase64String(xmlDocument.Root.Element("data").Value)))
                    {
                        var value = (Article)formatter.Deserialize(stream);
                        // When the file was saved against a different blog address, page_id is
                        // dropped so the page is treated as one that does not yet exist there; a
                        // file saved with no address (stored as empty) always differs from a null
                        // current address.
                        if ((string)xmlDocument.Root.Attribute("blogAddress") != this.BlogAddress && value.Metadata.ContainsKey("page_id"))
                        {
                            value.Metadata.Remove("page_id");
                        }

                        return value;
                    }
                }

                // Files that fail the header check reach this throw, and the catch below rethrows
                // it unchanged so the general handler does not rewrap it.
                throw new UserFriendlyException(new PluginInfo(this), "The file does not contain a valid blog post.");
            }
            catch (SerializationException serializationException)
            {
                throw new InternalException(new PluginInfo(this), serializationException.Message);
            }
            catch (UserFriendlyException)
            {
                throw;
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to write to the specified file. Post was not saved.");
            }
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
        }

        /// <summary>
        /// Collects the value text of every member in the response struct in document order; member
        /// names are discarded.
        /// </summary>
        private static Collection<string> ParseGetPageTemplates(XDocument xmlResponse)
        {
            var memberList = xmlResponse.Root.Element("params").Element("param").Element("value").Element("struct").Elements("member");
            var result = new Collection<string>();
            foreach (var member in memberList)
            {
                result.Add(member.Element("value").Value);
            }

            return result;
        }

        /// <summary>
        /// Expects a document whose root is one XML-RPC struct, as ParseGetPages produces, and
        /// turns its members into an Article.
        /// </summary>
        private Article ParsePage(XDocument xmlResponse)
        {
            try
            {
                var catList = new Collection<string>();
                var memberList = xmlResponse.Root.Elements("member");
                var metadata = new Dictionary<string, object>();
                var customFieldList = new Collection<CustomField>();
                foreach (var member in memberList)
                {
                    if (member.Element("name").Value != "custom_fields" && member.Element("name").Value != "categories")
                    {
                        // For a repeated member name only the first value is kept; later
                        // duplicates are skipped rather than causing Add to throw.
                        if (!metadata.ContainsKey(member.Element("name").Value))
                        {
                            metadata.Add(member.Element("name").Value, member.Element("value").Value);
                        }
                    }
                    else
                    {
                        if (member.Element("name").Value == "categories")
                        {
                            var categoryValues = member.Element("value").Element("array").Element("data").Elements("value");
                            foreach (var category in categoryValues)
                            {
                                catList.Add(category.Value);
                            }

                            // Categories are handled fully here, so the loop moves on without
                            // entering the custom field code.
                            continue;
                        }

                        var customFields = member.Element("value").Element("array").Element("data").Elements("value");
                        foreach (var customField in customFields)
                        {
                            var customFieldNames = customField.Element("struct").Elements("member");
                            // Each custom field starts with empty id, key and value, so a struct
                            // lacking one of them still produces a CustomField with that part
                            // empty.
                            var id = string.Empty;
                            var name = string.Empty;
                            var data = string.Empty;
                            foreach (var customFieldName in customFieldNames)
                            {
                                if (customFieldName.Element("name").Value == "id")
                                {
                                    id = customFieldName.Element("value").Value;
                                }

                                if (customFieldName.Element("name").Value == "key")
                                {
                                    name = customFieldName.Element("value").Value;
                                }

                                if (customFieldName.Element("name").Value == "value")
                                {
                                    data = customFieldName.Element("value").Value;
                                }
                            }

                            customFieldList.Add(new CustomField(id, name, data));
                        }
                    }
                }

                // Categories and custom fields are added as collections after the loop, so an
                // Article from a response without such members still gets empty collections under
                // these keys.
                metadata.Add("categories", catList);
                metadata.Add("customfields", customFieldList);

                // convert status from xml to string
                metadata["page_status"] = ParseStatusString(metadata["page_status"] as string);

                // Each lookup below needs its key in the response; a missing dateCreated,
                // date_created_gmt, title or description throws KeyNotFoundException, and the
                // catch reports it as InternalException.
                metadata["dateCreated"] = Support.DateTimeFromIso8601((string)metadata["dateCreated"]);
                // timeCreated holds the same DateTime as dateCreated; EditPage takes the date part
                // from one and the hour and minute from the other.
                metadata["timeCreated"] = metadata["dateCreated"];
                metadata["date_created_gmt"] = Support.DateTimeFromIso8601((string)metadata["date_created_gmt"]);
                var title = metadata["title"] as string;
                
                //Include post "more" content if available
                var description = (metadata["description"] as string) + (metadata["text_more"] as string);
                var link = metadata["permaLink"] as string;
                // The metadata copy of description becomes HTML-decoded text with tags removed,
                // while the Article body keeps the raw markup.
                metadata["description"] = PluginBase.Support.StripTags(HttpUtility.HtmlDecode(metadata["description"] as string));
                
                // These two keys are removed because their content now lives in the Article body
                // and link.
                metadata.Remove("text_more");
                metadata.Remove("permaLink");
                
                // The server sends these flags as text; only "1" becomes true, and EditPage and
                // EditPost read them back as bool.
                metadata["mt_allow_comments"] = metadata["mt_allow_comments"] as string == "1";
                metadata["mt_allow_pings"] = metadata["mt_allow_pings"] as string == "1";
                return new Article(title, description, link, metadata);
            }
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
        }

        private Collection<Article> ParseGetPages(XDocument xmlResponse)
        {
            var memberList = xmlResponse.Root.Element("params").Element("param").Element("value").Element("array").Element("data").Elements("value");
            var articleList = new Collection<Article>();
            foreach (var member in memberList)
            {
                // Each struct is re-parsed as a standalone document so that it becomes the root
                // ParsePage expects; DisableFormatting keeps whitespace text out of the copy.
                articleList.Add(this.ParsePage(XDocument.Parse(member.Element("struct").ToString(SaveOptions.DisableFormatting))));
            }

            return articleList;
        }

        /// <summary>
        /// Edits an already existing post
        /// </summary>
        /// <param name="original">The <see cref="Article"/> containing the post that will be edited</param>
        /// <param name="newPostContent">The new <see cref="Article"/> that will replace the original</param>
        /// <returns>True if the editing was successful, false otherwise</returns>
        public bool EditPost(Article original, Article newPostContent)
        {
            // Unlike EditPage, a null new post throws ArgumentNullException, and it does so before
            // the cursor changes.
            if (newPostContent == null)
            {
                throw new ArgumentNullException("newPostContent");
            }

            var currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            bool result;
            try
            {
                var webRequest = GetPrototype(this.BlogAddress);
                var dateCreated = (DateTime)newPostContent["dateCreated"];
                var timeCreated = (DateTime)newPostContent["timeCreated"];
                // Same date and time merge and local-to-UTC shift as EditPage, based on the offset
                // in effect at that local time.
                var localTime = new DateTime(dateCreated.Year, dateCreated.Month, dateCreated.Day, timeCreated.Hour, timeCreated.Minute, 0);
                var utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(localTime);
                var utcTime = localTime.Subtract(utcOffset);
                var isoTimestamp = Support.DateTimeToIso8601(utcTime);

                string status;
                // Uses post_status rather than page_status; unknown or null values become
                // "publish" as in EditPage.
                switch ((string)newPostContent["post_status"])
                {
                    case "Draft":
                        status = "draft";
                        break;
                    case "Pending":
                        status = "pending";
                        break;
                    case "Private":
                        status = "private";
                        break;
                    default:
                        {
                            status = "publish";
                            break;
                        }
                }

                var comments = 0;
                if ((bool)newPostContent["mt_allow_comments"])
                {
                    comments = 1;
                }

                var pings = 0;
                if ((bool)newPostContent["mt_allow_pings"])
                {
                    pings = 1;
                }

                // define categories for original Post Edit method
                var xmlCategories = new XElement("data");
                // The categories value must be a Collection<string>; each name becomes a string
                // value in an XML-RPC array, and an empty collection sends an empty array.
                foreach (var category in (Collection<string>)newPostContent["categories"])
                {
                    xmlCategories.Add(new XElement("value", new XElement("string", category)));
                }

                var morePattern = new Regex("&lt;!--more--&gt;");
                var descriptionChecked = morePattern.Replace(newPostContent.Body, "<!--more-->");

                // Field struct for the post; the UTC timestamp is sent as date_created_gmt, and
                // the missing text fields are sent as empty strings because "as string" yields
                // null for them.
                var xmlRequest = new XElement("struct", new XElement("member", new XElement("name", "description"), new XElement("value", new XElement("string", descriptionChecked))), new XElement("member", new XElement("name", "title"), new XElement("value", new XElement("string", newPostContent.Title))), new XElement("member", new XElement("name", "date_created_gmt"), new XElement("value", new XElement("dateTime.iso8601", isoTimestamp))), new XElement("member", new XElement("name", "mt_allow_comments"), new XElement("value", new XElement("int", comments.ToString()))), new XElement("member", new XElement("name", "mt_allow_pings"), new XElement("value", new XElement("int", pings.ToString()))), new XElement("member", new XElement("name", "mt_excerpt"), new XElement("value", new XElement("string", newPostContent["mt_excerpt"] as string))), new XElement("member", new XElement("name", "mt_keywords"), new XElement("value", new XElement("string", newPostContent["mt_keywords"] as string))), new XElement("member", new XElement("name", "wp_password"), new XElement("value", new XElement("string", newPostContent["wp_password"] as string))), new XElement("member", new XElement("name", "wp_slug"), new XElement("value", new XElement("string", newPostContent["wp_slug"] as string))), new XElement("member", new XElement("name", "post_status"), new XElement("value", new XElement("string", status))), new XElement("member", new XElement("name", "categories"), new XElement("value", new XElement("array", xmlCategories))));

                // metaWeblog.editPost is called with the post id taken from the original Article,
                // then user name, password and the struct; no blog id is sent, unlike wp.editPage.
                var xmlDoc = new XDocument(new XElement("methodCall", new XElement("methodName", "metaWeblog.editPost"), new XElement("params", new XElement("param", new XElement("value", new XElement("int", original["postid"].ToString()))), new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))), new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))), new XElement("param", new XElement("value", xmlRequest)))));
                using (var xmlWriter = new XmlTextWriter(webRequest.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xmlDoc.Save(xmlWriter);
                }

                this.SentBytes += webRequest.ContentLength;
                using (var webResponse = webRequest.GetResponse())
                {
                    this.ReceivedBytes += Math.Max(webResponse.ContentLength, 0);
                    // The response value is converted through its text form, so a result whose
                    // text is "1" counts as success; text that is not an integer makes int.Parse
                    // throw, which the general catch reports as InternalException.
                    result = int.Parse(this.ParseResponse("metaWeblog.editPost", XDocument.Load(new XmlTextReader(webResponse.GetResponseStream()))).ToString()) == 1;
                }
            }
            catch (WebException)
            {
                // The same connection message is used for web, socket and stream failures as in
                // EditPage.
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                // Runs on success and on every exception path, so the wait cursor never stays
                // after the call.
                Cursor.Current = currentCursor;
            }

            return result;
        }
    }
}
