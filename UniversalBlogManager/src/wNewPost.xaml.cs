/*
 * Provides a window for writing a new blog post or page, or editing one, through a plugin
 * provider, with a browser control used as a WYSIWYG editor. The constructor builds a metadata
 * column from the provider's form components and an Insert menu from its optional embed
 * descriptors. It then loads a blank editable HTML page, and once navigation completes, any loaded
 * article's body and title are filled in. A 50 ms timer polls the MSHTML command state to keep the
 * toolbar toggles and combo boxes in step with the caret; it is paused while a combo drop-down is
 * open and while raw HTML mode is shown. Publishing and saving both read the body from whichever
 * mode is active, lower-case some tags, and collect metadata from the column's controls by Key
 * into an Article for the provider; closing the window refreshes the parent's list only if
 * something was published.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using PluginBase;
using UBMUIControl = ModularUIControls;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Timers.Timer;

namespace UniversalBlogManager
{
    public sealed partial class wNewPost : IDisposable
	{
		/// <summary>
		/// Provider for every remote operation; it is cast to IPosts, IPages or IArticleEmbeds
		/// depending on the operation and on _ispost.
		/// </summary>
		private readonly IProvider _pluginInstance;
		private readonly AccountControl _myParent;
		/// <summary>
		/// Set after a successful create or edit; Window_Closed reads it to decide whether the
		/// parent list must be refreshed.
		/// </summary>
		private bool _editSent;
		/// <summary>
		/// True when the article came from a saved file; the first publish then checks whether it
		/// exists at the provider, and the flag is cleared afterwards so later publishes take the
		/// plain edit branch.
		/// </summary>
		private bool _fromSave;
		/// <summary>
		/// Null means a brand new article; after the first publish it holds the created article, so
		/// later publishes edit instead of creating again.
		/// </summary>
		private Article _loadedArticle;
		private bool _disposed;
		/// <summary>
		/// Started in the finally of every publish; after 5 s its handler clears the status label
		/// and stops it, so it fires once per publish.
		/// </summary>
		private readonly Timer _statusTimer = new Timer(5000);
		/// <summary>
		/// Names of the static Brushes properties, bound to the colour combo and looked up again by
		/// name.
		/// </summary>
		private readonly List<string> _colorList = new List<string>();
		/// <summary>
		/// Chooses between the IPosts and IPages members of the provider throughout the window.
		/// </summary>
		private readonly bool _ispost = true;
		/// <summary>
		/// Parameterless delegate used to marshal timer callbacks onto the UI dispatcher.
		/// </summary>
		private delegate void VoidDelegate();
		/// <summary>
		/// Command-state polling timer; System.Timers raises Elapsed on a pool thread, hence the
		/// marshalling in CheckCommandStateChanges.
		/// </summary>
		private readonly Timer timer = new Timer(50);

		public wNewPost(IProvider kernel, Article loadedArticle, AccountControl parent, bool isPost, bool fromSave)
		{
			InitializeComponent();

			_pluginInstance = kernel;
			_myParent = parent;
			_ispost = isPost;
			_fromSave = fromSave;
			_loadedArticle = loadedArticle;

			// The provider must implement IPosts when isPost is true and IPages otherwise, because
			// the as cast yields null for a missing interface.
			ConstructPostEditColumn(_ispost
                                    	? (kernel as IPosts).GetPostEditForm(loadedArticle)
                                    	: (kernel as IPages).GetPageEditForm(loadedArticle));

			ConstructEmbedMenu();

			// Construct blank page
			wEditor.NavigateToString("<html><body contenteditable='true'></body></html>");

			// Polling starts right away and is started again in wEditor_Navigated; ticks that
			// arrive before the document is usable are absorbed by the catch in
			// CheckCommandStateChanges.
			timer.Elapsed += timer_Elapsed;
			_statusTimer.Elapsed += StatusTimerElapsed;

			timer.Start();
		}

        /// <summary>
        /// The finalizer path passes false, so it releases no timers and only marks the object
        /// disposed.
        /// </summary>
        ~wNewPost()
        {
            DisposeObject(false);
        }

        /// <summary>
        /// Releases both timers, then suppresses finalization because nothing is left for the
        /// finalizer to do.
        /// </summary>
        public void Dispose()
        {
            DisposeObject(true);
            GC.SuppressFinalize(this);
        }

		/// <summary>
		/// Maps an MSHTML FormatBlock name to the cbStyles index: "Heading 1" to "Heading 6" give 1
		/// to 6, "Formatted" gives 7, "Address" gives 8, and "Normal" or any unknown name gives 0.
		/// For example, a caret inside an h3 reports "Heading 3", which selects index 3.
		/// </summary>
		private static int GetTitle(string styleTitle)
		{
			int i = 0;
			switch (styleTitle)
			{
				case "Heading 1":
					i = 1;
					break;
				case "Heading 2":
					i = 2;
					break;
				case "Heading 3":
					i = 3;
					break;
				case "Heading 4":
					i = 4;
					break;
				case "Heading 5":
					i = 5;
					break;
				case "Heading 6":
					i = 6;
					break;
				case "Formatted":
					i = 7;
					break;
				case "Normal":
					i = 0;
					break;
				case "Address":
					i = 8;
					break;
			}
			return i;
		}

        /// <summary>
        /// Rebuilds the metadata column with one modular control per provider form component,
        /// copying its Label, Value and Key. Component types with no matching case are skipped.
        /// Publish and save later read these controls back into a dictionary keyed by Key, so the
        /// keys must be unique.
        /// </summary>
        private void ConstructPostEditColumn(IEnumerable<FormComponent> form)
        {
            spEditColumn.Children.Clear();
            foreach (FormComponent component in form)
            {
                UBMUIControl.IModularUIControl uiComponent = null;
                switch (component.Type)
                {
                    case ControlType.TextBox:
                        uiComponent = new UBMUIControl.TextBox();
                        break;
                    case ControlType.PasswordBox:
                        uiComponent = new UBMUIControl.PasswordBox();
                        break;
                    case ControlType.CheckBox:
                        uiComponent = new UBMUIControl.CheckBox();
                        (uiComponent as UBMUIControl.CheckBox).ReadOnly = false;
                        break;
                    case ControlType.Label:
                        uiComponent = new UBMUIControl.TextBlock();
                        break;
                    case ControlType.MultilineLabel:
                        uiComponent = new UBMUIControl.MultilineLabel();
                        break;
                    case ControlType.MultilineTextBox:
                        uiComponent = new UBMUIControl.MultilineTextBox();
                        break;
                    case ControlType.LinkLabel:
                        uiComponent = new UBMUIControl.LinkLabel();
                        break;
                    case ControlType.SelectionBox:
                        uiComponent = new UBMUIControl.SelectionBox();
                        break;
                    case ControlType.DateSelector:
                        uiComponent = new UBMUIControl.DateSelector();
                        break;
                    case ControlType.TimeSelector:
                        uiComponent = new UBMUIControl.TimeSelector();
                        break;
                    // The category tree gets the parent's known categories, plus the component's
                    // Value as the preselected set; a Value that is not a Collection<string>
                    // arrives as null.
                    case ControlType.CategorySelectTree:
                        uiComponent =
                            new UBMUIControl.CategorySelectionTree(_myParent.BlogCategories,
                                                                   component.Value as Collection<string>);
                        break;
                    case ControlType.IntegerBox:
                        uiComponent = new UBMUIControl.IntegerBox();
                        break;
                }
                if (uiComponent != null)
                {
                    uiComponent.Label = component.Label;
                    uiComponent.Value = component.Value;
                    uiComponent.Key = component.Key;
                    ((UserControl)uiComponent).Width = double.NaN;

                    spEditColumn.Children.Add((UserControl)uiComponent);
                }
            }
        }

		/// <summary>
		/// Fills the Insert popup only when the provider implements IArticleEmbeds, checked through
		/// reflection on its interfaces. Each descriptor key becomes a label's Tag and its value
		/// the visible text, while a "separator" key becomes a thin silver line. Because dictionary
		/// keys are unique, at most one separator can appear.
		/// </summary>
		private void ConstructEmbedMenu()
		{
			try
			{
				Type[] interfaces = _pluginInstance.GetType().GetInterfaces();
                if (interfaces.Contains(typeof (IArticleEmbeds)))
				{
					Dictionary<string, string> items = (_pluginInstance as IArticleEmbeds).GetEmbedDescriptors();
					foreach (KeyValuePair<string, string> item in items)
					{
						if (item.Key != "separator")
						{
                            var lbl = new Label
                                           {
                                               Style = FindResource("LabelMenuStyle") as Style,
                                               Tag = item.Key,
                                               Content = item.Value
                                           };
                            // The click handler reads Tag back as the embed identifier for
                            // GetEmbedCode.
                            lbl.MouseLeftButtonUp += InsertItemClick;

							spInsert.Children.Add(lbl);
						}
						else
						{
							spInsert.Children.Add(new Rectangle { Width = 75, Height = 1, Fill = Brushes.Silver });
						}
					}
				}
				else
				{
					// A provider without embeds gets no Insert button at all.
					btnInsert.Visibility = Visibility.Collapsed;
				}
			}
			catch (NotSupportedException)
			{
				// A NotSupportedException from the provider also hides the button instead of
				// failing window construction.
				btnInsert.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Closes the popup, then captures the current selection's text by clearing the clipboard
		/// and issuing the browser's Copy. The clipboard is cleared first, so with no selection the
		/// text passed on is empty rather than stale clipboard content. The embed identifier and
		/// that text go to the provider, and the returned markup is inserted by Embed.
		/// </summary>
		private void InsertItemClick(object sender, MouseButtonEventArgs e)
		{
			InsertPopup.IsOpen = false;
			Clipboard.Clear();

			var document = (mshtml.IHTMLDocument2) wEditor.Document;
			document.execCommand("Copy", false, null);
			string copiedText = Clipboard.GetText();
			// Releases the document wrapper obtained for the copy; Embed fetches the document
			// again itself.
			System.Runtime.InteropServices.Marshal.FinalReleaseComObject(document);
			var item = (Label) sender;
			Embed((_pluginInstance as IArticleEmbeds).GetEmbedCode(item.Tag.ToString(), copiedText));
		}

		/// <summary>
		/// Fills the font combo with the system font names and the colour list with Brushes
		/// property names, then sets the defaults: Black, Times New Roman, the third size item and
		/// the first style.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			foreach (var f in Fonts.SystemFontFamilies)
				cbFontFamily.Items.Add(f.Source);


			var properties = typeof(Brushes).GetProperties();
			foreach (var current in properties)
			{
				_colorList.Add(current.Name);
			}

			cbColor.DataContext = _colorList;
			cbColor.SelectedValue = "Black";
			cbFontFamily.SelectedItem = "Times New Roman";
			cbFontSize.SelectedIndex = 2;
			cbStyles.SelectedIndex = 0;
		}

		/// <summary>
		/// Each toolbar button runs one MSHTML editing command on the current selection; the
		/// polling timer then reflects the resulting state back onto the buttons.
		/// </summary>
		private void btnBold_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Bold", false, null);
		}

		private void btnItalic_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Italic", false, null);
		}

		private void btnUnderline_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Underline", false, null);
		}

		private void btnStrikethrough_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("StrikeThrough", false, null);
		}

		/// <summary>
		/// While a drop-down is open polling is disabled, otherwise a tick would overwrite the item
		/// the user is picking with the caret's current value.
		/// </summary>
		private void cbFontFamily_DropDownOpened(object sender, EventArgs e)
		{
			timer.Enabled = false;
		}

		/// <summary>
		/// Applies the chosen font to the selection, then resumes polling.
		/// </summary>
		private void cbFontFamily_DropDownClosed(object sender, EventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("FontName", false, cbFontFamily.SelectedItem.ToString());
			timer.Enabled = true;
		}

		private void cbFontSize_DropDownOpened(object sender, EventArgs e)
		{
			timer.Enabled = false;

		}

		/// <summary>
		/// Passes the item's Content as the size. Polling maps a reported size n back to index n −
		/// 1, so the item at index i stands for size i + 1.
		/// </summary>
		private void cbFontSize_DropDownClosed(object sender, EventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("FontSize", false, ((cbFontSize.SelectedItem as ComboBoxItem).Content));
			timer.Enabled = true;
		}

		private void btnUnordered_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("InsertUnorderedList", false, null);
		}

		private void btnOrdered_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("InsertOrderedList", false, null);
		}

		private void btnQuote_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Indent", false, null);
		}

		private void btnLeft_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("JustifyLeft", false, null);
		}

		private void btnCenter_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("JustifyCenter", false, null);
		}

		private void btnRight_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("JustifyRight", false, null);
		}

		private void btnJustify_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("JustifyFull", false, null);
		}

		/// <summary>
		/// Applies the selected block format; polling maps it back to an index through GetTitle.
		/// </summary>
		private void cbStyles_DropDownClosed(object sender, EventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("FormatBlock", false, cbStyles.SelectedValue.ToString());
			timer.Enabled = true;
		}

		private void cbStyles_DropDownOpened(object sender, EventArgs e)
		{
			timer.Enabled = false;
		}

		/// <summary>
		/// Converts the colour name to a Color and passes it as an RRGGBB hex string. For example,
		/// "Red" is #FFFF0000, which gives R=FF, G=00, B=00 and so "FF0000"; the alpha byte is
		/// dropped.
		/// </summary>
		private void cbColor_DropDownClosed(object sender, EventArgs e)
		{
			var colorString = (string)cbColor.SelectedValue;
			var color = (Color)ColorConverter.ConvertFromString(colorString);
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("ForeColor", false, color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"));
			timer.Enabled = true;
		}

		private void cbColor_DropDownOpened(object sender, EventArgs e)
		{
			timer.Enabled = false;
		}

		private void btnPaste_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Paste", false, null);
		}

		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("RemoveFormat", false, null);
		}

		private void btnUndo_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Undo", false, null);
		}

		/// <summary>
		/// Toggles the popup and shows its state with the arrow direction.
		/// </summary>
		private void btnInsert_Click(object sender, RoutedEventArgs e)
		{
			InsertPopup.IsOpen = !InsertPopup.IsOpen;
			btnInsert.Content = InsertPopup.IsOpen ? "Insert ↑" : "Insert ↓";
		}

		/// <summary>
		/// Passing true for showUI lets the browser show its own link dialog, so no URL is supplied
		/// here.
		/// </summary>
		private void btnLink_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("CreateLink", true, null);
		}

		private void btnUnlink_Click(object sender, RoutedEventArgs e)
		{
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Unlink", false, null);
		}

		/// <summary>
		/// The mode switch runs only after the window has loaded; a Checked event before that
		/// leaves the editor as is.
		/// </summary>
		private void rbtWYSIWYGMode_Checked(object sender, RoutedEventArgs e)
		{
			if (IsLoaded)
				ChangeMode();
		}

		private void rbtHTMLMode_Checked(object sender, RoutedEventArgs e)
		{
			if (IsLoaded)
				ChangeMode();
		}

		/// <summary>
		/// Switches between the browser editor and a raw HTML view. Entering HTML mode copies the
		/// body's innerHTML into the rich text box as one plain-text run, hides the browser,
		/// disables both toolbars and stops polling. Leaving it writes the box's plain text back as
		/// body innerHTML, so edits to the raw text become markup, and then restores the editor and
		/// polling.
		/// </summary>
		private void ChangeMode()
		{
			if (rbtHTMLMode.IsChecked.GetValueOrDefault() && rbtHTMLMode.IsChecked != null)
			{
				var ihtmlDocument3 = (mshtml.IHTMLDocument3)wEditor.Document;
				var ihtmlElement2 = (mshtml.IHTMLElement2)ihtmlDocument3.documentElement;
				string innerHTML = ((mshtml.IHTMLElement)ihtmlElement2.getElementsByTagName("body").item(0)).innerHTML;
				rtbHTML.Document.Blocks.Clear();
				rtbHTML.Document.Blocks.Add(new Paragraph(new Run(innerHTML)));
				rtbHTML.Visibility = Visibility.Visible;
				wEditor.Visibility = Visibility.Hidden;
				toolBar1.IsEnabled = false;
				toolBar2.IsEnabled = false;
				timer.Enabled = false;

				return;
			}
			var document = (mshtml.IHTMLDocument3)wEditor.Document;
			var textRange = new TextRange(rtbHTML.Document.ContentStart, rtbHTML.Document.ContentEnd);
			string text = textRange.Text;
			var root = (mshtml.IHTMLElement2)document.documentElement;
			((mshtml.IHTMLElement)root.getElementsByTagName("body").item(0)).innerHTML = text;
			rtbHTML.Visibility = Visibility.Hidden;
            wEditor.Visibility = Visibility.Visible;
			toolBar1.IsEnabled = true;
			toolBar2.IsEnabled = true;
			timer.Enabled = true;
		}

		/// <summary>
		/// Runs on a pool thread each 50 ms tick.
		/// </summary>
		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			CheckCommandStateChanges();
		}

		/// <summary>
		/// When called off the UI thread it re-invokes itself through Dispatcher.Invoke, which
		/// waits until the UI pass finishes. On the UI thread it mirrors the command states at the
		/// caret onto the toggle buttons and combos. Any exception is swallowed, so one bad tick
		/// does not stop polling.
		/// </summary>
		private void CheckCommandStateChanges()
		{
			if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
			{
				VoidDelegate method = CheckCommandStateChanges;
				Dispatcher.Invoke(method);
			}
			else
			{
				var ihtmlDocument = (mshtml.IHTMLDocument2)wEditor.Document;

				try
				{
					{
						btnBold.IsChecked = ihtmlDocument.queryCommandState("Bold");
						btnItalic.IsChecked = ihtmlDocument.queryCommandState("Italic");
						btnUnderline.IsChecked = ihtmlDocument.queryCommandState("Underline");
						btnStrikethrough.IsChecked = ihtmlDocument.queryCommandState("StrikeThrough");
						int fontSize;
						// A size that is not a number, such as for a mixed selection, falls back
						// to 4.
						if (!int.TryParse(ihtmlDocument.queryCommandValue("FontSize").ToString(), out fontSize))
						{
							fontSize = 4;
						}
						// Size n selects index n − 1; for example size 3 selects index 2, the
						// default set in Window_Loaded.
						cbFontSize.SelectedIndex = fontSize - 1;
						if (ihtmlDocument.queryCommandValue("FontName") != null)
						{
							cbFontFamily.SelectedValue = ihtmlDocument.queryCommandValue("FontName").ToString();
						}
						object formatBlock = ihtmlDocument.queryCommandValue("FormatBlock");
						if (formatBlock != null)
						{
							cbStyles.SelectedIndex = GetTitle(formatBlock.ToString());
						}
						// The reported colour is parsed as an integer whose hex bytes are then
						// swapped end to end. For example, 255 gives "0000FF", which becomes
						// "FF0000" and matches Colors.Red (#FFFF0000) by suffix. The first static
						// Colors property whose value matches is selected, so names that share a
						// value, such as Aqua and Cyan, resolve to whichever comes first.
						string foreColor = ihtmlDocument.queryCommandValue("ForeColor").ToString();
						if (!string.IsNullOrEmpty(foreColor))
						{
							foreColor = int.Parse(foreColor).ToString("X6").ToUpper();
							foreColor = foreColor.Substring(4, 2) + foreColor.Substring(2, 2) + foreColor.Substring(0, 2);
							var properties = typeof(Colors).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
							foreach (var current in properties)
							{
								var color = (Color)current.GetValue(null, null);
								if (color.ToString().EndsWith(foreColor))
								{
									cbColor.SelectedValue = current.Name;
									break;
								}
							}
						}
						else
						{
							// An empty colour value resets the combo to Black.
							cbColor.SelectedValue = "Black";
						}
						btnUnordered.IsChecked = ihtmlDocument.queryCommandState("InsertUnorderedList");
						btnOrdered.IsChecked = ihtmlDocument.queryCommandState("InsertOrderedList");
						btnLeft.IsChecked = ihtmlDocument.queryCommandState("JustifyLeft");
						btnRight.IsChecked = ihtmlDocument.queryCommandState("JustifyRight");
						btnCenter.IsChecked = ihtmlDocument.queryCommandState("JustifyCenter");
						btnJustify.IsChecked = ihtmlDocument.queryCommandState("JustifyFull");
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					// Every tick closes and releases its document wrapper, whatever the outcome,
					// so a fresh one is obtained on the next tick.
					ihtmlDocument.close();
					System.Runtime.InteropServices.Marshal.ReleaseComObject(ihtmlDocument);
				}
			}
		}

		/// <summary>
		/// Reads the body from the active mode, lower-cases p, ul and li tags, and rewrites in-page
		/// anchors. It then builds an Article, and creates it when nothing is loaded. For an
		/// article loaded from a save, it edits or creates depending on existence at the provider;
		/// otherwise it edits the loaded article. Exceptions other than the two caught types
		/// propagate.
		/// </summary>
		private void btnPublish_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                if (_pluginInstance != null)
                {
                    Article article;
                    string text;
                    if (rbtWYSIWYGMode.IsChecked.GetValueOrDefault() && rbtWYSIWYGMode.IsChecked != null)
                    {
                        var ihtmlDocument3 = (mshtml.IHTMLDocument3) wEditor.Document;
                        var ihtmlElement2 = (mshtml.IHTMLElement2) ihtmlDocument3.documentElement;
                        text = ((mshtml.IHTMLElement) ihtmlElement2.getElementsByTagName("body").item(0)).innerHTML;
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ihtmlElement2);
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ihtmlDocument3);
                    }
                    else
                    {
                        var textRange = new TextRange(rtbHTML.Document.ContentStart, rtbHTML.Document.ContentEnd);
                        text = textRange.Text;
                    }
                    text = text.Replace("</P>", "</p>");
                    text = text.Replace("<P", "<p");
                    text = text.Replace("<UL", "<ul");
                    text = text.Replace("</UL>", "</ul>");
                    text = text.Replace("<LI", "<li");
                    text = text.Replace("</LI>", "</li>");
                    // Turns links held as about:blank#name into plain fragment links. For example,
                    // <A href="about:blank#top"> becomes <A href="#top">, and any attributes
                    // before href are kept in the data group.
                    text = Regex.Replace(text, @"<A(?<data>[\s]+.*?)? href=""about:blank#(?<anchor>.*?)""",
                                         "<A${data} href=\"#${anchor}\"");

                    // Every column child was added as an IModularUIControl, so the cast holds;
                    // duplicate Keys would make ToDictionary throw.
                    var values = spEditColumn.Children.Cast<UBMUIControl.IModularUIControl>().
                        ToDictionary(control => control.Key, control => control.Value);

                    if (_loadedArticle == null)
                    {
                        article = new Article(txtPostTitle.Text, text, string.Empty, values);
                        if (_ispost)
                        {
                            (_pluginInstance as IPosts).CreatePost(article);
                            lblStatus.Content = "Post created successfuly.";
                        }
                        else
                        {
                            (_pluginInstance as IPages).CreatePage(article);
                            lblStatus.Content = "Page created successfuly.";
                        }
                        // Keeping the created article makes the next publish take the edit branch.
                        _loadedArticle = article;
                        _editSent = true;
                    }
                    else if (_fromSave)
                    {
                        // Metadata from the saved article whose keys the form does not supply is
                        // carried over; values from the form win.
                        var extraParams = _loadedArticle.Metadata;
                        // Add extra parameters to this post, unless they already existed in loaded post.
                        foreach (var pair in extraParams.Where(pair => !values.ContainsKey(pair.Key)))
                        {
                            values.Add(pair.Key, pair.Value);
                        }

                        article = new Article(txtPostTitle.Text, text, string.Empty, values);

                        // Constructed from a save: update the article if it exists at the provider,
                        // otherwise create it.
                        if (_ispost)
                        {
                            if ((_pluginInstance as IPosts).PostExistsAtProvider(article))
                            {
                                (_pluginInstance as IPosts).EditPost(_loadedArticle, article);
                                lblStatus.Content = "Post updated successfully.";
                            }
                            else
                            {
                                (_pluginInstance as IPosts).CreatePost(article);
                                lblStatus.Content = "Post created successfully.";
                            }
                        }
                        else
                        {
                            if ((_pluginInstance as IPages).PageExistsAtProvider(article))
                            {
                                (_pluginInstance as IPages).EditPage(_loadedArticle, article);
                                lblStatus.Content = "Page updated successfully.";
                            }
                            else
                            {
                                (_pluginInstance as IPages).CreatePage(article);
                                lblStatus.Content = "Page created successfully.";
                            }
                        }
                        _loadedArticle = article;
                        // Cleared so that later publishes edit directly without the existence
                        // check.
                        _fromSave = false;
                        _editSent = true;
                    }
                    else
                    {
                        article = new Article(txtPostTitle.Text, text, string.Empty, values);

                        if (_ispost)
                        {
                            (_pluginInstance as IPosts).EditPost(_loadedArticle, article);
                            lblStatus.Content = "Post updated successfully.";
                        }
                        else
                        {
                            (_pluginInstance as IPages).EditPage(_loadedArticle, article);
                            lblStatus.Content = "Page updated successfully.";
                        }

                        _editSent = true;
                    }
                }
            }
            catch (UserFriendlyException ex)
            {
                // Provider errors meant for the user appear in a message box owned by this window.
                CustomMessageBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, this);
            }
            catch (InternalException ex)
            {
                // Internal errors go to the application-wide handler.
                Globals.HandleInternalException(ex);
            }
            finally
            {
                // Runs on success and failure alike, clearing the status label 5 s later.
                _statusTimer.Start();
            }
        }

		/// <summary>
		/// Inserts raw markup at the caret by pasting a placeholder token through the clipboard. It
		/// then replaces every occurrence of that token in the body's innerHTML with the embed
		/// code. Afterwards the clipboard is left empty.
		/// </summary>
		private void Embed(string embedCode)
		{
			Clipboard.SetText("wpp2embedcodeplaceholder");
			((mshtml.IHTMLDocument2)wEditor.Document).execCommand("Paste", false, null);
			var ihtmlDocument3 = (mshtml.IHTMLDocument3)wEditor.Document;
			var ihtmlElement2 = (mshtml.IHTMLElement2)ihtmlDocument3.documentElement;
			string innerHTML = ((mshtml.IHTMLElement)ihtmlElement2.getElementsByTagName("body").item(0)).innerHTML;
			((mshtml.IHTMLElement)ihtmlElement2.getElementsByTagName("body").item(0)).innerHTML = innerHTML.Replace("wpp2embedcodeplaceholder", embedCode);
			Clipboard.Clear();
		}

		/// <summary>
		/// Leaving the popup closes it and resets the button arrow to match.
		/// </summary>
		private void InsertPopup_MouseLeave(object sender, MouseEventArgs e)
		{
			InsertPopup.IsOpen = false;
			btnInsert.Content = "Insert ↓";
		}

		/// <summary>
		/// Fires once the blank page is loaded; only then can the body accept the loaded article.
		/// For a new article nothing is filled in. Otherwise the body, title field and window title
		/// are set, and polling is restarted.
		/// </summary>
		private void wEditor_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{
            if (_loadedArticle == null)
                return;

            var body = _loadedArticle.Body;

            var doc = (mshtml.IHTMLDocument2) wEditor.Document;
            var htmlElement = (mshtml.IHTMLElement)((mshtml.IHTMLElement2) ((mshtml.IHTMLDocument3) doc).documentElement).getElementsByTagName("body").item(0);
            htmlElement.innerHTML = body;
            txtPostTitle.Text = _loadedArticle.Title;

            // Closes and releases the wrappers used to fill the body; later code fetches the
            // document again.
            doc.close();
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(htmlElement);
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(doc);

            if (_ispost)
                Title = "Editing post " + _loadedArticle.Title;
            else
                Title = "Editing page " + _loadedArticle.Title;
            
            timer.Start();
		}

        /// <summary>
        /// Stops polling, then refreshes the parent's post or page list only if a create or edit
        /// succeeded.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            timer.Stop();
            if (!_editSent) return;
            if (_ispost)
                _myParent.RefreshPosts();
            else
                _myParent.RefreshPages();
        }

        /// <summary>
        /// Marshals to the UI thread to clear the label and stop the timer, so the message shows
        /// for one interval.
        /// </summary>
        private void StatusTimerElapsed(object sender, ElapsedEventArgs e)
        {
            VoidDelegate work = delegate
            {
                _statusTimer.Stop();
                lblStatus.Content = string.Empty;
            };
            Dispatcher.Invoke(work);
        }

        private void InsertPopup_LostFocus(object sender, RoutedEventArgs e)
        {
			InsertPopup.IsOpen = false;
        }

        /// <summary>
        /// Saves the article to a file chosen by the user, with the extension chosen by post or
        /// page; a cancelled dialog does nothing. The body is gathered as in publish, except that
        /// an escaped more marker is turned back into the &lt;!--more--&gt; comment and anchors are
        /// not rewritten. Metadata from a loaded article is merged under the same rule as in
        /// publish.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            var form = new Microsoft.Win32.SaveFileDialog();

            form.Filter = _ispost ? "Universal Blog Manager Posts|*.ubma" : "Universal Blog Manager Pages|*.ubmb";
            form.Title = _ispost ? "Save a blog post..." : "Save a blog page...";

            var fileResult = form.ShowDialog();
            if (fileResult == null || !fileResult.Value)
                return;

            string text;

            if (rbtWYSIWYGMode.IsChecked.GetValueOrDefault() && rbtWYSIWYGMode.IsChecked != null)
            {
                var ihtmlDocument3 = (mshtml.IHTMLDocument3) wEditor.Document;
                var ihtmlElement2 = (mshtml.IHTMLElement2) ihtmlDocument3.documentElement;
                text = ((mshtml.IHTMLElement) ihtmlElement2.getElementsByTagName("body").item(0)).innerHTML;
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ihtmlElement2);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ihtmlDocument3);
            }
            else
            {
                var textRange = new TextRange(rtbHTML.Document.ContentStart, rtbHTML.Document.ContentEnd);
                text = textRange.Text;
            }
            // The editor escapes a typed <!--more--> marker as text; this restores the real
            // comment.
            text = text.Replace("&lt;!--more--&gt;", "<!--more-->");
            text = text.Replace("</P>", "</p>");
            text = text.Replace("<P", "<p");
            text = text.Replace("<UL", "<ul");
            text = text.Replace("</UL>", "</ul>");
            text = text.Replace("<LI", "<li");
            text = text.Replace("</LI>", "</li>");

            var values = spEditColumn.Children.Cast<UBMUIControl.IModularUIControl>().
                ToDictionary(control => control.Key, control => control.Value);

            if (_loadedArticle != null)
            {
                var extraParams = _loadedArticle.Metadata;
                // Add extra parameters to this post, unless they already existed in loaded post.
                foreach (var pair in extraParams.Where(pair => !values.ContainsKey(pair.Key)))
                {
                    values.Add(pair.Key, pair.Value);
                }
            }
            var article = new Article(txtPostTitle.Text, text, string.Empty, values);

            try
            {
                if (_ispost)
                {
                    (_pluginInstance as IPosts).SavePost(article, form.FileName);
                }
                else
                {
                    (_pluginInstance as IPages).SavePage(article, form.FileName);
                }
            }
            catch (InternalException ex)
            {
                Globals.HandleInternalException(ex);
            }
            catch (UserFriendlyException ex)
            {
                // User-facing save errors are shown as a warning box.
                MessageBox.Show(ex.Message, "Unable to load file", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Runs once, since later calls return early; timers are released only on the Dispose path,
        /// not from the finalizer.
        /// </summary>
        private void DisposeObject(bool disposing)
        {
            if (_disposed)
                return;
            if (disposing)
            {
                timer.Dispose();
                _statusTimer.Dispose();
            }
            _disposed = true;
        }
    }
}
