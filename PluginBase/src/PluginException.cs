using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows.Controls;

namespace PluginBase
{
    /// <summary>
    /// Basically, every included exception inherits from this exception. We need this structure to facilitate exception handling in the end<br/>
     /// User-Caused Exceptions inherit directly, while metacode-Exceptions have <see cref="InternalException"/> as parent
    /// </summary>
    public abstract class PluginException : Exception
    {
        /// <summary>
        /// Null unless a constructor that takes a PluginInfo was used.
        /// </summary>
        public PluginInfo PluginDescription { get; protected set; }
        /// <summary>
        /// The message given to the constructor; it overrides Exception.Message, so a reader
        /// through an Exception reference gets the same text.
        /// </summary>
        public override string Message
        {
            get { return PluginMessage; }
        }
        protected string PluginMessage { get; set; }
    }

    /// <summary>
    /// An exception thrown when a content-provider method is encountering internal errors.
    /// </summary>
    public class InternalException:PluginException
    {
        public InternalException(PluginInfo info, string message)
        {
            // Cleared before validation, so a failed check throws a different exception and this
            // instance is never used.
            PluginDescription = null;
            if (string.IsNullOrEmpty(message))
            throw new ArgumentNullException("message");
            if (info == null)
                throw new ArgumentNullException("info");

            PluginMessage = message;
            PluginDescription = info;
        }

        public InternalException(string message)
        {
            PluginDescription = null;
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            PluginMessage = message;
        }
        /// <summary>
        /// Leaves Message null.
        /// </summary>
        public InternalException()
        {
            PluginDescription = null;
        }
    }
    public class UserFriendlyException : PluginException
    {
        public UserFriendlyException(PluginInfo info, string message)
        {
            PluginDescription = null;
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            if (info == null)
                throw new ArgumentNullException("info");

            PluginMessage = message;
            PluginDescription = info;
        }

        public UserFriendlyException(string message)
        {
            PluginDescription = null;
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            PluginMessage = message;
        }

        public UserFriendlyException()
        {
            PluginDescription = null;
        }
    }
}
