/*
 * The dialog builds a WordPress shortcode for embedding audio from the link and options the user
 * picks. The result is left in Response with DialogResult set to true. The colour lists are filled
 * with the names of the standard WPF brushes. A counter kept by the checkbox events decides
 * whether a SoundCloud params attribute is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WordPressNet
{
    /// <summary>
    /// Interaction logic for wInsertAudio.xaml
    /// </summary>
    internal partial class wInsertAudio 
    {
        /// <summary>
        /// This counts how many of the four SoundCloud option checkboxes are currently checked. It
        /// relies on each Checked event being paired with an Unchecked event.
        /// </summary>
        private int _checkedOptions = 0;

               /// <summary>
               /// The property names of Brushes, such as Silver and White, fill both colour lists,
               /// so each selected value is a name that ColorConverter can parse.
               /// </summary>
               public wInsertAudio()
        {
            InitializeComponent();
            Type brushes = typeof(Brushes);
            PropertyInfo[] properties = brushes.GetProperties();
            List<string> colorNames = properties.Select(property => property.Name).ToList();
            cbColor.DataContext = colorNames;
            cbTheme.DataContext = colorNames;
            cbColor.SelectedValue = "Silver";
            cbTheme.SelectedValue = "White";
        }
        #region string Response
        internal string Response
        {
            get; private set;
        }
        #endregion
        #region Button Insert
        private void btnInsert_Click(object sender, RoutedEventArgs e)
        {
            // Each checked radio button sets Response and closes the dialog. If none is checked,
            // clicking does nothing and the dialog stays open.
            if (rbtBasic.IsChecked == true)
            {
                Response = "[audio " + txtLink.Text + "]";
                DialogResult = true;
                Close();
            }
            if (rbtOdeo.IsChecked == true)
            {
                Response = "[odeo= " + txtLink.Text + "]";
                DialogResult = true;
                Close();
            }
            
            if (rbtSoundCloud.IsChecked == true)
            {
                // With no options checked, the params attribute is left out and only a separating
                // space follows the url.
                string parameters = " ";
                if (_checkedOptions > 0)
                {
                    parameters = " params=\"";

                    // Once any option is checked, both flags are always written. IsChecked is
                    // bool?, so true or false becomes "true" or "false", and null becomes an empty
                    // value.
                    parameters += "auto_play=" + chkAutoplay.IsChecked.ToString().ToLower();
                    parameters += "&show_comments=" + chkShowComments.IsChecked.ToString().ToLower();

                    if (chkColor.IsChecked == true)
                    {
                        var strColor = cbColor.SelectedValue.ToString();
                        // The parsed Color formats as #AARRGGBB, so Silver is written as
                        // #FFC0C0C0.
                        var newColor = ColorConverter.ConvertFromString(strColor);
                        if (newColor != null)
                        {
                            parameters = $"{parameters}&color={newColor}";
                        }
                    }
                    if (chkTheme.IsChecked == true)
                    {
                        var strColor = cbTheme.SelectedValue.ToString();
                        var newColor = ColorConverter.ConvertFromString(strColor);
                        if (newColor != null)
                        {
                            parameters = $"{parameters}&theme_color={newColor}";
                        }
                    }
                    parameters += "\"";
                }
                // For example, a link with only autoplay checked gives soundcloud url="link"
                // params="auto_play=true&show_comments=false" in square brackets.
                Response = "[soundcloud url=\"" + txtLink.Text + "\"" + parameters + "]";
                DialogResult = true;
                Close();
            }
        }
        #endregion
        /// <summary>
        /// This and the three handlers below it raise the option count, and the four Unchecked
        /// handlers lower it by the same amount.
        /// </summary>
        private void chkAutoplay_Checked(object sender, RoutedEventArgs e)
        {
            _checkedOptions++;
        }

        private void chkShowComments_Checked(object sender, RoutedEventArgs e)
        {
            _checkedOptions++;
        }

        private void chkColor_Checked(object sender, RoutedEventArgs e)
        {
            _checkedOptions++;
        }

        private void chkTheme_Checked(object sender, RoutedEventArgs e)
        {
            _checkedOptions++;
        }

        private void chkAutoplay_Unchecked(object sender, RoutedEventArgs e)
        {
            _checkedOptions--;
        }

        private void chkShowComments_Unchecked(object sender, RoutedEventArgs e)
        {
            _checkedOptions--;
        }

        private void chkColor_Unchecked(object sender, RoutedEventArgs e)
        {
            _checkedOptions--;
        }

        private void chkTheme_Unchecked(object sender, RoutedEventArgs e)
        {
            _checkedOptions--;
        }





    }
}
