using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Diagnostics;

namespace UniversalBlogManager
{
    /// <summary>
    /// Controllo che rappresenta una pagina web del blog
    /// </summary>
    public partial class PageItem
    {
        /// <summary>
        /// Crea un nuovo controllo <c>PageItem</c> dato l'oggetto <c>Page</c>
        /// </summary>
        /// <param name="blogPage">Descrizione della paginaweb</param>
        public PageItem(ref PluginBase.Article blogPage)
        {
            // The title label must exist before its Text is set, so this call stays first.
            InitializeComponent();

            // The control keeps the caller's article reference; the Page getter hands back that
            // same object.
            this._page = blogPage;

            this.lblPageTitle.Text = blogPage.Title;
        }

        /// <summary>
        /// Pagina web rappresentata dal controllo
        /// </summary>
        private readonly PluginBase.Article _page;

        private bool _selected;

        /// <summary>
        /// Verifica se il controllo è in stato selezionato
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._selected;
            }
            set
            {
                // Assigning always re-runs Selection and raises Select, even when the value is
                // unchanged.
                this._selected = value;
                this.Selection();
            }
        }

        /// <summary>
        /// Restituisce la pagina web rappresentata dal controllo
        /// </summary>
        /// <seealso cref="UniversalBlogManager.PageItem._page">Variabile privata</seealso>
        public PluginBase.Article Page
        {
            get
            {
                return _page;
            }
        }
        
        /// <summary>
        /// Ritorna il font utilizzato per la rappresentazione del titolo della pagina
        /// </summary>
        public FontFamily Font
        {
            get
            {
                return this.lblPageTitle.FontFamily;
            }
            set
            {
                this.lblPageTitle.FontFamily = value;
            }
        }

        /// <summary>
        /// Ritorna le dimensioni utilizzate per la rappresentazione del titolo della pagina
        /// </summary>
        public double FontSize
        {
            get
            {
                return this.lblPageTitle.FontSize;
            }
            set
            {
                this.lblPageTitle.FontSize = value;
            }
        }


        /// <summary>
        /// Ritorna lo sfondo del controllo
        /// </summary>
        public Brush BackgroundColor
        {
            get
            {
                return this.Background;
            }
            set
            {
                this.Background = value;
            }
        }

        /// <summary>
        /// Definisce il tipo di delegate da utilizzare per realizzare l'evento Select
        /// </summary>
        public delegate void SelectPageEventHandler(object sender, SelectEventArgs e);

        /// <summary>
        /// Crea un nuovo evento che ritorna la pagina web descritta dal pulsante selezionato
        /// </summary>
        public event SelectPageEventHandler Select;

        /// <summary>
        /// Solleva l'evento <c>Select</c>
        /// </summary>
        /// <param name="e">Stato della selezione</param>
        protected virtual void OnSelect(SelectEventArgs e)
        {
            // Raised with the article as sender, not this control; PostList casts sender to
            // Article. Throws if no handler is attached.
            Select(this._page, e);
        }

        /// <summary>
        /// Definisce il tipo di delegate da utilizzare per l'evento <c>EditPage</c>
        /// </summary>
        public delegate void LowEditPageEventHandler(object sender, EditArticleEventArgs e);

        /// <summary>
        /// Crea un nuovo evento che segnala la volontà di modificare una pagina web
        /// </summary>
        public event LowEditPageEventHandler LowEditPage;

        /// <summary>
        /// Solleva l'evento <c>LowEditPage</c>
        /// </summary>
        /// <param name="e">Pagina da modificare</param>
        protected virtual void OnEditPage(EditArticleEventArgs e)
        {
            // Throws NullReferenceException when nothing subscribes to LowEditPage.
            LowEditPage(this, e);
        }

        /// <summary>
        /// Definisce il tipo di delegate da utilizzare per l'evento <c>DeletePage</c>
        /// </summary>
        public delegate void DeletePageItemEventHandler(object sender, DeleteArticleEventArgs e);

        /// <summary>
        /// Crea un nuovo evento che segnala la volontà di eliminare una pagina web
        /// </summary>
        public event DeletePageItemEventHandler LowDeletePage;

        /// <summary>
        /// Solleva l'evento <c>LowDeletePage</c>
        /// </summary>
        /// <param name="e">Pagina da eliminare</param>
        protected virtual void OnDeletePage(DeleteArticleEventArgs e)
        {
            // Throws NullReferenceException when nothing subscribes to LowDeletePage.
            LowDeletePage(this, e);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            OnEditPage(new EditArticleEventArgs(this._page));
        }

        /// <summary>
        /// Gestisce il controllo che segnala la selezione di una pagina
        /// </summary>
        private void Selection()
        {
            if (this._selected)
            {
                // FindResource throws if the style key is missing from the control's resources.
                this.lblPageTitle.Style = (Style)this.FindResource("styleTitleOn");

                // Only the narrow first grid column shows this colour, acting as a selection bar.
                this.brdSelectionBorder.Background = new SolidColorBrush(System.Windows.Media.Colors.DarkBlue);
                this.OnSelect(new SelectEventArgs(true));
            }
            else
            {
                this.lblPageTitle.Style = (Style)this.FindResource("styleTitle");

                // A default SolidColorBrush has a transparent colour, so the bar disappears.
                this.brdSelectionBorder.Background = new SolidColorBrush();
                this.OnSelect(new SelectEventArgs(false));
            }
        }

        /// <summary>
        /// Segnala la volontà di aprire l'url associato alla pagina web in esame
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures to open the link, such as a null or malformed value, are swallowed with
                // no message.
                Process.Start(this._page.Link);
            }
            catch { }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any resize forces the height back to 70, so items in the list stay a fixed height.
            this.Height = 70;
        }

        private void lblPageTitle_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Guards against the handler firing when the left button is not actually down.
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                return;

            // Sets the field directly, then calls Selection, so the toggle raises Select once.
            this._selected = !this._selected;

            this.Selection();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            OnDeletePage(new DeleteArticleEventArgs(this._page));
        }
    }
}
