using System;
using PluginBase;

namespace UniversalBlogManager {
    /// <summary>
    /// Carries the post or page that the user wants to edit.
    /// </summary>
    public class EditArticleEventArgs : EventArgs {
        public EditArticleEventArgs(Article a) {
            Article = a;
        }

        public Article Article {
            get;
            private set;
        }
    }

    /// <summary>
    /// Carries the post or page that the user wants to delete.
    /// </summary>
    public class DeleteArticleEventArgs : EventArgs {
        public DeleteArticleEventArgs(Article a) {
            Article = a;
        }

        public Article Article {
            get;
            private set;
        }
    }
}
