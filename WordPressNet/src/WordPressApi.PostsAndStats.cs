/*
 * Talks to a WordPress blog over XML-RPC. Each network method builds a methodCall document, writes
 * it to the request returned by GetPrototype(BlogAddress), loads the reply and passes it to
 * ParseResponse, decrypting _username and _password on every call. Posts can also be saved to and
 * loaded from a local XML file that wraps a base64, binary-serialized Article, and stats are read
 * per table from a separate stats service. Network calls show a wait cursor that is restored in
 * finally, and they map connection failures to UserFriendlyException and every other failure to
 * InternalException.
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
using System.Security;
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
        /// Deletes the post whose server id sits in the article's "postid" metadata, so the article
        /// must have come from CreatePost or from the server. A null article fails inside the try
        /// and surfaces as an InternalException.
        /// </summary>
        public bool DeletePost(Article postToDelete)
        {
            // The previous cursor is saved so the finally block can restore it whether the call
            // returns or throws.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var request = GetPrototype(BlogAddress);

                // The Blogger API's deletePost takes an appkey, the post id, the username, the
                // password and a publish flag in that order, so the parameters must stay in this
                // sequence.
                XDocument xDocument = new XDocument(
                    new XElement("methodCall",
                                 new XElement("methodName", "blogger.deletePost"),
                                 new XElement("params",
                                              new XElement("param", new XElement("value", new XElement("int", 0))),
                                              new XElement("param", new XElement("value", new XElement("int", postToDelete["postid"]))),
                                              new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
                                              new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
                                              new XElement("param", new XElement("value", new XElement("int", 1))))));

                using (XmlTextWriter xmlWriter = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xDocument.Save(xmlWriter);
                }

                // Adds the request's ContentLength to the running total of bytes sent.
                SentBytes += request.ContentLength;

                using (WebResponse response = request.GetResponse())
                {
                    var xmlResponse = XDocument.Load(new XmlTextReader(response.GetResponseStream()));
                    // The cast assumes ParseResponse returns a boolean for this method name; any
                    // other type raises InvalidCastException, which the general catch turns into
                    // an InternalException.
                    return (bool)ParseResponse("blogger.deletePost", xmlResponse);
                }
            }
            catch (WebException)
            {
                // The three connection-related catches must come before the general catch, or
                // these failures would be wrapped as InternalException instead of showing this
                // message.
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
            catch (Exception x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Publishes a new post with metaWeblog.newPost and writes the id the server returns back
        /// into the article's "postid" metadata. The article must hold "dateCreated",
        /// "timeCreated", "mt_allow_comments", "mt_allow_pings", "post_status" and "categories"
        /// with the types cast below; a missing key or wrong type ends in an InternalException.
        /// </summary>
        public void CreatePost(Article postToCreate)
        {
            if (postToCreate == null)
            {
                throw new ArgumentNullException("postToCreate");
            }
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var request = GetPrototype(BlogAddress);
                var userDateCreated = (DateTime)postToCreate["dateCreated"];
                var userTimeCreated = (DateTime)postToCreate["timeCreated"];
                // Takes the day from dateCreated and the hour and minute from timeCreated, with
                // seconds forced to zero, because the two values are edited separately and
                // ParsePost fills both from one timestamp.
                var dateCreated = new DateTime(userDateCreated.Year, userDateCreated.Month, userDateCreated.Day, userTimeCreated.Hour, userTimeCreated.Minute, 0);
                var offset = TimeZone.CurrentTimeZone.GetUtcOffset(dateCreated);
                // The local time is converted to GMT for date_created_gmt by subtracting the
                // current zone's offset. For example, 14:35:27 local in a UTC+2 zone becomes
                // 14:35:00 after truncation and is sent as 12:35:00.
                var dateCreatedString = Support.DateTimeToIso8601(dateCreated.Subtract(offset));
                // XML-RPC gets these flags as int 1 or 0, and ParsePost reads them back by
                // comparing against "1".
                var allowComments = 0;
                if ((bool)postToCreate["mt_allow_comments"])
                {
                    allowComments = 1;
                }
                var allowPings = 0;
                if ((bool)postToCreate["mt_allow_pings"])
                {
                    allowPings = 1;
                }
                string status;
                // The match is case-sensitive and the default branch catches null and any unknown
                // text. So "Draft" becomes draft, while "draft" or a missing status publishes the
                // post.
                switch (postToCreate["post_status"] as string)
                {
                    default:
                        status = "publish";
                        break;
                    case "Draft":
                        status = "draft";
                        break;
                    case "Pending":
                        status = "pending";
                        break;
                    case "Private":
                        status = "private";
                        break;
                }
                // Use a custom data node for categories
                XElement data = new XElement("data");
                // Each category name becomes a string value inside the array's data element,
                // matching the layout ParsePost reads back.
                foreach (string strCategory in (Collection<string>)postToCreate["categories"])
                {
                    data.Add(new XElement("value", new XElement("string", strCategory)));
                }
                // Ensure that image uploader '&lt;!--more--&gt;' string is an actual 'more' tag
                var replace = new Regex("&lt;!--more--&gt;");
                // The escaped form "&lt;!--more--&gt;" is what ParsePost puts into bodies it
                // downloads. Turning it back into a literal comment means the XML writer escapes
                // it once, so the server receives a real more tag rather than the escaped text.
                var body = replace.Replace(postToCreate.Body, "<!--more-->");
                var postStruct = new XElement("struct",
                                              new XElement("member", new XElement("name", "description"), new XElement("value", new XElement("string", body))),
                                              new XElement("member", new XElement("name", "title"), new XElement("value", new XElement("string", postToCreate.Title))),
                                              new XElement("member", new XElement("name", "date_created_gmt"), new XElement("value", new XElement("dateTime.iso8601", dateCreatedString))),
                                              new XElement("member", new XElement("name", "mt_allow_comments"), new XElement("value", new XElement("int", allowComments.ToString()))),
                                              new XElement("member", new XElement("name", "mt_allow_pings"), new XElement("value", new XElement("int", allowPings.ToString()))),
                                              new XElement("member", new XElement("name", "mt_excerpt"), new XElement("value", new XElement("string", postToCreate["mt_excerpt"]))),
                                              new XElement("member", new XElement("name", "mt_keywords"), new XElement("value", new XElement("string", postToCreate["mt_keywords"]))),
                                              new XElement("member", new XElement("name", "wp_password"), new XElement("value", new XElement("string", postToCreate["wp_password"]))),
                                              new XElement("member", new XElement("name", "wp_slug"), new XElement("value", new XElement("string", postToCreate["wp_slug"]))),
                                              new XElement("member", new XElement("name", "post_status"), new XElement("value", new XElement("string", status))),
                                              new XElement("member", new XElement("name", "categories"), new XElement("value", new XElement("array", data))));
                // metaWeblog.newPost takes the blog id, the username, the password and the content
                // struct in that order.
                var xDocument = new XDocument(
                        new XElement("methodCall",
                                     new XElement("methodName", "metaWeblog.newPost"),
                                     new XElement("params",
                                                  new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
                                                  new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
                                                  new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
                                                  new XElement("param", new XElement("value", postStruct)))));

                using (var xmlWriter = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xDocument.Save(xmlWriter);
                }
                using (var response = request.GetResponse())
                {
                    var xmlResponse = XDocument.Load(new XmlTextReader(response.GetResponseStream()));
                    // The reply is parsed as an int through its string form; a non-numeric result
                    // raises FormatException, which becomes an InternalException and leaves
                    // "postid" unset.
                    var postId = int.Parse(ParseResponse("metaWeblog.newPost", xmlResponse).ToString());
                    // Once this key is set, PostExistsAtProvider reports the post as present and
                    // DeletePost can address it.
                    postToCreate["postid"] = postId;
                }
            }
            catch (WebException)
            {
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
            catch (Exception x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Fetches up to numberOfPosts recent posts with metaWeblog.getRecentPosts. It counts bytes
        /// sent and received and returns the collection ParseResponse builds for that method.
        /// </summary>
        public Collection<Article> GetPosts(int numberOfPosts)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var request = GetPrototype(BlogAddress);

                var xDocument = new XDocument(
                    new XElement("methodCall",
                                 new XElement("methodName", "metaWeblog.getRecentPosts"),
                                 new XElement("params",
                                              new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
                                              new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
                                              new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
                                              new XElement("param", new XElement("value", new XElement("int", numberOfPosts.ToString()))))));
                using (var xmlWriter = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    xDocument.Save(xmlWriter);
                }

                SentBytes += request.ContentLength;

                using (var response = request.GetResponse())
                {
                    var xmlResponse = XDocument.Load(new XmlTextReader(response.GetResponseStream()));
                    var posts = (Collection<Article>)ParseResponse("metaWeblog.getRecentPosts", xmlResponse);

                    // Math.Max keeps an unknown response length, reported as -1, from lowering the
                    // received-bytes total.
                    ReceivedBytes += Math.Max(response.ContentLength, 0);

                    return posts;
                }
            }
            catch (WebException)
            {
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
            catch (Exception x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Decides existence only from the local "postid" key without contacting the server, so
        /// LoadPost removing that key makes a post look new.
        /// </summary>
        public bool PostExistsAtProvider(Article post)
        {
            return post.Metadata.ContainsKey("postid");
        }

        /// <summary>
        /// Writes the post to path as a wordpressPost XML document. The root carries the format
        /// version, a plugin tag and the current BlogAddress, which LoadPost checks, and the data
        /// element holds the binary-serialized article in base64.
        /// </summary>
        public void SavePost(Article post, string path)
        {
            try
            {
                var xDocument = new XDocument();
                var root = new XElement("wordpressPost",
                                        new XAttribute("version", "1.0.0.0"),
                                        new XAttribute("plugin", "WordPressPlugin"),
                                        new XAttribute("blogAddress", BlogAddress));

                // BinaryFormatter requires Article and everything it references to be
                // serializable; otherwise SerializationException is thrown and reported as an
                // InternalException.
                var formatter = new BinaryFormatter();

                using (var memStream = new MemoryStream())
                {
                    formatter.Serialize(memStream, post);
                    root.Add(new XElement("data", Convert.ToBase64String(memStream.ToArray())));
                }

                xDocument.Add(root);
                xDocument.Save(path);
            }
            catch (SerializationException x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to write to the specified file. Post was not saved.");
            }
            catch (Exception x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
        }

        public Article LoadPost(string path)
        {
            try
            {
                var xDocument = XDocument.Load(path);

                if (xDocument.Root.Name == "wordpressPost"
                    && xDocument.Root.Attribute("plugin").Value == "WordPressPlugin"
                    && new Version(xDocument.Root.Attribute("version").Value) <= new Version("1.0.0.0"))
                {
                    // ArticleBinder is set as the binder, so type resolution during
                    // deserialization goes through it.
                    var formatter = new BinaryFormatter { Binder = new ArticleBinder() };
                    using (var memStream = new MemoryStream(Convert.FromBase64String(xDocument.Root.Element("data").Value)))
                    {
                        var post = (Article)formatter.Deserialize(memStream);

                        // Don't upload to a different provider only because the post was downloaded from that provider
                        if (xDocument.Root.Attribute("blogAddress").Value != BlogAddress
                            && post.Metadata.ContainsKey("postid"))
                        {
                            // Without the "postid" key the post is treated as new on this blog, so
                            // it is created here rather than deleted or looked up by an id that
                            // belongs to another blog.
                            post.Metadata.Remove("postid");
                        }

                        return post;
                    }
                }
                else
                {
                    // Thrown inside the try, so the UserFriendlyException catch below must precede
                    // the general catch to pass this message through unchanged.
                    throw new UserFriendlyException(new PluginInfo(this), "The file does not contain a valid blog post.");
                }
            }
            catch (SerializationException x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
            catch (UserFriendlyException)
            {
                // Rethrown as is so the general catch cannot rewrap the invalid-file message as an
                // InternalException.
                throw;
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), "Unable to write to the specified file. Post was not saved.");
            }
            catch (Exception x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
        }

        /// <summary>
        /// Turns one XML-RPC post struct, which must be the document root, into an Article. Plain
        /// members go into a dictionary keyed by member name, while categories and custom_fields
        /// get their own parsing. Afterwards status, dates, the more text and the boolean flags are
        /// normalized. Any missing required member, such as post_status, dateCreated,
        /// date_created_gmt, mt_text_more, mt_allow_comments or mt_allow_pings, throws and is
        /// reported as an InternalException.
        /// </summary>
        private Article ParsePost(XDocument xmlResponse)
        {
            try
            {
                Collection<string> categories = new Collection<string>();

                var xRoot = xmlResponse.Root;

                var elemNames = xRoot.Elements("member");
                var postDictionary = new Dictionary<string, object>();
                var customFieldsList = new Collection<CustomField>();

                foreach (var xMember in elemNames)
                {
                    if (xMember.Element("name").Value != "custom_fields" && xMember.Element("name").Value != "categories")
                    {
                        // When a member name repeats, only its first value is kept and later ones
                        // are silently ignored.
                        if (!postDictionary.ContainsKey(xMember.Element("name").Value))
                        {
                            // Value takes the concatenated text of the value element, so typed
                            // wrappers such as string or dateTime.iso8601 are flattened to their
                            // text.
                            postDictionary.Add(xMember.Element("name").Value, xMember.Element("value").Value);
                        }
                    }
                    else
                    {
                        if (xMember.Element("name").Value == "categories")
                        {
                            var categoryValues =
                                xMember.Element("value").Element("array").Element("data").Elements("value");

                            foreach (var xValue in categoryValues)
                            {
                                categories.Add(xValue.Value);
                            }
                        }
                        else
                        {
                            // Each custom field is a struct whose id, key and value members are
                            // picked out by name. A missing member stays an empty string, and the
                            // order of members does not matter.
                            var customField = xMember.Element("value").Element("array").Element("data").Elements("value");

                            foreach (var custom in customField)
                            {
                                var customMembers = custom.Element("struct").Elements("member");

                                string customId, customKey, customValue;
                                customId = customKey = customValue = string.Empty;

                                foreach (var customMember in customMembers)
                                {
                                    if (customMember.Element("name").Value == "id")
                                    {
                                        customId = customMember.Element("value").Value;
                                    }
                                    if (customMember.Element("name").Value == "key")
                                    {
                                        customKey = customMember.Element("value").Value;
                                    }
                                    if (customMember.Element("name").Value == "value")
                                    {
                                        customValue = customMember.Element("value").Value;
                                    }
                                }

                                customFieldsList.Add(new CustomField(customId, customKey, customValue));
                            }
                        }
                    }
                }

                postDictionary.Add("categories", categories);
                postDictionary.Add("customfields", customFieldsList);

                // The server's status text is mapped through ParseStatusString, the counterpart of
                // the switch in CreatePost.
                postDictionary["post_status"] = ParseStatusString(postDictionary["post_status"] as string);

                var dateTimeValue = postDictionary["dateCreated"] as string;
                postDictionary["dateCreated"] = Support.DateTimeFromIso8601(dateTimeValue);
                // timeCreated gets the same timestamp as dateCreated so CreatePost can later take
                // the date part from one and the time part from the other.
                postDictionary["timeCreated"] = postDictionary["dateCreated"];

                dateTimeValue = postDictionary["date_created_gmt"] as string;
                postDictionary["date_created_gmt"] = Support.DateTimeFromIso8601(dateTimeValue);

                var title = postDictionary["title"] as string;
                var description = postDictionary["description"] as string;
                // ToString is called on the value without a null check, so mt_text_more must
                // exist; an empty value leaves the description alone.
                if (!string.IsNullOrEmpty(postDictionary["mt_text_more"].ToString()))
                {
                    // HtmlEncode turns the more tag into "&lt;!--more--&gt;", the exact string
                    // CreatePost's regex converts back, so a post split into main and extended
                    // text is rejoined into a single body.
                    description += HttpUtility.HtmlEncode("<!--more-->") + postDictionary["mt_text_more"];
                }
                var link = postDictionary["permaLink"] as string;

                // Strip all the HTML encoding from the blog post itself
                postDictionary["description"] = PluginBase.Support.StripTags(HttpUtility.HtmlDecode(postDictionary["description"] as string));

                // These two members are dropped from the metadata because the extended text is
                // merged into the body and the permalink is passed to Article separately.
                postDictionary.Remove("mt_text_more");
                postDictionary.Remove("permaLink");

                // XML-RPC doesn't handle boolean that well...
                postDictionary["mt_allow_comments"] = (postDictionary["mt_allow_comments"] as string == "1");
                postDictionary["mt_allow_pings"] = (postDictionary["mt_allow_pings"] as string == "1");

                return new Article(title, description, link, postDictionary);
            }
            catch (Exception x)
            {
                throw new InternalException(new PluginInfo(this), x.Message);
            }
        }

        /// <summary>
        /// Walks params/param/value/array/data and parses each value's struct as a separate post.
        /// An empty array yields an empty collection, and a missing element on the path throws
        /// NullReferenceException.
        /// </summary>
        private Collection<Article> ParseGetRecentPosts(XDocument xmlResponse)
        {
            var values = xmlResponse.Root.Element("params").Element("param").Element("value").Element("array").Element("data").Elements("value");

            var posts = new Collection<Article>();

            foreach (var xElement in values.Select(iRecentPostValue => iRecentPostValue.Element("struct")))
            {
                // Each struct is reserialized into its own XDocument so it becomes the Root that
                // ParsePost expects.
                posts.Add(ParsePost(XDocument.Parse(xElement.ToString(SaveOptions.DisableFormatting))));
            }

            return posts;
        }

        /// <summary>
        /// Builds one stats table per display label by calling GetStatsInternal four times in
        /// sequence. Each call makes its own request, and a failure only adds an error row to that
        /// table.
        /// </summary>
        public Dictionary<string, Collection<StatItem>> GetStats()
        {
            return new Dictionary<string, Collection<StatItem>>
                                      {
                                          { "Posts & Pages", GetStatsInternal("postviews", "post") },
                                          { "Search terms", GetStatsInternal("searchterms", "searchterm") },
                                          { "Clicks", GetStatsInternal("clicks", "click") },
                                          { "Referrers", GetStatsInternal("referrers", "referrer")}
                                      };
        }

        /// <summary>
        /// Requests the last three days of one stats table for the blog's host name and flattens it
        /// into rows labelled with the day's long date. The service key comes from _apiKey, and
        /// failures never throw from inside the try but add an error row instead.
        /// </summary>
        private Collection<StatItem> GetStatsInternal(string tableName, string elementName)
        {
            var statsCollection = new Collection<StatItem>();

            var apiKey = Decrypt(_apiKey);
            if (string.IsNullOrEmpty(apiKey))
            {
                // Without a key no request is sent and the table holds only the error row.
                statsCollection.Add(new StatItem("Unable to retrieve stats.", 0, "Error"));
                return statsCollection;
            }

            // Post-view rows carry their label in a title attribute, while the other tables use a
            // value attribute.
            var valueAttribute = tableName == "postviews" ? "title" : "value";

            // Only the host part of BlogAddress is sent as blog_uri, and limit=-1 is passed as the
            // row limit. The Uri is built before the try, so an invalid blog address throws
            // UriFormatException to the caller.
            var request = (HttpWebRequest)WebRequest.Create(string.Format(Properties.Settings.Default.StatsServiceUrl + "?api_key={0}&blog_uri={1}&table={2}&format=xml&days=3&limit=-1", apiKey, new Uri(BlogAddress).Host, tableName));

            try
            {
                using (var response = request.GetResponse())
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var statsXml = streamReader.ReadToEnd();
                    var stats = XDocument.Parse(statsXml);

                    // Days without child elements are skipped, so they get neither rows nor a
                    // total.
                    foreach (var dayElement in stats.Root.Elements("day").Where(dayElement => dayElement.HasElements))
                    {
                        var label = DateTime.Parse(dayElement.Attribute("date").Value);
                        int totalSum = 0;

                        foreach (var statElement in dayElement.Elements(elementName))
                        {
                            var value = int.Parse(statElement.Value);
                            totalSum += value;

                            // Each stat element must contain an integer count and carry the label
                            // attribute chosen above; otherwise the whole loop stops in the catch.
                            statsCollection.Add(new StatItem(statElement.Attribute(valueAttribute).Value, value, label.ToString("D")));
                        }

                        // A total row follows each day's rows. For example, a day with post counts
                        // 5 and 7 yields rows of 5 and 7 and then "Total visits" with 12.
                        statsCollection.Add(new StatItem("Total visits", totalSum, label.ToString("D")));
                    }
                }
            }
            catch (Exception)
            {
                // Rows from days already processed stay in the collection, so a failure partway
                // through returns partial data followed by this error row.
                statsCollection.Add(new StatItem("Unable to retrieve stats.", 0, "Error"));
            }

            return statsCollection;
        }
    }
}
