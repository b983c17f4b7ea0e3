/*
 * Shows a caption and a text value, and exposes both through IModularUIControl so a host can set
 * them and find the control by Key. Value accepts only strings or null, and any other type throws.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for MultilineLabel.xaml
    /// </summary>
    public partial class MultilineLabel : UserControl, IModularUIControl
    {
        public MultilineLabel()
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
                return tbValue.Text;
            }

            set
            {
                if (value is string)
                {
                    tbValue.Text = value as string;
                }
                else if (value == null)
                {
                    // A null value clears the text instead of throwing.
                    tbValue.Text = string.Empty;
                }
                else
                {
                    throw new ArgumentException();
                }
            }
        }

        public string Label
        {
            get
            {
                // Returns null when the label holds content that is not a string.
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
