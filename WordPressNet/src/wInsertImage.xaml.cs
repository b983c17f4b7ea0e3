/*
 * Dialog that builds image markup for a post and returns it through Response after closing with
 * DialogResult true. The first tab takes an image from a web address. The second lets the user
 * browse for a local file, upload it through the WordPressApi passed to the constructor, and then
 * set title, alignment, layout and link options. Both paths download the image to measure its
 * width and height. Layout values live only as the lblLayout text, which is written by the layout
 * popup and split again wherever the numbers are needed.
 */
namespace WordPressNet
{
    using System;
    using System.Net;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Diagnostics;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Microsoft.Win32;
    using System.Drawing;
    using Size = System.Drawing.Size;

    partial class wInsertImage : Window
    {
        #region Fields

        /// <summary>
        /// Supplied by the caller and used only to upload the chosen file.
        /// </summary>
        private readonly WordPressApi _wp;
        /// <summary>
        /// Address returned by the upload; it is null until btnUpload_Click has run, and
        /// ConstructResponseFromUpload uses it as the image source.
        /// </summary>
        private string _uploadedImageUrl;
        /// <summary>
        /// Markup handed back through Response; it stays empty when no tag was built, which
        /// btnInsert_Click treats as failure in URL mode.
        /// </summary>
        private string _response = string.Empty;

        #endregion Fields

        #region Constructors
        
        public wInsertImage(WordPressApi wordPressKernel)
        {
            InitializeComponent();
            _wp = wordPressKernel;
        }
        #endregion Constructors

        #region Properties

        public string Response
        {
            get { return _response; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Downloads the whole image into memory and decodes it with System.Drawing to read its
        /// pixel size. Any failure, such as a bad address, a network error or data that is not an
        /// image, is swallowed and gives 0 by 0, which callers read as not a valid image.
        /// </summary>
        private static Size GetSize(string imageUrl)
        {
            try
            {
                Bitmap bitmap;
                using (WebClient client = new WebClient())
                {
                    using (MemoryStream ms = new MemoryStream(client.DownloadData(imageUrl)))
                    {
                        bitmap = new Bitmap(ms);
                    }
                }
                // Disposes the decoded bitmap once its width and height are copied out.
                using (bitmap)
                {
                    return new Size(bitmap.Width, bitmap.Height);
                }
            }
            catch
            {
            }
            return new Size(0, 0);
        }

        /// <summary>
        /// Accepts only strings that parse as absolute URIs whose host type is not Basic. A bare
        /// host name with no scheme fails to parse. The throw sends the Basic case into the same
        /// catch, so every false result has already shown the error box to the user.
        /// </summary>
        private static bool CheckURL(string url)
        {
            var valid = false;
            try
            {
                var uri = new Uri(url);
                if (uri.HostNameType != UriHostNameType.Basic)
                    valid = true;
                else
                    throw new Exception();
            }
            catch
            {
                MessageBox.Show("Invalid URL specified. Address must start with protocol specification (http://; https:// etc.).", "Inavlid URL", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return valid;
        }

        /// <summary>
        /// Checks the three layout boxes as integers and, at the first that does not parse, shows
        /// txtLayoutError and leaves the popup open. On success the values are kept only as label
        /// text in the fixed shape that LayoutPopup_Opened and ConstructResponseFromUpload split on
        /// spaces. Values of 0 or below are accepted and later produce no style.
        /// </summary>
        private void btnLayout_Click(object sender, RoutedEventArgs e)
        {
            int border;
            if (!int.TryParse(txtBorder.Text, out border))
            {
                txtLayoutError.Visibility = Visibility.Visible;
                return;
            }
            int vSpace;
            if (!int.TryParse(txtVSpace.Text, out vSpace))
            {
                txtLayoutError.Visibility = Visibility.Visible;
                return;
            }
            int hSpace;
            if (!int.TryParse(txtHSpace.Text, out hSpace))
            {
                txtLayoutError.Visibility = Visibility.Visible;
                return;
            }
            lblLayout.Content = "Border: " + border + " VSpace: " + vSpace + " HSpace: " + hSpace;
            txtLayoutError.Visibility = Visibility.Hidden;
            LayoutPopup.IsOpen = false;
        }

        private void lblLayout_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LayoutPopup.IsOpen = true;
        }

        private void LayoutPopup_Opened(object sender, EventArgs e)
        {
            // Splitting "Border: 2 VSpace: 5 HSpace: 0" on spaces gives six tokens with the
            // numbers at indexes 1, 3 and 5, which refills the boxes with the last accepted
            // values.
            string[] param = lblLayout.Content.ToString().Split(new char[]{' '});
            txtBorder.Text = param[1];
            txtVSpace.Text = param[3];
            txtHSpace.Text = param[5];
        }

        /// <summary>
        /// Opens the typed address with its default handler, but only after CheckURL accepts it.
        /// </summary>
        private void lblFollowAddress_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtAddress.Text))
            {
                if (CheckURL(txtAddress.Text))
                {
                    Process.Start(txtAddress.Text);
                }                
            }
        }

