/*
 * Talks to a WordPress blog over XML-RPC to read, add and remove categories. Each public method
 * builds a methodCall document holding the blog id and the decrypted user name and password,
 * writes it to the request returned by GetPrototype(BlogAddress), and hands the reply to
 * ParseResponse under the same method name. Connection failures become a UserFriendlyException
 * with a fixed message, and any other exception becomes an InternalException carrying only its
 * message. The mouse cursor is switched to a wait cursor for the call and restored in a finally
 * block. ParseGetCategories turns a category reply into flat Category objects and hands them to
 * ConstructCategoryTree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using PluginBase;

namespace WordPressNet
{
    public sealed partial class WordPressApi : IOptions, IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, ITotalComments, IComments, IArticleEmbeds, ICredentialsVerification, IBlogMedia
    {
        public event EventHandler<CommentEventArgs> DeleteCommentEvent;
        public event EventHandler<CommentEventArgs> EditCommentEvent;
        public event EventHandler<CommentEventArgs> CreateCommentEvent;
        public event EventHandler<CommentEventArgs> ReplyCommentEvent;
        public event EventHandler RefreshCommentsEvent;

        /// <summary>
        /// Credentials are kept as SecureString and become plain strings only through Decrypt, at
        /// the moment a request document is built.
        /// </summary>
        private readonly SecureString _username;
        private readonly SecureString _password;
        private readonly SecureString _apiKey;
        /// <summary>
        /// Sent as the first int parameter of every call in this file.
        /// </summary>
        private readonly Int32 _blogId;
        private readonly Author _user;

        public Collection<Category> GetCategories()
        {
            // The previous cursor is saved so that the finally block puts back whatever was
            // showing, even when the call throws.
            var currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            Collection<Category> response;

            try
            {
                var prototype = GetPrototype(BlogAddress);

                // XML-RPC parameters are positional, so the order blog id, user name, password
                // must match what wp.getCategories expects.
                var document = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.getCategories"),
                        new XElement("params",
                            new XElement("param",
                                new XElement("value",
                                    new XElement("int", _blogId.ToString()))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_username)))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_password))))
                                )));

                // The encoding is created with false so no byte order mark is written ahead of the
                // XML. The using block disposes the writer, which finishes the request body before
                // GetResponse is called below.
                using (var writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
                {
                    document.Save(writer);
                }

                using (var webResponse = prototype.GetResponse())
                {
                    // The cast assumes ParseResponse returns a Collection<Category> for this
                    // method name; any other type throws InvalidCastException, which the last
                    // catch turns into an InternalException.
                    response = (Collection<Category>)ParseResponse("wp.getCategories", XDocument.Load(new XmlTextReader(webResponse.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore }));
                }
            }
            // Internet connectivity failures
            catch (WebException)
            {
                // The three connection-related catches come before the general one so they are
                // matched first and produce the friendly message.
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                // Only the message is kept; the original exception type and stack trace are not
                // passed on.
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }

            // Runs after the finally block, so the cursor is already restored while the tree is
            // built.
            return (ConstructCategoryTree(response));
        }

        public Boolean DeleteCategory(Category categoryToDelete)
        {
            var currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            bool response;

            try
            {
                var prototype = GetPrototype(BlogAddress);

                var document = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.deleteCategory"),
                        new XElement("params",
                            new XElement("param",
                                new XElement("value",
                                    new XElement("int", _blogId.ToString()))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_username)))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_password)))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("int", categoryToDelete["categoryId"].ToString()))))));

                using (var writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
                {
                    document.Save(writer);
                }

                using (var webResponse = prototype.GetResponse())
                {
                    // The reply is cast to Int32, and the method returns true only when it equals
                    // 1, so a reply of 0 gives false.
                    response = (Int32)ParseResponse("wp.deleteCategory", XDocument.Load(new XmlTextReader(webResponse.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore })) == 1;
                }
            }
            // Internet connectivity failures
            catch (WebException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }

            return (response);
        }

        /// <summary>
        /// Expects values to hold "parent", "name" and "description" keys; a missing key throws
        /// KeyNotFoundException, which is reported as an InternalException. The nested
        /// GetCategories call saves and restores the cursor on its own, and any exception it throws
        /// passes through this method's catch clauses.
        /// </summary>
        public void CreateCategory(Dictionary<string, object> values)
        {
            var currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                /*
                 * Code to find the category ID using its name for specific parent
                 */
                var queue = new Queue<Category>(GetCategories());

                // The category tree is flattened breadth first, so top-level categories appear
                // before their subcategories in this list.
                var categories = new Collection<Category>();

                while (queue.Count > 0)
                {
                    var item = queue.Dequeue();

                    categories.Add(item);

                    foreach (var subCategory in item.SubCategories)
                    {
                        queue.Enqueue(subCategory);
                    }
                }

                // The first name match in breadth-first order wins. For example, with "News" (id
                // 3) holding sub "Local" (id 7), a parent of "Local" gives "7". If "Local" also
                // existed at top level, that top-level entry would be chosen.
                var parentCategoryId = categories.Where(item => item.Name == values["parent"].ToString()).Select(item => item["categoryId"].ToString()).FirstOrDefault();

                // An unmatched parent name, including an empty one, falls back to "0", which is
                // sent as parent_id so the new category has no parent.
                if (string.IsNullOrEmpty(parentCategoryId))
                {
                    parentCategoryId = "0";
                }
                /*
                 * End
                 */

                var prototype = GetPrototype(BlogAddress);

                // The fourth parameter is a struct whose members are matched by name, not by
                // position.
                var document = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.newCategory"),
                        new XElement("params",
                            new XElement("param",
                                new XElement("value",
                                    new XElement("int", _blogId.ToString()))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_username)))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("string", Decrypt(_password)))),
                            new XElement("param",
                                new XElement("value",
                            new XElement("struct",
                                new XElement("member",
                                    new XElement("name", "name"),
                                    new XElement("value",
                                        new XElement("string", values["name"].ToString()))),
                                new XElement("member",
                                     new XElement("name", "parent_id"),
                                     new XElement("value",
                                        new XElement("int", parentCategoryId))),
                                new XElement("member",
                                     new XElement("name", "description"),
                                        new XElement("value",
                                        new XElement("string", values["description"].ToString())))))))));

                using (var writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
                {
                    document.Save(writer);
                }

                // The reply is parsed only so that a fault returned by the server is reported; an
                // HTTP failure surfaces as a WebException.
                using (var webResponse = prototype.GetResponse())
                {
                    ParseResponse("wp.newCategory", XDocument.Load(new XmlTextReader(webResponse.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore }));
                }
            }
            // Internet connectivity failures
            catch (WebException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (SocketException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (IOException)
            {
                throw new UserFriendlyException(new PluginInfo(this), @"Unable to connect to the WordPress server. Check your internet connection and try again.");
            }
            catch (Exception e)
            {
                throw new InternalException(new PluginInfo(this), e.Message);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Walks methodResponse/params/param/value/array/data and treats each value as one category
        /// struct. If any element on that path is missing, Element returns null and the chain
        /// throws NullReferenceException.
        /// </summary>
        private static Collection<Category> ParseGetCategories(XDocument xmlResponse)
        {
            var categories = xmlResponse.Root
                .Element("params")
                    .Element("param")
                        .Element("value")
                            .Element("array")
                                .Element("data")
                                    .Elements("value");

            var categoryCollection = new Collection<Category>();

            foreach (var item in categories)
            {
                var members = item
                    .Element("struct")
                        .Elements("member");

                // Every member value is kept as its raw text. If a struct repeats a member name,
                // ToDictionary throws ArgumentException.
                var values = members.ToDictionary(
                    member => member.Element("name").Value,
                    member => (object)member.Element("value").Value);

                // The category name is taken out of the dictionary and passed to the Category
                // constructor separately, so only the other members stay in its values.
                var name = values["categoryName"] as string;

                values.Remove("categoryName");

                // Both ids are converted from text to Int32 so later lookups such as
                // item["categoryId"] hold numbers. For example, "5" becomes 5; text that is not a
                // number throws FormatException, and a missing member throws KeyNotFoundException.
                values["parentId"] = Int32.Parse(values["parentId"] as string);
                values["categoryId"] = Int32.Parse(values["categoryId"] as string);

                // Each category starts with an empty subcategory collection, which
                // ConstructCategoryTree is left to fill from the flat list.
                categoryCollection.Add(new Category(name, new Collection<Category>(), values));
            }

            // The flat list, in which every category is still at top level, is rearranged into a
            // tree before it is returned.
            categoryCollection = ConstructCategoryTree(categoryCollection);

            return (categoryCollection);
        }
    }
}
