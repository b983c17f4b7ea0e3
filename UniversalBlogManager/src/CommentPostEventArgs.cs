/*
 * Event data that carries one Article, set once in the constructor and read-only to other code.
 */
using System;
using PluginBase;

namespace UniversalBlogManager {
    /// <summary>
    /// Poskytuje informácie o komentári
    /// </summary>
    public class CommentPostEventArgs : EventArgs {
        public CommentPostEventArgs(Article p) {
            Post = p;
        }
        
        public Article Post {
            get;
            private set;
        }
    }
}
