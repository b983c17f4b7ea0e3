/*
 * Wraps a labelled password entry behind IModularUIControl, with Value reading and writing the
 * password as a plain string. When the control is resized, the entry box is set to fill the width
 * the label leaves.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for PasswordBox.xaml
    /// </summary>
    public partial class PasswordBox : UserControl, IModularUIControl
    {
        public PasswordBox()
        {
            this.Key = string.Empty;
            InitializeComponent();
        }

        [TypeConverter(typeof(StringConverter))]
        public object Value
        {
            get
            {
                return pbPassword.Password;
            }
            set
            {
                if (value is string)
                {
                    pbPassword.Password = value as string;
                }
                else
                {
                    // Every value that is not a string, including null, throws.
                    throw new ArgumentException();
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

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // For example, a control 300 wide with a label 80 wide gives the box a width of 220.
            double width = this.ActualWidth - this.lblLabel.ActualWidth;

            // A label wider than the control would give a negative result, and WPF does not accept
            // a negative Width.
            if (width < 0)
            {
                width = 0;
            }

            this.pbPassword.Width = width;
        }
    }
}
