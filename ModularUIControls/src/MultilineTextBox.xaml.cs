/*
 * Wraps a labelled multiline text box behind IModularUIControl so a host can read and write its
 * text and caption and find the control by Key. The Value setter takes strings only.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for MultilineTextBox.xaml
    /// </summary>
    public partial class MultilineTextBox : UserControl, IModularUIControl
    {
        public MultilineTextBox()
        {
            this.Key = string.Empty;
            InitializeComponent();
        }

        /// <summary>
        /// Lets XAML convert an attribute value for this object-typed property as a string.
        /// </summary>
        [TypeConverter(typeof(StringConverter))]
        public object Value
        {
            get
            {
                return txtValue.Text;
            }
            set
            {
                if (value is string)
                {
                    txtValue.Text = value as string;
                }
                else
                {
                    // null is not a string, so assigning null throws here instead of clearing the
                    // text, unlike MultilineLabel and TextBox.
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
    }
}
