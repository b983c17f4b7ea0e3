/*
 * Shows a vertical list of articles as PageItem controls in a stack panel and tracks which one is
 * selected. Add keeps two parallel lists in step with the panel's children: one for the articles
 * and one for their controls, so an index means the same item in each. Selection flows up from the
 * items. An item raises Select, PageSelectHandler deselects the previous item and records the new
 * index, and SelectedIndexChanged is then raised with the old and new index. Edit and delete
 * requests from items are raised again with this list as the sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using PluginBase;

namespace UniversalBlogManager
{
	/// <summary>
	/// Interaction logic for PageList.xaml
	/// </summary>
	[Obfuscation(Feature = "Apply to member * when public: renaming", Exclude = true) ]
	public partial class PageList : UserControl
	{
		#region Delegates, Events

		public event SelectedIndexChangedEvent SelectedIndexChanged;

		public event EditPageEvent EditPage;

		public event DeletePageEvent DeletePage;

		public delegate void SelectedIndexChangedEvent(object sender, SelectedIndexChangedEventArgs e);

		public delegate void EditPageEvent(object sender, EditArticleEventArgs e);

		public delegate void DeletePageEvent(object sender, DeleteArticleEventArgs e);

		#endregion

		#region Fields

		private List<Article> _pages = new List<Article>();
		private List<PageItem> _controls = new List<PageItem>();
		/// <summary>
		/// A value of -1 means nothing is selected, and SelectedPost and the select handler both
		/// treat it that way.
		/// </summary>
		private int _selectedIndex = -1;
		#endregion

		#region Properties

		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
		}

		public int PostCount
		{
			get
			{
				return _pages.Count;
			}
		}

		public Article SelectedPost
		{
			get
			{
				return this._pages.Count > 0 && this._selectedIndex > -1 ? this._pages[_selectedIndex] : null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<Article> Pages
		{
			get
			{
				return this._pages;
			}
		}
		#endregion

		#region Constructors

		public PageList() : base()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Methods

		public void Add(Article blogPage)
		{
			// PageSelectHandler casts the sender of Select to Article and finds its position with
			// IndexOf in _pages.
			var pageItem = new PageItem(ref blogPage);
			pageItem.Select += this.PageSelectHandler;
			pageItem.LowEditPage += this.LowPageEditHandler;
			pageItem.LowDeletePage += this.LowPageDeleteHandler;
			pageItem.Margin = new Thickness(0, 0, 0, 0);
			pageItem.Width = this.Width;
			_controls.Add(pageItem);
			// The article goes into _pages in the same step as its control goes into _controls,
			// which keeps the two lists index-aligned.
			_pages.Add(blogPage);
			this.stackPanel1.Children.Add(pageItem);
		}

		public void Clear()
		{
			// New lists replace the old ones, and the index goes back to -1 so that SelectedPost
			// returns null afterwards.
			this._pages = new List<Article>();
			this._controls = new List<PageItem>();
			this.stackPanel1.Children.Clear();
			this._selectedIndex = -1;
		}

		//Ought to be used only for initial selection.
		public void Select(int index)
		{
			// The index is not stored here; it is recorded only when the item's selection reaches
			// PageSelectHandler. An out-of-range index clears the selection and throws.
			if (index > -1 && index < _controls.Count)
				this._controls[index].IsSelected = true;

			else
			{
				this._selectedIndex = -1;
				throw new System.ArgumentOutOfRangeException("index");
			}
		}

		#endregion

		#region Event Handlers

		private void PageSelectHandler(object sender, SelectEventArgs e)
		{
			if (e.State)
			{
				var blogPage = (Article)sender;

				// The previous item is deselected first so that only one item stays selected; its
				// index is kept before that resets it, and the item selected again stays selected.
				var oldSelectedPageIndex = this._selectedIndex;
				if (oldSelectedPageIndex != -1 && oldSelectedPageIndex != this._pages.IndexOf(blogPage)) this._controls[oldSelectedPageIndex].IsSelected = false;
				this._selectedIndex = this._pages.IndexOf(blogPage);
				// For example, if item 2 is selected and item 5 is clicked, item 2 is deselected,
				// _selectedIndex becomes 5, and listeners receive old 2 and new 5.
				this.OnSelectedPageIndexChanged(blogPage, oldSelectedPageIndex, this._selectedIndex);
			}

			//If state is not retain...
			else
			{
				//...then no post can be selected, because event is only raised by sender if its IsSelected property is about to become true
				this._selectedIndex = -1;
			}
		}

		private void LowPageEditHandler(object sender, EditArticleEventArgs e)
		{
			this.EditPage(this, e);
		}

		private void LowPageDeleteHandler(object sender, DeleteArticleEventArgs e)
		{
			this.DeletePage(this, e);
		}

		private void OnSelectedPageIndexChanged(Article p, int o, int n)
		{
			this.SelectedIndexChanged(this, new SelectedIndexChangedEventArgs(p, o, n));
		}

		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Keeps the scroll viewer as tall as the control so the stack panel scrolls inside it.
			this.scrollViewer1.Height = this.Height;
		}

		#endregion
	}
}
