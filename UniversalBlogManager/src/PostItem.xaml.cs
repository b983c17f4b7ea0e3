/*
 * Shows one blog article as a selectable row in a WPF control. The row toggles its selection
 * highlight when the title is left-clicked. Its edit, delete and comment buttons raise the
 * matching Low* events, each carrying the stored article. Every selection change, from either the
 * IsSelected setter or a click, goes through Selection, which restyles the row and then raises
 * Select.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using PluginBase;

namespace UniversalBlogManager
{
    public partial class PostItem : System.Windows.Controls.UserControl
    {
        public delegate void SelectEventHandler(object sender, SelectEventArgs e);

        public delegate void LowEditPostEventHandler(object sender, EditArticleEventArgs e);

        public delegate void LowDeletePostEventHandler(object sender, DeleteArticleEventArgs e);

        public delegate void LowCommentPostEventHandler(object sender, CommentPostEventArgs e);

        public event SelectEventHandler Select;

        public event LowEditPostEventHandler LowEditPost;

        public event LowDeletePostEventHandler LowDeletePost;

        public event LowCommentPostEventHandler LowCommentPost;

        /// <summary>
        /// Set once in the constructor; every event argument and the view link come from this
        /// article.
        /// </summary>
        private readonly PluginBase.Article _post;
        private bool _selected;

        public bool IsSelected
        {
            get
            {
                return _selected;
            }
            // Selection runs on every assignment, so setting the same value again still restyles
            // the row and raises Select.
            set
            {
                _selected = value;
                Selection();
            }
        }

        public Article Post
        {
            get
            {
                return _post;
            }
        }

        /// <summary>
        /// When displayComment is false the comment button is Hidden rather than Collapsed, so it
        /// keeps its layout space and the other buttons do not shift.
        /// </summary>
        public PostItem(PluginBase.Article blogPost, bool displayComment)
        {
            InitializeComponent();

            _post = blogPost;
            lblPostTitle.Text = blogPost.Title;

            btnComment.Visibility = displayComment ? Visibility.Visible : Visibility.Hidden;
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get
            {
                return lblPostTitle.FontFamily;
            }
            set
            {
                lblPostTitle.FontFamily = value;
            }
        }

        public double FontSize
        {
            get
            {
                return lblPostTitle.FontSize;
            }
            set
            {
                lblPostTitle.FontSize = value;
            }
        }

        public System.Windows.Media.Brush BackgroundColor
        {
            get
            {
                return Background;
            }
            set
            {
                Background = value;
            }
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            OnEditPost(new EditArticleEventArgs(_post));
        }

        /// <summary>
        /// The styleTitleOn and styleTitle resources are looked up through FindResource at each
        /// call. Deselecting gives the border a new brush with the default color instead of dark
        /// blue.
        /// </summary>
        private void Selection()
        {
            if (_selected)
            {
                lblPostTitle.Style = (System.Windows.Style)FindResource("styleTitleOn");
                brdSelectionBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkBlue);

                OnSelect(new SelectEventArgs(true));
            }
            else
            {
                lblPostTitle.Style = (System.Windows.Style)FindResource("styleTitle");
                brdSelectionBorder.Background = new System.Windows.Media.SolidColorBrush();

                OnSelect(new SelectEventArgs(false));
            }
        }

        /// <summary>
        /// Unlike the other three events, Select passes the article itself as sender, not this
        /// control.
        /// </summary>
        private void OnSelect(SelectEventArgs e)
        {
            Select(this._post, e);
        }

        private void OnEditPost(EditArticleEventArgs e)
        {
            LowEditPost(this, e);
        }

        private void OnDeletePost(DeleteArticleEventArgs e)
        {
            LowDeletePost(this, e);
        }

        private void OnCommentPost(CommentPostEventArgs e)
        {
            LowCommentPost(this, e);
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            OnDeletePost(new DeleteArticleEventArgs(_post));
        }

        private void btnComment_Click(object sender, System.EventArgs e)
        {
            OnCommentPost(new CommentPostEventArgs(_post));
        }

        /// <summary>
        /// Any exception from starting the link is caught and dropped, so a failed launch leaves no
        /// visible sign.
        /// </summary>
        private void btnView_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(_post.Link);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets Height to 70 on every size change, so the row keeps a fixed height whatever its
        /// container tries.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Height = 70;
        }

        private void lblPostTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press that leaves the left button down toggles selection; other buttons fall
            // through unchanged.
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                return;

            _selected = !_selected;

            Selection();
        }
    }
}
