/*
 * Wraps a labelled text entry behind IModularUIControl so a host can read and write its text and
 * caption and find the control by Key. Value accepts strings or null and rejects every other type.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for TextBox.xaml
    /// </summary>
    public partial class TextBox : UserControl, IModularUIControl
    {
        public TextBox()
        {
            // Key starts empty rather than null, so hosts that match on Key need no null check.
            this.Key = string.Empty;
            InitializeComponent();
        }

        [TypeConverter(typeof(StringConverter))]
        public object Value
        {
            get
            {
                return this.txtValue.Text;
            }
            set
            {
                if (value is string)
                {
                    this.txtValue.Text = value as string;
                }
                else if (value == null)
                {
                    // For example, Value = null leaves Text empty, while Value = 3 throws.
                    this.txtValue.Text = string.Empty;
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
