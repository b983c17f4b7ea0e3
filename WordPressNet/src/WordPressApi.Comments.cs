/*
 * Each public method performs one WordPress comment operation over XML-RPC. It builds a methodCall
 * document, writes it to a request from GetPrototype, and hands the reply to ParseResponse under
 * the same method name. Every call shows the wait cursor and restores the saved cursor in finally.
 * Every call also decrypts _username and _password just for the message. WebException,
 * SocketException and IOException are turned into a UserFriendlyException, and any other exception
 * into an InternalException that carries only its message. GetComments, DeleteComment and
 * GetLatestComments add to SentBytes and ReceivedBytes; CreateComment, EditComment and GetComment
 * leave them unchanged.
 */
#region Using Directives

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using PluginBase;

#endregion

namespace WordPressNet
{
    public sealed partial class WordPressApi : IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
    {
        /// <summary>
        /// Fetches every comment on one post in a single request, first asking GetCommentCount how
        /// many to request. The cast on the parsed result assumes ParseResponse yields a
        /// Collection&lt;Comment&gt; for "wp.getComments".
        /// </summary>
        public Collection<Comment> GetComments(Article post)
        {
            // The current cursor is captured before switching, so the finally block can put back
            // whatever the caller had, even when an exception escapes.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The count comes first because its Total becomes the "number" field below.
                // int.Parse throws FormatException if postid is not a plain integer, and the
                // catch-all turns that into an InternalException. Exceptions from GetCommentCount
                // other than the three network types are wrapped in the same way.
                CommentCount commentCount = GetCommentCount(int.Parse(post["postid"].ToString()));
                HttpWebRequest request = GetPrototype(this.BlogAddress);
                // The struct asks for comments on this post with an empty status, starting at
                // offset 0 and limited to Total. For example, a Total of 37 sends number "37" and
                // offset "0", so one reply should hold them all. All four filter values are sent
                // as XML-RPC string elements, including the numeric ones.
                XDocument doc = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.getComments"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", this._blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("struct",
                                        new XElement("member", new XElement("name", "post_id"), new XElement("value", new XElement("string", post["postid"]))),
                                        new XElement("member", new XElement("name", "status"), new XElement("value", new XElement("string", String.Empty))),
                                        new XElement("member", new XElement("name", "offset"), new XElement("value", new XElement("string", 0))),
                                        new XElement("member", new XElement("name", "number"), new XElement("value", new XElement("string", commentCount.Total.ToString())))
                                    )
                                )
                            )
                        )
                    )
                );
                // UTF8Encoding(false) writes UTF-8 without a byte order mark. Disposing the writer
                // ends the request body before GetResponse is called further down.
                using (XmlWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    doc.Save(writer);
                }
                // Running totals for traffic statistics. ContentLength can be -1 when the length
                // is not known, which would lower the sent total; a received -1 counts as 0.
                this.SentBytes += request.ContentLength;
                using (WebResponse response = request.GetResponse())
                {
                    this.ReceivedBytes += Math.Max(response.ContentLength, 0);
                    // DtdProcessing.Ignore makes the reader skip any DTD in the reply instead of
                    // failing on it. If ParseResponse returns some other type, the
                    // InvalidCastException lands in the catch-all and becomes an
                    // InternalException.
                    return (Collection<Comment>)this.ParseResponse("wp.getComments", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore }));
                }
            }
            catch (WebException)
            {
                // All three transport failure types below produce this same user-facing message,
                // so the caller cannot tell a refused connection from a broken stream.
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
                // This catch handles parse errors, cast failures and anything else not listed
                // above. Only ex.Message is passed on.
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Deletes a comment together with its whole reply tree, depth first, so children go before
        /// their parent. For example, if A has reply B and B has reply C, the requests go out in
        /// the order C, B, A. The boolean results of the reply deletions are not checked; the
        /// return value reflects only the request for commentToDelete itself. An exception from any
        /// reply stops the process before the parent is sent.
        /// </summary>
        public bool DeleteComment(Comment commentToDelete)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Each recursive call saves and restores the cursor on its own. Because they are
                // nested, the inner calls put back the wait cursor and the outermost call restores
                // the caller's cursor.
                foreach (Comment reply in commentToDelete.Replies)
                {
                    this.DeleteComment(reply);
                }
                HttpWebRequest request = GetPrototype(this.BlogAddress);
                // The comment is identified only by comment_id. It is sent as an int element after
                // the blog id and credentials.
                XDocument doc = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.deleteComment"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", this._blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))),
                            new XElement("param", new XElement("value", new XElement("int", commentToDelete["comment_id"].ToString())))
                        )
                    )
                );
                using (XmlWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    doc.Save(writer);
                }
                this.SentBytes += request.ContentLength;
                using (WebResponse response = request.GetResponse())
                {
                    this.ReceivedBytes += Math.Max(response.ContentLength, 0);
                    // The result is true only when the parsed reply unboxes to the integer 1. A
                    // reply that parses to a non-int value fails the cast and surfaces as an
                    // InternalException.
                    return (int)this.ParseResponse("wp.deleteComment", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore })) == 1;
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
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Posts a new comment, either top-level on post or as a reply to parent. Only
        /// newComment.Content is taken from newComment. The method returns nothing.
        /// </summary>
        public void CreateComment(Article post, Comment parent, Comment newComment)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                HttpWebRequest request = GetPrototype(this.BlogAddress);
                // A comment_parent of 0 marks a top-level comment. It is replaced only when a
                // parent is supplied.
                int parentId = 0;
                if (parent != null)
                {
                    // This is an unboxing cast, so the value stored under comment_id must be a
                    // boxed int. Any other stored type throws InvalidCastException and becomes an
                    // InternalException.
                    parentId = (int)parent["comment_id"];
                }
                // For a reply, the target post id comes from parent.ParentPostReference, and the
                // post argument is not read at all. For a top-level comment, post["postid"] is
                // used.
                XDocument doc = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.newComment"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", this._blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))),
                            new XElement("param", new XElement("value", new XElement("int", (parent == null ? post["postid"].ToString() : parent.ParentPostReference.ToString())))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("struct",
                                        new XElement("member", new XElement("name", "comment_parent"), new XElement("value", new XElement("int", parentId.ToString()))),
                                        new XElement("member", new XElement("name", "content"), new XElement("value", new XElement("string", newComment.Content)))
                                    )
                                )
                            )
                        )
                    )
                );
                using (XmlWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    doc.Save(writer);
                }
                // The response is opened and disposed without reading or parsing its body, so an
                // error status surfaces only through the WebException from GetResponse. No traffic
                // bytes are counted here.
                using (WebResponse response = request.GetResponse())
                {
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
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Sends a full edit of one comment. The content comes from edited, the status from
        /// newStatus, and the creation date and author fields from original. The result is true
        /// only when the server's parsed reply is the integer 1.
        /// </summary>
        public bool EditComment(Comment original, Comment edited, CommentStatus newStatus)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string status;
                // CommentStatus values other than Approved, Hold and Spam fall to the default
                // branch and are sent as an empty status string.
                switch (newStatus)
                {
                    case CommentStatus.Approved:
                        status = "approve";
                        break;
                    case CommentStatus.Hold:
                        status = "hold";
                        break;
                    case CommentStatus.Spam:
                        status = "spam";
                        break;
                    default:
                        status = String.Empty;
                        break;
                }
                // The creation date must be stored as a boxed DateTime. ToUniversalTime leaves a
                // Utc value unchanged but shifts Local and Unspecified values from local time, so
                // the stored Kind decides what date is sent.
                DateTime createdOn = (DateTime)original["date_created_gmt"];
                HttpWebRequest request = GetPrototype(this.BlogAddress);
                // The author, author_url and author_email members are copied from original, so
                // editing cannot change them. The comment is addressed by original's comment_id,
                // and the date uses the dateTime.iso8601 element.
                XDocument doc = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.editComment"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", this._blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))),
                            new XElement("param", new XElement("value", new XElement("int", original["comment_id"].ToString()))),
                            new XElement("param",
                                new XElement("value",
                                    new XElement("struct",
                                        new XElement("member", new XElement("name", "status"), new XElement("value", new XElement("string", status))),
                                        new XElement("member", new XElement("name", "date_created_gmt"), new XElement("value", new XElement("dateTime.iso8601", Support.DateTimeToIso8601(createdOn.ToUniversalTime())))),
                                        new XElement("member", new XElement("name", "content"), new XElement("value", new XElement("string", edited.Content))),
                                        new XElement("member", new XElement("name", "author"), new XElement("value", new XElement("string", original["author"]))),
                                        new XElement("member", new XElement("name", "author_url"), new XElement("value", new XElement("string", original["author_url"]))),
                                        new XElement("member", new XElement("name", "author_email"), new XElement("value", new XElement("string", original["author_email"])))
                                    )
                                )
                            )
                        )
                    )
                );
                using (XmlWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    doc.Save(writer);
                }
                using (WebResponse response = request.GetResponse())
                {
                    // The check and the cast failure behaviour match DeleteComment.
                    return (int)this.ParseResponse("wp.editComment", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore })) == 1;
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
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Retrieves one comment by its numeric id. The parsed reply is cast directly to Comment,
        /// so a reply of another type ends in an InternalException.
        /// </summary>
        public Comment GetComment(int commentId)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                HttpWebRequest request = GetPrototype(this.BlogAddress);
                // The request carries only the blog id, the credentials and the comment id, with
                // no filter struct.
                XDocument doc = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.getComment"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", this._blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))),
                            new XElement("param", new XElement("value", new XElement("int", commentId.ToString())))
                        )
                    )
                );
                using (XmlWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    doc.Save(writer);
                }
                using (WebResponse response = request.GetResponse())
                {
                    return (Comment)this.ParseResponse("wp.getComment", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore }));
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
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Asks for recent comments across the blog, because the filter struct has no post_id. It
        /// then flattens any reply trees and returns the comments sorted newest first.
        /// </summary>
        public Collection<Comment> GetLatestComments()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                HttpWebRequest request = GetPrototype(this.BlogAddress);
                // Only the number member is set, to 20, and it is sent as a string like the
                // filters in GetComments. Status and offset are left for the server to default.
                XElement structElement = new XElement("struct", new XElement("member", new XElement("name", "number"), new XElement("value", new XElement("string", 20))));
                XDocument doc = new XDocument(
                    new XElement("methodCall",
                        new XElement("methodName", "wp.getComments"),
                        new XElement("params",
                            new XElement("param", new XElement("value", new XElement("int", this._blogId.ToString()))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._username)))),
                            new XElement("param", new XElement("value", new XElement("string", Decrypt(this._password)))),
                            new XElement("param", new XElement("value", structElement))
                        )
                    )
                );
                using (XmlWriter writer = new XmlTextWriter(request.GetRequestStream(), new UTF8Encoding(false)))
                {
                    doc.Save(writer);
                }
                this.SentBytes += request.ContentLength;
                using (WebResponse response = request.GetResponse())
                {
                    this.ReceivedBytes += Math.Max(response.ContentLength, 0);
                    Collection<Comment> comments = (Collection<Comment>)this.ParseResponse("wp.getComments", XDocument.Load(new XmlTextReader(response.GetResponseStream()) { DtdProcessing = DtdProcessing.Ignore }));
                    Queue<Comment> commentsQueue = new Queue<Comment>();
                    List<Comment> commentsList = new List<Comment>();
                    // The queue walks the trees breadth first: top-level comments first, then the
                    // replies appended as each parent is dequeued. For example, roots A and B,
                    // with A having reply A1, give the list A, B, A1 before sorting.
                    foreach (Comment comment in comments) commentsQueue.Enqueue(comment);
                    // Turning the hierarchical tree into a flat list.
                    while (commentsQueue.Count > 0)
                    {
                        Comment queuedComment = commentsQueue.Dequeue();
                        foreach (Comment commentReply in queuedComment.Replies) commentsQueue.Enqueue(commentReply);
                        commentsList.Add(queuedComment);
                    }
                    // Sorting the comments by date.
                    commentsList.Sort(delegate(Comment c1, Comment c2)
                    {
                        // Comparing c2 against c1 reverses the natural order, so later dates come
                        // first. Every comment must carry a boxed DateTime under date_created_gmt,
                        // or the unboxing throws during the sort. List.Sort is not stable, so
                        // comments with equal dates may come out in either order.
                        return ((DateTime)c2["date_created_gmt"]).CompareTo((DateTime)c1["date_created_gmt"]);
                    });
                    // The flat, sorted list is returned wrapped in a Collection, and it no longer
                    // reflects the reply structure.
                    return new Collection<Comment>(commentsList);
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
            catch (Exception ex)
            {
                throw new InternalException(new PluginInfo(this), ex.Message);
            }
            finally
            {
                // The finally runs on every path, including after an exception is wrapped and
                // rethrown, so the cursor is always restored.
                Cursor.Current = oldCursor;
            }
        }
    }
}
