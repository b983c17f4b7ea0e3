/*
 * Turns an XML-RPC response document into the .NET value the caller expects for the method that
 * was called. A fault response is caught first and raised as a UserFriendlyException that carries
 * the server's fault string. For any other response, the method name picks either a dedicated
 * Parse helper or an inline read of the first params/param/value element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using PluginBase;
using WordPressNet.Properties;

namespace WordPressNet
{
    /// <summary>
    /// xmlrpc.php?rsd
    /// API Reference http://codex.wordpress.org/XML-RPC/wp
    /// </summary>
    public sealed partial class WordPressApi : IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
    {

        #region Parsing

        /// <summary>
        /// The request is the XML-RPC method name that was sent. The result must be cast by the
        /// caller to the type its case produces: int, bool, string, or the result of a helper. A
        /// method name with no matching case returns null.
        /// </summary>
        private object ParseResponse(string request, XDocument xmlResponse)
        {
            object response = null;

            //Check for faults
            if (xmlResponse.Root.Element("fault") != null)
            {
                // A fault body is a struct of name/value members, so the member whose name is
                // faultString is looked up here.
                var nodes = xmlResponse.Root.Element("fault")
                    .Element("value")
                    .Element("struct")
                    .Elements("member");

                
                // First throws InvalidOperationException when no faultString member is present, so
                // a fault without one never reaches the friendly exception.
                var errorMessage = nodes
                    .Where(node => node.Element("name").Value == "faultString")
                    .Select(node => node.Element("value").Value)
                    .First();

                throw new UserFriendlyException(new PluginInfo(this), errorMessage);
            }

            // Method names are matched exactly and case-sensitively. Both getRecentPosts variants
            // share one parser.
            switch (request)
            {
                case "wp.getUsersBlogs":
                    response = ParseGetUsersBlogs(xmlResponse);
                    break;

                case "metaWeblog.getRecentPosts":
                    response = ParseGetRecentPosts(xmlResponse);
                    break;

                case "blogger.getRecentPosts":
                    response = ParseGetRecentPosts(xmlResponse);
                    break;

                case "metaWeblog.getPost":
                    response = ParsePost(xmlResponse);
                    break;

                case "wp.getCategories":
                    response = ParseGetCategories(xmlResponse);
                    break;

                case "metaWeblog.newPost":
                    // XElement.Value joins all descendant text, so a value wrapped in a typed
                    // element such as int or string still reads as plain digits. For example, a
                    // value holding an int element with 42 gives 42. Text that is not digits makes
                    // int.Parse throw FormatException.
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "blogger.deletePost":
                    // Only the text "1" inside the boolean element counts as success. Any other
                    // text gives false, and a value without a boolean child throws
                    // NullReferenceException.
                    response = xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Element("boolean")
                        .Value == "1";
                    break;

                case "metaWeblog.editPost":
                    // The raw text of the value is returned as a string, not parsed as a boolean,
                    // so a boolean-typed reply comes back as "1" or "0".
                    response = xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value;
                    break;

                case "wp.uploadFile":

                    // Only the url member of the returned struct is kept. First throws if the
                    // server omits it.
                    response = xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Element("struct")
                        .Elements("member")
                        .Where(node => node.Element("name").Value == "url")
                        .Select(node => node.Element("value").Value)
                        .First();
                    break;

                case "wp.getCommentCount":
                    response = ParseGetCommentCount(xmlResponse);
                    break;

                case "wp.getComments":
                    // Only the Replies part of the parsed comment list is returned.
                    response = ParseGetComments(xmlResponse).Replies;
                    break;

                case "wp.deleteComment":
                    // No part of the response is read. Reaching this line without a fault means
                    // success, so 1 is returned.
                    response = 1;
                    break;

                case "wp.newComment":
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "wp.editComment":
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "wp.getComment":
                    // The struct is cut out and parsed as its own document, so ParseComment sees
                    // the struct as the document root. Formatting is disabled so that no
                    // whitespace is added to text values during the round trip.
                    response = ParseComment(
                        XDocument.Parse(
                        xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value").Element("struct").ToString(SaveOptions.DisableFormatting)));
                    break;
                case "wp.getPages":
                    response = ParseGetPages(xmlResponse);
                    break;

                case "wp.deletePage":
                    response = 1;
                    break;

                case "wp.getPageTemplates":
                    response = ParseGetPageTemplates(xmlResponse);
                    break;

                case "wp.newPage":
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "wp.getAuthors":
                    response = ParseGetAuthors(xmlResponse);
                    break;

                case "wp.editPage":
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "wp.deleteCategory":
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "wp.newCategory":
                    response = int.Parse(xmlResponse
                        .Root
                        .Element("params")
                        .Element("param")
                        .Element("value")
                        .Value);
                    break;

                case "wp.getTags":
                    response = ParseGetTags(xmlResponse);
                    break;

                case "wp.getOptions":
                    response = ParseOptions(xmlResponse);
                    break;

                case "wp.getMediaLibrary":
                    response = ParseMedia(xmlResponse);
                    break;

            }

            // This stays null for any method name not listed above.
            return response;
        }

        #endregion
    }
}
