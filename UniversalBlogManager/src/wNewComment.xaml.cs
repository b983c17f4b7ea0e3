/*
 * A dialog that writes a new comment, or edits an existing one, through an IComments plugin. It
 * offers a browser-based rich text editor and a plain HTML text mode. Both constructors load a
 * blank editable HTML page, build extra input fields from the plugin's form description, and start
 * a 50 ms timer that mirrors the bold, italic and list states onto the toolbar buttons. On submit,
 * the content and the field values, keyed by each control's Key, are sent to the plugin as a
 * Comment. The plugin either creates it under the post and parent comment or uses it to replace
 * the loaded one. Plugin errors are shown to the user and leave the dialog open.
 */
using System.Windows;
using System.Windows.Input;
using System.Runtime.InteropServices;
using mshtml;
using PluginBase;
using System.Threading;
using System.Collections.Generic;
using System.Timers;
using System.Linq;
using ModularUIControls;

namespace UniversalBlogManager
{
	/// <summary>
	/// Interaction logic for wNewComment.xaml
	/// </summary>
	public sealed partial class wNewComment : Window, System.IDisposable
	{
		
		/// <summary>
		/// This timer raises Elapsed on a thread-pool thread, so its handler must marshal to the
		/// dispatcher before it touches the editor or the buttons.
		/// </summary>
		private readonly System.Timers.Timer _timer = new System.Timers.Timer(50);
		private readonly IComments _kernel;
		private readonly Article _post;
		#region Map?
		/// <summary>
		/// Set only by the reply constructor and passed to CreateComment as the parent; it is null
		/// in the edit constructor.
		/// </summary>
		private readonly Comment _parentComment;
		/// <summary>
		/// Chooses EditComment over CreateComment on submit, and is true only when the first
		/// constructor received a non-null comment.
		/// </summary>
		private readonly bool _existing;
		private readonly Comment _loadedComment;
		#endregion
		#region Properties

		public Comment Comment { get; private set; }
		#endregion

		#region Constructors

		/// <summary>
		/// With a null comment this constructor still builds the form, but _existing stays false,
		/// so submitting creates a new comment.
		/// </summary>
		public wNewComment(IComments pluginInstance, Comment comment, Article post)
		{
			this.Comment = comment;
			this.InitializeComponent();
			this._kernel = pluginInstance;
			this._post = post;
			this._loadedComment = comment;
			this.Title = "Editing comment";
			this.btnComment.Content = "Update";
			if (comment != null)
			{
				this._existing = true;
			}
			// The loaded comment's content is written into the body later, in wEditor_Navigated,
			// once this page has been navigated to.
			this.wEditor.NavigateToString("<HTML><BODY contentEditable='true'></BODY></HTML>");
			// The plugin supplies the field list for this comment, while the reply constructor
			// passes null instead.
			this.ConstructEditColumn(this._kernel.GetCommentEditForm(comment));
			this._timer.Elapsed += timer_Elapsed;
			this._timer.Start();
		}

		public wNewComment(IComments pluginInstance, Article post, Comment parentComment)
		{
			this.InitializeComponent();
			this._kernel = pluginInstance;
			this._parentComment = parentComment;
			this._post = post;
			this.wEditor.NavigateToString("<HTML><BODY contentEditable='true'></BODY></HTML>");
			this.ConstructEditColumn(this._kernel.GetCommentEditForm(null));
			this._timer.Elapsed += timer_Elapsed;
			this._timer.Start();
		}
		#endregion

		#region Events

		/// <summary>
		/// Disposing the timer ends the command-state polling.
		/// </summary>
		public void Dispose()
		{
			this._timer.Dispose();
		}

		private void timer_Elapsed(object sender, System.EventArgs e)
		{
			this.CheckCommandStateChanges();
		}

		private delegate void VoidDelegate();

		#endregion

		#region Methods

		private void CheckCommandStateChanges()
		{
			// Any exception is swallowed, so a failed poll simply waits for the next tick instead
			// of escaping on the timer thread.
			try
			{
				// Timer ticks arrive off the UI thread, so the method calls itself synchronously
				// on the dispatcher, where the second call takes the else branch.
				if (this.Dispatcher.Thread != Thread.CurrentThread)
				{
					var del = new VoidDelegate(CheckCommandStateChanges);
					this.Dispatcher.Invoke(del);
				}
				else
				{
					var document = (IHTMLDocument2)this.wEditor.Document;
					// queryCommandState reports whether a format is active at the current
					// selection, so the toggle buttons follow the caret as it moves.
					this.btnBold.IsChecked = document.queryCommandState("Bold");
					this.btnItalic.IsChecked = document.queryCommandState("Italic");
					this.btnUnordered.IsChecked = document.queryCommandState("InsertUnorderedList");
					this.btnOrdered.IsChecked = document.queryCommandState("InsertOrderedList");
				}
			}
			catch
			{
			}
		}

