using System;
using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports comments
    /// </summary>
    public interface IComments
    {

        #region events

        /// <summary>
        /// Events a provider raises for the frontend, each carrying the affected comment in
        /// CommentEventArgs.
        /// </summary>
        event EventHandler<CommentEventArgs>DeleteCommentEvent;
        event EventHandler<CommentEventArgs>EditCommentEvent;
        event EventHandler<CommentEventArgs>CreateCommentEvent;
        event EventHandler<CommentEventArgs>ReplyCommentEvent;

        /// <summary>
        /// Allows to refresh the comments displayed - should only be invoked when Comments have changed Provider-external
        /// </summary>
        event EventHandler RefreshCommentsEvent;

        #endregion

        /// <summary>
        /// This Method will be called when the user wants to delete a comment.
        /// </summary>
        /// <returns>True when deleted, false when not (i.e. when a problem occured) </returns>
        bool DeleteComment(Comment commentToDelete);

        /// <summary>
        /// This Method will be called when the user submits a comment that has changed.
        /// </summary>
        /// <param name="original">The comment as it was when it was selected for editing</param>
        /// <param name="edited">The comment with values from the comment editing form set. Immutable data is set.</param>
        /// <param name="newStatus">The new comment status.</param>
        bool EditComment(Comment original, Comment edited, CommentStatus newStatus);

        /// <summary>
        /// This method retrieves all the comments that exist for a post.
        /// </summary>
        /// <param name="post">The post from which to retrieve the comments.</param>
        Collection<Comment> GetComments(Article post);

        /// <summary>
        /// This method will be called when the user submits a new comment using the Comment Create Form. The new Comment will be in the <paramref name="newComment"/> Parameter.
        /// </summary>
        /// <param name="post">The post from which the comment is made.</param>
        /// <param name="parent">The parent comment, if this is a reply to another comment, set to null if not.</param>
        /// <param name="newComment">The comment to create, including all the edited values, leave signature blank.</param>
        void CreateComment(Article post, Comment parent, Comment newComment);

        /// <summary>
        /// Returns a FormDescriptor for the Comment Edit Form, so the user can edit a comment. This method will be called when the user selects a comment for editing, and only once, so the state will be retained.
        /// </summary>
        Collection<FormComponent> GetCommentEditForm(Comment comment);

        /// <summary>
        /// Returns a List of MenuDescriptors that describe the contents of the Context-Menu for a comment
        /// </summary>
        Collection<MenuDescriptor> GetCommentContextMenu();
        /// <summary>
        /// Implement this Method to determine what hapens when a comment-context menu is clicked
        /// </summary>
        /// <param name="word">The menu <see cref="PluginBase.MenuDescriptor.Keyword"/> that was clicked.</param>
        void CommentContextMenuListener(String word, Comment c);
    }
}
