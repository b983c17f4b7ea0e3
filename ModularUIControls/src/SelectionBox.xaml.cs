/*
 * Lets the user pick one string from a list. Both the list and the preselected item are supplied
 * through Value as one pair.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for SelectionBox.xaml
    /// </summary>
    public partial class SelectionBox : UserControl, IModularUIControl
    {
        public SelectionBox()
        {
            Key = string.Empty;
            InitializeComponent();
        }

        [TypeConverter(typeof(KeyValuePair<IEnumerable<string>, string>))]
        public object Value
        {
            get
            {
                // Returns the selected string, or null when nothing is selected.
                return lblValue.SelectedItem as string;
            }
            set
            {
                // Only a KeyValuePair whose type arguments are exactly Collection<string> and
                // string passes. Anything else is ignored and leaves the list and selection as
                // they were.
                if (!(value is KeyValuePair<Collection<string>, string>))
                {
                    return;
                }
                KeyValuePair<Collection<string>, string> val = (KeyValuePair<Collection<string>, string>)value;
                lblValue.DataContext = val.Key;
                lblValue.SelectedItem = val.Value;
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
