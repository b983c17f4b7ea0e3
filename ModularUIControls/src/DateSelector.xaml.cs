/*
 * Shows a date as text in a label and lets the user change it through a popup with separate day,
 * month and year fields. The label text is the only store of the date: it starts as today's short
 * date, and Value, the popup and its confirm handler all read or write that text. Clicking the
 * label opens the popup, whose Opened handler splits the current date into the three fields.
 * Confirming reassembles them and closes the popup only when they form a valid date.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for DateSelector.xaml
    /// </summary>
    public partial class DateSelector : UserControl, IModularUIControl
    {
        public DateSelector()
        {
            Key = string.Empty;
            InitializeComponent();
            lblValue.Content = DateTime.Now.ToShortDateString();
        }

        [TypeConverter(typeof(StringConverter))]
        public Object Value
        {
            get
            {
                DateTime val;
                // Parsed with the current culture, the same one ToShortDateString used to write
                // the text. The getter returns a DateTime, or null if the text cannot be read.
                return DateTime.TryParse(lblValue.Content as string, out val) ? (object)val : null;
            }

            set
            {
                // Text that does not parse as a date leaves the shown date unchanged, while null
                // resets it to today.
                if (value != null)
                {
                    DateTime val;
                    if (DateTime.TryParse(value.ToString(), out val))
                    {
                        lblValue.Content = val.ToShortDateString();
                    }
                }
                else
                {
                    lblValue.Content = DateTime.Now.ToShortDateString();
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

        private void CloseDatePopup(object sender , RoutedEventArgs e)
        {
            // Joined as "day.month.year", so 3, 4 and 2020 give "3.4.2020", which is parsed in
            // that order whatever the current culture.
            String text = tbDateDay.Text + "." + tbDateMonth.Text + "." + tbDateYear.Text;
            DateTime val;
            if (DateTime.TryParseExact(text, "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out val))
            {
                lblValue.Content = val.ToShortDateString();
                tbDateError.Visibility = Visibility.Hidden;
                datepopup.IsOpen = false;
            }
            else
            {
                tbDateError.Visibility = Visibility.Visible;
            }
        }

        private void datepopup_Opened(object sender , EventArgs e)
        {
            // Parse throws on unreadable text. The label only ever holds text written by
            // ToShortDateString.
            DateTime val = DateTime.Parse(lblValue.Content as string);
            tbDateDay.Text = val.Day.ToString();
            tbDateMonth.Text = val.Month.ToString();
            tbDateYear.Text = val.Year.ToString();
        }

        private void lblValue_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            datepopup.IsOpen = true;
        }
    }
}
