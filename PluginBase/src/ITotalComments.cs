using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports comments as Totality - not attached to Provider-Objects
    /// </summary>
    public interface ITotalComments : IComments
    {
        /// <summary>
        /// Returns recent comments across all posts, not tied to one Article.
        /// </summary>
        Collection<Comment> GetLatestComments();
    }
}
