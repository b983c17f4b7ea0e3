/*
 * Shows one saved account in its own tab and hands every user action to the provider that logged
 * the account on. The constructor logs on through PluginLoader, shows only the tabs for the
 * capability interfaces the provider implements, and subscribes to its comment events. Refresh
 * then fills each tab. Every provider call goes through Run, so a UserFriendlyException or
 * InternalException is shown to the user instead of escaping the handler. Logout reverses the
 * constructor: it drops the event handlers, disposes the provider and leaves _kernel null, which
 * turns Refresh into a no-op.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using ModularUIControls;
using PluginBase;
using UniversalBlogManager.Properties;

namespace UniversalBlogManager
{
    /// <summary>
    /// The tab of one account: logs it in and shows what the logged-in provider serves.
    /// </summary>
    public partial class AccountControl : UserControl
    {
        /// <summary>
        /// The logged-in provider; null when the login was refused or cancelled.
        /// </summary>
        private IProvider _kernel;

        /// <summary>
        /// The saved account this tab was built for, kept unchanged from the constructor argument.
        /// </summary>
        public LoginInfo AccountInfo { get; private set; }

        /// <summary>
        /// The blog's categories as a tree; empty when the provider has none.
        /// </summary>
        public Collection<Category> BlogCategories { get; private set; }

        /// <summary>
        /// Login happens inside Run, so a refused or failed login leaves the control disabled
        /// rather than throwing out of the constructor.
        /// </summary>
        public AccountControl(LoginInfo info)
        {
            InitializeComponent();
            AccountInfo = info;
            BlogCategories = new Collection<Category>();

            Run(() =>
                {
                    // Templates are matched by type full name; when the plug-in is not installed
                    // this is null, the credentials check is skipped, and Instantiate throws a
                    // UserFriendlyException that Run shows.
                    var template = PluginLoader.AvailableProviders.FirstOrDefault(p => PluginLoader.ProviderToIdentifier(p) == info.PluginIdentifier);
                    // An account saved without Remember is confirmed by the user first.
                    if (!info.Remember && template is ICredentialsVerification
                        && new wCheckPass(info, template) { Owner = Window.GetWindow(this) }.ShowDialog() != true)
                        return;
                    // Stays unassigned when the prompt is cancelled or LogOn throws, which the
                    // check below catches.
                    _kernel = PluginLoader.Instantiate(info);
                });
            // The whole control is disabled, and the handlers never run because no tab or event is
            // wired.
            if (_kernel == null)
            {
                IsEnabled = false;
                return;
            }

            // Each tab is visible only when the provider implements the matching interface. For
            // example, a provider with only IPosts and IComments shows the posts tab alone.
            tabPosts.Visibility = _kernel is IPosts ? Visibility.Visible : Visibility.Collapsed;
            tabPages.Visibility = _kernel is IPages ? Visibility.Visible : Visibility.Collapsed;
            tabLatestComments.Visibility = _kernel is ITotalComments ? Visibility.Visible : Visibility.Collapsed;
            tabCategories.Visibility = _kernel is ICategories ? Visibility.Visible : Visibility.Collapsed;
            tabTags.Visibility = _kernel is ITags ? Visibility.Visible : Visibility.Collapsed;
            tabStats.Visibility = _kernel is IStats ? Visibility.Visible : Visibility.Collapsed;
            tabOptions.Visibility = _kernel is IOptions ? Visibility.Visible : Visibility.Collapsed;
            tabMedia.Visibility = _kernel is IBlogMedia ? Visibility.Visible : Visibility.Collapsed;
            // Selects the first visible tab, so a hidden tab is never left selected; with no
            // visible tab nothing is selected.
            tabServices.SelectedItem = tabServices.Items.Cast<TabItem>().FirstOrDefault(t => t.Visibility == Visibility.Visible);

            // Logout unsubscribes exactly this set of handlers, so both lists must change
            // together.
            var comments = _kernel as IComments;
            if (comments != null)
            {
                comments.EditCommentEvent += Kernel_EditComment;
                comments.ReplyCommentEvent += Kernel_ReplyComment;
                comments.CreateCommentEvent += Kernel_CreateComment;
                comments.DeleteCommentEvent += Kernel_DeleteComment;
                comments.RefreshCommentsEvent += Kernel_RefreshComments;
            }

            // Initial load; it runs only after a successful login.
            Refresh();
        }

        #region Refresh

        /// <summary>
        /// Reloads everything the tab shows.
        /// </summary>
        public void Refresh()
        {
            // After Logout or a failed login there is no provider, so nothing is reloaded.
            if (_kernel == null)
                return;
            // Categories are loaded first so that any category tree built later by BuildForm reads
            // the current BlogCategories.
            RefreshCategories();
            RefreshPosts();
            RefreshPages();
            RefreshComments();
            // Tags, stats, options and media share one Run, so an exception in an earlier call
            // skips the later ones; the sections above each have their own Run.
            Run(() =>
                {
                    if (_kernel is ITags)
                        lstTags.DataContext = ((ITags)_kernel).GetTags();
                    if (_kernel is IStats)
                    {
                        // Each key becomes one StatsList headed by the key and filled from its
                        // value.
                        spStats.Children.Clear();
                        foreach (var table in ((IStats)_kernel).GetStats())
                            spStats.Children.Add(new StatsList(table.Key, table.Value));
                    }
                    if (_kernel is IOptions)
                        BuildForm(spOptions, ((IOptions)_kernel).GetOptions());
                    if (_kernel is IBlogMedia)
                        lstMedia.DataContext = ((IBlogMedia)_kernel).GetMediaLibrary();
                });
        }

        /// <summary>
        /// Reloads up to Settings.ShowPostsCount posts and empties the details and comments shown
        /// for the old selection.
        /// </summary>
        public void RefreshPosts()
        {
            if (!(_kernel is IPosts))
                return;
            Run(() =>
                {
                    // The posts are fetched before anything is cleared, so a failing call leaves
                    // the old list on screen.
                    var posts = ((IPosts)_kernel).GetPosts(Settings.Default.ShowPostsCount);
                    lstPosts.Clear();
                    spPostDetails.Children.Clear();
                    trvComments.Items.Clear();
                    foreach (var post in posts)
                        lstPosts.Add(post, _kernel is IComments);
                });
        }

        /// <summary>
        /// Reloads the pages list and empties the details form of the previous selection.
        /// </summary>
        public void RefreshPages()
        {
            if (!(_kernel is IPages))
                return;
            Run(() =>
                {
                    // Fetched before clearing, so a failing call keeps the old pages shown.
                    var pages = ((IPages)_kernel).GetPages();
                    lstPages.Clear();
                    spPageDetails.Children.Clear();
                    foreach (var page in pages)
                        lstPages.Add(page);
                });
        }

        /// <summary>
        /// Replaces BlogCategories and rebuilds the category tree from it, clearing the details
        /// form.
        /// </summary>
        private void RefreshCategories()
        {
            if (!(_kernel is ICategories))
                return;
            Run(() =>
                {
                    // A null result becomes an empty collection, so CategoryNode and the category
                    // trees in BuildForm never see null.
                    BlogCategories = ((ICategories)_kernel).GetCategories() ?? new Collection<Category>();
                    trvCategories.Items.Clear();
                    spCategoryDetails.Children.Clear();
                    foreach (var category in BlogCategories)
                        trvCategories.Items.Add(CategoryNode(category));
                });
        }

        /// <summary>
        /// Reloads the comments of the selected post and the latest comments.
        /// </summary>
        private void RefreshComments()
        {
            // Works on its own when the provider has IComments but not ITotalComments.
            ShowPostComments();
            if (_kernel is ITotalComments)
                Run(() =>
                    {
                        // Latest comments are added without nesting their replies.
                        trvLatestComments.Items.Clear();
                        foreach (var comment in ((ITotalComments)_kernel).GetLatestComments())
                            trvLatestComments.Items.Add(CommentNode(comment, false));
                    });
        }

        /// <summary>
        /// Shows the comments of the selected post, replies under their parent.
        /// </summary>
        private void ShowPostComments()
        {
            // Without IComments the tree keeps whatever it shows.
            var comments = _kernel as IComments;
            if (comments == null)
                return;
            Run(() =>
                {
                    trvComments.Items.Clear();
                    // With no selected post the tree is only emptied.
                    if (lstPosts.SelectedPost != null)
                        foreach (var comment in comments.GetComments(lstPosts.SelectedPost))
                            trvComments.Items.Add(CommentNode(comment));
                });
        }

        #endregion

        /// <summary>
        /// Disposes the logged-in provider and lets go of its events; with clearView the tab is
        /// emptied too.
        /// </summary>
        public void Logout(bool clearView)
        {
            // The handlers are removed before Dispose, so the provider keeps no references to this
            // control.
            var comments = _kernel as IComments;
            if (comments != null)
            {
                comments.EditCommentEvent -= Kernel_EditComment;
                comments.ReplyCommentEvent -= Kernel_ReplyComment;
                comments.CreateCommentEvent -= Kernel_CreateComment;
                comments.DeleteCommentEvent -= Kernel_DeleteComment;
                comments.RefreshCommentsEvent -= Kernel_RefreshComments;
            }
            if (_kernel != null)
                _kernel.Dispose();
            // Nulling the field makes Refresh and the Refresh* methods do nothing afterwards.
            _kernel = null;
            if (clearView)
                Content = null;
        }

        #region Helpers

        /// <summary>
        /// Runs a plug-in call, showing what it throws as the program does everywhere.
        /// </summary>
        private static void Run(Action call)
        {
            // Only these two exception types are caught; any other exception propagates to the
            // caller.
            try
            {
                call();
            }
            catch (UserFriendlyException ex)
            {
                CustomMessageBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (InternalException ex)
            {
                Globals.HandleInternalException(ex);
            }
        }

        private static bool Confirm(string question)
        {
            // Only Yes counts; No or a closed box, whatever CustomMessageBox.Show returns for
            // them, reads as false.
            return CustomMessageBox.Show(question, MessageBoxButton.YesNo, MessageBoxImage.Question) == true;
        }

        /// <summary>
        /// Builds the form from the plug-in's components, one ModularUIControls control per type.
        /// </summary>
        private void BuildForm(Panel panel, IEnumerable<FormComponent> form)
        {
            // The panel is rebuilt from scratch each time, so old controls never mix with the new
            // form.
            panel.Children.Clear();
            foreach (var component in form)
            {
                IModularUIControl control;
                // Types without a case, including any new ControlType value, fall through to an
                // IntegerBox.
                switch (component.Type)
                {
                    case ControlType.TextBox:
                        control = new ModularUIControls.TextBox();
                        break;
                    case ControlType.PasswordBox:
                        control = new ModularUIControls.PasswordBox();
                        break;
                    case ControlType.CheckBox:
                        control = new ModularUIControls.CheckBox();
                        break;
                    case ControlType.Label:
                        control = new ModularUIControls.TextBlock();
                        break;
                    case ControlType.MultilineTextBox:
                        control = new MultilineTextBox();
                        break;
                    case ControlType.MultilineLabel:
                        control = new MultilineLabel();
                        break;
                    case ControlType.CategoryDisplayTree:
                        // The `as` cast gives null when the value is not a Collection<string>.
                        control = new CategoryDisplayTree(BlogCategories, component.Value as Collection<string>);
                        break;
                    case ControlType.CategorySelectTree:
                        control = new CategorySelectionTree(BlogCategories, component.Value as Collection<string>);
                        break;
                    case ControlType.LinkLabel:
                        control = new LinkLabel();
                        break;
                    case ControlType.DateSelector:
                        control = new DateSelector();
                        break;
                    case ControlType.TimeSelector:
                        control = new TimeSelector();
                        break;
                    case ControlType.SelectionBox:
                        control = new SelectionBox();
                        break;
                    default:
                        control = new IntegerBox();
                        break;
                }
                control.Label = component.Label;
                control.Value = component.Value;
                // btnSaveOptions_Click reads the values back by this key.
                control.Key = component.Key;
                ((UserControl)control).Width = double.NaN;
                // The cast requires every IModularUIControl built above to also be a UserControl.
                panel.Children.Add((UserControl)control);
            }
        }

        /// <summary>
        /// Builds the node and its subcategories recursively, expanded. Tag keeps the Category for
        /// the selection and delete handlers.
        /// </summary>
        private static TreeViewItem CategoryNode(Category category)
        {
            var node = new TreeViewItem { Header = category.Name, Tag = category, IsExpanded = true };
            foreach (var subCategory in category.SubCategories)
                node.Items.Add(CategoryNode(subCategory));
            return node;
        }

        /// <summary>
        /// A comment with the plug-in's context menu and, with withReplies, its replies below it
        /// (the latest comments are a flat list that holds the replies already).
        /// </summary>
        private TreeViewItem CommentNode(Comment comment, bool withReplies = true)
        {
            // The header shows the signature and the content with its tags stripped, for example
            // "Ann: Nice post".
            var node = new TreeViewItem
                {
                    Header = comment.Signature + ": " + PluginBase.Support.StripTags(comment.DecodedContent),
                    Tag = comment,
                    IsExpanded = true,
                    ContextMenu = new ContextMenu()
                };
            // The menu is fetched from the provider again for each node, nested replies included.
            foreach (var descriptor in ((IComments)_kernel).GetCommentContextMenu())
                node.ContextMenu.Items.Add(CommentMenuItem(descriptor, comment));
            if (withReplies)
                foreach (var reply in comment.Replies)
                    node.Items.Add(CommentNode(reply));
            return node;
        }

        /// <summary>
        /// Nested descriptors become nested items recursively.
        /// </summary>
        private MenuItem CommentMenuItem(MenuDescriptor descriptor, Comment comment)
        {
            var item = new MenuItem { Header = descriptor.Header };
            foreach (var subitem in descriptor.Subitems)
                item.Items.Add(CommentMenuItem(subitem, comment));
            // Only an item with a keyword reacts to a click, passing that keyword and the node's
            // comment back to the provider; items without one serve only as submenu headers.
            if (!string.IsNullOrEmpty(descriptor.Keyword))
                item.Click += (sender, e) => Run(() => ((IComments)_kernel).CommentContextMenuListener(descriptor.Keyword, comment));
            return item;
        }

        /// <summary>
        /// The editor opens modelessly through Show, so this method returns at once; fromSave is
        /// handed to the editor unchanged.
        /// </summary>
        private void OpenEditor(Article article, bool isPost, bool fromSave)
        {
            Run(() => new wNewPost(_kernel, article, this, isPost, fromSave) { Owner = Window.GetWindow(this) }.Show());
        }

        /// <summary>
        /// Cancelling the file dialog does nothing. The casts depend on the provider implementing
        /// IPosts or IPages; otherwise the matching tab is collapsed.
        /// </summary>
        private void OpenSaved(bool isPost)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() != true)
                return;
            Run(() => OpenEditor(isPost ? ((IPosts)_kernel).LoadPost(dialog.FileName) : ((IPages)_kernel).LoadPage(dialog.FileName), isPost, true));
        }

        /// <summary>
        /// The dialog is modal, and comments are reloaded after it closes whether or not anything
        /// was saved.
        /// </summary>
        private void OpenCommentEditor(wNewComment editor)
        {
            editor.Owner = Window.GetWindow(this);
            editor.ShowDialog();
            RefreshComments();
        }

        #endregion

        #region Posts

        private void btnNewPost_Click(object sender, RoutedEventArgs e)
        {
            OpenEditor(null, true, false);
        }

        private void btnOpenPost_Click(object sender, RoutedEventArgs e)
        {
            OpenSaved(true);
        }

        private void btnRefreshPosts_Click(object sender, RoutedEventArgs e)
        {
            RefreshPosts();
        }

        /// <summary>
        /// Builds the details form for the selected item, then shows that post's comments.
        /// </summary>
        private void lstPosts_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            Run(() => BuildForm(spPostDetails, ((IPosts)_kernel).GetPostDisplayForm(e.Item)));
            ShowPostComments();
        }

        private void lstPosts_EditPost(object sender, EditArticleEventArgs e)
        {
            OpenEditor(e.Article, true, false);
        }

        /// <summary>
        /// The list is reloaded after a confirmed delete even when the delete failed, because Run
        /// has already reported the error.
        /// </summary>
        private void lstPosts_DeletePost(object sender, DeleteArticleEventArgs e)
        {
            if (!Confirm("Do you want to delete the post " + e.Article.Title + "?"))
                return;
            Run(() => ((IPosts)_kernel).DeletePost(e.Article));
            RefreshPosts();
        }

        private void lstPosts_CommentPost(object sender, CommentPostEventArgs e)
        {
            // A new top-level comment on the post from the event; the null parent is cast to pick
            // the wNewComment constructor.
            OpenCommentEditor(new wNewComment((IComments)_kernel, e.Post, (Comment)null));
        }

        #endregion

        #region Pages

        private void btnNewPage_Click(object sender, RoutedEventArgs e)
        {
            OpenEditor(null, false, false);
        }

        private void btnOpenPage_Click(object sender, RoutedEventArgs e)
        {
            OpenSaved(false);
        }

        private void btnRefreshPages_Click(object sender, RoutedEventArgs e)
        {
            RefreshPages();
        }

        /// <summary>
        /// Pages have no comments, so only the details form is rebuilt.
        /// </summary>
        private void lstPages_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            Run(() => BuildForm(spPageDetails, ((IPages)_kernel).GetPageDisplayForm(e.Item)));
        }

        private void lstPages_EditPage(object sender, EditArticleEventArgs e)
        {
            OpenEditor(e.Article, false, false);
        }

        private void lstPages_DeletePage(object sender, DeleteArticleEventArgs e)
        {
            // As with posts, the reload follows the delete whether or not it succeeded.
            if (!Confirm("Do you want to delete the page " + e.Article.Title + "?"))
                return;
            Run(() => ((IPages)_kernel).DeletePage(e.Article));
            RefreshPages();
        }

        #endregion

        #region Comments

        private void Kernel_EditComment(object sender, CommentEventArgs e)
        {
            // Uses the post selected in the posts list, which is null when none is selected.
            OpenCommentEditor(new wNewComment((IComments)_kernel, e.Comment, lstPosts.SelectedPost));
        }

        private void Kernel_ReplyComment(object sender, CommentEventArgs e)
        {
            OpenCommentEditor(new wNewComment((IComments)_kernel, lstPosts.SelectedPost, e.Comment));
        }

        private void Kernel_CreateComment(object sender, CommentEventArgs e)
        {
            OpenCommentEditor(new wNewComment((IComments)_kernel, lstPosts.SelectedPost, (Comment)null));
        }

        /// <summary>
        /// Raised by the provider; the user still confirms before DeleteComment runs.
        /// </summary>
        private void Kernel_DeleteComment(object sender, CommentEventArgs e)
        {
            if (!Confirm("Do you want to delete this comment?"))
                return;
            Run(() => ((IComments)_kernel).DeleteComment(e.Comment));
            RefreshComments();
        }

        /// <summary>
        /// Lets the provider ask for both comment trees to be reloaded.
        /// </summary>
        private void Kernel_RefreshComments(object sender, EventArgs e)
        {
            RefreshComments();
        }

        #endregion

        #region Categories, tags, options

        /// <summary>
        /// Tag holds the Category that CategoryNode stored.
        /// </summary>
        private void trvCategories_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var node = trvCategories.SelectedItem as TreeViewItem;
            if (node != null)
                Run(() => BuildForm(spCategoryDetails, ((ICategories)_kernel).GetCategoriesDisplayForm((Category)node.Tag)));
        }

        private void btnNewCategory_Click(object sender, RoutedEventArgs e)
        {
            // The tree is rebuilt only when the dialog returns true.
            if (new wNewCategory((ICategories)_kernel) { Owner = Window.GetWindow(this) }.ShowDialog() == true)
                RefreshCategories();
        }

        private void btnDeleteCategory_Click(object sender, RoutedEventArgs e)
        {
            var node = trvCategories.SelectedItem as TreeViewItem;
            // Requires a selected node and a Yes; otherwise nothing happens.
            if (node == null || !Confirm("Do you want to delete the category " + ((Category)node.Tag).Name + "?"))
                return;
            Run(() => ((ICategories)_kernel).DeleteCategory((Category)node.Tag));
            RefreshCategories();
        }

        private void lstTags_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection or an item that is not a Tag is ignored.
            var tag = lstTags.SelectedItem as Tag;
            if (tag != null)
                Run(() => BuildForm(spTagDetails, ((ITags)_kernel).GetTagsDisplayForm(tag)));
        }

        private void btnSaveOptions_Click(object sender, RoutedEventArgs e)
        {
            // Every child of spOptions must implement IModularUIControl, which holds when
            // BuildForm filled the panel. Duplicate keys make ToDictionary throw here, outside
            // Run.
            var values = spOptions.Children.Cast<IModularUIControl>().ToDictionary(control => control.Key, control => control.Value);
            Run(() => ((IOptions)_kernel).SetOptions(values));
        }

        #endregion
    }
}
