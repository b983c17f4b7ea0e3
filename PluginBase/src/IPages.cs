using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports pages
    /// </summary>
    public interface IPages : IProvider
    {
        /// <summary>
        /// This method will be called when the use wants to delete a page.
        /// </summary>
        /// <param name="pageToDelete">the page to delete</param>
        /// <returns>a boolean describing whether the deletion was successful. It will NOT be retried if it failed.</returns>
        bool DeletePage(Article pageToDelete);

        /// <summary>
        /// This method will be called when the user changed a page and saved the changes.
        /// </summary>
        /// <param name="original">the page as it was when the edit form was created for it.</param>
        /// <param name="newPageContent">the page as it is when the editform was sent.</param>
        /// <returns>a boolean describing whether the changes were successful. It will NOT be retried if it failed.</returns>
        bool EditPage(Article original, Article newPageContent);
        
        /// <summary>
        /// This method will be called when all pages from the blog are neccessary.
        /// </summary>
        Collection<Article> GetPages();

        /// <summary>
        /// This method will be called when the user wants to create a page.
        /// </summary>
        /// <param name="pageToCreate">the page, containing all the fields required. It is up to the UI to ensure that the fields are non-null, nonempty and valid.</param>
        void CreatePage(Article pageToCreate);

        /// <summary>
        /// Returns a FormDescriptor for the Display Form for a page, so the user can see more information about a page.
        /// </summary>
        Collection<FormComponent> GetPageDisplayForm(Article pageToDisplay);

        /// <summary>
        /// Returns a FormDescriptor for the Page Edit Form, so the user can edit a page. This method will be called when the user selects a page for editing, and only once, so the state will be retained.
        /// </summary>
        Collection<FormComponent> GetPageEditForm(Article pageToEdit);

     /// <summary>
     /// This method will be called, when a page is potentially already present at the provider (i.e. the page exists in another environment). If the method returns true, the user will be offered a choice whether to
     /// continue to save or not
     /// </summary>
     /// <param name="page"></param>
     /// <returns></returns>
        bool PageExistsAtProvider(Article page);

        /// <summary>
        /// When a user wants to save a page, this method will be called. Save it to the specified file and save specified information.
        /// </summary>
        /// <param name="page">the page to save</param>
        /// <param name="path">the patht o save to.</param>
        void SavePage(Article page, string path);

        /// <summary>
        /// Returns a page based on the path given. Return null to indicate that loading the page failed.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        Article LoadPage(string path);
    }
}
