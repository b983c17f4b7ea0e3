using System.Linq;

namespace WordPressNet
{
    public sealed partial class WordPressApi : PluginBase.IPosts, PluginBase.IPages, PluginBase.IProvider, System.IDisposable, PluginBase.ICategories, PluginBase.ITags, PluginBase.IStats, PluginBase.IOptions, PluginBase.IArticleEmbeds, PluginBase.ITotalComments, PluginBase.IComments, PluginBase.ICredentialsVerification, PluginBase.IBlogMedia
    {
        /// <summary>
        /// Edits an already existing page
        /// </summary>
        /// <param name="original">The <see cref="Article"/> containing the original page content</param>
        /// <param name="newPageContent">The new <see cref="Article"/> that will replace the original</param>
        /// <returns>True if the editing was successful, false otherwise</returns>
        public bool EditPage(PluginBase.Article original, PluginBase.Article newPageContent)
        {
            if (original == null)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), "original is not specified");
            }

            if (newPageContent == null)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), "newPageContent is not specified");
            }

            var currentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            bool result;
            try
            {
                var webRequest = GetPrototype(this.BlogAddress);
                var dateCreated = (System.DateTime)newPageContent["dateCreated"];
                var timeCreated = (System.DateTime)newPageContent["timeCreated"];
                var localTime = new System.DateTime(dateCreated.Year, dateCreated.Month, dateCreated.Day, timeCreated.Hour, timeCreated.Minute, 0);
                var utcOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(localTime);
                var utcTime = localTime.Subtract(utcOffset);
                var isoTimestamp = Support.DateTimeToIso8601(utcTime);
                string status;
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
                if (((bool)newPageContent["mt_allow_comments"]) == true)
                {
                    comments = 1;
                }

                var pings = 0;
                if (((bool)newPageContent["mt_allow_pings"]) == true)
                {
                    pings = 1;
                }

                var pageTitle = this.GetPages();
                var parentId = pageTitle.Where(item => newPageContent["wp_page_parent_title"].ToString() == item.Title).Select(item => item["page_id"] as string).FirstOrDefault();

                var morePattern = new System.Text.RegularExpressions.Regex("&lt;!--more--&gt;");
                var descriptionChecked = morePattern.Replace(newPageContent.Body, "<!--more-->");

                var xmlRequest = new System.Xml.Linq.XElement("struct", new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "description"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", descriptionChecked))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "title"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPageContent.Title))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "dateCreated"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("dateTime.iso8601", isoTimestamp))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_allow_comments"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", comments))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_allow_pings"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", pings))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_excerpt"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPageContent["excerpt"]))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "wp_page_parent_id"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", parentId))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "wp_page_order"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", newPageContent["wp_page_order"]))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "wp_password"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPageContent["wp_password"]))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "wp_slug"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPageContent["wp_slug"]))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "page_status"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", status))));

                var xmlDoc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("methodCall", new System.Xml.Linq.XElement("methodName", "wp.editPage"), new System.Xml.Linq.XElement("params", new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", this._blogId))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", original["page_id"]))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", Decrypt(this._username)))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", Decrypt(this._password)))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", xmlRequest)))));
                using (var xmlWriter = new System.Xml.XmlTextWriter(webRequest.GetRequestStream(), new System.Text.UTF8Encoding(false)))
                {
                    xmlDoc.Save(xmlWriter);
                }

                this.SentBytes += webRequest.ContentLength;
                using (var webResponse = webRequest.GetResponse())
                {
                    this.ReceivedBytes += System.Math.Max(webResponse.ContentLength, 0);
                    result = (int)this.ParseResponse("wp.editPage", System.Xml.Linq.XDocument.Load(new System.Xml.XmlTextReader(webResponse.GetResponseStream()))) == 1;
                }
            }
            catch (System.Net.WebException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.IO.IOException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Exception ex)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), ex.Message);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = currentCursor;
            }

            return result;
        }

        public bool PageExistsAtProvider(PluginBase.Article page)
        {
            return page.Metadata.ContainsKey("page_id");
        }

        /// <summary>
        /// Serializes an <see cref="Article"/> to XML and saves it to a local file
        /// </summary>
        /// <param name="page">The <see cref="Article"/> that will be serialized</param>
        /// <param name="path">The path to where the file will be saved</param>
        public void SavePage(PluginBase.Article page, string path)
        {
            try
            {
                var xmlDocument = new System.Xml.Linq.XDocument();
                var xmlRoot = new System.Xml.Linq.XElement("wordpressPage", new System.Xml.Linq.XAttribute("version", "1.0.0.0"), new System.Xml.Linq.XAttribute("plugin", "WordPressPlugin"), new System.Xml.Linq.XAttribute("blogAddress", this.BlogAddress ?? string.Empty));

                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (var stream = new System.IO.MemoryStream())
                {
                    formatter.Serialize(stream, page);
                    xmlRoot.Add(new System.Xml.Linq.XElement("data", System.Convert.ToBase64String(stream.ToArray())));
                }

                xmlDocument.Add(xmlRoot);
                xmlDocument.Save(path);
            }
            catch (System.Runtime.Serialization.SerializationException serializationException)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), serializationException.Message);
            }
            catch (System.IO.IOException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to write to the specified file. Post was not saved.");
            }
            catch (System.Exception ex)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), ex.Message);
            }
        }

        /// <summary>
        /// Deserializes an XML file into an <see cref="Article"/>
        /// </summary>
        /// <param name="path">The path to where the file is stored</param>
        /// <returns>A strongly typed <see cref="Article"/></returns>
        public PluginBase.Article LoadPage(string path)
        {
            try
            {
                var xmlDocument = System.Xml.Linq.XDocument.Load(path);
                if (xmlDocument.Root.Name == "wordpressPage" && xmlDocument.Root.Attribute("plugin").Value == "WordPressPlugin" && new System.Version(xmlDocument.Root.Attribute("version").Value) <= new System.Version("1.0.0.0"))
                {
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ArticleBinder() };
                    using (var stream = new System.IO.MemoryStream(System.Convert.FromBase64String(xmlDocument.Root.Element("data").Value)))
                    {
                        var value = (PluginBase.Article)formatter.Deserialize(stream);
                        if ((string)xmlDocument.Root.Attribute("blogAddress") != this.BlogAddress && value.Metadata.ContainsKey("page_id"))
                        {
                            value.Metadata.Remove("page_id");
                        }

                        return value;
                    }
                }

                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "The file does not contain a valid blog post.");
            }
            catch (System.Runtime.Serialization.SerializationException serializationException)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), serializationException.Message);
            }
            catch (PluginBase.UserFriendlyException)
            {
                throw;
            }
            catch (System.IO.IOException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to write to the specified file. Post was not saved.");
            }
            catch (System.Exception ex)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), ex.Message);
            }
        }

        private static System.Collections.ObjectModel.Collection<string> ParseGetPageTemplates(System.Xml.Linq.XDocument xmlResponse)
        {
            var memberList = xmlResponse.Root.Element("params").Element("param").Element("value").Element("struct").Elements("member");
            var result = new System.Collections.ObjectModel.Collection<string>();
            foreach (var member in memberList)
            {
                result.Add(member.Element("value").Value);
            }

            return result;
        }

        private PluginBase.Article ParsePage(System.Xml.Linq.XDocument xmlResponse)
        {
            try
            {
                var catList = new System.Collections.ObjectModel.Collection<string>();
                var memberList = xmlResponse.Root.Elements("member");
                var metadata = new System.Collections.Generic.Dictionary<string, object>();
                var customFieldList = new System.Collections.ObjectModel.Collection<PluginBase.CustomField>();
                foreach (var member in memberList)
                {
                    if (member.Element("name").Value != "custom_fields" && member.Element("name").Value != "categories")
                    {
                        if (!metadata.ContainsKey(member.Element("name").Value))
                        {
                            metadata.Add(member.Element("name").Value, member.Element("value").Value);
                        }
                    }
                    else
                    {
                        if (member.Element("name").Value == "categories")
                        {
                            var catList1 = member.Element("value").Element("array").Element("data").Elements("value");
                            foreach (var category in catList1)
                            {
                                catList.Add(category.Value);
                            }

                            continue;
                        }

                        var customFields = member.Element("value").Element("array").Element("data").Elements("value");
                        foreach (var customField in customFields)
                        {
                            var customFieldNames = customField.Element("struct").Elements("member");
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

                            customFieldList.Add(new PluginBase.CustomField(id, name, data));
                        }
                    }
                }

                metadata.Add("categories", catList);
                metadata.Add("customfields", customFieldList);

                // convert status from xml to string
                metadata["page_status"] = ParseStatusString(metadata["page_status"] as string);

                var dateCreated = metadata["dateCreated"];
                var xmlDate = (string)dateCreated;
                metadata["dateCreated"] = Support.DateTimeFromIso8601(xmlDate);
                metadata["timeCreated"] = metadata["dateCreated"];
                var xmlDate2 = (string)metadata["date_created_gmt"];
                metadata["date_created_gmt"] = Support.DateTimeFromIso8601(xmlDate2);
                var title = metadata["title"] as string;
                
                //Include post "more" content if available
                var description = (metadata["description"] as string) + (metadata["text_more"] as string);
                var link = metadata["permaLink"] as string;
                metadata["description"] = PluginBase.Support.StripTags(System.Web.HttpUtility.HtmlDecode(metadata["description"] as string));
                
                metadata.Remove("text_more");
                metadata.Remove("permaLink");
                
                metadata["mt_allow_comments"] = metadata["mt_allow_comments"] as string == "1" ? true : false;
                metadata["mt_allow_pings"] = metadata["mt_allow_pings"] as string == "1" ? true : false;
                var article = new PluginBase.Article(title, description, link, metadata);
                return article;
            }
            catch (System.Exception ex)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), ex.Message);
            }
        }

        private System.Collections.ObjectModel.Collection<PluginBase.Article> ParseGetPages(System.Xml.Linq.XDocument xmlResponse)
        {
            var memberList = xmlResponse.Root.Element("params").Element("param").Element("value").Element("array").Element("data").Elements("value");
            var articleList = new System.Collections.ObjectModel.Collection<PluginBase.Article>();
            foreach (var member in memberList)
            {
                articleList.Add(this.ParsePage(System.Xml.Linq.XDocument.Parse(member.Element("struct").ToString(System.Xml.Linq.SaveOptions.DisableFormatting))));
            }

            return articleList;
        }

        /// <summary>
        /// Edits an already existing post
        /// </summary>
        /// <param name="original">The <see cref="Article"/> containing the post that will be edited</param>
        /// <param name="newPostContent">The new <see cref="Article"/> that will replace the original</param>
        /// <returns>True if the editing was successful, false otherwise</returns>
        public bool EditPost(PluginBase.Article original, PluginBase.Article newPostContent)
        {
            if (newPostContent == null)
            {
                throw new System.ArgumentNullException("newPostContent");
            }

            var currentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            bool result;
            try
            {
                var webRequest = GetPrototype(this.BlogAddress);
                var dateCreated = (System.DateTime)newPostContent["dateCreated"];
                var timeCreated = (System.DateTime)newPostContent["timeCreated"];
                var localTime = new System.DateTime(dateCreated.Year, dateCreated.Month, dateCreated.Day, timeCreated.Hour, timeCreated.Minute, 0);
                var utcOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(localTime);
                var utcTime = localTime.Subtract(utcOffset);
                var isoTimestamp = Support.DateTimeToIso8601(utcTime);

                string status;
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
                if (((bool)newPostContent["mt_allow_comments"]))
                {
                    comments = 1;
                }

                var pings = 0;
                if (((bool)newPostContent["mt_allow_pings"]))
                {
                    pings = 1;
                }

                // define categories for original Post Edit method
                var xmlCategories = new System.Xml.Linq.XElement("data");
                foreach (var category in (System.Collections.ObjectModel.Collection<string>)newPostContent["categories"])
                {
                    xmlCategories.Add(new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", category)));
                }

                var morePattern = new System.Text.RegularExpressions.Regex("&lt;!--more--&gt;");
                var descriptionChecked = morePattern.Replace(newPostContent.Body, "<!--more-->");

                var xmlRequest = new System.Xml.Linq.XElement("struct", new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "description"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", descriptionChecked))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "title"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPostContent.Title))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "date_created_gmt"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("dateTime.iso8601", isoTimestamp))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_allow_comments"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", comments.ToString()))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_allow_pings"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", pings.ToString()))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_excerpt"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPostContent["mt_excerpt"] as string))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "mt_keywords"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPostContent["mt_keywords"] as string))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "wp_password"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPostContent["wp_password"] as string))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "wp_slug"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", newPostContent["wp_slug"] as string))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "post_status"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", status))), new System.Xml.Linq.XElement("member", new System.Xml.Linq.XElement("name", "categories"), new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("array", xmlCategories))));

                var xmlDoc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("methodCall", new System.Xml.Linq.XElement("methodName", "metaWeblog.editPost"), new System.Xml.Linq.XElement("params", new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("int", ((object)original["postid"]).ToString()))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", Decrypt(this._username)))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", new System.Xml.Linq.XElement("string", Decrypt(this._password)))), new System.Xml.Linq.XElement("param", new System.Xml.Linq.XElement("value", xmlRequest)))));
                using (var xmlWriter = new System.Xml.XmlTextWriter(webRequest.GetRequestStream(), new System.Text.UTF8Encoding(false)))
                {
                    xmlDoc.Save(xmlWriter);
                }

                this.SentBytes += webRequest.ContentLength;
                using (var webResponse = webRequest.GetResponse())
                {
                    this.ReceivedBytes += System.Math.Max(webResponse.ContentLength, 0);
                    result = int.Parse(this.ParseResponse("metaWeblog.editPost", System.Xml.Linq.XDocument.Load(new System.Xml.XmlTextReader(webResponse.GetResponseStream()))).ToString()) == 1;
                }
            }
            catch (System.Net.WebException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.IO.IOException)
            {
                throw new PluginBase.UserFriendlyException(new PluginBase.PluginInfo(this), "Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (System.Exception ex)
            {
                throw new PluginBase.InternalException(new PluginBase.PluginInfo(this), ex.Message);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = currentCursor;
            }

            return result;
        }
    }
}