        /// <summary>
        /// The link box and its follow label can be used only while the link option is checked, and
        /// ConstructResponseFromURL adds the link only in that state.
        /// </summary>
        private void chkLink_Checked(object sender, RoutedEventArgs e)
        {
            txtLinkTo.IsEnabled = true;
            lblFollowLinkTo.IsEnabled = true;
        }

        private void chkLink_Unchecked(object sender, RoutedEventArgs e)
        {
            txtLinkTo.IsEnabled = false;
            lblFollowLinkTo.IsEnabled = false;
        }

        private void lblFollowLinkTo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (chkLink.IsChecked == true && !string.IsNullOrEmpty(txtLinkTo.Text))
            {
                if (CheckURL(txtLinkTo.Text))
                {
                    Process.Start(txtLinkTo.Text);
                }
            }
        }

        /// <summary>
        /// From a URL, the dialog stays open until a tag is built, so an invalid address or image
        /// can be corrected; an upload closes it with DialogResult true even if Response is empty.
        /// </summary>
        private void btnInsert_Click(object sender, RoutedEventArgs e)
        {
            // Tab index 0 is the web-address tab, and any other index is handled as the upload
            // tab.
            if (tabControl1.SelectedIndex == 0) // Insert from URL
            {
                if (CheckURL(txtAddress.Text))
                {
                    ConstructResponseFromURL();
                }
                if (string.IsNullOrEmpty(_response))
                    return;
            }
            else
            {
                ConstructResponseFromUpload();
            }
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Builds the upload markup in layers: an img tag with inline style, measured size and
        /// alignment, then an optional anchor, then an optional caption shortcode. An empty title
        /// returns before anything is built and leaves _response as it was. The size comes from
        /// downloading _uploadedImageUrl, so a failed download writes width and height 0.
        /// </summary>
        private void ConstructResponseFromUpload()
        {
            Size imageSize = GetSize(_uploadedImageUrl);
            if (string.IsNullOrEmpty(txtTitle2.Text))
            {
                return;
            }
            string style = string.Empty;
            
            // int.Parse depends on the label keeping the shape written by btnLayout_Click.
            string[] param = lblLayout.Content.ToString().Split(new char[] { ' ' });
            int border = int.Parse(param[1]);
            int vSpace = int.Parse(param[3]);
            int hSpace = int.Parse(param[5]);
            // style gets a format slot only when some value is positive. With all three at 0 or
            // below, both strings stay empty and no style attribute is written.
            if (border > 0 || hSpace > 0 || vSpace > 0)
            {
                style = "style=\"{0}\"";
            }
            string styleResponse = string.Empty;
            // Example: border 2, HSpace 0 and VSpace 5 give style="border:2px solid
            // black;margin-top: 5px; margin-bottom: 5px;".
            if (border > 0)
            {
                styleResponse += string.Format("border:{0}px solid black;", border);
            }
            if (hSpace > 0)
            {
                styleResponse += string.Format("margin-left: {0}px; margin-right: {0}px;", hSpace);
            }
            if (vSpace > 0)
            {
                styleResponse += string.Format("margin-top: {0}px; margin-bottom: {0}px;", vSpace);
            }
            style = string.Format(style, styleResponse);
            
            // Indexes 1 to 3 map to left, center and right. Index 0 or no selection gives an empty
            // value, and the attribute is still written as align="".
            string align = string.Empty;
            switch (cmbAlignment2.SelectedIndex)
            {
                case 1: //left
                    align = "left";
                    break;

                case 2:
                    align = "center";
                    break;

                case 3:
                    align = "right";
                    break;
                default:
                    break;
            }
            align = " align=\"" + align + "\"";
            _response = "<img title=\"" + txtTitle2.Text + "\" " + style + " src=\"" + _uploadedImageUrl + "\" alt=\"" + txtCaption2.Text + "\" width=\"" + imageSize.Width + "\" height=\"" + imageSize.Height + "\" class=\"size-full\"" + align + " />";

            // The anchor is added only when the link text passes CheckURL. A rejected link shows
            // the error but does not stop the insert, and the image goes in without a link.
            if (!string.IsNullOrEmpty(txtLinkTo2.Text))
            {
                if (CheckURL(txtLinkTo2.Text))
                {
                    var uri = new Uri(txtLinkTo2.Text);
                    if (uri.HostNameType != UriHostNameType.Basic)
                    {
                        string linkAttributes = string.Empty;
                        if (!string.IsNullOrEmpty(txtTitle2.Text))
                        {
                            linkAttributes += " title=\"" + txtTitle2.Text + "\"";
                        }
                        if (!string.IsNullOrEmpty(txtLinkRel.Text))
                        {
                            linkAttributes += " rel=\"" + txtLinkRel.Text + "\"";
                        }
                        string target = string.Empty;
                        if (chkLinkInNew.IsChecked == true)
                        {
                            target = " target=\"_blank\"";
                        }
                        // The anchor repeats the image title and carries the rel value, the
                        // new-window target and the same align attribute.
                        _response = "<a href=\"" + txtLinkTo2.Text + "\"" + linkAttributes + target + align + " >" + _response + "</a>";
                    }
                }
            }

            // The caption shortcode wraps everything built so far and takes its width from the
            // measured image, for example width="640" for a 640 by 480 image.
            if (!string.IsNullOrEmpty(txtCaption2.Text))
            {
                _response = "[caption id=\"\"" + align + " width=\"" + imageSize.Width + "\" caption=\"" + txtCaption2.Text + "\"]" + _response + "[/caption]";
            }
        }

        /// <summary>
        /// Builds the tag only when a title is given and the image could be measured. A valid image
        /// with no title does nothing and leaves _response as it was, while a zero size shows the
        /// error whatever the title. This path writes no style, and the link address is used
        /// exactly as typed.
        /// </summary>
        private void ConstructResponseFromURL()
        {
            Size imageSize = GetSize(txtAddress.Text);
            
            if (!string.IsNullOrEmpty(txtTitle.Text) && imageSize.Width > 0 && imageSize.Height > 0)
            {
                string align = string.Empty;
                switch (cmbAlignment.SelectedIndex)
                {
                    case 1: //left
                        align = "left";
                        break;

                    case 2:
                        align = "center";
                        break;

                    case 3:
                        align = "right";
                        break;
                    default:
                        break;
                }
                _response = "<img title=\"" + txtTitle.Text + "\" align=\"" + align + "\" src=\"" + txtAddress.Text + "\" alt=\"" + txtCaption.Text + "\" width=\"" + imageSize.Width + "\" height=\"" + imageSize.Height + "\" />";
                if (chkLink.IsChecked == true)
                {
                    _response = "<a href=\"" + txtLinkTo.Text + "\" >" + _response + "</a>";
                }
                if (!string.IsNullOrEmpty(txtCaption.Text))
                {
                    _response = "[caption id=\"\" align=\"" + align + "\" width=\"" + imageSize.Width + "\" caption=\"" + txtCaption.Text + "\"]" + _response + "[/caption]";
                }
            }
            else if(imageSize.Width == 0 || imageSize.Height == 0)
            {
                MessageBox.Show("Specified address does not point to a valid image.", "Invalid image", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Starts both tabs on the first alignment entry, which maps to an empty alignment.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cmbAlignment.SelectedIndex = 0;
            cmbAlignment2.SelectedIndex = 0;
        }

        /// <summary>
        /// Previews the chosen file and enables Upload. The file's path is kept only in the preview
        /// image's UriSource, and btnUpload_Click reads it back from there.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Filter = "JPEG Image|*.jpg|Bitmap|*.bmp|Portable Network Graphics|*.png" };
            if (openFileDialog.ShowDialog() == true)
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.None;
                image.UriSource = new Uri(openFileDialog.FileName);
                image.EndInit();
                imgImage.Source = image;
                btnUpload.IsEnabled = true;
            }
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            string fileName = ((BitmapImage)imgImage.Source).UriSource.OriginalString;
            // If the previewed file no longer exists, the click does nothing.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return;
            }
            string mimeType = string.Empty;
            // Any case of the extensions the dialog offers, and gif, gives its MIME type.
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                    mimeType = "image/jpeg";
                    break;

                case ".jpeg":
                    mimeType = "image/jpeg";
                    break;

                case ".gif":
                    mimeType = "image/gif";
                    break;

                case ".png":
                    mimeType = "image/png";
                    break;

                case ".bmp":
                    mimeType = "image/bmp";
                    break;
                // Any other extension leaves the MIME type empty, and the file is still uploaded.
                default:
                    break;
            }
            var data = File.ReadAllBytes(fileName);

            // The returned address becomes the source of the inserted image.
            _uploadedImageUrl = _wp.UploadFile(Path.GetFileName(fileName), mimeType, data, false);
            // Enabling the option group and disabling Browse and Upload allows one upload per
            // dialog; the options stay unusable until an upload has run.
            group.IsEnabled = true;
            btnBrowse.IsEnabled = false;
            btnUpload.IsEnabled = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;   // Notify that user canceled the dialog
            Close();
        }
        #endregion Methods
    }
}