		private void btnUnordered_Click(object sender, RoutedEventArgs e)
		{
			((IHTMLDocument2)this.wEditor.Document).execCommand("InsertUnorderedList", false, null);
		}

		private void btnOrdered_Click(object sender, RoutedEventArgs e)
		{
			((IHTMLDocument2)this.wEditor.Document).execCommand("InsertOrderedList", false, null);
		}

		/// <summary>
		/// The quote button indents the selection rather than inserting a quote element.
		/// </summary>
		private void btnQuote_Click(object sender, RoutedEventArgs e)
		{
			((IHTMLDocument2)this.wEditor.Document).execCommand("Indent", false, null);
		}

		/// <summary>
		/// Passing true as the second argument asks the browser to show its own dialog for entering
		/// the link.
		/// </summary>
		private void btnLink_Click(object sender, RoutedEventArgs e)
		{
			((IHTMLDocument2)this.wEditor.Document).execCommand("CreateLink", true, null);
		}

		private void btnItalic_Click(object sender, RoutedEventArgs e)
		{
			((IHTMLDocument2)this.wEditor.Document).execCommand("Italic", false, null);
		}

		private void btnBold_Click(object sender, RoutedEventArgs e)
		{
			((IHTMLDocument2)this.wEditor.Document).execCommand("Bold", false, null);
		}

