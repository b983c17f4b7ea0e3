/*
 * Shows a time of day as text and lets the user change it through a popup with hour and minute
 * fields. The label text is the only store of the time: it starts as the current short time and is
 * read back by Value and the popup. Opening the popup fills the fields. Confirming joins them as
 * hour:minute and closes the popup only if the result parses.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace ModularUIControls
{
	/// <summary>
	/// Interaction logic for TimeSelector.xaml
	/// </summary>
	public partial class TimeSelector : UserControl , IModularUIControl
	{
        public TimeSelector()
        {
            Key = string.Empty;
            InitializeComponent();
            lblValue.Content = DateTime.Now.ToShortTimeString();
        }

        [TypeConverter(typeof(StringConverter))]
        public Object Value
        {
            get
            {
                DateTime val;
                // Parsing a time-only string yields today's date at that time, so the returned
                // DateTime carries the current date, not a stored one.
                return DateTime.TryParse(lblValue.Content as string , out val) ? (object)val : null;
            }

            set
            {
                if (value != null)
                {
                    DateTime val;
                    if (DateTime.TryParse(value.ToString(), out val))
                    {
                        lblValue.Content = val.ToShortTimeString();
                    }
                }
                else
                {
                    lblValue.Content = DateTime.Now.ToShortTimeString();
                }
            }
        }

        public string Label
        {
            get
            {
                return lblLabel.Content as string;
            }
            set
            {
                lblLabel.Content = value;
            }
        }

        public string Key { get; set; }

        private void CloseTimePopup(object sender , RoutedEventArgs e)
        {
            // For example, 14 and 05 give "14:05", parsed in the current culture. A value like
            // "25:00" fails and shows the error.
            String text = tbTimeHour.Text + ":" + tbTimeMinute.Text;
            DateTime val;
            if (DateTime.TryParse(text , out val))
            {
                lblValue.Content = val.ToString("t");
                tbTimeError.Visibility = Visibility.Hidden;
                timepopup.IsOpen = false;
            }
            else
            {
                tbTimeError.Visibility = Visibility.Visible;
            }
        }

        private void timepopup_Opened(object sender , EventArgs e)
        {
            DateTime value;
            if (DateTime.TryParse(lblValue.Content.ToString() , out value))
            {
                // D2 pads to two digits, so 9:05 fills the fields with "09" and "05".
                tbTimeHour.Text = value.Hour.ToString("D2");
                tbTimeMinute.Text = value.Minute.ToString("D2");
            }
            else
            {
                tbTimeError.Visibility = Visibility.Visible;
            }
            
        }

        private void lblValue_MouseLeftButtonDown(object sender , MouseButtonEventArgs e)
        {
            timepopup.IsOpen = true;
        }
    }
}
