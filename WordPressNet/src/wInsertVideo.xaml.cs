/*
 * Dialog that turns a video link or ID into post text in the format of the provider chosen by
 * radio button. It returns the text through Response after closing with DialogResult true.
 */
namespace WordPressNet
{
    using System.Windows;
    using System.Diagnostics;
    using System.Windows.Controls;
    using System.Windows.Input;

    partial class wInsertVideo : Window
    {
        #region Fields

        /// <summary>
        /// Holds the Tag of the selected provider button. It starts as YT, so the YouTube format
        /// applies until another provider is picked.
        /// </summary>
        private string _videoProvider = "YT";
        private string _response = string.Empty;

        #endregion Fields

        #region Constructors
        
        public wInsertVideo()
        {
            InitializeComponent();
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
        /// Checked events raised before the window has loaded are ignored, so they cannot replace
        /// the default provider during start-up.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (IsLoaded)
            {
                _videoProvider = ((RadioButton)sender).Tag.ToString();
            }
        }

        /// <summary>
        /// Some providers get a shortcode around the typed text, for example YouTube input abc
        /// becomes [youtube=abc], and the others insert the text unchanged. A tag that matches no
        /// case leaves Response empty, yet the dialog still closes with DialogResult true.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            switch (_videoProvider)
            {
                case "YT": //YouTube
                    _response = "[youtube=" + txtLink.Text + "]";
                    break;
                
                case "BTV":
                    _response = txtLink.Text;
                    break;
                
                case "DM": //Dailymotion
                    _response = "[dailymotion id=" + txtLink.Text + "]";
                    break;
                
                case "GV": //GoogleVideo
                    _response = "[googlevideo=" + txtLink.Text + "]";
                    break;
                
                case "FV": //Flickr
                    _response = "[flickr video=" + txtLink.Text + "]";
                    break;
                
                case "KTV":
                    _response = txtLink.Text;
                    break;
                
                case "LV":
                    _response = "[livevideo id=" + txtLink.Text + "]";
                    break;
                
                case "PT":
                    _response = txtLink.Text;
                    break;
                
                case "RL":
                    _response = txtLink.Text;
                    break;
                
                case "V": //Vimeo
                    _response = "[vimeo " + txtLink.Text + "]";
                    break;
                
                case "TED": //TED
                    _response = txtLink.Text;
                    break;
                
                default:
                    break;
            }
            DialogResult = true;    // Notify that user clicked on OK
            Close();
        }

        /// <summary>
        /// Opens the video shortcode help page with the system's default handler.
        /// </summary>
        private void label1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://en.support.wordpress.com/shortcodes/#video");
        }
        #endregion Methods
    }
}
