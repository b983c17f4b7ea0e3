using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using PluginBase;

namespace PluginBase
{
    /// <summary>
    /// Immutable comment apart from its Replies collection and ParentPostTitle, which assembly code
    /// may set.
    /// </summary>
    public class Comment
    {
        private readonly string _content;
        private readonly string _signature;
        private readonly Dictionary<string, object> _values;

        private readonly CommentStatus _status;
        private readonly int _parentPostReference;
        /// <summary>
        /// Replies start empty for every instance, including the empty comment, so callers can
        /// always add to them.
        /// </summary>
        private readonly Collection<Comment> _replies = new Collection<Comment>();

        #region Properties

        /// <summary>
        /// <para>Every Comment has a ParentPostReference that refers to the post it was made to.</para>
        /// <para>Ideally, this is the String Identifier <see cref="IProvider.AccountIdentifier"/></para>
        /// <para>If the post isn&apos;t directly refered to by a comment, it could be set to the parent comment</para>
        /// </summary>
        public Int32 ParentPostReference
        {
            get
            {
                return _parentPostReference;
            }
        }

        /// <summary>
        /// Returns the comments made as reply to this post or comment.
        /// </summary>
        public Collection<Comment> Replies
        {
            get
            {
               return _replies;
            }
        }

        /// <summary>
        /// The content of the comment.
        /// </summary>
        public String Content
        {
            get { return _content; }
        }
        /// <summary>
        /// The <see cref="Content"/> decoded from XML-Entities or UTF-Encoding.
        /// </summary>
        public String DecodedContent
        {
            get
            {
                // Decoded on each read; Content itself keeps the raw form.
                return HttpUtility.HtmlDecode(_content);
            }
        }

        /// <summary>
        /// The signature attribute contains the reference to the IProvider this came from, and something to identify it
        /// </summary>
        public String Signature
        {
            get { return _signature; }
        }

        /// <summary>
        /// The status of a Comment - the usual  {Spam, Hold, Approved} are available.
        /// </summary>
        public CommentStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Returns the title of the post this comment was made to.
        /// </summary>
        public String ParentPostTitle { get; internal set; }

        /// <summary>
        /// Provider-Specific Values, use the <see cref="IProvider.ProviderName"/> as Keyword.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object this[string key]
        {
            get
            {
                // Unknown keys give null. On a comment from GetEmptyComment _values is null, so
                // this indexer throws.
                object ret;
                _values.TryGetValue(key, out ret);
                return ret;
            }
        }
        
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a Comment. If the content is blank, this will throw an exception
        /// </summary>
        /// <param name="content"></param>
        /// <param name="signature"></param>
        /// <param name="status"></param>
        /// <param name="commentMetadata"></param>
        /// <param name="parentPostReference"></param>
        /// <param name="parentPostTitle"></param>
        public Comment(string content, string signature, CommentStatus status, int parentPostReference, string parentPostTitle, Dictionary<string, object> commentMetadata)
        {
            if (commentMetadata == null)
                throw new ArgumentNullException("commentMetadata");

              // Blank content is rejected with ArgumentNullException even when it is empty rather
              // than null.
              if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");
           

            // Metadata dictionary is kept by reference, not copied.
            _values = commentMetadata;
            _content = content;
            _signature = signature;
            _status = status;
            ParentPostTitle = parentPostTitle;
            _parentPostReference = parentPostReference;
        }

        /// <summary>
        /// Leaves content, signature and metadata null, status Hold and parent reference 0; used
        /// only through GetEmptyComment.
        /// </summary>
        private Comment()
        {}
        /// <summary>
        /// This method returns an empty comment.
        /// </summary>
        /// <returns></returns>
        public static Comment GetEmptyComment()
        {
            return new Comment();
        }

        #endregion
    }
    /// <summary>
    /// Numeric values are fixed; keep them if they are persisted or exchanged.
    /// </summary>
    public enum CommentStatus
    {
        Hold = 0,
        Approved = 1,
        Spam = 2
    }
}
