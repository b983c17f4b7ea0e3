/*
 * Dialog that builds a sourcecode shortcode from the chosen language, four display switches and a
 * list of highlighted line numbers, and returns it through Response after closing with
 * DialogResult true.
 */
namespace WordPressNet
{
    using System;
    using System.Text;
    using System.Windows;

    partial class wInsertSourceCode : Window
    {
        #region Constructors
        public wInsertSourceCode()
        {
            InitializeComponent();
            
        }
        #endregion Constructors

        #region Properties

        public string Response { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Response first holds a template whose {0} slot is filled with the attribute string at
        /// the end. The check boxes are nullable booleans and are written as True or False. Spaces
        /// are removed before the highlight check, so "1, 3,5" becomes "1,3,5". Any other character
        /// shows an error and returns with the dialog still open.
        /// </summary>
        private void btnInsert_Click(object sender, RoutedEventArgs e)
        {
            Response = "[sourcecode language=\"" + cbLanguage.SelectedValue + "\" {0}]";
            string param = "gutter=\"" + chkGutter.IsChecked + "\" toolbar=\"" + chkToolbar.IsChecked + "\" collapsed=\"" + chkCollapsed.IsChecked + "\" wraplines=\"" + chkWrapLines.IsChecked + "\"";
            var ls = new StringBuilder();
            var code = txtHighLights.Text.Replace(" ", string.Empty);
            for (int i = 0; i < code.Length; i++)
            {
                var c = code[i];
                if (char.IsDigit(c) || c == ' ' || c == ',')
                {
                    ls.Append(c);
                }
                else
                {
                    MessageBox.Show("Highlights must consist of comma delimited list of numbers.", "Highlights", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            param = param + " highlights=\"" + ls + "\"";
            Response = string.Format(Response, param);
            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cbLanguage.SelectedIndex = 0;
        }
        #endregion Methods
    }
}
