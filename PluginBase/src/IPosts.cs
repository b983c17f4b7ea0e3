using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports Posts
    /// </summary>
    public interface IPosts : IProvider
    {

        #region post related methods
        /// <summary>
        /// This Method will be called when the user finishes writing a post (and the post checks out)
        /// </summary>
        /// <param name="postToCreate">The post that we want to create</param>
        void CreatePost(Article postToCreate);



        /// <summary>
        /// This method will be called, when the user is confirming to delete a post.
        /// </summary>
        bool DeletePost(Article postToDelete);

        /// <summary>
        /// This method will be called when a user is done editing a post and saving the result.
        /// </summary>
        /// <param name="original">the post as it was when it was selected for editing</param>
        /// <param name="newPostContent">the post as retrieved from the final state of the forms created for editing</param>
        /// <returns>It is up to the plugin to decide whether an error occured (that will probably be retried) or not.</returns>
        bool EditPost(Article original, Article newPostContent);

        /// <summary>
        /// This method will be called, when the user asks for all the posts he authored
        /// </summary>
        /// <returns>a generic List with all the posts retrieved. Take care not to link the list to live-data as it can be changed</returns>
        Collection<Article> GetPosts(int numberOfPosts);

        /// <summary>
        /// Returns a FormDescriptor for the Display Form for a post, so the user can see more information about a post.
        /// </summary>
        Collection<FormComponent> GetPostDisplayForm(Article postToDisplay);

        /// <summary>
        /// Returns a FormDescriptor for the Post Edit Form, so the user can edit a post. This method will be called when the user selects a post for editing, and only once, so the state will be retained.
        /// </summary>
        Collection<FormComponent> GetPostEditForm(Article postToEdit);


        /// <summary>
        /// This method will be called, when a post is potentially already present at the provider (i.e. the post exists in another environment). If the method returns true, the user will be offered a choice whether to
        /// continue to save or not
        /// </summary>
        /// <param name="post"></param>
        /// <returns></returns>
        bool PostExistsAtProvider(Article post);

        /// <summary>
        /// When a user wants to save a post, this method will be called. Save it to the specified file and save specified information.
        /// </summary>
        /// <param name="post">the post to save</param>
        /// <param name="path">the patht o save to.</param>
        void SavePost(Article post,string path);

        /// <summary>
        /// Returns a post based on the path given. Return null to indicate that loading the post failed.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        Article LoadPost(string path);
        #endregion
       }
}
