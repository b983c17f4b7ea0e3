using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports retrieving media-items, like pictures or videos.
    /// </summary>
    public interface IBlogMedia

    {
        /// <summary>
        /// This Method will be called by the Frontend to load all the media.
        /// </summary>
        /// <returns></returns>
        Collection<MediaItem> GetMediaLibrary();
    }
}
