/*
 * Shows a whole number in a label and lets the user replace it through a popup text box. The
 * number is stored as the label's content, and Value reads and writes it there. The popup's button
 * accepts only text that parses as an int.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for IntegerBox.xaml
    /// </summary>
    public partial class IntegerBox : UserControl, IModularUIControl
    {
        public IntegerBox()
        {
            Key = string.Empty;
            InitializeComponent();
        }

        [TypeConverter(typeof(StringConverter))]
        public Object Value
        {
            get
            {
                int val;
                // Returns 0 rather than null when the content does not parse, so a stored 0 and
                // unreadable content look the same.
                return int.TryParse(lblValue.Content.ToString(), out val) ? val : 0;
            }

            set
            {
                if (value != null)
                {
                    int val;
                    // The value is converted to text first, so both 12 and "12" are accepted.
                    // "1.5" or "abc" are ignored, and null stores 0.
                    if (int.TryParse(value.ToString(), out val))
                    {
                        lblValue.Content = val;
                    }
                }
                else
                {
                    lblValue.Content = 0;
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

        private void lblValue_MouseLeftButtonDown(object sender , MouseButtonEventArgs e)
        {
            OrderPopup.IsOpen = true;
        }

        private void btnOrder_Click(object sender , RoutedEventArgs e)
        {
            int val;
            // Text outside the int range, such as 3000000000, also fails here and shows the error
            // instead of closing the popup.
            if (int.TryParse(txtOrder.Text , out val))
            {
                lblValue.Content = val;
                lblOrderError.Visibility = Visibility.Hidden;
                OrderPopup.IsOpen = false;
            }
            else
            {
                lblOrderError.Visibility = Visibility.Visible;
            }
        }
    }
}
