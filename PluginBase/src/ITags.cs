using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports tags
    /// </summary>
    public interface ITags
    {

        /// <summary>
        /// This Method will be called when the user wants to retrieve all tags.
        /// </summary>
        Collection<Tag> GetTags();



        /// <summary>
        /// This Method will Return a set of FormComponents for displaying purposes. The FormComponent must be unique for an IProvider/Tag combi.
        /// </summary>
        Collection<FormComponent> GetTagsDisplayForm(Tag tag);
    }
}
