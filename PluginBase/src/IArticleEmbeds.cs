using System.Collections.Generic;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your Provider supports Embedding things in post/page bodies (i.e. LiveWriter Plugins).
    /// </summary>
    public interface IArticleEmbeds
    {
        /// <summary>
        /// Maps embed descriptors to human-readable names (i.e. maps a-0 to YouTube and a-1 to somebody else)
        /// </summary>
        /// <returns></returns>
        Dictionary<string,string>GetEmbedDescriptors();
        /// <summary>
        /// Returns code that the user will be able to use for embeding stuff into a post/page body. This code will be inserted at the point where the user currently is located.
        /// </summary>
        /// <param name="embedDescriptor">the descriptor previously retuned in <see cref="GetEmbedDescriptors"/></param>
        /// <param name="selectedText">this parameter is used to guide the UI when generating the Embed UI. In some implementations, this parameter is not provided.</param>
        /// <returns></returns>
        string GetEmbedCode(string embedDescriptor, string selectedText);
    }
}