		private void btnComment_Click(object sender, RoutedEventArgs e)
		{
			#region Content
			string content;

			// The content source follows the active mode: the editor body's HTML in WYSIWYG mode,
			// otherwise the plain text typed into the HTML box.
			if (this.rbtWYSIWYGMode.IsChecked == true)
			{
				var document = (IHTMLDocument3)this.wEditor.Document;

				content = ((IHTMLElement)((IHTMLElement2)document.documentElement).getElementsByTagName("body").item(0)).innerHTML;
				((IHTMLDocument2)document).close();

				// Releases the COM wrapper for the document immediately instead of leaving it to
				// garbage collection.
				Marshal.FinalReleaseComObject(document);
			}
			else
			{
				content = new System.Windows.Documents.TextRange(this.rtbHTML.Document.ContentStart, this.rtbHTML.Document.ContentEnd).Text;
			}
			#endregion Content


			if (!this._existing)
			{
				try
				{
					// Every child of spEditColumn is read as an IModularUIControl, which holds
					// because ConstructEditColumn adds only such controls. Two controls with the
					// same Key would make ToDictionary throw.
					var p = from IModularUIControl control in this.spEditColumn.Children select new { Key = control.Key, Value = control.Value };
					var dict = p.ToDictionary(val => val.Key, val => val.Value);

					var comment = new Comment(content, string.Empty, CommentStatus.Approved, -1, string.Empty, dict);

					this._kernel.CreateComment(this._post, this._parentComment, comment);

					// Setting DialogResult reports success to the code that opened the dialog
					// modally.
					this.DialogResult = true;
					this.Close();
				}
				catch (UserFriendlyException userFriendlyException)
				{
					CustomMessageBox.Show(userFriendlyException.Message, MessageBoxButton.OK, MessageBoxImage.Hand, this);
				}
				catch (InternalException internalException)
				{
					// Outside debug mode only a generic message is shown; in debug mode the
					// exception details open in a wDebugInfo window owned by this dialog.
					if (!Globals.DebugMode)
					{
						MessageBox.Show("An unhandled exception occured in the plugin. If the problem persists, contact the author of the plugin."
							, "Unhandled exception", MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					else
					{
						var debugInfo = new wDebugInfo(internalException);
						debugInfo.Owner = this;
						debugInfo.ShowDialog();
					}
				}
			}
			else
			{
				try
				{
					var p = from IModularUIControl control in this.spEditColumn.Children select new { Key = control.Key, Value = control.Value };

					var dict = p.ToDictionary(val => val.Key, val => val.Value);

					var comment = new Comment(content, string.Empty, CommentStatus.Approved, -1, string.Empty, dict);

					var result = this._kernel.EditComment(this._loadedComment, comment, CommentStatus.Approved);

					// When EditComment returns false, the dialog stays open with no message, so
					// the user can try again.
					if (result)
					{
						this.DialogResult = true;
						this.Close();
					}
				}
				catch (UserFriendlyException userFriendlyException)
				{
					CustomMessageBox.Show(userFriendlyException.Message, MessageBoxButton.OK, MessageBoxImage.Hand, this);
				}
				catch (InternalException internalException)
				{
					if (!Globals.DebugMode)
					{
						MessageBox.Show("An unhandled exception occured in the plugin. If the problem persists, contact the author of the plugin."
							, "Unhandled exception", MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					else
					{
						var debugInfo = new wDebugInfo(internalException);
						debugInfo.Owner = this;
						debugInfo.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Called after a radio button becomes checked, so rbtHTMLMode already names the target
		/// mode. Switching to HTML copies the body HTML into the text box as one paragraph and
		/// stops polling while the toolbar is disabled. Switching back writes the text into the
		/// body as HTML and resumes polling.
		/// </summary>
		private void ChangeMode()
		{
			if (this.rbtHTMLMode.IsChecked == true)
			{
				var document = (IHTMLDocument3)this.wEditor.Document;
				var text = ((IHTMLElement)((IHTMLElement2)document.documentElement).getElementsByTagName("body").item(0)).innerHTML;

				this.rtbHTML.Document.Blocks.Clear();
				this.rtbHTML.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(text)));

				this.rtbHTML.Visibility = Visibility.Visible;
				this.wEditor.Visibility = Visibility.Hidden;
				this.ToolBar1.IsEnabled = false;
				this._timer.Enabled = false;
				Marshal.FinalReleaseComObject(document);
			}
			else
			{
				var document = (IHTMLDocument3)this.wEditor.Document;
				var text = new System.Windows.Documents.TextRange(this.rtbHTML.Document.ContentStart, this.rtbHTML.Document.ContentEnd).Text;

				((IHTMLElement)((IHTMLElement2)document.documentElement).getElementsByTagName("body").item(0)).innerHTML = text;
				this.rtbHTML.Visibility = Visibility.Hidden;
				this.wEditor.Visibility = Visibility.Visible;
				this.ToolBar1.IsEnabled = true;
				this._timer.Enabled = true;
				Marshal.FinalReleaseComObject(document);
			}
		}
		#endregion

		/// <summary>
		/// IsLoaded skips the Checked event raised before the window has loaded, when there is no
		/// mode to switch from yet.
		/// </summary>
		private void rbtWYSIWYGMode_Checked(object sender, RoutedEventArgs e)
		{
			if (this.IsLoaded)
			{
				this.ChangeMode();
			}
		}

		private void rbtHTMLMode_Checked(object sender, RoutedEventArgs e)
		{
			if (this.IsLoaded)
			{
				this.ChangeMode();
			}
		}

		private void wEditor_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{
			var document = (IHTMLDocument3)this.wEditor.Document;
			var body = (IHTMLElement)((IHTMLElement2)document.documentElement).getElementsByTagName("body").item(0);
			// Only the edit constructor sets _loadedComment, so a reply starts with an empty body.
			if (this._loadedComment != null)
			{
				body.innerHTML = this._loadedComment.Content;
			}
		}

		/// <summary>
		/// Each form component becomes one control, in order, carrying its label, value and key;
		/// btnComment_Click later builds its dictionary from those keys. An unrecognised component
		/// type ends the method, so no later components are added.
		/// </summary>
		private void ConstructEditColumn(IEnumerable<FormComponent> form)
		{
			this.spEditColumn.Children.Clear();
			IModularUIControl control;
			foreach (var component in form)
			{
				switch (component.Type)
				{
					case ControlType.TextBox:
						control = new TextBox();
						break;
					case ControlType.PasswordBox:
						control = new PasswordBox();
						break;
					case ControlType.CheckBox:
						control = new CheckBox();
						(control as CheckBox).ReadOnly = false;
						break;
					case ControlType.Label:
						control = new TextBlock();
						break;
					case ControlType.MultilineLabel:
						control = new MultilineLabel();
						break;
					case ControlType.MultilineTextBox:
						control = new MultilineTextBox();
						break;
					case ControlType.LinkLabel:
						control = new LinkLabel();
						break;
					case ControlType.TimeSelector:
						control = new TimeSelector();
						break;
					case ControlType.DateSelector:
						control = new DateSelector();
						break;
					default:
						return;
				}
				control.Label = component.Label;
				control.Value = component.Value;
				control.Key = component.Key;
				((System.Windows.Controls.UserControl)control).Width = double.NaN;
				this.spEditColumn.Children.Add((System.Windows.Controls.UserControl)control);
			}
		}
	}
}
