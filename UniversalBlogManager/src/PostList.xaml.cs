using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for PostList.xaml
    /// </summary>
    [Obfuscation(Feature = "Apply to member * when event: renaming", Exclude = true)]
    public partial class PostList
    {
        /// <summary>
        /// _posts and _controls are kept parallel: the same index refers to the same post in both.
        /// </summary>
        private List<PluginBase.Article> _posts = new List<PluginBase.Article>();
        private List<PostItem> _controls = new List<PostItem>();

        /// <summary>
        /// Legge il valore contenuto nella variabile <c>PostList._selectedIndex</c> alla quale non è permesso scrivere
        /// </summary>
        /// <seealso cref="UniversalBlogManager.PostList._selectedIndex">Variabile interna</seealso>
        private int _selectedIndex = -1;

        /// <summary>
        /// -1 means no post is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
        }

        /// <summary>
        /// Restituisce il numero di post attualmente contenuti nel controllo
        /// </summary>
        /// <seealso cref="UniversalBlogManager.PostList.Posts">Elenco dei post</seealso>
        public int PostCount
        {
            get { return _posts.Count; }
        }

        /// <summary>
        /// Restituisce il post selezionato
        /// </summary>
        public PluginBase.Article SelectedPost
        {
            get
            {
                // Relies on _selectedIndex staying inside _posts, which Clear and
                // PostSelectHandler keep true.
                if (_posts.Count > 0 && _selectedIndex > -1)
                    return _posts[_selectedIndex];
                else
                    return null;
            }
        }

        /// <summary>
        /// Restituisce l'elenco dei post contenuti al momento all'interno del controllo
        /// </summary>
        /// <seealso cref="UniversalBlogManager.PostList._posts">Variabile interna</seealso>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<PluginBase.Article> Posts
        {
            get { return _posts; }
        }

        public delegate void SelectedIndexChangedEvent(object sender, SelectedIndexChangedEventArgs e);
        public event SelectedIndexChangedEvent SelectedIndexChanged;

        public delegate void EditPostEvent(object sender, EditArticleEventArgs e);
        public event EditPostEvent EditPost;

        public delegate void DeletePostEvent(object sender, DeleteArticleEventArgs e);
        public event DeletePostEvent DeletePost;

        public delegate void CommentPostEvent(object sender, CommentPostEventArgs e);
        public event CommentPostEvent CommentPost;

        /// <summary>
        /// Inizializza un nuovo controllo di tipo <c>PostList</c>
        /// </summary>
        public PostList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Permette di aggiungere un nuovo post alla lista
        /// </summary>
        /// <param name="blogPost">Post che si vuole aggiungere</param>
        /// <param name="displayComment">Se TRUE, insieme al post comparirà anche l'eventuale commento</param>
        /// <seealso cref="UniversalBlogManager.PostList.Posts">Elenco dei post</seealso>
        public void Add(PluginBase.Article blogPost, bool displayComment)
        {
            // Adding the same article twice makes IndexOf in PostSelectHandler always return the
            // first copy.
            this._posts.Add(blogPost);

            PostItem newPost = new PostItem(blogPost, displayComment);

            // Each item's events are forwarded up, so the list's own events fire for every item.
            newPost.Select += PostSelectHandler;
            newPost.LowEditPost += LowPostEditHandler;
            newPost.LowDeletePost += LowPostDeleteHandler;
            newPost.LowCommentPost += LowPostCommentHandler;
            newPost.Margin = new Thickness(0, 0, 0, 0);
            // Copies the current width once; later resizes of the list do not update existing
            // items.
            newPost.Width = this.Width;

            this._controls.Add(newPost);

            this.stackPanel1.Children.Add(newPost);
        }

        /// <summary>
        /// Funzione utilizzata per ripulire la lista dagli item
        /// </summary>
        public void Clear()
        {
            // New lists replace the old ones, so a list taken earlier from Posts is left
            // unchanged.
            this._posts = new List<PluginBase.Article>();
            this._controls = new List<PostItem>();

            this.stackPanel1.Children.Clear();
            
            this._selectedIndex = -1;
        }

        /// <summary>
        /// Seleziona il post con l'indice indicato
        /// </summary>
        /// <param name="index">indice del nuovo post selezionato</param>
        public void Select(int index)
        {
            // Valid range is 0 to Count - 1; the item raises Select, which then updates
            // _selectedIndex.
            if (index > -1 && index < _controls.Count)
                _controls[index].IsSelected = true;
            else
            {
                // The selection is reset before throwing, so a bad index also clears the
                // selection.
                _selectedIndex = -1;
                throw (new System.ArgumentOutOfRangeException("index"));
            }
        }

        /// <summary>
        /// Serve a gestire l'evento di selezione dei <c>PostItem</c> all'interno del controllo corrente
        /// </summary>
        /// <param name="sender">Post selezionato o deselezionato</param>
        /// <param name="e">Stato della selezione</param>
        private void PostSelectHandler(object sender, SelectEventArgs e)
        {
            if (e.State)
            {
                // PostItem raises Select with the article as sender, hence this cast.
                PluginBase.Article p = (PluginBase.Article)sender;
                // Deselecting the old item re-enters this handler with State false and sets the
                // index to -1 before the new index is stored, so the old index is kept first; the
                // item being selected again is not deselected.
                int oldValue = _selectedIndex;
                if (oldValue != -1 && oldValue != _posts.IndexOf(p))
                   _controls[oldValue].IsSelected = false;
                _selectedIndex = _posts.IndexOf(p);
                // Throws if no SelectedIndexChanged handler is attached.
                OnSelectedIndexChanged(p, oldValue, _selectedIndex);
            }
            else
            {
                // Deselection sets the index to -1 without raising SelectedIndexChanged.
                _selectedIndex = -1;
            }
        }

        private void LowPostEditHandler(object sender, EditArticleEventArgs e)
        {
            // EditPost, DeletePost and CommentPost throw if no handler is attached.
            EditPost(this, e);
        }

        private void LowPostDeleteHandler(object sender, DeleteArticleEventArgs e)
        {
            DeletePost(this, e);
        }

        private void LowPostCommentHandler(object sender, CommentPostEventArgs e)
        {
            CommentPost(this, e);
        }

        private void OnSelectedIndexChanged(PluginBase.Article p, int o, int n)
        {
            SelectedIndexChanged(this, new SelectedIndexChangedEventArgs(p, o, n));
        }

        private void UserControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Keeps the scroll viewer matched to the control's height so its scroll bar can
            // appear.
            this.scrollViewer1.Height = this.Height;
        }
    }

    public class SelectedIndexChangedEventArgs : System.EventArgs
    {
        private readonly PluginBase.Article _post;
        private readonly int _new = -1;
        private readonly int _old = -1;

        public SelectedIndexChangedEventArgs(PluginBase.Article blogItem, int oldIndex, int newIndex)
        {
            this._post = blogItem;
            this._old = oldIndex;
            this._new = newIndex;
        }

        public int OldIndex
        {
            get { return _old; }
        }

        public int NewIndex
        {
            get { return _new; }
        }

        public PluginBase.Article Item
        {
            get { return _post; }
        }
    }

    public class SelectEventArgs : System.EventArgs
    {
        public SelectEventArgs(bool selectionState)
        {
            this.State = selectionState;
        }

        public bool State { get; private set; }
    }

}
