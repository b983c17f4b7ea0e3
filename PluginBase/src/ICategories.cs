using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Permissions;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports categories
    /// </summary>
    public interface ICategories
    {
        /// <summary>
        /// This Method will be called when the user wants to delete a category
        /// </summary>
        bool DeleteCategory(Category categoryToDelete);

        /// <summary>
        /// This Method will be called whenever all Blogcategories are retrieved.
        /// </summary>
        Collection<Category> GetCategories();
        /// <summary>
        /// This Method will be called when the user wants to create a new Category, the Frontend will collect the data and send it back
        /// to the Plugin via this method
        /// </summary>
        void CreateCategory(Dictionary<string,object> values);

        /// <summary>
        /// This Method will Return a set of FormComponents for displaying purposes. The FormComponent must be unique for an IProvider/Category combi.
        /// </summary>
        Collection<FormComponent> GetCategoriesDisplayForm(Category category);

        /// <summary>
        /// This Method will Return a set of FormComponents to create new Categories. Ideally, all neccessary fields are returned at once.
        /// </summary>
        Collection<FormComponent> GetNewCategoryForm();
    }
}
