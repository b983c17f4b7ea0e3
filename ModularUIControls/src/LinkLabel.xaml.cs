/*
 * Shows a link as text and opens it when clicked. Value accepts any string that forms a relative
 * or absolute URI. A click only opens absolute http, https or mailto addresses, handing them to
 * Process.Start.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for LinkLabel.xaml
    /// </summary>
    public partial class LinkLabel : UserControl, IModularUIControl
    {
        public LinkLabel()
        {
            Key = string.Empty;
            InitializeComponent();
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

        [TypeConverter(typeof(StringConverter))]
        public object Value
        {
            get
            {
                return lblValue.Text;
            }
            set
            {
                // Null and non-string values are ignored and an empty string clears the text. A
                // string that is not a URI throws ArgumentOutOfRangeException.
                if (!(value is String))
                {
                    return;
                }

                String newValue = value as String;

                if (!string.IsNullOrEmpty(newValue))
                {
                    Uri target;
                    if (Uri.TryCreate(newValue, UriKind.RelativeOrAbsolute, out target))
                    {
                        lblValue.Text = newValue;
                        return;
                    }
                    throw new ArgumentOutOfRangeException();
                }
                lblValue.Text = string.Empty;
            }
        }

        public string Key { get; set; }

        private void lblValue_MouseLeftButtonDown(object sender , MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(lblValue.Text))
            {
                Uri target;
                // A relative value such as "docs/page" is kept by the setter but fails the
                // Absolute check here, so clicking it does nothing.
                if (Uri.TryCreate(lblValue.Text, UriKind.Absolute, out target) && IsBrowsable(target))
                {
                    Process.Start(target.AbsoluteUri);
                }
            }
        }

        private static bool IsBrowsable(Uri target)
        {
            return target.Scheme == Uri.UriSchemeHttp
                || target.Scheme == Uri.UriSchemeHttps
                || target.Scheme == Uri.UriSchemeMailto;
        }
    }
}
