/*
 * Shows a caption beside a text value and exposes both through IModularUIControl. Unlike the box
 * controls, its Value setter never throws.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for TextBlock.xaml
    /// </summary>
    public partial class TextBlock : UserControl, IModularUIControl
    {
        public TextBlock()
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
                return lblValue.Text;
            }
            set
            {
                // Any value that is not a string, such as null or the number 5, becomes empty
                // text.
                lblValue.Text = (value is string ? value as string : string.Empty);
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
