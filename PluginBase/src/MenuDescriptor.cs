using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// MenuDescriptor is a class that denotes the contents of an item in a context-menu/submenus
    /// </summary>
    public class MenuDescriptor
    {
        /// <summary>
        /// Null when built without subitems; the property then hands out a fresh empty collection.
        /// </summary>
        private readonly ReadOnlyCollection<MenuDescriptor> _subitems;

        #region Properties

        public string Header { get; private set; }

        public string Keyword { get; private set; }

        public ReadOnlyCollection<MenuDescriptor> Subitems
        {
            // Each call without subitems allocates a new empty collection, so reference equality
            // between reads does not hold.
            get { return _subitems??new ReadOnlyCollection<MenuDescriptor>(new List<MenuDescriptor>()); }
        }

        #endregion
        #region Constructors

           /// <summary>
        /// creates a MenuDescriptor. Please ensure a unique keyword will be attached to it or <see cref="IComments.CommentContextMenuListener"/> will not fire.
        /// Keyword is not unique over all contextmenus in the program, so needs only to be unique for the plugin.
        /// Except, when no keywords are used, frontends will guarantee that no too similarly named enties will be seen twice in the dropdown list
        /// </summary>
        /// <param name="header">Text that will be shown</param>
        /// <param name="keyword">Keyword for internal references</param>
        public MenuDescriptor(string header, string keyword)
        {
            Header = header;
            Keyword = keyword;
        }

        /// <summary>
        /// creates a MenuDescriptor. Please ensure a unique keyword will be attached to it or <see cref="IComments.CommentContextMenuListener"/> will not fire.
        /// </summary>
        /// <param name="header">Text that will be shown</param>
        /// <param name="keyword">Keyword for internal references</param>
        /// <param name="subitems">Subitems. When this menu is clicked, a submenu appears with this subitems</param>
        public MenuDescriptor(string header, string keyword , IList<MenuDescriptor> subitems)
        {
            // Wraps the caller's list without copying, so later changes to that list show through;
            // a null list throws here.
            _subitems = new ReadOnlyCollection<MenuDescriptor>(subitems);

            Header = header;
            Keyword = keyword;
        }
        #endregion
    }
}
